/*
 * Keeps one persistent instance that on Start fetches ad settings through URLManager and, in the
 * callback, stores the interstitial frequency and passes the promo click link and image link to
 * URLManager.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

public class InterstitialManager : MonoBehaviour
{

    public static InterstitialManager instance;

    // its a freq of showing interstitial greaterthen 1
    [HideInInspector]
    public int interstitialFreq = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);  
    }

    // Use this for initialization
    void Start()
    {
        URLManager.FetchInterstitialFrequency(this, DataExtractFromResult);
    }

    void DataExtractFromResult(string result)
    {
        // A null or empty reply keeps interstitialFreq at its default of 1 and leaves the promo
        // settings untouched.
        if (string.IsNullOrEmpty(result))
        {
            return;
        }

        // Expects a shape like {"result": {"interstitial_freq": 3, "ingame_promo": {"click_url":
        // ..., "image_url": ...}}}; each key is read directly, so all must be present, and the
        // frequency is parsed from its text, so a number or numeric string both work.
        var dict = Json.Deserialize(result) as Dictionary<string, object>;

        var resultItems = dict["result"] as Dictionary<string, object>;

        interstitialFreq = int.Parse(resultItems["interstitial_freq"].ToString());

        var promoItems = resultItems["ingame_promo"] as Dictionary<string, object>;

        URLManager.yoyoLink = promoItems["click_url"].ToString();

        URLManager.FetchYoYoDetails(promoItems["image_url"].ToString() , this);
    }
}
