// The TCP client scene ("ConnectServer", build index 4): ConnectServer with its address, nickname and chat fields,
// one user prefab per avatar, and buttons for connect, chat and the avatar choice.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class ConnectServerScene
	{
		static InputField Input(string name, GameObject parent)
		{
			InputField f = Add<InputField>(name, parent);
			f.textComponent = Add<Text>("Text", f.gameObject);
			return f;
		}

		public static void Build()
		{
			GameObject canvas = Obj("Canvas");
			ConnectServer cs = Add<ConnectServer>("ConnectServer");
			cs.Address = Input("Address", canvas);
			cs.NickName = Input("NickName", canvas);
			InputField chat = Input("Chat", canvas);
			cs.UserPrefabs = Prefabs.Users;

			GameObject ui = Obj("UI Root");
			Button("Connect", ui, cs, "StartConnect");
			Button("Send", ui, cs, "SendChat", chat);
			for (int i = 0; i < Prefabs.Users.Length; i++)
				Button("Avatar" + i, ui, cs, "SetAvatar", i);
		}
	}
}
