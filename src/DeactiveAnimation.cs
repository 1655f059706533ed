/*
 * Plays the Spine skeleton's starting animation once each time the object is enabled, and
 * deactivates the object when an animation completes, so re-enabling replays it.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class DeactiveAnimation : MonoBehaviour {

	private SkeletonAnimation skAnim;
	private string AniName;
	
	void Awake ()
	{
		// 스파인 캐릭터 참조를 유지합니다.
		skAnim = GetComponent<SkeletonAnimation> ();
		skAnim.state.Event += OnEvent;
		skAnim.state.Complete += ActionComplete;
		AniName = skAnim.AnimationName;
	}
	
	void OnEnable ()
	{
		skAnim.state.ClearTrack(0);
		skAnim.state.SetAnimation(0, AniName, false);
	}

	void OnEvent ( TrackEntry trackEntry, Spine.Event e)
	{

	}
	
	void ActionComplete(TrackEntry trackEntry)
	{	
		gameObject.SetActive(false);
	}
}
