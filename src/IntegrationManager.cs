using UnityEngine;

/// <summary>
/// Ads, screen logs and in-app purchases. One instance lives across scene loads; a later copy
/// destroys itself.
/// </summary>
public class IntegrationManager : MonoBehaviour {

	public static IntegrationManager Instance;
	/// <summary>
	/// What a complete rewarded video grants, read when the result comes: "GetEnergy" or
	/// "LevelContinue".
	/// </summary>
	[HideInInspector]
	public string rewardHeyzapType;

	void Awake () {
		if (Instance != null) {
			Destroy (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
		Heyzap.HZIncentivizedAd.fetch ();
	}

	public void LogScreen (string screenName) {
		print ("Screen: " + screenName);
	}

	public void ShowStaticAd (string network) {
		AllAds allAds = FindObjectOfType<AllAds> ();
		if (allAds != null) {
			allAds.ShowStaticAd (network);
		}
	}

	public void ShowRewardedVideoAds (string network) {
		Heyzap.HZIncentivizedAd.setDisplayListener (delegate (string adState, string adTag) {
			if (adState.Equals ("incentivized_result_complete")) {
				GiveReward ();
			}
			Heyzap.HZIncentivizedAd.fetch ();
		});
		Heyzap.HZIncentivizedAd.show ();
	}

	void GiveReward () {
		if (rewardHeyzapType == "GetEnergy") {
			PlayerPrefs.SetFloat ("Energy", PlayerPrefs.GetFloat ("Energy") + 1f);
			FindObjectOfType<VehicleSelection> ().carsPanel.SetActive (true);
		} else if (rewardHeyzapType == "LevelContinue") {
			FindObjectOfType<PlayerController> ().GetComponent<Rigidbody> ().isKinematic = false;
		}
	}

	/// <summary>
	/// A paid non-consumable sets the pref named by its id to 1, as "UnlimitedEnergy".
	/// </summary>
	public void PurchaseNonConsumable (string productId) {
		if (InAppStore.Purchase (productId)) {
			PlayerPrefs.SetInt (productId, 1);
		}
	}

	/// <summary>
	/// A paid currency pack adds the cash its id names, as "5000".
	/// </summary>
	public void PurchaseConsumable (string productId) {
		if (InAppStore.Purchase (productId)) {
			Constants.SetTotalCash (int.Parse (productId));
		}
	}
}
