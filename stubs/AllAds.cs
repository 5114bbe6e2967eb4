// Stand-in for the banner and interstitial ads (AllAds): prints what it would show or hide.
using UnityEngine;

public class AllAds : MonoBehaviour
{
	bool bannerHidden;

	public void HideBanner()
	{
		if (!bannerHidden) Debug.Log("AllAds: banner hidden");
		bannerHidden = true;
	}

	public void ShowStaticAd(string network) => Debug.Log("AllAds: " + network + " interstitial ad shown");
}
