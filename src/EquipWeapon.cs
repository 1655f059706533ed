/*
 * Pairs a slot index with a sprite name; the properties read and write the same public fields.
 */
using UnityEngine;

public class EquipWeapon 
{
	public int indexSlot;
	public string spriteName;

	public EquipWeapon(int indexSlot, string spriteName)
	{
		this.indexSlot = indexSlot;
		this.spriteName = spriteName;
	}

	public int IndexSlot
	{
		get{return indexSlot;}
		set{indexSlot = value;}
	}

	public string SpriteName
	{
		get{return spriteName;}
		set{spriteName = value;}
	}
}
