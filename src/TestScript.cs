/*
 * Loads a promo on start. It fetches a JSON config, reads the promo's click URL and image URL into
 * static fields, downloads the image, and scales it into view on the tex widget. CaptureScreen is
 * a separate coroutine that saves the certificate sprite's on-screen area as a PNG.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.UI;

public class TestScript : MonoBehaviour {
	public UISprite certificateSprite;
	public Camera camera;
	public static WWW wwwUrl;
	public static bool bUrlLoad;
	public static string promoUrl;
	public Text text;
	public UITexture tex;

	// Use this for initialization
	void Start () {

		StartCoroutine (OpenLink ());

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Reset()
	{
	}

	IEnumerator OpenLink()
	{
		
		// Fetches the promo config. A failed fetch loads no promo. The response must contain
		// result.interstitial_freq and result.ingame_promo with click_url and image_url, or indexing
		// throws.
		WWW www = new WWW("http://s01.promo-server.example/games/init?game_id=dbb_android");
		yield return www;
		if (www.error != null)
			yield break;
		
		Dictionary<string, object> dict = Json.Deserialize (www.text) as Dictionary<string, object>;
		
		Dictionary<string, object> data = dict ["result"] as Dictionary<string, object>;
		
		foreach (KeyValuePair<string, object> kvp in data)
		{
			Debug.Log (kvp.Key + "\t" + kvp.Value);
		}
		
		int interAdFreq = int.Parse (data ["interstitial_freq"].ToString ());
		
		Dictionary<string, object> data2 = data ["ingame_promo"] as Dictionary<string, object>;
		
		promoUrl = data2 ["click_url"].ToString ();
		wwwUrl = new WWW (data2 ["image_url"].ToString ());
		
		Debug.Log (promoUrl);
		yield return wwwUrl;
		
		Debug.Log (wwwUrl);

		// Only a successful image download is shown, and it grows from zero to full scale over 0.4
		// seconds.
		if (wwwUrl.error == null) {
						tex.mainTexture = wwwUrl.texture;
						TweenScale tScale = tex.gameObject.AddComponent<TweenScale> ();
						tScale.from = new Vector3 (0, 0, 0);
						tScale.to = new Vector3 (1, 1, 1);
						tScale.duration = 0.4f;
						tScale.Play ();
				}
	
	}
	

	IEnumerator CaptureScreen()
	{
		
		Bounds widgetBounds = NGUIMath.CalculateAbsoluteWidgetBounds(certificateSprite.transform);
		// Screen space starts at the bottom left, so the bounds minimum maps to the widget's
		// lower-left corner and the rect built from it covers the widget.
		Vector3 topLeft = camera.WorldToScreenPoint(widgetBounds.min);
		Vector3 bottomRight = camera.WorldToScreenPoint(widgetBounds.max);
		Debug.Log(topLeft);	
		Debug.Log(bottomRight);

		// Waiting for the end of the frame lets rendering finish, so ReadPixels copies the drawn
		// frame.
		yield return new WaitForEndOfFrame();	
		
		Texture2D tex = new Texture2D((int)(bottomRight.x-topLeft.x),(int)(bottomRight.y-topLeft.y));
		
		tex.ReadPixels(new Rect(topLeft.x, topLeft.y, bottomRight.x-topLeft.x, bottomRight.y-topLeft.y), 0, 0);
		tex.Apply();
		
		// Encode texture into PNG
		byte[] bytes = tex.EncodeToPNG();		
		// A Texture2D is a native Unity object and is freed only by Destroy.
		UnityEngine.Object.Destroy(tex);		
		Debug.Log(Application.dataPath);
		System.IO.File.WriteAllBytes(Application.dataPath + "/../SavedScreen.png", bytes);
		
		
		Debug.Log("Complete");
	}

}
