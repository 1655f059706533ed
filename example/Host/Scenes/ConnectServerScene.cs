// The TCP client scene ("ConnectServer", build index 4): ConnectServer with its address, nickname and chat fields,
// one user prefab per avatar, and buttons for connect, chat and the avatar choice.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class ConnectServerScene
	{
		static InputField Input(string name, GameObject parent)
		{
			InputField f = Host.Build.Add<InputField>(name, parent);
			f.textComponent = Host.Build.Add<Text>("Text", f.gameObject);
			return f;
		}

		public static void Build()
		{
			GameObject canvas = Host.Build.Obj("Canvas");
			ConnectServer cs = Host.Build.Add<ConnectServer>("ConnectServer");
			cs.Address = Input("Address", canvas);
			cs.NickName = Input("NickName", canvas);
			InputField chat = Input("Chat", canvas);
			cs.UserPrefabs = Prefabs.Users;

			GameObject ui = Host.Build.Obj("UI Root");
			ui.transform.position = new Vector3(0, 1000, 0);
			MatchScene.Button("Connect", ui, cs, "StartConnect");
			MatchScene.Button("Send", ui, cs, "SendChat", chat);
			for (int i = 0; i < Prefabs.Users.Length; i++)
				MatchScene.Button("Avatar" + i, ui, cs, "SetAvatar", i);
		}
	}
}
