// The loading scene (build index 3): Loading with its bar, opening the scene Loader named.
using UnityEngine;

namespace Host
{
	public static class LoadingScene
	{
		public static void Build()
		{
			GameObject root = Host.Build.Obj("UI Root");
			Loading loading = Host.Build.Add<Loading>("Loading", root);
			loading.progress = Host.Build.Add<UISlider>("LoadingBar", root);
		}
	}
}
