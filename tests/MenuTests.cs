/*
 * Drives the main menu and vehicle screens through text commands and checks saved preferences,
 * shown objects, labels and printed output. SceneTest captures console output and starts the
 * scenes once for each test. Run returns only what its own commands printed, so a test never sees
 * earlier output. Get, Shown and Text look objects up by name. Play chains a mission mode, a
 * level, the gameplay load and a short wait to reach play.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each test starts the program's own scenes on a new engine and drives them as the start program does.</summary>
public abstract class SceneTest
{
	/// <summary>
	/// Collects all console output for the life of this test instance, and Run slices it by length.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		// Redirecting first means anything Scenes.Start prints goes into the log and not the real
		// console.
		Console.SetOut(log);
		Scenes.Start();
	}

	/// <summary>Runs the start program's commands; returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		// The log length before the commands marks where their output starts: a log of 40
		// characters that grows to 95 returns the last 55.
		int from = log.ToString().Length;
		foreach (var command in commands) Shell.Run(command);
		return log.ToString().Substring(from);
	}

	protected static T Get<T>(string name) => Shell.Find(name).GetComponent<T>();
	protected static bool Shown(string name) => Shell.Find(name).activeInHierarchy;
	protected static string Text(string name) => Get<Text>(name).text;

	/// <summary>
	/// The closing wait lets the loaded scene advance before a test inspects it.
	/// </summary>
	protected void Play(int mode, int level) =>
		Run("click Canvas PressedMissionMode " + mode, "click LevelSelection LevelBtnClicked " + level, "load GamePlay", "wait 0.1");
}

// The main menu and the vehicle screen.
public class MenuTests : SceneTest
{
	[Fact]
	public void MenuOpensWithTotalsMusicAndLog()
	{
		PlayerPrefs.SetInt("TotalCash", 300);
		PlayerPrefs.SetInt("TotalScore", 170);
		PlayerPrefs.SetInt("isPlayerDieOnce", 1);
		// The totals are seeded before the load, so the menu must read them when it opens.
		var output = Run("load MainMenu");
		Assert.Equal("300", Text("TotalCash"));
		Assert.Equal("170", Text("TotalScore"));
		Assert.Contains("music: menu music", output);
		Assert.Contains("Screen: MainMenu Screen", output);
		// The default of 1 means a deleted key fails this check too, so the load has to store 0
		// explicitly.
		Assert.Equal(0, PlayerPrefs.GetInt("isPlayerDieOnce", 1));
		Assert.Single(Host.Objects, o => o.name == "IntegrationManager");
	}

	[Fact]
	public void MissionModeShowsItsOwnLevelLocks()
	{
		// Unlock progress is kept per mission mode, so only the mode 2 key is raised here.
		PlayerPrefs.SetInt("UnlockLevels2", 3);
		var output = Run("click Canvas PressedMissionMode 2");
		Assert.Equal(2, UIController.SelectedMissionMode);
		// Choosing a mode tweens its panel out to x = -1000.
		Assert.Equal(-1000, Get<TweenPosition>("MissionMode1").transform.position.x);
		Assert.False(Shown("LevelLock2"));
		Assert.True(Shown("LevelLock3"));
		Assert.Contains("AllAds: banner hidden", output);
		// Mode 1 has no unlock key set, so going back to it shows LevelLock2 again and locks are
		// refreshed on each mode change.
		Run("click Canvas PressedMissionMode 1");
		Assert.True(Shown("LevelLock2"));
	}

	[Fact]
	public void OnlyAnUnlockedLevelOpensTheVehicleScreen()
	{
		int selected = UIController.SelectedLevel;
		// Level 2 is locked in mode 1 at this point, so the click must leave the earlier selection
		// untouched.
		Run("click Canvas PressedMissionMode 1", "click LevelSelection LevelBtnClicked 2");
		Assert.False(Shown("VehicleSelection"));
		Assert.Equal(selected, UIController.SelectedLevel);
		PlayerPrefs.SetInt("UnlockLevels1", 2);
		Run("click LevelSelection LevelBtnClicked 2");
		Assert.True(Shown("VehicleSelection"));
		Assert.Equal(2, UIController.SelectedLevel);
	}

	[Fact]
	public void StoreAndFreeCashOpenOneCopyAtATime()
	{
		// Two store clicks and a free-cash click still leave a single clone, the first store.
		Run("click Canvas StoreBtnClicked", "click Canvas StoreBtnClicked", "click Canvas FreeCashBtnClicked");
		var copies = Host.Objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
		Assert.Equal("Store(Clone)", Assert.Single(copies).name);
		Assert.True(copies[0].activeInHierarchy);
		Assert.Equal("Store", Text("StoreTitle"));
		// The free-cash copy opens only after the open store copy is destroyed.
		UnityEngine.Object.Destroy(copies[0]);
		Run("click Canvas FreeCashBtnClicked");
		Assert.True(Shown("FreeCash(Clone)"));
	}

	[Fact]
	public void PurchasesGrantOnlyWhenTheStoreSaysPaid()
	{
		// Without a paid answer from InAppStore, neither the cash pack nor unlimited energy is
		// granted.
		Run("click Canvas CurrencyPack 5000", "click VehicleSelection UnlimitedEnergyClicked");
		Assert.Equal(0, Constants.GetTotalCash());
		Assert.Equal(0, PlayerPrefs.GetInt("UnlimitedEnergy"));
		// After AnswerPaid(true) the same clicks succeed, and the 5000 pack lands on a total of
		// zero.
		InAppStore.AnswerPaid(true);
		Run("click Canvas CurrencyPack 5000", "click VehicleSelection UnlimitedEnergyClicked");
		Assert.Equal(5000, Constants.GetTotalCash());
		Assert.Equal(1, PlayerPrefs.GetInt("UnlimitedEnergy"));
	}

	[Fact]
	public void MenuButtons()
	{
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, Run("click Canvas RateUsBtnClicked"));
		Run("click Canvas MoreGameBtnClicked");
		Assert.True(Shown("MoreGames"));
		Assert.Contains("AllAds: Heyzapp interstitial ad shown", Run("click Canvas ExitBtnClicked"));
		Assert.Contains("sound: button", Run("click Canvas SettingBtnClicked"));
		Assert.Contains("sound: button", Run("click Canvas DailyBonusBtnClicked"));
		Constants.setSound(1);
		// With sound switched off, a button click prints no sound line at all.
		Assert.DoesNotContain("sound:", Run("click Canvas SettingBtnClicked"));
	}

	[Fact]
	public void QuitSavesTheTime()
	{
		Assert.False(Shell.Run("quit"));
		// The time is stored as DateTime.ToBinary text, so it is parsed back with FromBinary and
		// must fall within the last minute.
		var saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("NowDate")));
		Assert.InRange(saved, DateTime.Now.AddMinutes(-1), DateTime.Now);
	}

	[Fact]
	public void BrowsingShowsOneVehicleItsLockAndPrice()
	{
		Run("click LevelSelection LevelBtnClicked 1", "wait 0.1");
		// Vehicle 0 starts owned, so no centre lock or buy button shows, while vehicle 1 is
		// locked.
		Assert.True(Shown("Vehicle0") && Shown("Stats0"));
		Assert.False(Shown("CenterLock") || Shown("BuyButton") || Shown("VehicleLock0"));
		Assert.True(Shown("VehicleLock1"));
		// Left from vehicle 0 wraps to 4 and Right from 4 returns to 0, so browsing cycles over
		// vehicles 0 to 4. The shown index is saved as SelectedVehicle even when that vehicle is
		// locked.
		Run("click VehicleSelection ArrowBtnClicked Left");
		Assert.True(Shown("Vehicle4") && Shown("Stats4") && Shown("CenterLock") && Shown("BuyButton"));
		Assert.False(Shown("Vehicle0") || Shown("Stats0"));
		Assert.Equal("10000", Text("VehiclePrice"));
		// Continue stays disabled while a locked vehicle is shown.
		Assert.False(Get<Button>("ContinueButton").interactable);
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedVehicle"));
		Run("click VehicleSelection ArrowBtnClicked Right");
		Assert.True(Shown("Vehicle0"));
		Run("click VehicleSelection DirectVehicleShow 2");
		Assert.Equal("7000", Text("VehiclePrice"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedVehicle"));
	}

	[Fact]
	public void ColourPaintsTheBodyAndPicksTheStickers()
	{
		Run("click LevelSelection LevelBtnClicked 1", "click VehicleSelection ColorClicked 5");
		// Colour 5 sets green to 0.5 and picks the Stickers1 material, while colour 2 picks
		// Stickers0, so the sticker set follows the colour index.
		Assert.Equal(0.5f, Get<MeshRenderer>("Body0").material.color.g);
		Assert.Equal("Stickers1", Get<MeshRenderer>("Stickers0").material.name);
		Assert.Equal(5, PlayerPrefs.GetInt("SelectedVehicleColor"));
		Run("click VehicleSelection ColorClicked 2");
		Assert.Equal("Stickers0", Get<MeshRenderer>("Stickers0").material.name);
	}

	[Fact]
	public void BuyingNeedsEnoughCash()
	{
		// 7000 cash buys vehicle 1 and leaves 1000, so vehicle 1 costs 6000. The remaining 1000
		// then pays for colour 0 exactly and leaves 0.
		Constants.SetTotalCash(7000);
		Run("click LevelSelection LevelBtnClicked 1", "click VehicleSelection DirectVehicleShow 1", "click VehicleSelection vehicleBuyBtnClicked");
		Assert.Equal("Do You Want To Buy It?", Text("PurchaseMsg"));
		Run("click PurchasingPopUp YesBtnClicked");
		Assert.False(Shown("PurchasingPopUp") || Shown("CenterLock") || Shown("VehicleLock1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
		Assert.Equal(1000, Constants.GetTotalCash());

		Run("click VehicleSelection ColorBuyBtnClicked 0", "click PurchasingPopUp YesBtnClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("Color_0"));
		Assert.False(Shown("ColorBuy0"));
		Assert.True(Get<Button>("Color0").interactable);
		Assert.Equal(0, Constants.GetTotalCash());

		// Vehicle 2 costs 7000, so with 0 cash the pop-up says not enough and confirming buys
		// nothing.
		Run("click VehicleSelection DirectVehicleShow 2", "click VehicleSelection vehicleBuyBtnClicked");
		Assert.Equal("Not Enough Cash!", Text("PurchaseMsg"));
		Run("click PurchasingPopUp YesBtnClicked");
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle_2"));
		Assert.True(Shown("CenterLock"));
	}

	[Fact]
	public void ContinueSpendsEnergyOrAsksForAVideo()
	{
		// With the energy at its reset value, continue opens the energy pop-up and loads nothing.
		Run("click LevelSelection LevelBtnClicked 1", "click VehicleSelection ContinueBtnClicked");
		Assert.True(Shown("EnergyPopUp"));
		Assert.False(Shown("CarsPanel") || Shown("LoadingPanel"));
		PlayerPrefs.SetFloat("Energy", 2);
		// Continue spends one unit of energy, so 2 becomes 1 and the loading panel replaces the
		// vehicle screen.
		Run("click VehicleSelection ContinueBtnClicked");
		Assert.Equal(1, PlayerPrefs.GetFloat("Energy"));
		Assert.True(Shown("LoadingPanel"));
		Assert.False(Shown("VehicleSelection"));
		InAppStore.AnswerPaid(true);
		// Once unlimited energy is bought, continue leaves the saved energy at 1.
		Run("click LevelSelection LevelBtnClicked 1", "click VehicleSelection UnlimitedEnergyClicked", "click VehicleSelection ContinueBtnClicked");
		Assert.Equal(1, PlayerPrefs.GetFloat("Energy"));
		Assert.False(Shown("VehicleSelection") || Shown("EnergyPopUp"));
	}

	[Fact]
	public void VideoGivesEnergyUntilNoneIsLeft()
	{
		Heyzap.HZIncentivizedAd.fetchFindsVideo = false;
		// Even with the fetch finding no video, the first watch gives one energy and returns to
		// the cars panel.
		Run("click LevelSelection LevelBtnClicked 1", "click VehicleSelection ContinueBtnClicked", "click VehicleSelection WatchVideoGetEnergy", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetFloat("Energy"));
		Assert.True(Shown("CarsPanel"));
		Assert.False(Shown("EnergyPopUp"));
		// Continue spends that energy, so the next continue reopens the pop-up, and this time
		// watching shows the not-available message.
		Run("click VehicleSelection ContinueBtnClicked", "click LevelSelection LevelBtnClicked 1", "click VehicleSelection ContinueBtnClicked",
			"click VehicleSelection WatchVideoGetEnergy");
		Assert.Equal("Video Not Available Check Your Internet Connection!", Text("EnergyMsg"));
		Run("click VehicleSelection BackBtnPopUp");
		Assert.True(Shown("CarsPanel"));
		Assert.False(Shown("EnergyPopUp"));
		// Cash changed on the vehicle screen shows on the menu after Back, so the menu total is
		// refreshed on return.
		Constants.SetTotalCash(40);
		Run("click VehicleSelection BackBtnClicked");
		Assert.False(Shown("VehicleSelection"));
		Assert.True(Shown("MenuCamera"));
		Assert.Equal("40", Text("TotalCash"));
	}

	[Fact]
	public void ControlSettingsMoveTheSteeringButtons()
	{
		Play(1, 1);
		// The choice can be made from the clone opened at play start or from ControlSettings.
		// Either one saves it and toggles the steering buttons.
		Run("click ControlSettings(Clone) ControlSelection buttons");
		Assert.Equal("buttons", Constants.GetVehicleControl());
		Assert.True(Shown("SteeringButtons"));
		Assert.False(Shown("ControlSettings(Clone)"));
		Run("click ControlSettings ControlSelection tilt");
		Assert.Equal("tilt", Constants.GetVehicleControl());
		Assert.False(Shown("SteeringButtons"));
	}

	[Fact]
	public void ShowcaseTurnsWithTheFingerOrSlowly()
	{
		var showcase = Shell.Find("Showcase").transform;
		float before = showcase.rotation.eulerAngles.y;
		// A drag of 30 turns the showcase by -30 × 2 × 0.8 × frameStep degrees in one frame, and
		// one idle second adds a slow turn of -2 × 0.1 = -0.2 degrees.
		Run("touch 30");
		Assert.Equal(-30 * 2 * 0.8f * Host.frameStep, showcase.rotation.eulerAngles.y - before, 3);
		before = showcase.rotation.eulerAngles.y;
		Run("wait 1");
		Assert.Equal(-2 * 0.1f, showcase.rotation.eulerAngles.y - before, 3);
	}
}
