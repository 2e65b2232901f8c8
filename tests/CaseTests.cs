/*
 * Drives whole play-throughs of case 1 through the Game base's commands: Run feeds scripted taps,
 * drags, pinches, keys, waits and messages and returns what was printed, and Show returns a text
 * dump of an object's state for the asserts to search. The first test covers finding objects, the
 * wrong-tap penalty, the lantern, hints, zoom, pan and pausing. The second covers the timer, the
 * offer of more time, losing and the retry wait. The third plays scene two, places the evidence
 * and wins. Results are read from the plugin stubs' printed lines and from PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class CaseTests : Game
{
	[Fact]
	public void FindsCostsLanternHintsZoomPanAndPause()
	{
		ToCase(1);
		Assert.Contains("text=\"" + Listed(0) + "\"", Show("UIManager/ObjectsNameButtons1/myLabel"));
		int seconds = Timer.timer.GetRemainingTime();
		Assert.Contains("[audio] correctObjectSound", Run("tap " + Listed(0), "wait 1"));
		// Points are ten per second left on the clock, read just before the tap; for example, 115
		// seconds gives 1150.
		Assert.Equal(10 * seconds, LevelSelectManager.level.currentPoints);
		Assert.Contains("sprite=object_name_cross", Show("UIManager/ObjectsNameButtons1/myCrossMark"));
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/popUpPanel1"));
		Run("send UIManager HidePopUp1");

		seconds = Timer.timer.GetRemainingTime();
		Assert.Contains("[audio] wrongObjectSound", Run("tap Background"));
		// A wrong tap costs three seconds.
		Assert.Equal(seconds - 3, Timer.timer.GetRemainingTime());
		Vector3 at = Camera.main.WorldToScreenPoint(Driver.Find(Listed(1)).transform.position);
		// A drag that starts on the second listed object and moves 200 pixels is not a tap, so the
		// object stays unfound and no time is lost.
		Run(string.Format("drag {0} {1} {2} {1}", at.x, at.y, at.x + 200));
		Assert.Null(GameManager.gameManager.ObjectsFound[1]);
		Assert.Equal(seconds - 3, Timer.timer.GetRemainingTime());

		Run("tap Lantern", "wait 1");
		// The lantern lifts the darkness to 0.6 alpha, hides itself and loses its collider, so it
		// cannot be tapped again.
		Assert.Equal(0.6f, Find<SpriteRenderer>("DarkBG").color.a, 3);
		Assert.Equal(0f, Find<SpriteRenderer>("Lantern").color.a, 3);
		Assert.Null(Driver.Find("Lantern").collider2D);

		Assert.Contains("[flurry] Hint Used {Case=1, Scene=1}", Run("send GameManager Hint"));
		Vector3 hinted = Driver.Find("HintParticles").transform.position;
		// The hint particles sit at the x and y of one of the objects to find, and one hint is
		// spent, leaving 9.
		Assert.Contains(GameManager.gameManager.allObjectsToFind, o => o.transform.position.x == hinted.x && o.transform.position.y == hinted.y);
		Assert.Equal(9, PlayerPrefsManager.GetHints());
		Assert.Contains("text=\"9\"", Show("UIManager/numberOfHintsLeftLabel"));

		Run("pinch 100");
		// Pinching out by 100 gives 520, and a large pinch in stops at 300; the up arrow then adds
		// 10.
		Assert.Equal(520f, Camera.main.orthographicSize);
		Run("pinch -1000");
		Assert.Equal(300f, Camera.main.orthographicSize);
		Run("key UpArrow");
		Assert.Equal(310f, Camera.main.orthographicSize);
		Vector3 before = Camera.main.transform.position;
		Run("drag 640 360 400 360", "wait 1");
		// Dragging the view to the left moves the camera to the right.
		Assert.True(Camera.main.transform.position.x > before.x);

		Run("focus false", "wait 1");
		// Losing focus pauses the game at time scale 0 and opens the pause menu.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("LevelSelectManager/pauseMenuPanel"));
		// After resuming, Escape opens the quit popup; a second Escape closes it and time runs
		// again.
		Run("send LevelSelectManager ResumeLevel", "key Escape", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/quitGamePopUpPanel"));
		Run("key Escape", "wait 1");
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("UIManager/quitGamePopUpPanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("[scene] Level Select", Run("send LevelSelectManager GoToCaseSelect"));

		// Leaving for case select from the pause menu must restore the time scale to 1.
		Run("send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel", "wait 0.5", "send UIManager ShowPauseMenuPanel", "send LevelSelectManager GoToCaseSelect", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TimeRunsAfterBriefingOffersMoreAndLoses()
	{
		ToLevelSelect();
		PlayerPrefsManager.SetTutorialPlayed(1);
		Run("send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel", "wait 5");
		// After 5 seconds the timer still reads 120, because the clock waits until the intro panel
		// is hidden.
		Assert.Equal(120, Timer.timer.GetRemainingTime());
		Run("send UIManager HideLevelIntroPanel", "wait 119");
		// With one second left, the offer of 60 more seconds appears.
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/increaseTimePanel"));
		Assert.Contains("Extend time by   60   Seconds ?", Show("UIManager/increaseTimePanel/Part3"));
		int seconds = Timer.timer.GetRemainingTime();
		Run("send UIManager IncreaseTime");
		Assert.Equal(seconds + 60, Timer.timer.GetRemainingTime());
		// Taking the extra time spends coins, leaving 350.
		Assert.Equal(350, PlayerPrefsManager.GetCoins());

		// The added time runs out and the offer is declined, so the level is lost within the next
		// 5 seconds.
		Run("wait 64", "send UIManager HideShowIncreaseTimePanel");
		// Signing in first makes the loss submit a score of 0.
		LeaderboardInterface.instance.Authenticate();
		string lost = Run("wait 5");
		Assert.Contains("[flurry] Case 1 - Lose Scene1 {Reason to lose=Time out, Evidence not found=", lost);
		Assert.Contains("[play games] score 0 submitted", lost);
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/gameLosepanel"));

		Run("send UIManager ShowInstantReplayPanel", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/instantRetryPanel"));
		// The first retry counts one overhead and waits about 60 seconds.
		AssertRetryWait(1);
		Run("send UIManager OnCasesSelect", "wait 0.5");
		PlayCase(1);
		Run("wait 120", "send UIManager HideShowIncreaseTimePanel", "wait 5");
		// Five seconds after the loss, the second retry's countdown reads under a minute, such as
		// 00:00:55.
		Assert.Matches("text=\"00:00:5\\d", Show("UIManager/timeLeftToRetryLabel"));
		Run("send UIManager ShowInstantReplayPanel");
		// The second retry counts two overheads and waits about 120 seconds.
		AssertRetryWait(2);

		// With the minimum retry time at 0, instant replay loads scene one straight away.
		Run("send EnergySystem minRetryTime 0", "send UIManager OnCasesSelect", "wait 0.5");
		PlayCase(1);
		FindAll();
		Run("send UIManager HideLevelIntroPanel", "wait 121", "send UIManager HideShowIncreaseTimePanel", "wait 5");
		Assert.Contains("[scene] Level 1 e01", Run("send UIManager ShowInstantReplayPanel", "wait 0.5"));
	}

	static void AssertRetryWait(int retries)
	{
		Assert.Equal(retries, PlayerPrefs.GetInt("Retry Overhead"));
		double wait = (DateTime.Parse(PlayerPrefs.GetString("New Time")) - DateTime.Parse(PlayerPrefs.GetString("Start Time"))).TotalSeconds;
		// The stored start and new times must lie 60 seconds apart per retry, up to one second
		// less; for example, two retries give 119 to 120.
		Assert.InRange(wait, 60 * retries - 1, 60 * retries);
	}

	[Fact]
	public void PartTwoPlacesEvidenceAndWinsTheCase()
	{
		// The promo server gets the shipped settings with the interstitial frequency at 2 instead
		// of 3, and the win below expects an interstitial.
		WithServer(shippedInit.Replace("\"interstitial_freq\": 3", "\"interstitial_freq\": 2"));
		ToCase(1);
		Run("send GameManager OnQuit", "wait 0.5", "send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel", "send UIManager HideLevelIntroPanel", "wait 1.5");
		// Finding every object in scene one loads scene two.
		Assert.Contains("[scene] Level 1 e02", FindAll());
		Run("send UIManager HideLevelIntroPanel", "wait 1.5");
		FindAll();
		Assert.Contains("All the evidence is in.", Show("UIManager/popUpLabel2"));
		Run("send UIManager HidePopUp2", "wait 0.5");
		Assert.Contains("active=True", Show("EvidenceVerificationGameManager"));

		// Card0 does not belong at 1, so the misplaced notice shows.
		Run("drop Card0 1", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0) text=\"This clue does not belong here.\"", Show("wrongObjectPlacedNotification"));
		Run("tap Card1", "wait 1");
		Assert.Contains("text=\"What the Letter tells of the case.\"", Show("EvidenceVerificationGameManager/clueDescriptionLabel"));
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("EvidenceVerificationGameManager/infoPanel"));
		Run("send EvidenceVerificationGameManager ShowCaseNotes", "wait 1");
		Assert.Contains("position=(0.0, 0.0, 0.0) scale=(1.0, 1.0, 1.0)", Show("EvidenceVerificationGameManager/caseNotesPanel"));
		// With each card n at n, the culprit's photo and the OK button appear, and the notes panel
		// moves off to x -4000.
		Run("drop Card0 0", "drop Card1 1", "drop Card2 2", "wait 1");
		Assert.Contains("active=True", Show("enemyPhoto"));
		Assert.Contains("active=True", Show("okButton"));
		Assert.Contains("position=(-4000.0, 0.0, 0.0)", Show("EvidenceVerificationGameManager/caseNotesPanel"));

		LeaderboardInterface.instance.Authenticate();
		int points = LevelSelectManager.level.currentPoints;
		Run("send EvidenceVerificationGameManager OnOK");
		// After OK, the clue title slides off to x 2000 and the culprit title takes its place.
		Assert.Contains("position=(2000.0, 0.0, 0.0)", Show("UIManager/ClueTitle"));
		Assert.Contains("active=True position=(0.0, 0.0, 0.0) scale=(1.0, 1.0, 1.0) sprite=Title_culprit", Show("UIManager/CulpritTitle"));
		string won = Run("send UIManager HidePopUp1", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/gameWinPanel"));
		Assert.Contains("text=\"" + points + "\"", Show("UIManager/gameWinPointsInThisLevelLabel"));
		Assert.Contains("[ads] interstitial shown", won);
		Assert.Contains("finished 1st", won);
		Assert.Contains("achievement unlocked: YOUR_ACHIEVEMENT_ID_DETECTIVE_IN_TRAINING", won);
		Assert.Contains("[play games] score " + points + " submitted", won);
		// Winning leaves 1100 coins, stores this level's points, marks case 1 solved and opens
		// case 2.
		Assert.Equal(1100, PlayerPrefsManager.GetCoins());
		Assert.Equal(points, PlayerPrefsManager.GetPoints());
		Assert.True(PlayerPrefsManager.IsLevelSolved(1));
		Assert.True(PlayerPrefsManager.IsLevelPlayable(2));
		Run("send UIManager GotoLevelSelect", "wait 0.5");
		// Level select shows case 2 open while case 3 stays closed.
		Assert.Contains("active=True", Show("LevelButton2/Open"));
		Assert.Contains("active=False", Show("LevelButton3/Open"));
	}
}
