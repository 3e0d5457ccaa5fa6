// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain stand-in. Once initialised a video is always
// ready; Show prints and, on a later frame, gives the options' resultCallback ShowResult.Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode = false)
		{
			Debug.Log("[Unity Ads stand-in] Initialize " + appId);
			initialized = true;
		}

		public static bool isReady(string zoneId = null)
		{
			return initialized;
		}

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Debug.Log("[Unity Ads stand-in] video shown " + zoneId);
			UnityHost.Post(() =>
			{
				if (options != null && options.resultCallback != null)
					options.resultCallback(ShowResult.Finished);
			});
		}
	}
}
