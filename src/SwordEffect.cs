/*
 * Replays a tk2d sword effect each time it is enabled and copies the parent Hero's facing every
 * frame. When the clip ends it deactivates itself instead of being destroyed, so it can be reused.
 */
using UnityEngine;

public class SwordEffect : MonoBehaviour
{
    tk2dSprite mySprite;
    tk2dSpriteAnimator myAnim;

    void Awake()
    {
        mySprite = GetComponent<tk2dSprite>();
        myAnim = GetComponent<tk2dSpriteAnimator>();
    }
    void OnEnable()
    {
        myAnim.Play();
    }
    void Update()
    {
        mySprite.FlipX = GetComponentInParent<Hero>().FlipX;

        if (!myAnim.Playing)
        {
            gameObject.SetActive(false);
        }
    }
}
