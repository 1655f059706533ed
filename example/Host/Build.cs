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

		public static UILabel Label(string name, GameObject parent)
		{
			return Add<UILabel>(name, parent);
		}

		public static UISprite Sprite(string name, GameObject parent, string sprite, bool active = true)
		{
			UISprite s = Add<UISprite>(name, parent);
			s.spriteName = sprite;
			s.gameObject.SetActive(active);
			return s;
		}

		// An NGUI button whose tap runs target.method with the bound args; target null: a script wires it.
		public static GameObject Button(string name, GameObject parent, MonoBehaviour target = null, string method = null, params object[] args)
		{
			GameObject go = Add<UIButton>(name, parent).gameObject;
			return target == null ? go : On(go, target, method, args);
		}

		public static GameObject On(GameObject button, MonoBehaviour target, string method, params object[] args)
		{
			EventDelegate d = new EventDelegate(target, method);
			for (int i = 0; i < args.Length; i++)
				d.parameters[i].value = args[i];
			EventDelegate.Add(button.GetComponent<UIButton>().onClick, d);
			return button;
		}

		// A hidden popup with a button `button` that calls target.method; the caller adds what else it holds.
		public static GameObject Popup(string name, GameObject parent, string button, MonoBehaviour target, string method)
		{
			GameObject popup = Obj(name, parent);
			Button(button, popup, target, method);
			popup.SetActive(false);
			return popup;
		}

		// The level's floor: a solid collider tagged "Ground" (what the heroes land on), its top at y.
		public static void Ground(float y, float width)
		{
			GameObject g = Obj("Ground");
			g.tag = "Ground";
			g.transform.position = new Vector3(0, y - 0.5f, 0);
			g.AddComponent<BoxCollider>().size = new Vector3(width, 1, 1);
		}
	}
}
