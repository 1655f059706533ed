/*
 * Holds a result flag and a url string, both settable.
 */
using UnityEngine;

public class Version
{
	public bool result { get; set;}
	public string url{ get; set;}
}
