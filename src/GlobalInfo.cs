/*
 * Process-wide static storage for the player's profile and the character and weapon lists.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSparks.Api.Responses;

public class GlobalInfo {
	public static Profile myProfile;
	public static List<Character> characterList = new List<Character>();
	public static List<CharWeapon> weaponList = new List<CharWeapon> ();


}
