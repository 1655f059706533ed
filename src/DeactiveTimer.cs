using UnityEngine;

public class DeactiveTimer : MonoBehaviour
{
	public float DuringTime;

	/// <summary>
	/// Each enable schedules one deactivation DuringTime seconds later, so a re-enabled object
	/// times out again; a deactivation still pending from an earlier enable is dropped.
	/// </summary>
	void OnEnable ()
	{
		CancelInvoke ( "Deactive" );
		Invoke ( "Deactive", DuringTime );
	}

	void Deactive ()
	{
		gameObject.SetActive(false);
	}
}
