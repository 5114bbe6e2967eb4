// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: always ready, every video is
// watched to its end. A test may say that no video is ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;

		public static bool IsReady(string zoneId) => ready;

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Unity Ads video shown: " + zoneId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
