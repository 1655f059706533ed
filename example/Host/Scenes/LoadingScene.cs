// The loading scene (build index 3): Loading with its bar, opening the scene Loader named.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class LoadingScene
	{
		public static void Build()
		{
			GameObject root = Obj("UI Root");
			Loading loading = Add<Loading>("Loading", root);
			loading.progress = Add<UISlider>("LoadingBar", root);
		}
	}
}
