// Stand-in for Spine's Unity runtime (Spine.Unity.SkeletonAnimation, SkeletonDataAsset): an AnimationState advanced each frame on placeholder skeleton data.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	// Placeholder skeleton data: every animation lasts 0.5 s; an "atk" animation carries the "start" event at 0.1 s and "fire" at 0.2 s.
	public class SkeletonDataAsset
	{
		public Spine.Animation FindAnimation(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			return name.Contains("atk")
				? new Spine.Animation(name, 0.5f, new Spine.Event(0.1f, new EventData("start")), new Spine.Event(0.2f, new EventData("fire")))
				: new Spine.Animation(name, 0.5f);
		}
	}

	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string AnimationName;
		public bool loop;
		Spine.AnimationState _state;

		public Spine.AnimationState state { get { Initialize(false); return _state; } }
		public Spine.AnimationState AnimationState => state;

		public void Initialize(bool overwrite)
		{
			if ((_state != null && !overwrite) || skeletonDataAsset == null) return;
			_state = new Spine.AnimationState(skeletonDataAsset.FindAnimation);
			if (!string.IsNullOrEmpty(AnimationName)) _state.SetAnimation(0, AnimationName, loop);
		}

		public void ClearState()
		{
			if (_state != null) _state.ClearTracks();
		}

		void Awake() { Initialize(false); }

		void Update()
		{
			if (_state != null) _state.Update(Time.deltaTime);
		}

		public override string Describe()
		{
			if (_state == null) return null;
			var names = new List<string>();
			foreach (var e in _state.Tracks) if (e != null) names.Add(e.animation.name);
			return names.Count == 0 ? null : string.Join(", ", names);
		}
	}
}
