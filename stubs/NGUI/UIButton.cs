// Stand-in for NGUI's UIButtonColor/UIButton: a pressed state the host sets, and onClick delegates run on a tap when enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Pressed }

	public State state { get; set; }
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	// A tap: the host sends "OnClick" to the button's GameObject; a switched-off collider lets no tap through.
	protected virtual void OnClick()
	{
		Collider hit = GetComponent<Collider>();
		if (isEnabled && (hit == null || hit.enabled)) EventDelegate.Execute(onClick);
	}

	public override string Describe() => enabled ? null : "disabled";
}
