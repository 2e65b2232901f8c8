/*
 * Startup scene that starts analytics, initializes saved data and game services, and signs in
 * players who have logged in before. It schedules a notification when none has been sent,
 * initializes ServerPNSInterface, and loads Main Menu after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class InitializeComponents : MonoBehaviour {

	private const float sec = 0.2f;

	// Use this for initialization
	void Start () {
		FlurryManager.StartSession (Constants.FLURRY_API_KEY);

		// Saved data is initialized before the login and notification checks below read it.
		PlayerPrefsManager.InitializeData();
		PlayGameServiceManager.Init ();

		if (PlayerPrefsManager.PlayerLoginBefore ()) {
			PlayGameServiceManager.Authenticate();
		}
		EtceteraInterface.instance.CheckForNotification ();
		if (!PlayerPrefsManager.IsNotificationSent ()) {
			EtceteraInterface.instance.ScheduleNotification ();
			PlayerPrefsManager.SetNotificatinTime();
		}

		ServerPNSInterface.instance.Initialize ();
		StartCoroutine (Delay ());
	}
	

	private IEnumerator Delay()
	{
		yield return new WaitForSeconds (sec);

		Application.LoadLevel ("Main Menu");
	}
}
