using UnityEngine;

public class DeactiveTimer : MonoBehaviour
{
	public float DuringTime;

	/// <summary>
	/// Each enable schedules one deactivation DuringTime seconds later, so a re-enabled object
	/// times out again.
	/// </summary>
	void OnEnable ()
	{
		Invoke ( "Deactive", DuringTime );
	}

	void Deactive ()
	{
		gameObject.SetActive(false);
	}
}
