/*
 * Opens share, rating and store pages with Application.OpenURL, and talks to the promo server
 * through WWW requests. Share messages join the share text and the store page address, escaped
 * before they go into a query string. The fetch methods start the shared Fetch coroutine on the
 * MonoBehaviour they are given. Results come back through a callback or the static yoyoImage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

/// <summary>
/// Links, shares and the promo server. The fetches run as coroutines on the behaviour passed in.
/// </summary>
public class URLManager
{
	const string initURL = "http://s01.promo-server.example/games/init?game_id=dbb_android";
	const string feedbackURL = "http://s01.promo-server.example/feedback";
	const string storePageURL = "https://play.google.com/store/apps/details?id=" + Constants.GOOGLE_PLAY_STORE_ID;
	const string shareText = "Solve crimes with me! ";

	public static string yoyoLink = string.Empty;
	public static Texture2D yoyoImage;

	public static void ShareViaWhatsApp()
	{
		Application.OpenURL("whatsapp://send?text=" + WWW.EscapeURL(shareText + storePageURL));
	}

	public static void ShareViaFb()
	{
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + WWW.EscapeURL(storePageURL));
	}

	public static void ShareViaTwitter()
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(shareText + storePageURL));
	}

	public static void ShareViaEmail()
	{
		Application.OpenURL("mailto:?subject=" + WWW.EscapeURL(shareText) + "&body=" + WWW.EscapeURL(storePageURL));
	}

	public static void RateUs()
	{
		Application.OpenURL("market://details?id=" + Constants.GOOGLE_PLAY_STORE_ID);
	}

	public static void MoreGames()
	{
		Application.OpenURL("market://search?q=" + Constants.GOOGLE_PLAY_STORE_ID);
	}

	public static void ShowYoYoAd()
	{
		Application.OpenURL(yoyoLink);
	}

	public static void SendFeedback(string email, string feedback, MonoBehaviour owner)
	{
		// The form is URL-encoded by hand and sent as the POST body; nothing is done with the
		// reply.
		string form = "email=" + WWW.EscapeURL(email) + "&feedback=" + WWW.EscapeURL(feedback);
		owner.StartCoroutine(Fetch(new WWW(feedbackURL, Encoding.UTF8.GetBytes(form)), null));
	}

	public static void FetchInterstitialFrequency(MonoBehaviour owner, Action<string> callback)
	{
		// The callback receives the response text, or null when the request reports an error.
		owner.StartCoroutine(Fetch(new WWW(initURL), (WWW www) => callback(www.error == null ? www.text : null)));
	}

	public static void FetchYoYoDetails(string imageUrl, MonoBehaviour owner)
	{
		owner.StartCoroutine(Fetch(new WWW(imageUrl), (WWW www) =>
		{
			if (www.error == null)
			{
				// On error, yoyoImage keeps its previous value.
				yoyoImage = www.texture;
			}
		}));
	}

	static IEnumerator Fetch(WWW www, Action<WWW> done)
	{
		// Yielding the WWW suspends the coroutine until the request completes; only then is done
		// called.
		yield return www;
		if (done != null)
		{
			done(www);
		}
	}
}
