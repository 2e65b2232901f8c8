/*
 * Checks what the player picks from the screen it boots on: device type, banner unit, aspect ratio
 * and camera sizes, plus a pass through level-select and in-level helpers. SCREEN is set before
 * Start because the Game base constructor clears it, and Start boots the player that reads it. The
 * device-size theory skips the boot and sets the static size directly.
 */
using System;
using UnityEngine;
using Xunit;

public class DeviceTests : Game
{
	/// <summary>
	/// A null SCREEN boots the default screen, which is expected to count as a phone, while
	/// 1280x720 at 160 dpi is expected to count as a 10-inch tablet; each type brings its own
	/// banner unit.
	/// </summary>
	[Theory]
	[InlineData(null, "androidPhone", "YOUR_PHONE_BANNER_AD_UNIT_ID")]
	[InlineData("1280x720@160", "androidTAB10inches", "YOUR_TAB_BANNER_AD_UNIT_ID")]
	public void ScreenSizeChoosesPhoneOrTabletAdUnits(string screen, string type, string banner)
	{
		Environment.SetEnvironmentVariable("SCREEN", screen);
		Start();
		Assert.Equal(type, DeviceCheckScript.androidDevType());
		// The banner line is printed when the options panel opens, so the case goes through level
		// select first; Run returns what both commands printed.
		Assert.Contains("[ads] banner " + banner, Run("send MainMenuManager OnGoButton", "send LevelSelectManager ShowOptionsPanel"));
	}

	[Fact]
	public void SceneHelpersFollowTheGame()
	{
		Start();
		Run("send MainMenuManager OnGoButton", "wait 0.5");
		Camera viewport = Find<Camera>("Diary/UIViewport");
		// A negative y puts the diary camera below the screen; after ShowDiaryPanel and a second
		// it covers the middle of the screen, from 0.25 to 0.75 on both axes.
		Assert.True(viewport.rect.y < 0f);
		Run("send LevelSelectManager ShowDiaryPanel", "wait 1");
		Assert.True(viewport.rect == new Rect(0.25f, 0.25f, 0.5f, 0.5f));
		Assert.Equal(0.5f, viewport.orthographicSize);
		Run("send LevelSelectManager HideDiaryPanel", "wait 1");

		Assert.Contains("text=\"500\"", Show("UpdateCoin/Label"));
		PlayerPrefsManager.UpdateCoins(25);
		// UpdateCoins adds to the 500 that a fresh install holds: 500 + 25 = 525.
		Assert.Contains("text=\"525\"", Run("wait 0.1") + Show("UpdateCoin/Label"));
		Assert.Contains("active=True", Show("LevelButton1/Open"));
		Assert.Contains("active=False", Show("LevelButton1/Solved"));
		Assert.Contains("active=False", Show("LevelButton2/Open"));

		string keys = Run("key S", "key A", "key R");
		// Keys S, A and R print one line each: a saved time, that time plus 100 seconds, and a
		// countdown starting at 00:01:39.
		DateTime saved = DateTime.Parse(keys.Split('\n')[0]);
		Assert.Equal(saved.AddSeconds(100), DateTime.Parse(keys.Split('\n')[1]));
		Assert.StartsWith("00:01:39", keys.Split('\n')[2]);

		GameObject diary = Driver.Find("Diary");
		// With the tutorial marked as played, GotoLevel1 and LoadLevel open case 1 instead of its
		// tutorial.
		PlayerPrefsManager.SetTutorialPlayed(1);
		Run("send LevelSelectManager GotoLevel1", "wait 1");
		// The cloud is moved to the origin first, so the position checked below can only have been
		// set by LoadLevel.
		Driver.Find("Cloud/myCloud").transform.localPosition = Vector3.zero;
		Run("send LevelSelectManager LoadLevel", "wait 1");
		Assert.Contains("position=(56.0, 21.0, 21.0)", Show("Cloud/myCloud"));
		Run("send UIManager HideLevelIntroPanel", "wait 1.5");
		Assert.Equal(0.4f, Find<SpriteRenderer>("Lantern").color.r, 3);
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("Hint Button"));
		Run("wait 6");
		// Six more seconds brighten the lantern above 0.4 and scale the hint button to between 1.7
		// and 2; a tap on the background then turns its scale tween off.
		Assert.True(Find<SpriteRenderer>("Lantern").color.r > 0.4f);
		Assert.InRange(Driver.Find("Hint Button").transform.localScale.x, 1.7f, 2f);
		Run("tap Background", "wait 0.1");
		Assert.False(Find<TweenScale>("Hint Button").enabled);

		Run("send GameManager OnQuit", "wait 0.5");
		// After the level, the Diary is the same object as before, and the world holds exactly one
		// object with that name.
		Assert.Same(diary, Driver.Find("Diary"));
		Assert.Single(World.objects, o => o.name == "Diary");
	}

	/// <summary>
	/// Sizes of exactly 6, 8 and 11 inches go to the kindle check, while 5.9 is a phone, 7 a 7-inch
	/// tablet and 9 a 10-inch tablet.
	/// </summary>
	[Theory]
	[InlineData(5.9, "androidPhone")]
	[InlineData(6.0, "checkforkindle")]
	[InlineData(7.0, "androidTAB7inches")]
	[InlineData(8.0, "checkforkindle")]
	[InlineData(9.0, "androidTAB10inches")]
	[InlineData(11.0, "checkforkindle")]
	public void DeviceTypeLeavesTheExactBoundsToTheKindleCheck(double inches, string type)
	{
		DeviceCheckScript.androidDevSize = inches;
		Assert.Equal(type, DeviceCheckScript.androidDevType());
	}

	// 16:9 lies close to 427:240, and 80:47 to 128:75; each screen keeps its own.
	[Theory]
	[InlineData("1280x720@320", DeviceCheckScript.ScreenAspect.ASPECT_16_9)]
	[InlineData("854x480@160", DeviceCheckScript.ScreenAspect.ASPECT_427_240)]
	[InlineData("1280x752@320", DeviceCheckScript.ScreenAspect.ASPECT_80_47)]
	[InlineData("1024x600@160", DeviceCheckScript.ScreenAspect.ASPECT_128_75)]
	[InlineData("1024x768@160", DeviceCheckScript.ScreenAspect.ASPECT_4_3)]
	public void CloseAspectsAreToldApart(string screen, DeviceCheckScript.ScreenAspect aspect)
	{
		Environment.SetEnvironmentVariable("SCREEN", screen);
		Start();
		Assert.Equal(aspect, DeviceCheckScript.m_curAspectRatio);
	}

	[Theory]
	[InlineData("960x640@240", 1.05f, 65f)]
	[InlineData("1024x768@160", 1.08f, 64f)]
	[InlineData("1280x720@320", 360f, 60f)]
	public void CameraSizeAndFieldOfViewFollowThe3To2And4To3Aspects(string screen, float size, float fieldOfView)
	{
		Environment.SetEnvironmentVariable("SCREEN", screen);
		Start();
		Assert.Equal(size, Find<Camera>("Main Camera").orthographicSize);
		// The field of view is read right after AddComponent, so CameraFOVManager has to set it as
		// it is added. For 1280x720 the orthographic size of 360 is half the 720-pixel height.
		Camera perspective = new GameObject("Perspective").AddComponent<Camera>();
		perspective.isOrthoGraphic = false;
		perspective.gameObject.AddComponent<CameraFOVManager>();
		Assert.Equal(fieldOfView, perspective.fieldOfView);
	}
}
