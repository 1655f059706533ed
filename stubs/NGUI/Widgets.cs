// Stand-in for NGUI's widgets (UISprite, UILabel, UIInput, UISlider) and TweenPosition: the values the game sets, shown by the host.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;

	public override string Describe() => enabled && !string.IsNullOrEmpty(spriteName) ? spriteName : null;
}

public class UILabel : MonoBehaviour
{
	public string text = "";

	public override string Describe() => string.IsNullOrEmpty(text) ? null : text;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public System.Collections.Generic.List<EventDelegate> onChange = new System.Collections.Generic.List<EventDelegate>();
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; if (label != null) label.text = mValue; EventDelegate.Execute(onChange); }
	}

	public override string Describe() => string.IsNullOrEmpty(mValue) ? null : mValue;
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	public override string Describe() => mValue.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
}

// Moves its transform's localPosition from `from` to `to` over `duration` seconds of game time while enabled; disables itself at the end.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	float elapsed;

	public void ResetToBeginning()
	{
		elapsed = 0;
		transform.localPosition = from;
	}

	public void PlayForward() { enabled = true; }

	void Update()
	{
		elapsed += Time.deltaTime;
		float f = duration <= 0 || elapsed + 1e-4f >= duration ? 1f : Mathf.Clamp01(elapsed / duration);
		transform.localPosition = Vector3.Lerp(from, to, f);
		if (f >= 1f) enabled = false;
	}
}
