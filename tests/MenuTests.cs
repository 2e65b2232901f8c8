/*
 * Drives the boot sequence, main menu, case select, options panel and diary through Run and Show,
 * then checks printed lines, stored prefs and object state. Each test starts from an empty
 * persistent data folder. Restart keeps that folder, so the second boot shows what a first session
 * left behind, such as a remembered sign-in.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void BootStoresDefaultsAndSignsInWhenSignedInBefore()
	{
		// The server is started so that device registration has somewhere to go and the boot
		// output carries the server's receipt line.
		WithServer();
		string boot = Start();
		Assert.Contains("[play games] init, debug log on", boot);
		Assert.Contains("[notification] \"DBB: ", boot);
		Assert.Contains("\" in 86400 s", boot);
		Assert.Matches("server\\] /android_devices/add received \\?registration_id=\\w+&app_id=47", boot);
		// 17 is the length of "[scene] Main Menu", so the slice ends right after its first
		// appearance; if the scene line is missing, IndexOf gives -1 and the check fails.
		Assert.EndsWith("[scene] Main Menu", boot.Substring(0, boot.IndexOf("[scene] Main Menu") + 17));
		// A first boot does not sign in to play games on its own.
		Assert.DoesNotContain("signed in", boot);
		// The prefs command lists stored values; a fresh boot writes 500 coins and 10 hints, opens
		// Level1 and leaves Level2 locked.
		string prefs = Run("prefs");
		Assert.Contains("Coins = 500", prefs);
		Assert.Contains("Hints = 10", prefs);
		Assert.Contains("Level1 = 1", prefs);
		Assert.Contains("Level2 = 0", prefs);

		// Signing in once is remembered across Restart. The notification is not scheduled again,
		// because one was sent under 24 hours earlier.
		Run("send MainMenuManager Authenticate");
		string again = Restart();
		Assert.Contains("[play games] signed in", again);
		Assert.DoesNotContain("[notification]", again);
	}

	[Fact]
	public void MainMenuNamePanelGoQuitAndSignIn()
	{
		Start();
		Run("send MainMenuManager OnPlayGame", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("MainMenuManager/enterNamePanel"));
		Assert.Contains("[scene] Level Select", Run("send MainMenuManager OnGoButton"));
		Assert.Contains("[scene] Main Menu", Run("key Escape"));
		Assert.Contains("[scene] Level Select", Run("send MainMenuManager OnPlayGame"));
		// Two Escapes from level select lead to the main menu and then to its quit box, whose
		// message is checked next.
		Run("key Escape", "key Escape", "wait 1");

		Assert.Contains("Are you sure you want to quit the game?", Show("MainMenuManager/msgBox/messageLabel"));
		// With the network off, Authenticate leaves the sign-in button in place. Once online, each
		// call toggles the state: the first signs in and the next signs out.
		Run("net off", "send MainMenuManager Authenticate");
		Assert.Contains("active=True", Show("MainMenuManager/signInButton"));
		Run("net on", "send MainMenuManager Authenticate");
		Assert.Contains("active=False", Show("MainMenuManager/signInButton"));
		Assert.Contains("active=True", Show("MainMenuManager/signOutButton"));
		Assert.Contains("[play games] signed out", Run("send MainMenuManager Authenticate"));
		Assert.Contains("active=True", Show("MainMenuManager/signInButton"));
		// Btn_Ok on the quit box prints the quit line and marks the driver as quit.
		Assert.Contains("[app] quit", Run("send MainMenuManager/msgBox Btn_Ok"));
		Assert.True(Driver.HasQuit);
	}

	[Fact]
	public void CaseSelectLocksBriefsGoesBackAndPlays()
	{
		ToLevelSelect();
		// A first arrival at case select shows the brightness tip, and GotoLevel2 on a fresh
		// install replaces it with the lock message.
		Assert.Contains("Tip: Increase brightness", Show("LevelSelectManager/msgBox/messageLabel"));
		Run("send LevelSelectManager GotoLevel2");
		Assert.Contains("Solve previous case to play this case!", Show("LevelSelectManager/msgBox/messageLabel"));
		Run("send LevelSelectManager GotoLevel1", "wait 1");
		Assert.Contains("text=\"Case 1:\"", Show("LevelSelectManager/levelIndexLabel"));
		Assert.Contains("text=\"Briefing of case 1.\"", Show("LevelSelectManager/levelNameLabel"));
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("LevelSelectManager/popUpPanel"));
		// The first Escape only closes the briefing pop-up, scaling it to zero. A second Escape
		// leaves for the main menu.
		Run("key Escape", "wait 1");
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("LevelSelectManager/popUpPanel"));
		Assert.Contains("[scene] Main Menu", Run("key Escape"));
		Run("send MainMenuManager OnGoButton", "wait 1");
		// On the second visit the label still holds the lock text and not the tip.
		Assert.Contains("Solve previous case", Show("LevelSelectManager/msgBox/messageLabel"));

		// The first LoadLevel of case 1 opens its tutorial and marks it played, so the same two
		// commands then open Level 1 e01.
		Assert.Contains("[scene] Tutorial e01", Run("send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel"));
		Assert.True(PlayerPrefsManager.IsTutorialPlayed());
		Run("send GameManager OnQuit", "wait 0.5");
		Assert.Contains("[scene] Level 1 e01", Run("send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel"));
	}

	[Fact]
	public void OptionsBannerSoundNameAndTutorial()
	{
		ToLevelSelect();
		// Opening options shows the banner at TopCenter, and hiding options hides it. The sign-in
		// button shows because this run never signed in.
		Assert.Contains("[ads] banner YOUR_PHONE_BANNER_AD_UNIT_ID shown at TopCenter", Run("send LevelSelectManager ShowOptionsPanel", "wait 1"));
		Assert.Contains("active=True", Show("LevelSelectManager/signInButton"));
		Assert.Contains("active=False", Show("LevelSelectManager/signOutButton"));
		Assert.Contains("[ads] banner hidden", Run("send LevelSelectManager HideOptionsPanel"));

		// ToggleSound flips the listener volume between 0 and 1, swaps both sound button sprites
		// and stores Music as 0 or 1.
		Run("send LevelSelectManager ToggleSound");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("sprite=Button_soundoff", Show("LevelSelectManager/soundButtonSprite_OptionScene"));
		Assert.Contains("sprite=Button_soundoff", Show("LevelSelectManager/soundButtonSprite_PauseScene"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Run("send LevelSelectManager ToggleSound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("sprite=Button_soundon", Show("LevelSelectManager/soundButtonSprite_PauseScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));

		// Changing the name is refused until case 10 is solved. After that, an empty entry is
		// stored as Guest.
		Run("send LevelSelectManager Btn_ChangeName");
		Assert.Contains("Solve Case 10 to get your certificate!", Show("LevelSelectManager/msgBox/messageLabel"));
		PlayerPrefsManager.SetLevelSolved(10);
		Run("send LevelSelectManager Btn_ChangeName", "send LevelSelectManager/inputBox/inputText value \"\"", "send LevelSelectManager/inputBox Btn_Ok");
		Assert.Equal("Guest", PlayerPrefsManager.GetNickName());
		Run("send LevelSelectManager Btn_ChangeName", "send LevelSelectManager/inputBox/inputText value Holmes", "send LevelSelectManager/inputBox Btn_Ok");
		Assert.Equal("Holmes", PlayerPrefsManager.GetNickName());
		Run("send LevelSelectManager ShowChangeNamePanel", "send LevelSelectManager OnNameChangedOK", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("LevelSelectManager/changeNamePanel"));

		Assert.Contains("[scene] Tutorial_Setting", Run("send LevelSelectManager LoadTutorialLevel"));
	}

	[Fact]
	public void DiaryOpensTurnsPagesAndCloses()
	{
		ToLevelSelect();
		Run("send LevelSelectManager ShowDiaryPanel", "wait 1");
		Assert.Contains("position=(0.0, 0.0, 0.0) scale=(1.0, 1.0, 1.0)", Show("LevelSelectManager/Diary"));
		Run("send LevelSelectManager PreviousPageInDiary");
		Assert.Contains("active=True", Show("LevelSelectManager/Diary/Page1"));
		// Paging stops at both ends: Previous on Page1 keeps Page1, and four Next steps from Page1
		// still show Page4.
		Run("send LevelSelectManager NextPageInDiary", "send LevelSelectManager NextPageInDiary", "send LevelSelectManager NextPageInDiary", "send LevelSelectManager NextPageInDiary");
		Assert.Contains("active=True", Show("LevelSelectManager/Diary/Page4"));
		Run("send LevelSelectManager PreviousPageInDiary");
		Assert.Contains("active=False", Show("LevelSelectManager/Diary/Page4"));
		Assert.Contains("active=True", Show("LevelSelectManager/Diary/Page3"));

		Assert.Contains("sprite=Bright", Show("LevelSelectManager/Diary/Leaf1/Face"));
		// A swipe from x 1000 to 400 turns Leaf1 to its Dark face. A drag that starts and ends on
		// the same point lights Leaf2 with Glow.
		Run("drag 1000 360 400 360", "wait 1.5");
		Assert.Contains("sprite=Dark", Show("LevelSelectManager/Diary/Leaf1/Face"));
		Run("drag 100 100 100 100", "wait 1.5");
		Assert.Contains("sprite=Glow", Show("LevelSelectManager/Diary/Leaf2/Face"));
		Run("send LevelSelectManager HideDiaryPanel", "wait 1");
		// Hiding the diary sends it back to y -800 at zero scale.
		Assert.Contains("position=(0.0, -800.0, 0.0) scale=(0.0, 0.0, 0.0)", Show("LevelSelectManager/Diary"));
	}
}
