/*
 * Drives a weapon sprite placed under a Hero: PlayAnimation plays a named tk2d clip, and
 * FixedUpdate keeps the sprite facing the same way as the hero.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public tk2dSprite mySprite;
    public tk2dSpriteAnimator myAnim;
    Hero myHero;

    void Awake()
    {
        mySprite = GetComponent<tk2dSprite>();
        myAnim = GetComponent<tk2dSpriteAnimator>();
        myHero = GetComponentInParent<Hero>();
    }
    void OnDisable()
    {
        myAnim.Stop();
    }

    public void PlayAnimation(string name)
    {
        tk2dSpriteAnimationClip clip = myAnim.GetClipByName(name);
        // A name with no matching clip hides the mesh instead of failing, so the weapon stays
        // invisible until a known clip is played.
        if (clip != null)
        {
            GetComponent<MeshRenderer>().enabled = true;
            myAnim.Play(clip);
        }
        else
        {
            GetComponent<MeshRenderer>().enabled = false;
        }
    }

    void FixedUpdate()
    {
        mySprite.FlipX = myHero.FlipX;
    }
}
