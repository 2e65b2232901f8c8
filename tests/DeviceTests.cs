using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DeviceTests : Game
{
	[Fact]
	public void ServerSetsInterstitialsAndPromoAndNotificationsArrive()
	{
		WithServer();
		PlayerPrefs.SetString("DailyReward", DateTime.Now.ToString());
		PlayerPrefs.Save();
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "notifications.txt"), DateTime.UtcNow.AddMinutes(-1).Ticks + "\t\n");
		string boot = Start();
		Assert.Contains("[notification] received\n[notification] \"DBB: ", boot);
		Assert.Equal(2, boot.Split(" in 86400 s").Length);
		Assert.Equal(2, InterstitialManager.instance.interstitialFreq);
		Assert.Equal("http://promo.example/open", URLManager.yoyoLink);
		Assert.Equal(64, Find<UITexture>("TestScript/tex").mainTexture.width);
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Run("wait 0.5") + Show("TestScript/tex"));

		string pushed = Run("push {\"badge\":\"3\",\"open_url\":\"http://news.example/new-case\"}");
		Assert.Contains("[url] http://news.example/new-case", pushed);
		Assert.Contains("[push] badge 3", pushed);
		Assert.Equal(3, GoogleCloudMessaging.getBadge());

		ToCase(1);
		Timer.timer.overHeadForWrongClick = 200;
		PlayerPrefsManager.SetCoins(0);
		Run("wait 0.5");
		Assert.Contains("active=True", Show("UIManager/sideButtonPanel/yoyoButton"));
		Assert.Equal(64, Find<UITexture>("UIManager/sideButtonPanel/yoyoButton").mainTexture.width);
		Assert.Contains("[url] http://promo.example/open", Run("send UIManager/sideButtonPanel Btn_YoYo"));
	}

	[Fact]
	public void WithoutAPromoTheYoYoButtonStaysHidden()
	{
		ToCase(1);
		Timer.timer.overHeadForWrongClick = 200;
		Run("wait 0.5");
		Assert.Contains("active=True", Show("UIManager/sideButtonPanel"));
		Assert.Contains("active=False", Show("UIManager/sideButtonPanel/yoyoButton"));
	}

	[Fact]
	public void TabletScreensGetTheirAdUnitAndCameraSizes()
	{
		Driver.SetScreen(2048, 1536, 264f);
		Start();
		Assert.Equal("androidTAB10inches", DeviceCheckScript.androidDevType());
		Assert.Equal(DeviceCheckScript.ScreenAspect.ASPECT_4_3, DeviceCheckScript.m_curAspectRatio);
		Assert.Equal(1.08f, Find<Camera>("CameraFOVManager").orthographicSize);
		Assert.Contains("[ads] banner YOUR_TAB_BANNER_AD_UNIT_ID", Run("send MainMenuManager OnGoButton", "send LevelSelectManager ShowOptionsPanel"));
	}

	[Fact]
	public void SceneHelpersFollowTheGame()
	{
		Start();
		Camera viewport = Find<Camera>("UIViewport");
		Assert.True(viewport.rect == new Rect(0.25f, 0.25f, 0.5f, 0.5f));
		Assert.Equal(0.5f, viewport.orthographicSize);
		Assert.Equal(DeviceCheckScript.ScreenAspect.ASPECT_427_240, DeviceCheckScript.m_curAspectRatio);

		Run("send MainMenuManager OnGoButton", "wait 0.5");
		Assert.Contains("text=\"500\"", Show("UpdateCoin/Label"));
		PlayerPrefsManager.UpdateCoins(25);
		Assert.Contains("text=\"525\"", Run("wait 0.1") + Show("UpdateCoin/Label"));
		Assert.Contains("active=True", Show("LevelButton1/Open"));
		Assert.Contains("active=False", Show("LevelButton1/Solved"));
		Assert.Contains("active=False", Show("LevelButton2/Open"));
		Run("send LevelSelectManager ShowOptionsPanel", "wait 1");
		Assert.Contains("position=(56.0, 21.0, 21.0)", Show("Cloud/myCloud"));

		string keys = Run("key S", "key A", "key R");
		DateTime saved = DateTime.Parse(keys.Split('\n')[0]);
		Assert.Equal(saved.AddSeconds(100), DateTime.Parse(keys.Split('\n')[1]));
		Assert.StartsWith("00:01:39", keys.Split('\n')[2]);

		PlayerPrefsManager.SetTutorialPlayed(1);
		Run("send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel", "wait 0.5", "send UIManager HideLevelIntroPanel", "wait 1.5");
		Assert.Equal(0.4f, Find<SpriteRenderer>("Lantern").color.r, 3);
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("Hint Button"));
		Run("wait 6");
		Assert.True(Find<SpriteRenderer>("Lantern").color.r > 0.4f);
		Assert.InRange(Driver.Find("Hint Button").transform.localScale.x, 1.7f, 2f);
		Run("tap Background", "wait 0.1");
		Assert.False(Find<TweenScale>("Hint Button").enabled);
	}
}
