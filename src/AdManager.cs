/*
 * Drives one top-center banner and one interstitial through the ad plugin, with one persistent
 * instance reached through the static field. Plugin callbacks set the banner's loaded flag, while
 * ShowBanner, HideBanner and the load callback track visibility, so CreateOrShowBanner either
 * creates a banner or reveals the loaded one. An interstitial goes request, loaded event, show:
 * RequestInterstitial marks a request pending, the loaded event enables ShowInterstitial, and the
 * failed or shown event clears the pending mark. Listeners are added in Start and removed when the
 * application quits.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    //	Check Banner Ad Loaded
    public bool bannerAdLoaded;

    /// <summary>
    /// Tracks whether this class last showed or hid the banner; ShowBanner and HideBanner return
    /// early when it already matches, so repeated calls reach the plugin once per change.
    /// </summary>
    public bool bannerAdVisible;

    //	Variables
    bool interstitialLoaded;
    /// <summary>
    /// True from a request until the failed or shown event arrives, and it blocks further requests
    /// while set.
    /// </summary>
    bool intersttialLoadEventSent;

    /// <summary>
    /// Only the first instance is stored in instance and kept across scene loads; a later copy
    /// destroys itself.
    /// </summary>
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
        AddEventListener();
    }

    void OnLevelWasLoaded(int levelIndex)
    {
    }

    void OnApplicationQuit()
    {
        RemoveEventListener();
    }

    /// <summary>
    /// Creates a banner.
    /// </summary>
    public void CreateBanner()
    {
        MoPubAndroid.createBanner(Constants.MOPUB_BANNER_AD_UNIT_ID, MoPubAdPlacement.TopCenter);
    }

    /// <summary>
    /// Destroys the banner.
    /// </summary>
    public void DestroyBanner()
    {
        MoPubAndroid.destroyBanner();
    }

    /// <summary>
    /// Shows the banner.
    /// </summary>
    void ShowBanner()
    {
        if (bannerAdVisible)
            return;

        Debug.LogWarning("Show Banner Ad");
        bannerAdVisible = true;
        // Showing goes through hideBanner with false, the counterpart of the true passed in
        // HideBanner.
        MoPubAndroid.hideBanner(false);
    }

    /// <summary>
    /// Hides the banner.
    /// </summary>
    public void HideBanner()
    {
        if (!bannerAdVisible)
            return;

        bannerAdVisible = false;
        MoPubAndroid.hideBanner(true);
    }

    /// <summary>
    /// Load interstitial
    /// </summary>
    public void RequestInterstitial()
    {
        // Skips the request when an ad is already loaded and waiting for ShowInterstitial.
        if (interstitialLoaded)
            return;

        // Skips it while an earlier request is pending; onInterstitialFailedEvent or
        // onInterstitialShownEvent clears this flag.
        if (intersttialLoadEventSent)
        {
            return;
        }

        intersttialLoadEventSent = true;
        MoPubAndroid.requestInterstitalAd(Constants.MOPUB_INTERSTITIAL_AD_UNIT_ID);
    }

    /// <summary>
    /// Shows the interstitial.
    /// </summary>
    public void ShowInterstitial()
    {
        if (!interstitialLoaded)
            return;

        // Cleared before the show call, so a second ShowInterstitial returns early instead of
        // showing the same ad again.
        interstitialLoaded = false;
        MoPubAndroid.showInterstitalAd();
    }


    /// <summary>
    /// Creates the or show banner.
    /// </summary>
    public void CreateOrShowBanner()
    {
        // Only a loaded banner is shown; otherwise a new one is created, and onAdLoadedEvent marks
        // it loaded and visible once the plugin reports it.
        if (bannerAdLoaded)
        {
            ShowBanner();
        }
        else
        {
            CreateBanner();
        }
    }

    //	Event Listeners
    void AddEventListener()
    {
        // RemoveEventListener must unsubscribe exactly these handlers, so the two lists need to
        // stay in step.
        MoPubAndroidManager.onAdLoadedEvent += onAdLoadedEvent;
        MoPubAndroidManager.onAdFailedEvent += onAdFailedEvent;
        MoPubAndroidManager.onAdClickedEvent += onAdClickedEvent;
        MoPubAndroidManager.onAdExpandedEvent += onAdExpandedEvent;
        MoPubAndroidManager.onAdCollapsedEvent += onAdCollapsedEvent;

        MoPubAndroidManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubAndroidManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubAndroidManager.onInterstitialShownEvent += onInterstitialShownEvent;
        MoPubAndroidManager.onInterstitialClickedEvent += onInterstitialClickedEvent;
        MoPubAndroidManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
    }

    void RemoveEventListener()
    {
        MoPubAndroidManager.onAdLoadedEvent -= onAdLoadedEvent;
        MoPubAndroidManager.onAdFailedEvent -= onAdFailedEvent;
        MoPubAndroidManager.onAdClickedEvent -= onAdClickedEvent;
        MoPubAndroidManager.onAdExpandedEvent -= onAdExpandedEvent;
        MoPubAndroidManager.onAdCollapsedEvent -= onAdCollapsedEvent;

        MoPubAndroidManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubAndroidManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubAndroidManager.onInterstitialShownEvent -= onInterstitialShownEvent;
        MoPubAndroidManager.onInterstitialClickedEvent -= onInterstitialClickedEvent;
        MoPubAndroidManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
    }

    void onAdLoadedEvent()
    {
        bannerAdLoaded = true;
        // A newly loaded banner counts as visible, so a following ShowBanner returns early and
        // HideBanner will hide it.
        bannerAdVisible = true;
        Debug.Log("onAdLoadedEvent");
    }

    void onAdFailedEvent()
    {
        // Only the loaded flag is cleared; bannerAdVisible keeps its last value, and the next
        // CreateOrShowBanner creates a fresh banner.
        bannerAdLoaded = false;
        Debug.Log("onAdFailedEvent");
    }

    void onAdClickedEvent()
    {
        Debug.Log("onAdClickedEvent");
    }

    void onAdExpandedEvent()
    {
        Debug.Log("onAdExpandedEvent");
    }

    void onAdCollapsedEvent()
    {
        Debug.Log("onAdCollapsedEvent");
    }

    void onInterstitialLoadedEvent()
    {
        interstitialLoaded = true;
    }

    void onInterstitialFailedEvent()
    {
        interstitialLoaded = false;
        Debug.Log("onInterstitialFailedEvent");

        // Clearing the pending flag lets RequestInterstitial send a new request.
        intersttialLoadEventSent = false;
    }

    void onInterstitialShownEvent()
    {
        Debug.Log("onInterstitialShownEvent");
        intersttialLoadEventSent = false;
    }

    void onInterstitialClickedEvent()
    {
        // Clicking or dismissing also marks the ad as no longer loaded, so ShowInterstitial
        // returns early until a new load event arrives.
        interstitialLoaded = false;
        Debug.Log("onInterstitialClickedEvent");
    }

    void onInterstitialDismissedEvent()
    {
        interstitialLoaded = false;
        Debug.Log("onInterstitialDismissedEvent");
    }
}
