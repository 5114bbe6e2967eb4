// Stand-in for the Heyzap ad service's rewarded video (Heyzap.HZIncentivizedAd): a fetch makes a
// video ready, a show uses it up and tells the listener its result on the next frame. A test may
// make fetches find no video, or the result incomplete.
using UnityEngine;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static bool fetchFindsVideo = true;
		public static string result = "incentivized_result_complete";
		static bool ready;
		static AdDisplayListener listener;

		public static void fetch() => ready = fetchFindsVideo;
		public static bool isAvailable() => ready;
		public static void setDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

		public static void show()
		{
			if (!ready) return;
			ready = false;
			Debug.Log("Heyzap video shown");
			Host.nextFrame.Add(() => listener?.Invoke(result, ""));
		}

		internal static void Reset()
		{
			fetchFindsVideo = true;
			result = "incentivized_result_complete";
			ready = false;
			listener = null;
		}
	}
}
