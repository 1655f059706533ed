/*
 * Holds one drop's shortCode, amount and type as set by the constructor.
 */
using UnityEngine;

public class LootDrop {
	
	public int shortCode;
	public int amount;
	public string type;
	
	public LootDrop(int shortCode, int amount, string type)
	{
		this.shortCode = shortCode;
		this.amount = amount;
		this.type = type;
	}
}
