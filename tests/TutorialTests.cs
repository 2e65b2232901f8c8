/*
 * These xUnit tests drive the game's tutorial through the script driver inherited from Game: Run
 * sends messages, waits and drops cards, and its output contains the scene names checked here,
 * while Show returns an object's state as text. Each test reaches level select, then walks the
 * tutorial popups by reading a message and pressing Btn_Ok. Between steps it checks crossed object
 * labels, camera zoom, game state and the timer.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Game
{
	/// <summary>
	/// Loads case one from level select and hides its intro panel. The returned Run output lets
	/// callers check that the "Tutorial e01" scene loaded.
	/// </summary>
	string StartTutorial()
	{
		ToLevelSelect();
		return Run("send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel", "wait 0.5", "send UIManager HideLevelIntroPanel", "wait 2.5");
	}

	/// <summary>
	/// The message is read before Btn_Ok is pressed, so the returned text belongs to the step just
	/// dismissed. The settings tutorial passes EviPopUpBox instead of the default box.
	/// </summary>
	string Step(string box = "TutorialPopUpBox")
	{
		string message = Show(box + "/messageLabel");
		Run("send " + box + " Btn_Ok", "wait 2.5");
		return message;
	}

	/// <summary>
	/// True when the label at this index shows the cross-mark sprite.
	/// </summary>
	static bool Crossed(int index)
	{
		return GameManager.gameManager.objLabels[index].myCrossMark.spriteName == "object_name_cross";
	}

	[Fact]
	public void FirstPlayOfCaseOneTeachesBothScenesAndWinsTheCase()
	{
		Assert.Contains("[scene] Tutorial e01", StartTutorial());
		Assert.Contains("Ready to search the crime", Step());
		Assert.True(Crossed(2));
		Assert.Contains("A clue object will reveal", Step());
		Assert.True(Crossed(5));
		Assert.Contains("text=\"A clue! Read it well.\"", Show("UIManager/popUpLabel1"));
		Run("send UIManager HidePopUp1", "wait 2.5");
		// The wrong-tap glow must share WrongItem's x position.
		Vector3 glow = Driver.Find("WrongGlow").transform.position;
		Assert.Equal(Driver.Find("WrongItem").transform.position.x, glow.x);
		Assert.Contains("a wrong tap will", Step());
		// The size differs from 530 before the zoom step is dismissed and equals 530 after it.
		Assert.NotEqual(530f, Camera.main.orthographicSize);
		Assert.Contains("You can zoom into the", Step());
		Assert.Equal(530f, Camera.main.orthographicSize);
		Assert.Contains("tap on Hints", Step());
		Assert.True(Crossed(1));
		Assert.Contains("Now find the remaining objects.", Step());
		Assert.Equal(GameManager.AllGameStates.INGAME, GameManager.gameManager.currentGameState);
		// The range allows for one second of timer ticking.
		Assert.InRange(Timer.timer.GetRemainingTime(), 117, 118);

		// Clearing the first scene loads e02, and a second FindAll runs after that scene's intro
		// panel is hidden.
		Assert.Contains("[scene] Tutorial e02", FindAll());
		Run("send UIManager HideLevelIntroPanel", "wait 1.5");
		FindAll();
		Run("send UIManager HidePopUp2", "wait 2");
		Assert.Contains("Now put together the clues", Step());
		Assert.Contains("drag the\\nobject to the correct", Step());
		Assert.Contains("check the case\\nnotes", Step());
		Assert.Contains("Alas! A wrong combination", Step());
		Assert.Equal(GameManager.AllGameStates.VERIFICATION_GAME, GameManager.gameManager.currentGameState);
		// Dropping each card on the target matching its index and confirming solves case one and
		// opens case two.
		Run("drop Card0 0", "drop Card1 1", "drop Card2 2", "wait 0.5", "send EvidenceVerificationGameManager OnOK", "send UIManager HidePopUp1", "wait 0.5");
		Assert.True(PlayerPrefsManager.IsLevelSolved(1));
		Assert.True(PlayerPrefsManager.IsLevelPlayable(2));
	}

	[Fact]
	public void SkipBeforeTheEvidenceStepPlaysOnAndAtItLeavesTheDeliveryPaused()
	{
		StartTutorial();
		Run("wait 10", "send TestScriptII BtnSkip", "wait 2");
		Assert.Equal(GameManager.AllGameStates.INGAME, GameManager.gameManager.currentGameState);
		// After skipping, exactly 118 seconds remain.
		Assert.Equal(118, Timer.timer.GetRemainingTime());
		Assert.Contains("active=False", Show("SkipButton"));
		Assert.Contains("active=True", Show("Pause Button"));

		Assert.Contains("[scene] Tutorial e02", FindAll());
		Run("send UIManager HideLevelIntroPanel", "wait 1.5");
		FindAll();
		Run("send UIManager HidePopUp2", "wait 2");
		Assert.Contains("Now put together the clues", Show("TutorialPopUpBox/messageLabel"));
		// Skipping at the evidence step leaves the game in SCENE_DELIVERY with time stopped, yet
		// the cards can still be dropped to solve the case.
		Run("send TestScriptII BtnSkip", "wait 1");
		Assert.Equal(GameManager.AllGameStates.SCENE_DELIVERY, GameManager.gameManager.currentGameState);
		Assert.Equal(0f, Time.timeScale);
		Run("drop Card0 0", "drop Card1 1", "drop Card2 2", "wait 0.5", "send EvidenceVerificationGameManager OnOK", "send UIManager HidePopUp1", "wait 0.5");
		Assert.True(PlayerPrefsManager.IsLevelSolved(1));
	}

	[Fact]
	public void TutorialFromSettingsRunsItsStepsThenReturnsToCaseSelect()
	{
		ToLevelSelect();
		Assert.Contains("[scene] Tutorial_Setting", Run("send LevelSelectManager LoadTutorialLevel", "wait 1.5"));
		Assert.Contains("Ready to search the crime", Step());
		Assert.Contains("A clue object will reveal", Step());
		Assert.True(Crossed(2));
		Assert.True(Crossed(5));
		// The settings tutorial shows this popup on AutoTutorial rather than on UIManager.
		Run("send AutoTutorial HidePopUp1", "wait 1.5");
		Assert.Contains("a wrong tap will", Step());
		Assert.Contains("You can zoom into the", Step());
		Assert.Contains("tap on Hints", Step());
		Assert.True(Crossed(1));
		Assert.Contains("active=True", Show("EvidenceVerificationGameManager"));
		Assert.Contains("Now put together the clues", Step("EviPopUpBox"));
		Assert.Contains("drag the\\nobject to the correct", Step("EviPopUpBox"));
		Assert.Contains("check the case\\nnotes", Step("EviPopUpBox"));
		Assert.Contains("Alas! A wrong combination", Show("EviPopUpBox/messageLabel"));
		Assert.Contains("[scene] Level Select", Run("send EviPopUpBox Btn_Ok"));

		// Skipping straight after reloading the tutorial also returns to level select.
		Run("send LevelSelectManager LoadTutorialLevel", "wait 0.5");
		Assert.Contains("[scene] Level Select", Run("send AutoTutorial BtnSkip"));
	}
}
