/*
 * Covers paths that depend on the game server: device registration at boot, init data that sets
 * interstitial frequency and promo textures, push messages, the defaults kept when fetching fails,
 * and local notifications kept in notifications.txt under persistent data.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ServerTests : Game
{
	[Fact]
	public void ServerSetsInterstitialsAndPromoTakesTheRegistrationAndPushesArrive()
	{
		WithServer();
		string boot = Start();
		Assert.Contains("[server] /android_devices/add received ?registration_id=", boot);
		Assert.Contains("&app_id=47&app_version=1.0&apns_env=production", boot);
		// With the server, init sets the interstitial frequency to 3 and loads a 64-pixel-wide
		// promo texture, which shows after half a second.
		Assert.Equal(3, InterstitialManager.instance.interstitialFreq);
		Assert.Equal(64, Find<UITexture>("TestScript/tex").mainTexture.width);
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Run("wait 0.5") + Show("TestScript/tex"));

		// A push with an open_url opens that link first, then sets the badge, then clears
		// notifications.
		string pushed = Run("push {\"badge\":\"3\",\"open_url\":\"http://news.example/new-case\"}");
		Assert.Contains("[url] http://news.example/new-case\n[push] badge 3\n[push] notifications cleared", pushed);
		Assert.Equal(3, GoogleCloudMessaging.getBadge());

		Run("send MainMenuManager OnGoButton", "wait 0.5");
		PlayCase(1);
		// 200 seconds of overhead with no coins make the case lose, and the losing screen's side
		// panel then shows the promo button with its texture.
		Timer.timer.overHeadForWrongClick = 200;
		PlayerPrefsManager.SetCoins(0);
		Run("wait 0.5");
		Assert.Contains("active=True", Show("UIManager/sideButtonPanel/yoyoButton"));
		Assert.Equal(64, Find<UITexture>("UIManager/sideButtonPanel/yoyoButton").mainTexture.width);
		Assert.Contains("[url] http://promo.example/open", Run("send UIManager/sideButtonPanel Btn_YoYo"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FailedPromoFetchesKeepTheDefaultsAndThePlayGoesOn(bool brokenInit)
	{
		// With no server, or with a server answering only the first half of init.json, the texture
		// stays null, frequency stays 1 and only the promo button is hidden.
		if (brokenInit)
			WithServer(shippedInit.Substring(0, shippedInit.Length / 2));
		Start();
		Assert.Null(Find<UITexture>("TestScript/tex").mainTexture);
		Run("send MainMenuManager OnGoButton", "wait 0.5");
		PlayCase(1);
		Timer.timer.overHeadForWrongClick = 200;
		Run("wait 0.5");
		Assert.Equal(1, InterstitialManager.instance.interstitialFreq);
		Assert.Contains("active=True", Show("UIManager/sideButtonPanel"));
		Assert.Contains("active=False", Show("UIManager/sideButtonPanel/yoyoButton"));
	}

	[Fact]
	public void PushWithoutAnOpenUrlOnlySetsTheBadge()
	{
		Start();
		string pushed = Run("push {\"badge\":\"2\",\"open_url\":\"\"}");
		Assert.DoesNotContain("[url]", pushed);
		Assert.Contains("[push] badge 2\n[push] notifications cleared", pushed);
	}

	[Fact]
	public void LocalNotificationArrivesOnlyWhenDueAndSchedulesTheNext()
	{
		string first = Start();
		Assert.DoesNotContain("[notification] received", first);
		Assert.Contains("in 86400 s", first);
		string early = Restart();
		Assert.DoesNotContain("[notification]", early);

		string file = Path.Combine(Application.persistentDataPath, "notifications.txt");
		// A line holds UTC ticks followed by a tab. Putting a due time one minute in the past
		// makes the next boot report receipt, schedule exactly one new 24-hour notice and store a
		// time more than 23 hours ahead.
		File.WriteAllText(file, DateTime.UtcNow.AddMinutes(-1).Ticks + "\t\n");
		string due = Restart();
		Assert.Contains("[notification] received\n[notification] \"DBB: ", due);
		Assert.Equal(2, due.Split(" in 86400 s").Length);
		Assert.True(long.Parse(File.ReadAllText(file).Split('\t')[0]) > DateTime.UtcNow.AddHours(23).Ticks);
	}
}
