// Stand-in for LeanTween (LeanTween, LTDescr, LeanTweenType): position tweens on game time with ease, delay, on-complete, destroy-on-complete and cancel.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only two of LeanTween's many ease types exist in this stub.
/// </summary>
public enum LeanTweenType { linear, easeInCirc }

public class LTDescr
{
	internal GameObject go;
	internal bool localY, started, dead;
	internal float from, to, time, delay, passed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;
	internal bool destroyOnComplete;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setDestroyOnComplete(bool doesDestroy) { destroyOnComplete = doesDestroy; return this; }

	internal float Value
	{
		get { return localY ? go.transform.localPosition.y : go.transform.position.x; }
		set
		{
			var t = go.transform;
			if (localY) { var p = t.localPosition; p.y = value; t.localPosition = p; }
			else { var p = t.position; p.x = value; t.position = p; }
		}
	}

	// One frame of game time; true when finished.
	internal bool Step(float dt)
	{
		passed += dt;
		if (passed + 1e-4f < delay) return false;
		if (!started) { started = true; from = Value; }
		float r = time <= 0 || passed - delay + 1e-4f >= time ? 1f : Mathf.Clamp01((passed - delay) / time);
		float k = ease == LeanTweenType.easeInCirc ? 1f - Mathf.Sqrt(1f - r * r) : r;
		Value = from + (to - from) * k;
		return r >= 1f;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Engine.Frame += Update;
		Engine.Resetting += () => tweens.Clear();
	}

	static LTDescr Add(GameObject go, bool localY, float to, float time)
	{
		var d = new LTDescr { go = go, localY = localY, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time) => Add(gameObject, false, to, time);
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => Add(gameObject, true, to, time);

	public static void cancel(GameObject gameObject)
	{
		foreach (var d in tweens) if (ReferenceEquals(d.go, gameObject)) d.dead = true;
		tweens.RemoveAll(d => d.dead);
	}

	static void Update()
	{
		foreach (var d in tweens.ToArray())
		{
			if (d.dead) continue;
			try
			{
				if (d.go == null) { d.dead = true; continue; }
				if (!d.Step(Time.deltaTime)) continue;
				d.dead = true;
				d.onComplete?.Invoke();
				if (d.destroyOnComplete && d.go != null) UnityEngine.Object.Destroy(d.go);
			}
			catch (Exception e) { d.dead = true; Debug.LogException(e); }
		}
		tweens.RemoveAll(d => d.dead);
	}
}
