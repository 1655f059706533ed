// The host's build settings: the game's scenes under the names and build indexes the scripts use.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void Register()
		{
			Prefabs.Register();
			Engine.RegisterScene("Title", 0, TitleScene.Build);
			Engine.RegisterScene("Lobby", 1, LobbyScene.Build);
			Engine.RegisterScene("LostWeapon", 2, MatchScene.Build);
			Engine.RegisterScene("Loading", 3, LoadingScene.Build);
			Engine.RegisterScene("ConnectServer", 4, ConnectServerScene.Build);
			Engine.RegisterScene("NetworkManager", 5, NetworkManagerScene.Build);
		}
	}
}
