/*
 * Starts the title music on AS[0] and plays the Spine title_1 animation once. It queues title_2 on
 * the same track so that it follows title_1 and then loops.
 */
using UnityEngine;
using Spine.Unity;

public class TitleAnimation : MonoBehaviour
{
    public static TitleAnimation instance;
    SkeletonAnimation titleAnimation;

    void Start()
    {
        SoundManager.instance.AS[0].clip = SoundManager.instance.AC[0];
        SoundManager.instance.AS[0].Play();
        titleAnimation = GetComponent<SkeletonAnimation>();

        titleAnimation.state.SetAnimation(0, "title_1", false);  
        
        titleAnimation.state.AddAnimation(0, "title_2", true, 0 );
    }
}
