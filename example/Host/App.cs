// The example host: plays Unity's part. It builds the scenes, runs the frame loop and takes the player's
// input as typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class App
	{
		public static void Start()
		{
			Engine.Reset();
			Scenes.Register();
			Engine.LoadScene("Title");
		}

		// Runs one command line and returns what it printed.
		public static string Run(string line)
		{
			int told = Engine.Told.Count;
			StringBuilder shown = new StringBuilder();
			string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length > 0)
			{
				try { Do(a, shown); }
				catch (Exception e) { shown.AppendLine("error: " + e.Message); }
			}
			StringBuilder all = new StringBuilder();
			foreach (string t in Engine.Told.Skip(told))
				all.AppendLine(t);
			return all.Append(shown).ToString();
		}

		static void Do(string[] a, StringBuilder shown)
		{
			switch (a[0])
			{
				case "frames": Engine.Frames(int.Parse(a[1])); break;
				case "wait": Engine.Frames((int)Math.Round(float.Parse(a[1], CultureInfo.InvariantCulture) / Engine.FrameTime)); break;
				case "hold":
					Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), int.Parse(a[2]));
					Engine.Frames(int.Parse(a[2]));
					break;
				case "press":
					UIButton b = Shown(Target(a, 1, out string[] frames)).GetComponent<UIButton>();
					b.state = UIButtonColor.State.Pressed;
					Engine.Frames(int.Parse(frames[0]));
					b.state = UIButtonColor.State.Normal;
					break;
				case "click": Shown(Target(a, 0, out _)).SendMessage("OnClick"); break;
				case "send":
					GameObject receiver = Shown(Target(a, 1, out string[] rest));
					if (rest.Length > 1)
						receiver.SendMessage(rest[0], Arg(string.Join(" ", rest.Skip(1))));
					else
						receiver.SendMessage(rest[0]);
					break;
				case "type":
					GameObject field = Target(a, 1, out string[] words);
					string text = string.Join(" ", words);
					if (field.GetComponent<UIInput>() != null)
						field.GetComponent<UIInput>().value = text;
					else
						field.GetComponent<UnityEngine.UI.InputField>().text = text;
					break;
				case "pointer":
					PointerEventData data = new PointerEventData(null);
					foreach (Component c in Shown(Target(a.Skip(1).ToArray(), 0, out _)).GetComponents<Component>())
					{
						if (a[1] == "down" && c is IPointerDownHandler d) d.OnPointerDown(data);
						if (a[1] == "up" && c is IPointerUpHandler u) u.OnPointerUp(data);
						if (a[1] == "exit" && c is IPointerExitHandler x) x.OnPointerExit(data);
					}
					break;
				case "remote": Remote(a); break;
				case "pause": Engine.ApplicationPause(bool.Parse(a[1])); break;
				case "endsession": GameSparks.Backend.EndSession(); break;
				case "load": Engine.LoadScene(a[1]); break;
				case "show":
					if (a.Length > 1)
						Show(Target(a, 0, out _).transform, shown, true);
					else
					{
						foreach (GameObject root in Engine.RootObjects())
							Show(root.transform, shown, true);
						foreach (string label in GUILayout.Drawn)
							shown.AppendLine("GUI: " + label);
					}
					break;
				default: shown.AppendLine("unknown command: " + a[0]); break;
			}
		}

		// The object named by the words after a[0] (a path may hold spaces, or stand in quotes): the longest
		// run of words that names one, leaving at least `keep` words, which come back in `rest`.
		static GameObject Target(string[] a, int keep, out string[] rest)
		{
			for (int n = a.Length - 1 - keep; n > 0; n--)
			{
				GameObject go = TryFind(string.Join(" ", a.Skip(1).Take(n)).Trim('"'));
				if (go != null)
				{
					rest = a.Skip(1 + n).ToArray();
					return go;
				}
			}
			throw new ArgumentException("no object " + string.Join(" ", a.Skip(1)));
		}

		// A tap, press or message reaches no hidden object (Unity's SendMessage and UI events skip inactive ones).
		static GameObject Shown(GameObject go)
		{
			if (!go.activeInHierarchy) throw new ArgumentException(Path(go.transform) + " is hidden");
			return go;
		}

		static void Remote(string[] a)
		{
			bool legacy = SceneManager.GetActiveScene().name == "NetworkManager";
			switch (a[1])
			{
				case "join":
					if (legacy) NetworkRemote.Join(a[2]);
					else PhotonRemote.Join(a[2], int.Parse(a[3]), int.Parse(a[4]));
					break;
				case "rpc": PhotonRemote.Rpc(a[2], a[3], a.Skip(4).Select(Arg).ToArray()); break;
				case "rpcmine": PhotonRemote.RpcMine(a[2], a[3], a.Skip(4).Select(Arg).ToArray()); break;
				case "state":
					float x = float.Parse(a[3], CultureInfo.InvariantCulture), y = float.Parse(a[4], CultureInfo.InvariantCulture);
					if (legacy) NetworkRemote.State(a[2], x, y);
					else PhotonRemote.State(a[2], x, y, a.Length > 5 && bool.Parse(a[5]));
					break;
				case "leave":
					if (legacy) NetworkRemote.Leave(a[2]);
					else PhotonRemote.Leave(a[2]);
					break;
			}
		}

		// A number, true/false, @PATH for a GameObject, else the text itself.
		static object Arg(string s)
		{
			if (s.StartsWith("@")) return Find(s.Substring(1));
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
			if (bool.TryParse(s, out bool b)) return b;
			return s;
		}

		// A path as GameObject.Find takes it, else an object's unique name (inactive ones too).
		public static GameObject Find(string path)
		{
			return TryFind(path) ?? throw new ArgumentException("no single object " + path);
		}

		static GameObject TryFind(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go != null) return go;
			List<GameObject> named = new List<GameObject>();
			foreach (GameObject root in Engine.RootObjects())
				Collect(root.transform, path, named);
			return named.Count == 1 ? named[0] : null;
		}

		// t itself when it has that name, or the object that a path starting at t names.
		static void Collect(Transform t, string name, List<GameObject> found)
		{
			Transform hit = t.name == name ? t : name.StartsWith(t.name + "/") ? t.Find(name.Substring(t.name.Length + 1)) : null;
			if (hit != null && !found.Contains(hit.gameObject))
				found.Add(hit.gameObject);
			for (int i = 0; i < t.childCount; i++)
				Collect(t.GetChild(i), name, found);
		}

		// The object's line (the first one with its world position), then its children's.
		static void Show(Transform t, StringBuilder shown, bool first = false)
		{
			if (!t.gameObject.activeInHierarchy) return;
			List<string> parts = t.GetComponents<Component>().Select(c => c.Describe()).Where(s => s != null).ToList();
			string at = first ? string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##})", t.position.x, t.position.y) : "";
			shown.AppendLine(Path(t) + at + (parts.Count > 0 ? ": " + string.Join(" | ", parts) : ""));
			for (int i = 0; i < t.childCount; i++)
				Show(t.GetChild(i), shown);
		}

		static string Path(Transform t)
		{
			return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
		}
	}
}
