/*
 * Swaps a box sprite between its open and closed sprite names, and both actions play clip 6 on
 * SoundManager audio source 1.
 */
using UnityEngine;

public class Box : MonoBehaviour {

	public static Box instance;

	public UISprite boxSprite;

	public string openName;
	public string closeName;


	public void openBox()
	{
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[6];
		SoundManager.instance.AS[1].Play();

		boxSprite.spriteName = openName;

	}

	public void closeBox()
	{
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[6];
		SoundManager.instance.AS[1].Play();

		boxSprite.spriteName = closeName;
	}
}
