/*
 * Lets a tk2d effect play once and destroys its game object on the first frame that the animator
 * reports it is no longer playing.
 */
using UnityEngine;

public class SpriteEffect : MonoBehaviour
{
    tk2dSprite mySprite;
    tk2dSpriteAnimator myAnim;

    void Awake()
    {
        mySprite = GetComponent<tk2dSprite>();
        myAnim = GetComponent<tk2dSpriteAnimator>();
    }

    void Update()
    {
        if (!myAnim.Playing)
            Destroy(gameObject);
    }
}
