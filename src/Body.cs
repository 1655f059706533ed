/*
 * Reports 2D trigger contacts on a character's body to its parent PlayerController. A Bullet from
 * another shooter is reported with true and then destroyed; any non-bullet collider outside this
 * character's own hierarchy is reported with false.
 */
using UnityEngine;

public class Body : MonoBehaviour {

	void OnTriggerStay2D(Collider2D collider) {
		
		Bullet bullet = collider.GetComponent<Bullet> ();
		
		if (bullet != null ) {
			if (!bullet.shooter.Equals (transform)) {
				PlayerController character = GetComponentInParent<PlayerController> ();
				if (character != null)
					character.TriggerStay2D (bullet.shooter, true);
				LeanTween.cancel (collider.gameObject);
				Destroy (collider.gameObject);
			}
		} 
		if (bullet == null && (!collider.transform.IsChildOf (transform.parent))) {
			PlayerController character = GetComponentInParent<PlayerController> ();
			if (character != null)
				character.TriggerStay2D (collider.transform, false);
		}
	}
}
