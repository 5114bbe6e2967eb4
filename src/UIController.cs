/*
 * Runs the main menu. It shows the total cash and score read from Constants, starts menu music and
 * handles button clicks that play a click sound and then open a pop-up, an ad, a store page or a
 * purchase. The static fields hold menu choices that other scripts read; UIManager.Start resets
 * LevelStar to 1. Start writes 0 to the "isPlayerDieOnce" pref, and UIManager.Start reads that
 * pref to clear its own static flag.
 */
using System;
using UnityEngine;

using UnityEngine.UI;
using Heyzap;


public class UIController : MonoBehaviour {


	/// <summary>
	/// Written by PressedMissionMode. Static fields keep their value across scene loads, so later
	/// scenes can read the choice.
	/// </summary>
	public static int SelectedMissionMode = 1;
	public static int SelectedLevel	= 1;

	public static int LevelStar = 1;
	// UI objects
	public Text totalCash;
	public Text totalScore;


	/// <summary>
	/// Played together by PlayTweenAnim, all in the same direction.
	/// </summary>
	public TweenPosition[] missionModeAnim;
	LevelSelection levelSelection;
	SoundController soundController;
	public GameObject storeUI;
	public GameObject freeCash;
	public GameObject moreGames;
	/// <summary>
	/// Holds the store or free-cash pop-up opened by PopUpShow. While it exists, no second pop-up
	/// is created. Once it is destroyed, Unity's null comparison is true again and another can
	/// open.
	/// </summary>
	private GameObject PopUpObj;

	private void OnEnable()
	{
		if(IntegrationManager.Instance!=null)
		{
			IntegrationManager.Instance.LogScreen("MainMenu Screen");
		}
	}

	void Start () {
		UpdateTotalCashUI ();
		levelSelection = FindObjectOfType<LevelSelection> ();
		soundController = FindObjectOfType<SoundController> ();
		if (soundController != null) {

			soundController.MenuMusicPlay ();

		}	
		TotalScoreUIUpdate();
		// Writing 0 here means the next in-game Start clears UIManager.isPlayerDieOnce.
		PlayerPrefs.SetInt ("isPlayerDieOnce",0);


		AllAds allAds = FindObjectOfType<AllAds>();
		if(allAds!=null)
		{
		}
	}

	void HideBanner_LateShow()
	{
		AllAds allAds = FindObjectOfType<AllAds>();
		if(allAds!=null)
		{
			allAds.HideBanner();
		}

	}


	void OnApplicationQuit()
	{
		// Saves the current local time as the DateTime.ToBinary long written as text;
		// DateTime.FromBinary turns that value back into the time.
		PlayerPrefs.SetString("NowDate",DateTime.Now.ToBinary().ToString());
	}

	public void CurrencyPack(string val)
	{
		IntegrationManager.Instance.PurchaseConsumable(val);

	}


	public void TotalScoreUIUpdate()
	{
		totalScore.text=Constants.GetTotalScore().ToString();
	}

	/// <summary>
	/// Stores the mode before CheckToUpdateLevelsUnlock runs, so the static already holds the new
	/// value during that call. Passing 1 to PlayTweenAnim plays the mode tweens in reverse.
	/// </summary>
	public void PressedMissionMode (int val) {

		SelectedMissionMode = val;

		PlayTweenAnim (1);

		levelSelection.CheckToUpdateLevelsUnlock ();
		if (soundController != null) {
			
			soundController.ButtonSoundPlay ();

		}	
		HideBanner_LateShow ();

		print("SelectedMissionMode "+SelectedMissionMode);
	}

	public void ExitBtnClicked () {
		soundController.ButtonSoundPlay ();
		AllAds allAds = FindObjectOfType<AllAds>();
		if(allAds!=null)
		{
			allAds.ShowStaticAd("Heyzapp");

		}
	}
	public void SettingBtnClicked () {
		soundController.ButtonSoundPlay ();
	}
	public void DailyBonusBtnClicked () {
		soundController.ButtonSoundPlay ();
	
	}
	public void MoreGameBtnClicked () {
		soundController.ButtonSoundPlay ();

		moreGames.SetActive (true);


	}
	public void RateUsBtnClicked () {
		soundController.ButtonSoundPlay ();
		Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.bundleIdentifier);
	
	}
	public void FreeCashBtnClicked () {
		soundController.ButtonSoundPlay ();
		if(PopUpObj ==null)
		{
			PopUpShow(freeCash);
		}
	}

	public void StoreBtnClicked () {
		soundController.ButtonSoundPlay ();
		if(PopUpObj ==null)
		{
			PopUpShow(storeUI);
		}

	}

	void PopUpShow(GameObject popUpPrefab)
	{

		PopUpObj = (GameObject)Instantiate (popUpPrefab);
		// Passing false keeps the prefab's local layout relative to this object instead of its
		// world position.
		PopUpObj.transform.SetParent(this.gameObject.transform, false);

	}

	/// <summary>
	/// An animMode of 1 reverses every tween; any other value plays every tween forward.
	/// </summary>
	public void PlayTweenAnim (int animMode) {

		for (int i = 0; i < missionModeAnim.Length; i++) {
			if (animMode == 1) {

				missionModeAnim [i].PlayReverse ();

			}
			else {

				missionModeAnim [i].PlayForward ();
			}


		}
	}


	//to update mainmenu UI anytime need to called this function
	public void UpdateTotalCashUI () {
		
		// Reads the stored total each time, so spending done elsewhere shows up;
		// VehicleSelection.BackBtnClicked calls this after the vehicle screen closes.
		totalCash.text = Constants.GetTotalCash ().ToString();
	
	}
}
