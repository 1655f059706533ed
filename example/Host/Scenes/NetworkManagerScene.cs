// The legacy-networking scene ("NetworkManager", build index 5): NetworkManager with its hero prefab, the ground,
// and the "UI Root" Left, Right and Jump buttons that the own Player reads, plus a connect button;
// the other peer hosts the game on the master server.
using UnityEngine;

namespace Host
{
	public static class NetworkManagerScene
	{
		public static void Build()
		{
			NetworkManager nm = Host.Build.Add<NetworkManager>("NetworkManager");
			nm.HeroPrefab = Prefabs.NetHero;
			MatchScene.Ground(0, 40);

			GameObject ui = Host.Build.Obj("UI Root");
			ui.transform.position = new Vector3(0, 1000, 0);
			MatchScene.Button("Left", ui);
			MatchScene.Button("Right", ui);
			MatchScene.Button("Jump", ui);
			MatchScene.Button("Connect", ui, nm, "StartConnect");

			// The other peer's game, listed on the master server as a "TestGame" host of this game type.
			NetworkRemote.RegisterHost("LostWeapon", "TestGame");
		}
	}
}
