/*
 * Checks game rules against stored progress and live play: prefs defaults and InitializeData, the
 * 24-hour notification window, the back-button stack, energy retry time, the case timer, losing,
 * ordered cases, prize tiers and pro-player achievements. Some tests call the static managers on
 * fresh prefs without booting, and others play a case through the Game helpers.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : Game
{
	[Fact]
	public void InitializeDataKeepsProgressAndAlwaysOpensCaseOne()
	{
		// With no boot, UpdateCoins still counts from the 500 default: 500 + 50 = 550.
		PlayerPrefsManager.UpdateCoins(50);
		Assert.Equal(550, PlayerPrefsManager.GetCoins());
		PlayerPrefsManager.SetHints(0);
		PlayerPrefsManager.SetLevelStatus(1, 0);
		PlayerPrefsManager.SetLevelStatus(3);
		PlayerPrefsManager.SetLevelSolved(2);
		// InitializeData keeps stored coins and a zero hint count, reopens case 1 even after its
		// status is set to 0, and keeps case 3 open. Solved and playable are separate flags, so
		// case 2 stays solved but not playable.
		PlayerPrefsManager.InitializeData();
		Assert.Equal(550, PlayerPrefsManager.GetCoins());
		Assert.Equal(0, PlayerPrefsManager.GetHints());
		Assert.True(PlayerPrefsManager.IsLevelPlayable(1));
		Assert.True(PlayerPrefsManager.IsLevelPlayable(3));
		Assert.False(PlayerPrefsManager.IsLevelPlayable(2));
		Assert.True(PlayerPrefsManager.IsLevelSolved(2));
	}

	[Fact]
	public void CoinsSpentAfterAFreshStartComeOffTheDefault()
	{
		Start();
		PlayerPrefsManager.UpdateCoins(-150);
		Assert.Equal(350, PlayerPrefsManager.GetCoins());
		Assert.Equal(10, PlayerPrefsManager.GetHints());
	}

	[Fact]
	public void NotificationCountsAsSentWithinTwentyFourHours()
	{
		Assert.False(PlayerPrefsManager.IsNotificationSent());
		// DailyReward holds a local time string; one set 23 hours ago counts as sent, and one set
		// 25 hours ago does not.
		PlayerPrefs.SetString("DailyReward", DateTime.Now.AddHours(-23).ToString());
		Assert.True(PlayerPrefsManager.IsNotificationSent());
		PlayerPrefs.SetString("DailyReward", DateTime.Now.AddHours(-25).ToString());
		Assert.False(PlayerPrefsManager.IsNotificationSent());
	}

	[Fact]
	public void BackRunsTheNewestActionThenLeavesLevelSelectOnlyWhenAllowed()
	{
		ToLevelSelect();
		string ran = string.Empty;
		BackButtonManager.Push(() => ran += "older ");
		BackButtonManager.Push(() => ran += "newer ");
		// Pushed actions run newest first, one per Escape. With none left, Escape changes scene
		// only while canGoBack is true.
		Run("key Escape", "key Escape");
		Assert.Equal("newer older ", ran);
		LevelSelectManager.level.canGoBack = false;
		Assert.DoesNotContain("[scene]", Run("key Escape"));
		LevelSelectManager.level.canGoBack = true;
		Assert.Contains("[scene] Main Menu", Run("key Escape"));
	}

	[Fact]
	public void RetryTimeStartsFromTheStoredStartTime()
	{
		Start();
		EnergySystem.energy.SaveStartTime();
		DateTime start = DateTime.Parse(PlayerPrefs.GetString("Start Time"));
		// The start time is saved before Restart and read back after it. With overHead 2, New Time
		// comes out 120 seconds after it, 60 seconds per unit.
		Restart();
		EnergySystem.energy.overHead = 2;
		EnergySystem.energy.GetRetryTime();
		EnergySystem.energy.AddOverheadTime();
		Assert.Equal(start.AddSeconds(120), DateTime.Parse(PlayerPrefs.GetString("New Time")));
	}

	[Fact]
	public void TimerCountsOnlyInPlayAndLosesOnceAtZero()
	{
		ToCase(1);
		int seconds = Timer.timer.GetRemainingTime();
		// The timer holds while pop-up 1 is open and while stopTimer is set, then loses 2 seconds
		// over a 2-second wait.
		Run("send UIManager ShowPopUp1", "wait 3");
		Assert.Equal(seconds, Timer.timer.GetRemainingTime());
		Run("send UIManager HidePopUp1");
		Timer.timer.stopTimer = true;
		Run("wait 3");
		Assert.Equal(seconds, Timer.timer.GetRemainingTime());
		Timer.timer.stopTimer = false;
		Run("wait 2");
		Assert.Equal(seconds - 2, Timer.timer.GetRemainingTime());

		// With no coins, running 5 seconds past the end keeps the time at 0, moves the state to
		// OTHER and logs one lose event, with Out of Coins as its reason.
		PlayerPrefsManager.SetCoins(0);
		string lost = Run("wait " + (seconds + 5));
		Assert.Equal(0, Timer.timer.GetRemainingTime());
		Assert.Equal(GameManager.AllGameStates.OTHER, GameManager.gameManager.currentGameState);
		Assert.Equal(2, lost.Split("Lose Scene1").Length);
		Assert.Contains("Lose Scene1 {Reason to lose= Out of Coins", lost);
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/gameLosepanel"));
	}

	[Fact]
	public void LoseEventListsTheObjectsNotFound()
	{
		ToCase(1);
		Run("tap " + Listed(0), "send UIManager HidePopUp1", "tap " + Listed(2), "send UIManager HidePopUp1");
		PlayerPrefsManager.SetCoins(0);
		// 200 seconds of overhead end the case at once. The lose event lists the unfound objects
		// 1, 3, 4 and 5 in list order, each followed by a semicolon.
		Timer.timer.overHeadForWrongClick = 200;
		string lost = Run("wait 0.5");
		Assert.Contains("Evidence not found=" + Listed(1) + ";" + Listed(3) + ";" + Listed(4) + ";" + Listed(5) + ";}", lost);
	}

	[Fact]
	public void OrderedCasesTakeTheLastListedFirstAndWrongOnesCostNothing()
	{
		// Case 3 is ordered: a tap on object 0 records nothing, shows WrongGlow and leaves the
		// time unchanged, while 5 and then 4 are accepted.
		ToCase(3);
		int seconds = Timer.timer.GetRemainingTime();
		Run("tap " + Listed(0), "wait 0.2");
		Assert.Null(GameManager.gameManager.ObjectsFound[0]);
		Assert.True(Driver.Find("WrongGlow").transform.localScale.x > 0f);
		Assert.Equal(seconds, Timer.timer.GetRemainingTime());
		Run("tap " + Listed(5), "send UIManager HidePopUp1", "tap " + Listed(4));
		Assert.NotNull(GameManager.gameManager.ObjectsFound[5]);
		Assert.NotNull(GameManager.gameManager.ObjectsFound[4]);
	}

	/// <summary>
	/// At 40 seconds left the player finishes 1st and wins 300, at 39 2nd with 200, at 19 3rd with
	/// 100. Stored coins rise by 600 at every tier, so the prize only appears in moneyInThisLevel.
	/// </summary>
	[Theory]
	[InlineData(40, "finished 1st", 300)]
	[InlineData(39, "finished 2nd", 200)]
	[InlineData(19, "finished 3rd", 100)]
	public void PrizeFollowsTheSecondsLeft(int secondsLeft, string tier, int prize)
	{
		Assert.Contains(tier, WinPartTwo("Level 1 e02", secondsLeft));
		Assert.Equal(prize + 12 * 50, GameManager.gameManager.moneyInThisLevel);
		Assert.Equal(500 + 2 * 6 * 50, PlayerPrefsManager.GetCoins());
	}

	/// <summary>
	/// Pro-player achievements unlock at ranks 0, 3 and 5 and not at rank 1. A win without a hint
	/// raises the rank by one, and a hint leaves it unchanged with no unlock.
	/// </summary>
	[Theory]
	[InlineData(0, false, "ACHIEVEMENT_ID_PRO_PLAYER_1")]
	[InlineData(3, false, "ACHIEVEMENT_ID_PRO_PLAYER_2")]
	[InlineData(5, false, "ACHIEVEMENT_ID_PRO_PLAYER_3")]
	[InlineData(1, false, null)]
	[InlineData(0, true, null)]
	public void ProPlayerAchievementsComeAtRanksZeroThreeAndFiveWithoutHints(int rank, bool useHint, string achievement)
	{
		PlayerPrefs.SetInt("NoHintNoETime", rank);
		string won = WinPartTwo("Level 1 e02", 60, useHint);
		Assert.Contains("finished 1st", won);
		if (achievement != null)
			Assert.Contains("achievement unlocked: " + achievement, won);
		else
			Assert.DoesNotContain("PRO_PLAYER", won);
		Assert.Equal(useHint ? rank : rank + 1, PlayerPrefsManager.GetProPlayerRank());
	}
}
