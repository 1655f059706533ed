// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized; a shown ad runs to its end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		public static bool NoFill; // a test's own call: no ad to show

		static Advertisement()
		{
			Engine.Resetting += () => { isInitialized = false; NoFill = false; };
		}

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady() { return isInitialized && !NoFill; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			if (isInitialized) Engine.Tell("Unity Ads: " + placementId + " shown");
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
