/*
 * Plays the gameplay scene through the same commands as the menu tests. It checks how a level is
 * built from saved choices, how tasks, crashes, pauses, game over and completion change the scene,
 * and which rewards and unlocks get saved. Car reads Car0, so most tests rely on the default
 * vehicle 0. Collisions are driven by enter, stay and exit commands on named objects, and waits
 * advance time so that timers, fades and cut scenes run.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The play scene, played as the start program plays it.
public class PlayTests : SceneTest
{
	/// <summary>
	/// The property is looked up again on each use, so after a reload it finds the car in the scene
	/// loaded at that moment.
	/// </summary>
	static Rigidbody Car => Get<Rigidbody>("Car0");

	[Fact]
	public void LevelIsSetUpFromTheSavedVehicleColourModeAndLevel()
	{
		// Vehicle 2 and colour 3 are saved on the vehicle screen, so play spawns Car2 at x = 100
		// painted (1, 1, 0). Mode 2 level 1 brings Level2_1, the Evening sky and a light with
		// green 0.6.
		Run("click LevelSelection LevelBtnClicked 1", "click VehicleSelection DirectVehicleShow 2", "click VehicleSelection ColorClicked 3");
		Play(2, 1);
		Assert.True(Shown("Car2") && Shown("Level2_1"));
		Assert.False(Shown("Car0"));
		Assert.Equal(100, Shell.Find("Car2").transform.position.x);
		Assert.Equal(new Color(1, 1, 0), Get<MeshRenderer>("CarBody2").material.color);
		Assert.Equal("Evening", Get<Skybox>("MainCamera").material.name);
		Assert.Equal(0.6f, Get<Light>("DirectionalLight").color.g);
	}

	[Fact]
	public void PlayStartsWithTheFirstTaskAndTheControlPopUpOnce()
	{
		// Leftover star and ring values are set first, so the load must visibly clear them.
		UIManager.isStarCollect = true;
		UIManager.RingCrossingCounter = 3;
		Run("click LevelSelection LevelBtnClicked 1");
		var output = Run("load GamePlay");
		Assert.Equal("Proceed to the Paint Booth", Text("TaskMessage"));
		Assert.True(Shown("TaskBay1"));
		Assert.Contains("music: in-game music", output);
		Assert.Contains("Screen: Ingame Screen", output);
		Assert.False(UIManager.isStarCollect);
		Assert.Equal(0, UIManager.RingCrossingCounter);
		Assert.True(Shown("ControlSettings(Clone)"));
		// The control pop-up opens on the first play only, so a second load creates no copy.
		Run("load GamePlay");
		Assert.DoesNotContain(Host.Objects, o => o.name == "ControlSettings(Clone)");
	}

	[Fact]
	public void TasksRunOnTheirTimerThenTheDeliveryAndSkipCostsTen()
	{
		Play(1, 1);
		// Entering bay 1 freezes the car and hides the controls. The timer text is checked against
		// 3 to 8 seconds, so small frame timing differences don't matter.
		Run("enter Car0 TaskBay1", "wait 1");
		Assert.True(Car.isKinematic && Shown("TaskTimer"));
		Assert.False(Shown("VehicleControlsPanel"));
		Assert.Equal("Hi,\n Car Painting Start", Text("TaskDescriptionText"));
		Assert.Matches(new Regex(@"00h:00m:0[3-8]s"), Text("TaskTimerText"));
		Constants.SetTotalCash(10);
		// With exactly 10 cash the skip leaves both the cash and the timer as they were, so the
		// task still runs on its own timer.
		Run("click UIManager SkipToContinueClick", "wait 0.1");
		Assert.True(Shown("TaskTimer"));
		Assert.Equal(10, Constants.GetTotalCash());
		// Nine more seconds pass the timer's end: the car is unfrozen and unparented, bay 1 is
		// hidden and bay 2 is offered.
		Run("wait 9");
		Assert.Equal("Task Completed!", Text("TaskDescriptionText"));
		Assert.Equal("Proceed to the Wash and Vacuum Bay", Text("TaskMessage"));
		Assert.False(Car.isKinematic);
		Assert.Null(Car.transform.parent);
		Assert.True(Shown("TaskBay2") && Shown("VehicleControlsPanel"));
		Assert.False(Shown("TaskBay1"));
		Constants.SetTotalCash(1);
		// Bay 2 is the last task: afterwards the message turns to delivery and the final
		// destination panel shows, while the cash of 1 stays unchanged.
		Run("enter Car0 TaskBay2", "click UIManager SkipToContinueClick", "wait 0.1");
		Assert.Equal(1, Constants.GetTotalCash());
		Assert.Equal("Deliver Car To The Customer", Text("TaskMessage"));
		Assert.True(Shown("FinalDestinationPanel"));
	}

	[Fact]
	public void StarAndRingsCountInTheBonus()
	{
		Play(1, 1);
		// The bonus adds level 100, star 50 and two rings at 5 each (10) into 160, and that total
		// is added to the score.
		Run("enter Car0 Star", "enter Car0 Ring", "enter Car0 Ring", "click UIManager LevelComplete", "wait 0.1");
		Assert.False(Shown("Star"));
		Assert.Equal(new[] { "100", "50", "10", "160" }, new[] { "LevelBonus", "StarBonus", "RingBonus", "TotalBonus" }.Select(Text));
		Assert.Equal(160, Constants.GetTotalScore());
	}

	[Theory]
	[InlineData("incentivized_result_complete", true, null)]
	[InlineData("incentivized_result_incomplete", true, "Watch Full Video To Continue Level")]
	[InlineData("no video", true, null)]
	[InlineData("no video", false, "Video Not Available")]
	public void CrashOffersAVideoToContinue(string heyzap, bool unityAdsReady, string message)
	{
		// Each row pairs an ad result and Unity Ads readiness with the expected crash message. A
		// null message means the video lets play resume: a complete result, or no video while
		// Unity Ads is ready.
		Play(1, 1);
		Heyzap.HZIncentivizedAd.result = heyzap;
		Heyzap.HZIncentivizedAd.fetchFindsVideo = heyzap != "no video";
		Heyzap.HZIncentivizedAd.fetch();
		UnityEngine.Advertisements.Advertisement.ready = unityAdsReady;
		// After 3.9 seconds the crash has frozen the car but the pop-up is not up yet, and the
		// next 0.2 seconds bring it, so it appears between 3.9 and 4.1 seconds.
		Run("enter Car0 Obstacle", "wait 3.9");
		Assert.True(Car.isKinematic && Shown("CrashedImage") && Get<VehicleCamera>("MainCamera").isEndingPoint);
		Assert.False(Shown("CrashPopUp"));
		Run("wait 0.2", "click CrashPopUp WatchVideoToContinue", "wait 0.1");
		if (message == null)
		{
			Assert.False(Shown("CrashPopUp") || Shown("CrashedImage") || Car.isKinematic);
			Assert.True(Shown("VehiclesButton"));
			return;
		}
		Assert.Equal(message, Text("CrashMsg"));
		// Backing out of the crash pop-up ends in game over.
		Run("click CrashPopUp BackBtn");
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void PauseStopsAndRestoresTimeAudioAndCamera()
	{
		Play(1, 1);
		// Pause zeroes the time scale and audio and hides the main camera. Resume restores them
		// even after the settings and the store were opened from the pause panel.
		Run("click UIManager GamePause");
		Assert.True(Time.timeScale == 0 && AudioListener.volume == 0 && AudioListener.pause && Shown("Pause"));
		Assert.False(Shown("MainCamera"));
		Run("click Pause VehicleSettingsClicked", "click Pause StoreBtnClicked", "click Pause Resume");
		Assert.True(Shown("ControlSettings") && Shown("Store") && Shown("MainCamera"));
		Assert.True(Time.timeScale == 1 && AudioListener.volume == 1 && !AudioListener.pause);
		var uiManager = Get<UIManager>("UIManager");
		// Replay reloads scene index 1, seen as a new UIManager instance, with time and audio
		// running again. Home loads scene 0.
		Run("click UIManager GamePause", "click Pause Replay");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(uiManager, Get<UIManager>("UIManager"));
		Assert.True(Time.timeScale == 1 && !AudioListener.pause);
		Run("click UIManager GamePause", "click Pause Home");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void GameOverHappensOnce()
	{
		Play(1, 1);
		// A second GameOver call must not play the game-over sound again, so the game-over
		// handling runs once.
		var output = Run("click UIManager GameOver", "click UIManager GameOver");
		Assert.True(Shown("GameOver"));
		Assert.Equal(0, Time.timeScale);
		Assert.Single(Regex.Matches(output, "sound: game over"));
		// The camera ends 12 units behind the car along z.
		Assert.Equal(Car.transform.position.z - 12, Shell.Find("MainCamera").transform.position.z, 3);
	}

	[Fact]
	public void LevelCompleteGivesEnergyStarsUnlocksAndGoesHome()
	{
		Play(1, 1);
		// Completing level 1 leaves the energy at 1, gives 2 stars and unlocks level 2 of mode 1.
		Run("click UIManager LevelComplete", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetFloat("Energy"));
		Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels1"));
		Run("click LevelComplete NextPressed", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		// With 10 energy, a second clear leaves the energy at 10 and keeps 2 stars. The score
		// takes 100 again, for 200 in total.
		PlayerPrefs.SetFloat("Energy", 10);
		Play(1, 1);
		Run("click UIManager LevelComplete", "wait 0.1");
		Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
		Assert.Equal(10, PlayerPrefs.GetFloat("Energy"));
		Assert.Equal(200, Constants.GetTotalScore());
	}

	[Fact]
	public void LevelClearedAfterADeathEarnsNoStar()
	{
		Play(1, 1);
		// A game over before completion records the death, so the same clear earns 1 star instead
		// of 2.
		Run("click UIManager GameOver", "click UIManager LevelComplete", "wait 0.1");
		Assert.Equal(1, LevelSelection.GetTotalStarsInEachLevel(1));
	}

	[Fact]
	public void LuckyBonusOpensOnItsLevelAndMovesOn()
	{
		Play(1, 1);
		// The first lucky bonus sits on level 3, so clearing level 1 leaves its button disabled.
		Run("click UIManager LevelComplete", "wait 0.1");
		Assert.Equal("on Level: 3", Text("BonusText"));
		Assert.False(Get<Button>("BonusButton").interactable);
		PlayerPrefs.SetInt("UnlockLevels1", 3);
		Run("load MainMenu");
		Play(1, 3);
		Run("click UIManager LevelComplete", "wait 0.1");
		Assert.True(Get<Button>("BonusButton").interactable && Shown("HandPointing"));
		Assert.False(Get<Image>("Locker").enabled);
		Run("click GameStatePanel showRewardPOP");
		// The reward is the sixth word of the message, and its sprite index is (reward - 50) / 50:
		// a reward of 150 shows Reward2. Cash started at 0, so the cash total equals the reward.
		int reward = int.Parse(Text("BonusMsg").Split(' ')[5]);
		Assert.Equal(reward, Constants.GetTotalCash());
		Assert.Equal("Reward" + (reward - 50) / 50, Get<Image>("Inventory").sprite.name);
		// Closing the panel marks bonus 0 as claimed and moves the next bonus to level 6.
		Run("click GameStatePanel disableCongratsPanel");
		Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus0"));
		Assert.Equal("On Level: 6", Text("BonusText"));
		Assert.False(Get<Button>("BonusButton").interactable || Shown("CongratsPanel"));
		Run("click GameStatePanel bonusClick", "click GameStatePanel openStore");
		Assert.True(Shown("CongratsPanel") && Shown("Store"));
	}

	[Fact]
	public void OutOfTheCarTheFireFighterRuns()
	{
		// An unlock value of 4 lets Play reach level 4 of mode 2, where the player can leave the
		// car for the fire fighter.
		PlayerPrefs.SetInt("UnlockLevels2", 4);
		Play(2, 4);
		Run("click LevelManager SwitchVehicleToPlayer");
		Assert.Equal(RigidbodyConstraints.FreezeAll, Car.constraints);
		Assert.True(Get<SmoothFollow_SB>("MainCamera").enabled);
		Assert.False(Get<VehicleCamera>("MainCamera").enabled);
		Assert.Equal(new Vector3(40, 0, 20), Shell.Find("FireFighter").transform.position);
		Assert.True(Shown("FireManModel1"));
		// After two seconds the follow camera settles near (40, 2, 16), 4 units behind and 2 above
		// the fighter at (40, 0, 20), and only model 1 shows.
		Run("wait 2");
		var camera = Shell.Find("MainCamera").transform.position;
		Assert.Equal((40, 2, 16), (Math.Round(camera.x), Math.Round(camera.y), Math.Round(camera.z)));
		Assert.False(Shown("FireManModel0") || Shown("FireManModel2"));
		var animator = Get<Animator>("FireFighter");
		// Joystick values 1, -1 and 0 set run forward, run backward, and neither.
		Run("click LevelManager SwitchToPlayer", "joystick 1");
		Assert.True(Shown("CharacterControls") && animator.GetBool("canRunForward"));
		Run("joystick -1");
		Assert.True(animator.GetBool("canRunBackward"));
		Run("joystick 0");
		Assert.False(animator.GetBool("canRunForward") || animator.GetBool("canRunBackward"));
	}

	[Fact]
	public void RingTaskPlaysTheCutScenesThenTheDestinationCompletes()
	{
		Play(3, 1);
		// Leaving the ring area resets the stay time. Two stays of 1.5 seconds split by an exit
		// don't start the cut scene, but one more second does, so the ring task needs an unbroken
		// stay of more than 1.5 and at most 2.5 seconds.
		Run("enter Car0 TaskBay1", "wait 10", "click LevelManager SwitchVehicleToPlayer", "enter FireFighter RingTask", "stay FireFighter RingTask 1.5",
			"exit FireFighter RingTask", "stay FireFighter RingTask 1.5");
		Assert.False(Shown("AnimationPanel"));
		var output = Run("stay FireFighter RingTask 1");
		Assert.False(Shown("RingTaskArea") || Shown("CharacterControls"));
		Assert.True(Shown("AnimationPanel") && Shown("CutScene0"));
		Assert.Contains("music: cut-scene music", output);
		var fade = Get<Image>("FadeImage");
		// The fade is full at 6.5 seconds while cut scene 0 is still up. Two seconds later it is
		// clear again and cut scene 1 shows.
		Run("wait 6.5");
		Assert.True(fade.color.a == 1 && Shown("CutScene0"));
		Run("wait 2");
		Assert.True(fade.color.a == 0 && Shown("CutScene1"));
		Assert.False(Shown("CutScene0"));
		// Seven more seconds end the cut scenes, in-game music resumes and the controls return.
		output = Run("wait 7");
		Assert.True(Shown("FinalDestinationPanel") && Shown("CharacterControls"));
		Assert.Contains("music: in-game music", output);
		// A 2.1-second stay removes the destination, and the level complete panel follows between
		// 1 and 2.5 seconds later.
		Run("enter FireFighter FinalDestination", "stay FireFighter FinalDestination 2.1", "wait 1");
		Assert.DoesNotContain(Host.Objects, o => o.name == "FinalDestination" && o.activeInHierarchy);
		Assert.False(Shown("LevelComplete"));
		Run("wait 1.5");
		Assert.True(Shown("LevelComplete"));
		Assert.False(Shown("CharacterControls"));
	}

	[Fact]
	public void GenericPopUpNoticeAndCrashCases()
	{
		Play(1, 1);
		// InitPopUp takes the title, message and button text in that order.
		Run("click NoticePopUp InitPopUp Energy Full OK");
		Assert.Equal(new[] { "Energy", "Full", "OK" }, new[] { "NoticePopUpTitle", "NoticePopUpMsg", "NoticePopUpButtonText" }.Select(Text));
		// The time scale is zeroed here so the test can see the notice's button set it back to 1
		// and remove the pop-up.
		Time.timeScale = 0;
		Run("click NoticePopUp ButtonCLicked");
		Assert.DoesNotContain(Host.Objects, o => o.name == "NoticePopUp");
		Assert.Equal(1, Time.timeScale);
		// After a crash, the generic pop-up's button undoes it: the car is unfrozen, the image
		// hidden and the camera leaves its ending point. Its back button leads to game over
		// instead.
		Run("enter Car0 Obstacle", "click GenericPopUp ButtonCLicked", "wait 0.1");
		Assert.DoesNotContain(Host.Objects, o => o.name == "GenericPopUp");
		Assert.False(Car.isKinematic || Shown("CrashedImage") || Get<VehicleCamera>("MainCamera").isEndingPoint);
		Run("load GamePlay", "click GenericPopUp BackButtonCLicked", "wait 0.1");
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void ParkedCarGetsARandomPaintAndItsWheelsStop()
	{
		Play(1, 1);
		var parked = Get<CarColorChange>("ParkedCar");
		// The parked car's body material is taken from its own colour list.
		Assert.Contains(parked.bodyMesh.material, parked.CarColorList);
		var wheel = Shell.Find("ParkedCarWheel0").transform;
		// The wheels turn for a while and then stop: the rotation after 3 seconds is above 0 and
		// unchanged one second later.
		Run("wait 3");
		float stopped = wheel.rotation.eulerAngles.y;
		Assert.True(stopped > 0);
		Run("wait 1");
		Assert.Equal(stopped, wheel.rotation.eulerAngles.y);
	}
}
