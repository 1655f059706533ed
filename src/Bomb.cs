/*
 * A 3D trigger bomb that goes off on contact. It freezes, hides and disables its collider,
 * destroys itself one second later, tells a PlayerController it hit who threw it, and turns on its
 * first child if there is one.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	public static Bomb instance;

	private bool isCollision;
	public GameObject shooterObj;
	void Start () {
		isCollision = false;
	}

	void OnTriggerEnter(Collider collider)
	{
		// Blocks repeat handling of contacts in the same frames before the disabled collider takes
		// effect.
		if(isCollision) return;
		isCollision = true;

		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<MeshRenderer>().enabled = false;
		GetComponent<BoxCollider>().enabled = false;
		Destroy(gameObject, 1f);

		PlayerController character = collider.GetComponent<PlayerController> ();
		if (character != null) {
			character.BombConfilct (shooterObj);
		}

		if(transform.childCount > 0)
		{
			transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	void OnTriggerExit(Collider collider)
	{
		isCollision = false;
	}
}
