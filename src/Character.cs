/*
 * Holds a character's numeric stats as public fields, with no behavior.
 */
using UnityEngine;

public class Character {


	public float life;
	public float power;
	public float strength;
	public float speed;
	public int hprate;
	public int spdrate;

}
