/*
 * Tags a projectile with its shooter's Transform, which Body compares to skip self-hits.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	[HideInInspector]
	public Transform shooter;
}
