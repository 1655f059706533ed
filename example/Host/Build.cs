// The host's scene-building helpers: what Unity's editor does when it lays out a scene or a prefab.
using UnityEngine;

namespace Host
{
	public static class Build
	{
		// A child object named `name` under `parent` (a root when parent is null).
		public static GameObject Obj(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			return go;
		}

		// A child object with one component of type T, returned for wiring.
		public static T Add<T>(string name, GameObject parent = null) where T : Component
		{
			return Obj(name, parent).AddComponent<T>();
		}
	}
}
