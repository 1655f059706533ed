/*
 * Holds a player's profile as settable properties: ids, gem count, selected character and four
 * weapons, rotation choices, kill and fight totals, grade, and freeBoxMinute kept as a string.
 */
using UnityEngine;

public class User {

	public string playerID { get; set; }
	public string nickName { get; set; }
	public int gem { get; set; }

	public string chaSelected { get; set; }
	public string weaponSelected1 { get; set; }
	public string weaponSelected2 { get; set; }
	public string weaponSelected3 { get; set; }
	public string weaponSelected4 { get; set; }

	public string rotationCha { get; set; }
	public string rotationWea1 { get; set; }
	public string rotationWea2 { get; set; }

	public int bestKill { get; set; }
	public double totalKill { get; set; }
	public string grade { get; set; }
	public double totalFight { get; set; }
	public string freeBoxMinute { get; set; }

}
