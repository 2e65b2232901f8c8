/*
 * Handles the title screen. The play button either opens the name panel or loads Level Select,
 * Escape shrinks the name panel and asks whether to quit, and a pair of buttons tracks sign-in
 * state. Awake stores the latest instance in mainMenu without destroying others.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
	#region VARIABLES
	public static MainMenuManager mainMenu;
	public UIPanel enterNamePanel;
	public Transform rookieMsg;
	public UIInput enterNameBox;
	public Transform briefingMsg;
	public UILabel tapToEnterLabel;
	public int counter;
	public UILabel briefingMsgLabel;

	private string initialString = string.Empty;
	private string enterNameMsg = "Keep your eyes wide open and read. It's simple enough to do." +	
		"\n\nHurry up now, there's no time to waste. We have a murder to investigate...";
	public MsgBox msgBox;
	public AutoMsgBox autoMsgBox;
	public UISprite signInButton;
	public UISprite signOutButton;

	public static bool dailyRewardReceived;
	#endregion

	#region VOIDS
	void Awake()
	{
		mainMenu = this;
	}

	void Start ()
	{
		signInButton.gameObject.SetActive(!PlayGameServiceManager.IsLoggedIn());
		signOutButton.gameObject.SetActive(PlayGameServiceManager.IsLoggedIn());
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			TweenScale objectTween = enterNamePanel.GetComponent<TweenScale>();
			objectTween.to = Vector3.zero;
			// Shrinks from the panel's current scale, so a closed panel stays at zero and an open
			// one animates shut.
			objectTween.from = objectTween.transform.localScale;
			objectTween.ResetToBeginning();
			enterNamePanel.GetComponent<TweenScale>().Play(true);

			OnBackButtonPressed();
		}
	}

	public void OnPlayGame()
	{
		FlurryManager.LogEvent("Start Game 1");
		// The name panel opens only while the stored flag is false; setting the flag to true here
		// sends later taps straight to Level Select.
		if (!PlayerPrefsManager.IsFirstLaunch()) 
		{
			TweenScale objectTween = enterNamePanel.GetComponent<TweenScale>();
			objectTween.to = Vector3.one;
			objectTween.from = Vector3.zero;
			objectTween.ResetToBeginning();
			objectTween.Play(true);
			PlayerPrefsManager.SetFirstLaunch(true);
		}
		else
		{
			tapToEnterLabel.text = "Loading...";
			Application.LoadLevel ("Level Select");
		}
	}

	public void OnGoButton()
	{
		FlurryManager.LogEvent("Start Game 2");
		tapToEnterLabel.text = "Loading...";
		Application.LoadLevel ("Level Select");
	}

	public void OnBackButtonPressed()
	{
		msgBox.Show("Are you sure you want to quit the game?", (bool res) => 
        {
        	// Quits only when the player confirms.
        	if(res)
        	Application.Quit();
        });
	}

	public void Authenticate()
	{
		if(!PlayGameServiceManager.IsLoggedIn())
		{
			// The buttons swap only on successful authentication; on failure, sign-in stays
			// visible.
			LeaderboardInterface.instance.Authenticate((bool obj) => 
			{
				if(obj)
				{
					signOutButton.gameObject.SetActive(true);
					signInButton.gameObject.SetActive(false);
				}
			});
		}
		else
		{
			PlayGameServiceManager.SignOut();
			signInButton.gameObject.SetActive(true);
			signOutButton.gameObject.SetActive(false);
		}
	}
	#endregion
}
