/*
 * Holds shared settings: the save folder path, analytics and store keys, coin product identifiers,
 * a leaderboard ID and ad unit IDs. The ad unit IDs are chosen per device type.
 */
using UnityEngine;

public class Constants
{
	public const bool TESTING_IN_PROGRESS = false;
	/// <summary>
	/// Read once when the class is first used, then held in a static field.
	/// </summary>
	public static string FILE_PATH = Application.persistentDataPath;
	public	const string	FLURRY_API_KEY				= "YOUR_FLURRY_API_KEY";
	public const string IAP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	public const string IAP_PRODUCT_ID_5000 = "com.ralnovan.dbb.5000coin";
	public const string IAP_PRODUCT_ID_7000 = "com.ralnovan.dbb.7000coins";
	public const string IAP_PRODUCT_ID_15000 = "com.ralnovan.dbb.11000coins";

	/// <summary>
	/// Evaluated on each read: devices that DeviceCheckScript.isAndroidPhone reports as phones get
	/// phone IDs, and any other device gets tablet IDs.
	/// </summary>
	public static string MOPUB_BANNER_AD_UNIT_ID	{ get { return DeviceCheckScript.isAndroidPhone () ? _PHONE_MOPUB_BANNER_AD_UNIT_ID : _TAB_MOPUB_BANNER_AD_UNIT_ID; } }
	public static string MOPUB_INTERSTITIAL_AD_UNIT_ID	{ get { return DeviceCheckScript.isAndroidPhone () ? _PHONE_MOPUB_INTERSTITIAL_AD_UNIT_ID : _TAB_MOPUB_INTERSTITIAL_AD_UNIT_ID; } }

	public const string GOOGLE_PLAY_STORE_ID = "YOUR_GOOGLE_PLAY_APP_ID";

	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	private const string	_PHONE_MOPUB_BANNER_AD_UNIT_ID				= "YOUR_PHONE_BANNER_AD_UNIT_ID";
	private const string	_PHONE_MOPUB_INTERSTITIAL_AD_UNIT_ID		= "YOUR_PHONE_INTERSTITIAL_AD_UNIT_ID";

	private const string	_TAB_MOPUB_BANNER_AD_UNIT_ID					= "YOUR_TAB_BANNER_AD_UNIT_ID";
	private const string	_TAB_MOPUB_INTERSTITIAL_AD_UNIT_ID			= "YOUR_TAB_INTERSTITIAL_AD_UNIT_ID";
}
