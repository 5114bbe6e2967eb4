/*
 * Checks Constants through its static getters and setters, with a reset before each test so saved
 * values never carry over from one test to the next.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The saved settings and totals.
public class ConstantsTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one.
	/// </summary>
	public ConstantsTests() => Host.Reset();

	[Fact]
	public void SoundAndMusicStartOnAndSwitchOff()
	{
		Assert.True(Constants.isSoundOn());
		Assert.True(Constants.isMusicOn());
		Constants.setSound(1);
		Constants.setMusic(1);
		Assert.False(Constants.isSoundOn());
		Assert.False(Constants.isMusicOn());
	}

	[Fact]
	public void CashAddsAndSpendsButNeverGoesBelowZero()
	{
		// SetTotalCash adds to the total rather than replacing it: 250 then 100 gives 350, and
		// spending 1000 of the remaining 300 stops at 0.
		Constants.SetTotalCash(250);
		Constants.SetTotalCash(100);
		Assert.Equal(350, Constants.GetTotalCash());
		Constants.ConsumeTotalCash(50);
		Assert.Equal(300, Constants.GetTotalCash());
		Constants.ConsumeTotalCash(1000);
		Assert.Equal(0, Constants.GetTotalCash());
	}

	[Fact]
	public void ScoreAddsAndControlDefaultsToTilt()
	{
		Constants.SetTotalScore(170);
		Constants.SetTotalScore(100);
		Assert.Equal(270, Constants.GetTotalScore());
		Assert.Equal("tilt", Constants.GetVehicleControl());
		Constants.SetVehicleControl("buttons");
		Assert.Equal("buttons", Constants.GetVehicleControl());
	}
}
