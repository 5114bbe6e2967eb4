/*
 * Runs the vehicle shop and selection screen. Counter indexes the parallel arrays vehicleList,
 * vehicleBodyList, StatsList and vehiclePriceList, and ShowVehicle shows only that entry and
 * refreshes the lock, buy and colour controls. Ownership is kept in PlayerPrefs as "Vehicle_i" and
 * "Color_i", where 1 means owned and a missing key or 0 means locked. The buy buttons only open
 * PurchasingPopUp with an affordability flag; PurchaseActiveVehicle and PurchaseActiveColor record
 * ownership and spend cash. Continue costs one Energy unless UnlimitedEnergy is set.
 */
using UnityEngine;
using UnityEngine.UI;

using System;





public class VehicleSelection : MonoBehaviour {

	/// <summary>
	/// Must have the same length and order as vehicleBodyList, StatsList and vehiclePriceList,
	/// since one Counter indexes all four.
	/// </summary>
	public GameObject[] vehicleList;


	[HideInInspector]
	public int Counter;

	public GameObject[] vehicleBodyList;
	public  Color[] vehicleColorList;
	[HideInInspector]
	public int ColorCounter;

	SoundController soundController;

	public GameObject loadingPanel;
	public GameObject vehicleSelection_UI;
	public GameObject MsgPopUp;
	public GameObject carsPanel;
	public GameObject mainCam;

	public Text EnergyMsg;

	public GameObject vehicle_CenterLock;
	public GameObject[] vehicle_LowerLockList;
	int[] vehiclePriceList = {5000, 6000, 7000, 8000, 10000};
	/// <summary>
	/// Indexed by ColorCounter, in the same order as ColorBtnList and ColorList.
	/// </summary>
	int[] colorPriceList = {1000, 1500, 2000, 2500, 3000};
	public GameObject[] ColorBtnList;
	public GameObject[] ColorList;
	public GameObject buyBtn;
	public GameObject continueBtn;
	public Text vehicleBuy_txt;
	public GameObject[] StatsList;
	public GameObject purchasingPopUp;

	void OnEnable()
	{
		InvokeRepeating("HideBanner",1.0f,3.0f);
		if(IntegrationManager.Instance!=null)
		{
			IntegrationManager.Instance.LogScreen("Vehicle Selection Screen");
		}
	}

	void HideBanner()
	{
		AllAds allAds = FindObjectOfType<AllAds>();
		if(allAds!=null)
		{
			allAds.HideBanner();
		}
		
	}
	void Awake () {

		// Runs before Start seeds the vehicle ownership keys. On a first run the locks show from
		// default zeros, and Start repeats CenterLock and ColorEnable after seeding.
		ShowVehicle ();

		soundController = FindObjectOfType<SoundController> ();
	}
	

	void Start()
	{
		InitVehicleLock ();
		VehicleLowerLocksEnable ();
		CenterLock ();
		ColorEnable ();
	}
	
	void ShowVehicle () {

		for (int i = 0; i < vehicleList.Length; i++) {

			vehicleList[i].SetActive(false);
	
		}


				// SetSelectedVehicle saves every vehicle that is shown, so browsing alone changes
				// the saved choice, not only Continue.
				vehicleList [Counter].SetActive (true);

		SetSelectedVehicle (Counter);

		StatsShow ();
		CenterLock ();
		ColorEnable ();

	}

	void InitVehicleLock () {
		
		// Seeds ownership only when "Vehicle_0" is absent: vehicle 0 becomes owned and the rest
		// locked, and existing progress is left untouched.
		if (!PlayerPrefs.HasKey ("Vehicle_0")) {
			for (int i = 0; i < vehicle_LowerLockList.Length; i++) {

				if (i == 0) {
					PlayerPrefs.SetInt ("Vehicle_" + i, 1);

				} else {
					PlayerPrefs.SetInt ("Vehicle_" + i, 0);
				}
			}
			
		}
		
	}

	void VehicleLowerLocksEnable () {
		for (int i = 0; i < vehicle_LowerLockList.Length; i++) {
			if (PlayerPrefs.GetInt ("Vehicle_" + i) == 0) {
				vehicle_LowerLockList[i].SetActive (true);
			} else {
				vehicle_LowerLockList[i].SetActive (false);
			}
		}
	}

	public void PurchaseActiveVehicle () {
		// No cash check here; affordability is tested in vehicleBuyBtnClicked before the pop-up
		// opens.
		PlayerPrefs.SetInt ("Vehicle_" + Counter, 1);
		Constants.ConsumeTotalCash (vehiclePriceList[Counter]);
		CenterLock ();
		VehicleLowerLocksEnable ();
	}

	public void PurchaseActiveColor () {
		PlayerPrefs.SetInt ("Color_" + ColorCounter, 1);
		Constants.ConsumeTotalCash (colorPriceList[ColorCounter]);
		ColorEnable ();
	}

	void ColorEnable () {
		for (int i = 0; i < ColorBtnList.Length; i++) {
			// A locked colour shows its lock button and makes its colour button non-interactable;
			// an owned colour does the reverse.
			if (PlayerPrefs.GetInt ("Color_" + i) == 0) {
				ColorBtnList[i].SetActive (true);
				ColorList[i].GetComponent<Button>().interactable=false;
			} else {
				ColorBtnList[i].SetActive (false);
				ColorList[i].GetComponent<Button>().interactable=true;
			}
		}
	}

	void CenterLock () {
		if (PlayerPrefs.GetInt ("Vehicle_" + Counter) == 0) {
			vehicle_CenterLock.SetActive (true);
			buyBtn.SetActive(true);
			continueBtn.GetComponent<Button>().interactable = false;
		} else {
			vehicle_CenterLock.SetActive (false);
			buyBtn.SetActive(false);
			continueBtn.GetComponent<Button>().interactable = true;
		}
		// The price text is written even when the vehicle is owned, because only buyBtn is hidden.
		vehicleBuy_txt.text=vehiclePriceList[Counter].ToString();
	}

	void StatsShow () {
		for (int i = 0; i < StatsList.Length; i++) {
			StatsList[i].SetActive (false);
		}
		StatsList[Counter].SetActive (true);
	}

	public void ColorBuyBtnClicked (int index) {
		ColorCounter = index;
		// Uses >=, so an exact balance is enough; for example, 1500 cash buys the 1500 colour.
		// PurchasingType is false for a colour and true for a vehicle.
		if (Constants.GetTotalCash () >= colorPriceList[index]) {

			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;
			print("buy success");

		} else {

			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;
			print("not buy");
		}

		purchasingPopUp.SetActive (true);
		purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = false;
	}

	public void vehicleBuyBtnClicked () {

		if (Constants.GetTotalCash () >= vehiclePriceList[Counter]) {
			
			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;
			
		} else {
			
			purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;
		}
		
		purchasingPopUp.SetActive (true);
		purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = true;
	}

	public void ArrowBtnClicked (string arrowName) {

		// The selection wraps around. With five vehicles, Left at 0 sets Counter to 5 and then
		// decrements it to 4; Right at 4 sets it to -1 and then increments it to 0.
		if (arrowName.Equals ("Left")) {

			if (Counter == 0) {
				
				Counter = vehicleList.Length;
			}

			Counter--;
			ShowVehicle ();

		} else {
			if (Counter == vehicleList.Length - 1) {
				
				Counter = -1;
			}
			Counter++;
			ShowVehicle ();
	
		}
		if (soundController != null) {

			soundController.ButtonSoundPlay ();

		}
	}

	public void ColorClicked(int index){

		// Unity's .material gives this renderer its own material instance, so only the current
		// body changes colour.
		vehicleBodyList [Counter].GetComponent<MeshRenderer>().material.color = vehicleColorList[index];
		
		if (soundController != null) {

			soundController.ButtonSoundPlay ();

		}
		SetSelectedVehicleColor (index);


		// Colour index 5 switches the stickers to texture set 1; every other index uses set 0.
		if (index == 5) {
			vehicleList[Counter].GetComponent<Stickers>().StickersTexturesChange(1);
		} else {
			vehicleList[Counter].GetComponent<Stickers>().StickersTexturesChange(0);

		}

	}

	public void DirectVehicleShow (int index) {
		Counter = index;
		ShowVehicle ();
		if (soundController != null) {
			
			soundController.ButtonSoundPlay ();
			
		}
	}

	public void ContinueBtnClicked () {

		if (soundController != null) {

			soundController.ButtonSoundPlay ();
		
		}

		// Energy check and UI update

		int energyCount=0;

		// With UnlimitedEnergy the threshold drops below any stored Energy and no energy is spent,
		// so play always goes ahead.
		if (PlayerPrefs.GetInt ("UnlimitedEnergy") == 1) {

			energyCount=-1;

		}
		
		// Energy is stored as a float. For example, Energy 1 passes and drops to 0, and the next
		// press shows MsgPopUp instead of loading.
		if (PlayerPrefs.GetFloat ("Energy") > energyCount) {
			
			
			// update new energy count
			if (PlayerPrefs.GetInt ("UnlimitedEnergy") != 1) {
				PlayerPrefs.SetFloat ("Energy", PlayerPrefs.GetFloat ("Energy") - 1);
			}

			loadingPanel.SetActive (true);
			vehicleSelection_UI.SetActive (false);

		} else {

			// Show Video call and continue
			carsPanel.SetActive (false);
			MsgPopUp.SetActive (true);
		}
	}


	public void WatchVideoGetEnergy () {

		if (soundController != null) {

			soundController.ButtonSoundPlay ();

		}

		if (Heyzap.HZIncentivizedAd.isAvailable ())
		 {
			// The reward type is set before ShowRewardedVideoAds is called. If no video is
			// available, only the message text changes and the pop-up stays open.
			IntegrationManager.Instance.rewardHeyzapType="GetEnergy";
			IntegrationManager.Instance.ShowRewardedVideoAds("Heyzapp");

			MsgPopUp.SetActive (false);

		} else {

			EnergyMsg.text = "Video Not Available Check Your Internet Connection!";
		}
	}



	public void BackBtnPopUp () {

		if (soundController != null) {

			soundController.ButtonSoundPlay ();

		}
		
		MsgPopUp.SetActive (false);
		carsPanel.SetActive (true);

	}

	public void BackBtnClicked () {

		if (soundController != null) {

			soundController.ButtonSoundPlay ();

		}

		vehicleSelection_UI.SetActive (false);
		mainCam.SetActive (true);
		// Refreshes the menu cash so any purchases made on this screen show there.
		FindObjectOfType<UIController> ().UpdateTotalCashUI();


	}

	public void UnlimitedEnergyClicked()
	{

		if (soundController != null) {

			soundController.ButtonSoundPlay ();

		}
		IntegrationManager.Instance.PurchaseNonConsumable("UnlimitedEnergy");

	}


	public void SetSelectedVehicle (int index) {
		
		PlayerPrefs.SetInt ("SelectedVehicle", index);
	}

	public void SetSelectedVehicleColor (int index) {
		
		PlayerPrefs.SetInt ("SelectedVehicleColor", index);
	}
	
}
