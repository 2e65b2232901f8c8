/*
 * Exercises outward actions from case select and a level: share and store links, play games
 * sign-in, achievements and leaderboard, feedback sent to the server, store tabs and billing, and
 * the certificate at the end of case 10. Offline runs check that every such action opens nothing
 * and shows the connection message instead. GoogleIAB.paymentsAccepted separates declined
 * purchases from paid ones.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServiceTests : Game
{
	[Fact]
	public void LinksSharesAchievementsAndLeaderboard()
	{
		ToLevelSelect();
		// Each button prints the link it opens. The Facebook and Twitter shares first try to
		// unlock an achievement, which fails with not signed in before the link is printed.
		string opened = Run("send LevelSelectManager Btn_WhatsAppShare", "send LevelSelectManager Btn_FacebookShare", "send LevelSelectManager Btn_TwitterShare",
			"send LevelSelectManager Btn_Email", "send LevelSelectManager Btn_RateUs", "send LevelSelectManager Btn_MoreGames");
		Assert.Contains("[url] whatsapp://send?text=", opened);
		Assert.Contains("achievementId: YOUR_ACHIEVEMENT_ID_INVESTIGATION_BROADCAST_NETWORK, error: not signed in\n[url] https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3DYOUR_GOOGLE_PLAY_APP_ID", opened);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_CALLING_IN_ENFORCEMENTS, error: not signed in\n[url] https://twitter.com/intent/tweet?text=", opened);
		Assert.Contains("[url] mailto:?subject=", opened);
		Assert.Contains("[url] market://details?id=YOUR_GOOGLE_PLAY_APP_ID", opened);
		Assert.Contains("[url] market://search?q=YOUR_GOOGLE_PLAY_APP_ID", opened);

		// Opening the achievement window signs in first, then lists none. After two Facebook
		// shares while signed in, the share achievement is listed.
		string achievements = Run("send LevelSelectManager ShowAchievementWindow");
		Assert.Contains("[play games] signed in\n", achievements);
		Assert.Contains("[play games] achievements: none", achievements);
		Run("send LevelSelectManager Btn_FacebookShare", "send LevelSelectManager Btn_FacebookShare");
		Assert.Contains("achievements: YOUR_ACHIEVEMENT_ID_INVESTIGATION_BROADCAST_NETWORK", Run("send LevelSelectManager ShowAchievementWindow"));
		// The leaderboard keeps the best score, 250, over the later 120.
		PlayGameServiceManager.SubmitScore(250);
		PlayGameServiceManager.SubmitScore(120);
		Assert.Contains("[play games] leaderboard YOUR_LEADERBOARD_ID: best 250", Run("send LevelSelectManager ShowLeaderboardWindow"));

		// Signed out and offline, ShowAchievement prints no achievement list.
		PlayGameServiceManager.SignOut();
		Run("net off");
		AchievementInterface.instance.ShowAchievement();
		Assert.DoesNotContain("[play games] achievements", Run("wait 0.1"));
	}

	[Fact]
	public void OfflineLinksOpenNothing()
	{
		ToLevelSelect();
		// Level 1 e01 is loaded directly, and the commands go to LevelSelectManager and to the
		// level's side panel from inside the level.
		Application.LoadLevel("Level 1 e01");
		Run("wait 0.5", "net off");
		string refused = Run("send LevelSelectManager Btn_WhatsAppShare", "send LevelSelectManager Btn_FacebookShare", "send LevelSelectManager Btn_TwitterShare",
			"send LevelSelectManager Btn_Email", "send LevelSelectManager Btn_RateUs", "send LevelSelectManager Btn_MoreGames", "send LevelSelectManager Btn_YoYoAd",
			"send LevelSelectManager ShowAchievementWindow", "send LevelSelectManager ShowLeaderboardWindow", "send UIManager/sideButtonPanel Btn_WhatSApp");
		// While offline, no link opens, no play games call runs and nothing is unlocked; the
		// message box asks the player to check the connection.
		Assert.DoesNotContain("[url]", refused);
		Assert.DoesNotContain("[play games]", refused);
		Assert.DoesNotContain("unlock", refused);
		Assert.Contains("Please check your internet connection.", Show("LevelSelectManager/msgBox/messageLabel"));
		Run("net on");
		Assert.Contains("[url] whatsapp://send?text=", Run("send UIManager/sideButtonPanel Btn_WhatSApp"));
	}

	[Fact]
	public void FeedbackGoesToTheServer()
	{
		WithServer();
		ToLevelSelect();
		Assert.Contains("[flurry] Open Feedback", Run("send LevelSelectManager ShowFeedbackWindow", "wait 1"));
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("LevelSelectManager/feedbackWindow/popUp"));
		string sent = Run("send LevelSelectManager/feedbackWindow/emailInput value reader@mail.example", "send LevelSelectManager/feedbackWindow/feedbackInput value \"More cases please\"",
			"send LevelSelectManager/feedbackWindow Btn_Ok", "wait 1");
		// The feedback is form-encoded, so @ becomes %40 and spaces become +. On success the
		// pop-up closes and the email label goes back to its placeholder.
		Assert.Contains("[server] /feedback received email=reader%40mail.example&feedback=More+cases+please", sent);
		Assert.Contains("Feedback Submitted Successfully.", Show("LevelSelectManager/msgBox/messageLabel"));
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("LevelSelectManager/feedbackWindow/popUp"));
		Assert.Contains("Enter your E-Mail", Show("LevelSelectManager/feedbackWindow/emailLabel"));

		Run("send LevelSelectManager ShowFeedbackWindow", "wait 1", "send LevelSelectManager/feedbackWindow/emailLabel text reader@mail.example");
		// Escape logs Feedback - Later, closes the window and also resets an email typed into the
		// label.
		Assert.Contains("[flurry] Feedback - Later", Run("key Escape", "wait 1"));
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("LevelSelectManager/feedbackWindow/popUp"));
		Assert.Contains("Enter your E-Mail", Show("LevelSelectManager/feedbackWindow/emailLabel"));

		// Offline, the feedback window does not open and the connection message shows instead.
		Run("net off", "send LevelSelectManager ShowFeedbackWindow", "wait 1");
		Assert.Contains("Please check your internet connection.", Show("LevelSelectManager/msgBox/messageLabel"));
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("LevelSelectManager/feedbackWindow/popUp"));
	}

	[Fact]
	public void StoreTabsAndUnpaidBilling()
	{
		// Store initialized appears once on the way to case select; the store opens on the coins
		// tab, and a declined purchase fails once and leaves 500 coins.
		Assert.Single(Regex.Matches(ToLevelSelect(), "Store initialized"));
		Assert.Contains("[flurry] Open Store {Source=Case Select Screen}", Run("send LevelSelectManager ShowStoreWindow", "wait 1"));
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("LevelSelectManager/storePanel"));
		Assert.Contains("active=True", Show("LevelSelectManager/coinsTab"));
		Assert.Contains("active=False", Show("LevelSelectManager/hintsTab"));
		Assert.Single(Regex.Matches(Run("send LevelSelectManager Buy5000Coins"), "Purchase Failed: payment declined"));
		Assert.Equal(500, PlayerPrefsManager.GetCoins());
		Run("key Escape", "wait 1");
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("LevelSelectManager/storePanel"));

		PlayerPrefsManager.SetHints(0);
		PlayerPrefsManager.SetTutorialPlayed(1);
		Run("send LevelSelectManager GotoLevel1", "send LevelSelectManager LoadLevel", "wait 0.5", "send UIManager HideLevelIntroPanel", "wait 1.5");
		// With no hints, the hint label reads BUY and Hint opens the out-of-hints panel with time
		// scale 0. The store then opens on its hints tab, and GoBackToGame restores time scale 1.
		Assert.Contains("text=\"BUY\"", Show("UIManager/numberOfHintsLeftLabel"));
		Run("send GameManager Hint", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/outOfHintsPanel"));
		Assert.Equal(0f, Time.timeScale);
		Run("send GameManager OpenStorePanel", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("LevelSelectManager/storePanel"));
		Assert.Contains("active=True", Show("LevelSelectManager/hintsTab"));
		Run("send LevelSelectManager HideStorePanel", "send GameManager GoBackToGame", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("UIManager/outOfHintsPanel"));
	}

	[Fact]
	public void OnlyAPaidPurchaseAddsItsCoinsOnceAndIsConsumed()
	{
		ToLevelSelect();
		Run("send LevelSelectManager Buy11000Coins");
		Assert.Equal(500, PlayerPrefsManager.GetCoins());
		// Payments are declined until this flag is set, so Buy11000Coins adds nothing. A paid 7000
		// purchase gives 7500 and is consumed, and a later inventory query finds no purchases for
		// that product.
		GoogleIAB.paymentsAccepted = true;
		string bought = Run("send LevelSelectManager Buy7000Coins");
		Assert.Equal(7500, PlayerPrefsManager.GetCoins());
		Assert.Contains("Product Consume: com.", bought);
		string query = During(() => Find<IAPInterface>("LevelSelectManager/iapInterface").ConsumePreviousPurchasedProduct(new[] { Constants.IAP_PRODUCT_ID_7000 }));
		Assert.Contains("queryInventorySucceededEvent. total purchases: 0, total skus: 1", query);
	}

	[Fact]
	public void CaseTenEndsWithANamedCertificateSavedAndShared()
	{
		// Winning case 10 skips the win panel and asks for a name for the certificate. Coins rise
		// by 1500, 5 × 6 × 50, and the case is stored as solved.
		string won = WinPartTwo("Level 10 e05", 50);
		Assert.Contains("[flurry] Certificate", won);
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("UIManager/gameWinPanel"));
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("Certificate/nameField/popUp"));
		Assert.Equal(500 + 5 * 6 * 50, PlayerPrefsManager.GetCoins());
		Assert.True(PlayerPrefsManager.IsLevelSolved(10));

		// The entered name fills the certificate label and becomes the stored nickname.
		Run("send Certificate/nameField/inputText value Watson", "send Certificate/nameField Btn_Ok", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("Certificate/popUp"));
		Assert.Contains("text=\"Watson\"", Show("Certificate/nameLabel"));
		Assert.Equal("Watson", PlayerPrefsManager.GetNickName());

		string saved = Run("send Certificate SaveCertificate", "wait 0.2");
		Assert.Contains("[dialog] progress shown", saved);
		// The shared file path is the text after "[share] " (8 characters) up to the end of that
		// line. The same path is saved to the gallery and lies under persistent data, starting
		// with the name and an underscore.
		string png = saved.Substring(saved.IndexOf("[share] ") + 8).Split('\n')[0];
		Assert.Contains("[gallery] saved " + png, saved);
		Assert.StartsWith(Path.Combine(Application.persistentDataPath, "Watson_"), png);
		byte[] image = File.ReadAllBytes(png);
		Assert.Equal(new byte[] { 0, 0, 3, 32, 0, 0, 2, 88 }, image[16..24]);
		// The progress dialog closes on focus loss, and also when saving offline, which shows the
		// connection message.
		Assert.Contains("[dialog] progress hidden", Run("focus false"));
		Assert.Contains("[dialog] progress hidden", Run("net off", "send Certificate SaveCertificate", "wait 0.2"));
		Assert.Contains("Please check your internet connection.", Show("LevelSelectManager/msgBox/messageLabel"));

		Run("send Certificate OpenChangeNamePanel");
		// The change-name box opens already holding the stored name.
		Assert.Contains("value=\"Watson\"", Show("Certificate/inputBox/inputText"));
		// Escape after Close returns to the win panel, and a second Escape opens the certificate
		// again.
		Run("wait 1", "send Certificate Close", "key Escape", "wait 1");
		Assert.Contains("scale=(0.0, 0.0, 0.0)", Show("Certificate/inputBox/popUp"));
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("UIManager/gameWinPanel"));
		Run("key Escape", "wait 1");
		Assert.Contains("scale=(1.0, 1.0, 1.0)", Show("Certificate/popUp"));
	}
}
