/*
 * Crash dialog that lets the player continue by watching a rewarded video. Start picks a provider
 * once, and the watch button routes to that provider. A completed view calls RestartGame to undo
 * the crash state, while the back button ends the level through UIManager instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrashPopUP : MonoBehaviour {
    UIManager uiManager;
    VehicleCamera vehicleCamera;
    public Text msg;


    enum AdsType { heyzap, unityAds, nul };

    /// <summary>
    /// Set only in Start, so WatchVideoToContinue does not see availability that changes later.
    /// </summary>
    AdsType video_Via;   
	// Use this for initialization
	void Start () {
        IsVideoAdsAvailable();
    }

    void IsVideoAdsAvailable()
    {
        // Heyzap is preferred; Unity Ads is tried only when no Heyzap incentivized ad is loaded.
        if (Heyzap.HZIncentivizedAd.isAvailable())
        {
            video_Via = AdsType.heyzap;
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideoZone"))
        {
            video_Via = AdsType.unityAds;
        }
        else
        {
            video_Via = AdsType.nul;
        }
    }

    public void WatchVideoToContinue()
    {
        if (video_Via == AdsType.heyzap)
        {
            IncentivizedHeyApp();
        }
        else if(video_Via == AdsType.unityAds)
        {
            showUnityAdRewarded();
        }
        else
        {
            MsgChange("Video Not Available");
        }
    }


    public void MsgChange(string val)
    {
        msg.text = val;
        print("Msg Change");
    }

    public void BackBtn()
    {
        uiManager = GameObject.FindObjectOfType<UIManager>();
        uiManager.GameOver();
        this.gameObject.SetActive(false);
		AudioListener.volume=1f;
		AudioListener.pause=false;
    }

    void RestartGame()
    {
        uiManager = GameObject.FindObjectOfType<UIManager>();
        vehicleCamera = GameObject.FindObjectOfType<VehicleCamera>();
        this.gameObject.SetActive(false);
        uiManager.crashedImg.SetActive(false);
        vehicleCamera.isEndingPoint = false;
        // Turning isKinematic off hands the player's Rigidbody back to physics so driving can
        // resume.
        GameObject.FindObjectOfType<PlayerController>().gameObject.GetComponent<Rigidbody>().isKinematic = false;
        uiManager.vehiclesBtn.SetActive(true);
    }

    public void IncentivizedHeyApp()
    {
        if (Heyzap.HZIncentivizedAd.isAvailable())
        {
            Heyzap.HZIncentivizedAd.show();

            // The listener is registered after show(). A completed view restarts play, an
            // incomplete one shows a message, and a failed fetch is ignored.
            Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
            {
                if (adState.Equals("fetched_failed"))
                {
                }
                if (adState.Equals("incentivized_result_complete"))
                {
                    RestartGame();
                }
                if (adState.Equals("incentivized_result_incomplete"))
                {
                    MsgChange("Watch Full Video To Continue Level");
                }
            };

            Heyzap.HZIncentivizedAd.setDisplayListener(listener);
        }
        else
        {
        }

        // Fetch runs whether or not an ad was shown, so an ad is loading for the next request.
        Heyzap.HZIncentivizedAd.fetch();
    }

    public void showUnityAdRewarded()
    {
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions
        {
            resultCallback = result => {
                // The result enum is compared by its name: Finished continues the level, while
                // Skipped and Failed both show the same retry message.
                if (result.ToString() == "Finished")
                {
                    RestartGame();
                }
                if (result.ToString() == "Skipped")
                {
                    MsgChange("Watch Full Video To Continue Level");
                }
                if (result.ToString() == "Failed")
                {
                    MsgChange("Watch Full Video To Continue Level");
                }
            }

        });

    }

}
