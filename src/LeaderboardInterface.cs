/*
 * Scene-persistent singleton that wraps leaderboard sign-in and score calls to
 * PlayGameServiceManager and listens to GPGManager events from Start until it is destroyed.
 * Authenticate stores a one-shot callback, which the success or failure event invokes with true or
 * false and then clears. ShowLeaderboard signs in first when needed and opens the board only if
 * sign-in succeeds. Most other event handlers only log.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LeaderboardInterface : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to wake. Later copies destroy their own GameObject.
	/// </summary>
	public static LeaderboardInterface instance = null;
	/// <summary>
	/// Pending sign-in result handler. A second Authenticate call made before the event arrives
	/// overwrites the first handler, which then never runs.
	/// </summary>
	public System.Action<bool> loginCallback;

	// Use this for initialization
	void Awake () {
		if (instance == null) {
			instance = this;
		} else {
			Destroy(gameObject);
		}
		DontDestroyOnLoad (this);
	}

	void Start () 
	{
		AddEvents ();
	}

	void OnDestroy()
	{
		// Unsubscribing here stops the GPGManager events from calling into a destroyed component.
		RemoveEvents ();
	}

	// -------------------------- Public methods ------------------------ //

	public void Authenticate(System.Action<bool> callback = null)
	{
		// A null callback is allowed because the event handlers check for it.
		loginCallback = callback;
		PlayGameServiceManager.Authenticate ();
	}

	public void SumbitScore(int score)
	{
		PlayGameServiceManager.SubmitScore (score);
	}

	public void ShowLeaderboard()
	{
		if (PlayGameServiceManager.IsLoggedIn ()) 
		{
			PlayGameServiceManager.ShowLeaderboard();
		}
		else 
		{
			// Sign-in goes through the same loginCallback path. If it fails, the leaderboard is
			// not shown.
			instance.Authenticate (delegate(bool res) {
				if(res)
				{
					PlayGameServiceManager.ShowLeaderboard();
				}
			});
		}

		// Logged on every request, whether or not the board ends up shown.
		FlurryManager.LogEvent ("Leaderboard");
	}

	// -------------------------- Private methods ------------------------ //

	private void AddEvents()
	{
		GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
		GPGManager.loadPlayerCompletedEvent += LoadPlayerCompletedEvent;
		GPGManager.userSignedOutEvent += UserSignedOutEvent;
		GPGManager.submitScoreFailedEvent += SubmitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += SubmitScoreSucceededEvent;
		GPGManager.loadScoresFailedEvent += LoadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent += LoadScoresSucceededEvent;
		GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += LoadCurrentPlayerLeaderboardScoreSucceededEvent;
		GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent += LoadCurrentPlayerLeaderboardScoreFailedEvent;
		
	}

	
	private void RemoveEvents()
	{
		GPGManager.authenticationSucceededEvent -= AuthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= AuthenticationFailedEvent;
		GPGManager.loadPlayerCompletedEvent -= LoadPlayerCompletedEvent;
		GPGManager.userSignedOutEvent -= UserSignedOutEvent;
		GPGManager.submitScoreFailedEvent -= SubmitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent -= SubmitScoreSucceededEvent;
		GPGManager.loadScoresFailedEvent -= LoadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent -= LoadScoresSucceededEvent;
		GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent -= LoadCurrentPlayerLeaderboardScoreSucceededEvent;
		GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent -= LoadCurrentPlayerLeaderboardScoreFailedEvent;
		
	}


	private void AuthenticationSucceededEvent(string param)
	{
		Debug.Log("authenticationSucceededEvent: " + param);
		// Records that the player has signed in, so startup signs in automatically next time.
		if (!PlayerPrefsManager.PlayerLoginBefore ()) {
			PlayerPrefsManager.SetAutoLogin ();
		}

		if (loginCallback != null) {
			loginCallback (true);
			// Cleared after one use so that a later sign-in event does not run the same callback
			// again.
			loginCallback = null;
		}
	}
	
	private void AuthenticationFailedEvent(string error)
	{
		Debug.Log("authenticationFailedEvent: " + error);

		if (loginCallback != null) {
			loginCallback (false);
			loginCallback = null;
		}
	}
	
	
	
	private void LoadPlayerCompletedEvent(GPGPlayerInfo playerInfo, string error)
	{
		Debug.Log("loadPlayerCompletedEvent: ");
		// playerInfo is null when loading failed, and in that case the error text is logged
		// instead.
		if( playerInfo != null )
		{
			Prime31.Utils.logObject( playerInfo );
		}
		else
		{
			Debug.Log(error);
		}
	}
	
	
	private void UserSignedOutEvent()
	{
		Debug.Log("userSignedOutEvent");
	}
	
	
	private void SubmitScoreFailedEvent(string leaderboardId, string error)
	{
		Debug.Log("submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	private void SubmitScoreSucceededEvent(string leaderboardId, Dictionary<string,object> scoreReport)
	{
		Debug.Log("submitScoreSucceededEvent");
		Prime31.Utils.logObject( scoreReport );
	}
	
	private void LoadScoresFailedEvent(string leaderboardId, string error)
	{
		Debug.Log("loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	private void LoadScoresSucceededEvent(List<GPGScore> scores)
	{
		Debug.Log("loadScoresSucceededEvent");
		Prime31.Utils.logObject( scores );
	}
	
	private void LoadCurrentPlayerLeaderboardScoreSucceededEvent(GPGScore score)
	{
		Debug.Log("loadCurrentPlayerLeaderboardScoreSucceededEvent");
		Prime31.Utils.logObject( score );
	}
	
	private void LoadCurrentPlayerLeaderboardScoreFailedEvent(string leaderboardId, string error)
	{
		Debug.Log("loadCurrentPlayerLeaderboardScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
}
