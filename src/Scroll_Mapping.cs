/*
 * Scrolls the main texture sideways at ScrollSpeed tiles per second, so 0.5 moves it half a tile
 * each second.
 */
using UnityEngine;

public class Scroll_Mapping : MonoBehaviour
{

	//物体移动速度
	public float ScrollSpeed = 0.5f;
	//物体移动大小
	private float Offset;
	void Update()
	{
		Offset += Time.deltaTime * ScrollSpeed;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Offset, 0);
	}

}
