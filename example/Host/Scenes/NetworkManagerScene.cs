// The legacy-networking scene ("NetworkManager", build index 5): NetworkManager with its hero prefab, the ground,
// and the "UI Root" Left, Right and Jump buttons that the own Player reads, plus a connect button;
// the other peer hosts the game on the master server.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class NetworkManagerScene
	{
		public static void Build()
		{
			NetworkManager nm = Add<NetworkManager>("NetworkManager");
			nm.HeroPrefab = Prefabs.NetHero;
			Ground(0, 40);

			GameObject ui = Obj("UI Root");
			Button("Left", ui);
			Button("Right", ui);
			Button("Jump", ui);
			Button("Connect", ui, nm, "StartConnect");

			// The other peer's game, listed on the master server as a "TestGame" host of this game type.
			NetworkRemote.RegisterHost("LostWeapon", "TestGame");
		}
	}
}
