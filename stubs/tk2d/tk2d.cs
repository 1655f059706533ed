// Stand-in for 2D Toolkit (tk2dSprite, tk2dSpriteAnimator and its clip library, tk2dTileMapDemoFollowCam): clips play on game time, the camera follows its target.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public bool FlipX;

	public override string Describe() => FlipX ? "flip" : null;
}

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode;

	public float Duration => fps <= 0 ? 0 : frames.Length / fps;
}

// The clip library (a placeholder the host builds).
public class tk2dSpriteAnimation
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		foreach (var c in clips) if (c != null && c.name == name) return c;
		return null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	public bool playAutomatically;
	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	bool playing;

	public bool Playing => playing;
	public tk2dSpriteAnimationClip DefaultClip =>
		Library != null && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length ? Library.clips[DefaultClipId] : null;

	public tk2dSpriteAnimationClip GetClipByName(string name) => Library != null ? Library.GetClipByName(name) : null;

	public void Play()
	{
		if (currentClip == null) currentClip = DefaultClip;
		Play(currentClip);
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		currentClip = clip;
		clipTime = 0;
		playing = clip != null;
	}

	public void Stop() { playing = false; }

	void Start()
	{
		if (playAutomatically) Play(DefaultClip);
	}

	void LateUpdate()
	{
		if (!playing) return;
		clipTime += Time.deltaTime;
		// Only elapsed time is tracked, so no sprite frames change; a Once clip stops when the
		// time reaches frames/fps, for example after 0.5 s for 12 frames at 24 fps.
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime + 1e-4f >= currentClip.Duration) playing = false;
	}

	public override string Describe() => playing ? currentClip.name : null;
}

// Each frame puts its transform's x/y on the target's.
public class tk2dTileMapDemoFollowCam : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target == null) return;
		Vector3 p = transform.position, t = target.position;
		transform.position = new Vector3(t.x, t.y, p.z);
	}
}
