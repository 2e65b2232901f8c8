/*
 * Drives the case-select screen and the menus that stay available in later scenes. It keeps one
 * persistent instance, shows and hides panels with scale tweens, checks whether a case is unlocked
 * and loads the scene for the chosen case. The GotoLevel buttons set selectedLevel,
 * ShowLevelBriefing fills the popup from it, and LoadLevel uses it to pick the scene. Show methods
 * that the back key can close push their hide method on BackButtonManager, and the hide methods
 * remove it. Online actions first check internet reachability and show a popup instead when the
 * device is offline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelSelectManager:MonoBehaviour{
	#region VARIABLES
	/// <summary>
	/// Static, so it counts LoadLevel calls across every scene load and every instance for the
	/// whole run.
	/// </summary>
	public static int levelPlayed;
	public UIPanel popUpPanel;								//Pannel, which displays contect of the selected level
	public UILabel levelIndexLabel;							//Level index
	public UILabel levelNameLabel;							//Level name
	public string [] levelBriefings;						//Array of case briefings
	public UIPanel optionsPanel;							//Options pannel
	public bool canGoBack = true;							//Can the user take back
	public UILabel level1Timer;
	public TweenScale diaryPanel;							//Diary pannel
	public UIPanel diaryMenu;								//Diary menu
	public UILabel coinsLabel;								//Coins label
	public UILabel coinsLabelInStore;						//Coins label in store
	public UIInput changeNameInput;							//Enter name input 
	public UIPanel changeNamePanel;							//Enter name pannel
	public GameObject [] objectsToMove;						//List of objects to move
	public bool isShowingDiary;								//for swipes on diary
	public UIPanel pauseMenuPanel;							//Pause menu
	public string[] levelToLoad;							//Corresponding level name to load
	/// <summary>
	/// Persistent instance set in Awake; because it outlives scene loads, methods here also run in
	/// other scenes, as ShowOptionsPanel's source name shows.
	/// </summary>
	public static LevelSelectManager level = null;

	public UILabel levelBriefiengLabel;	
	/// <summary>
	/// Zero based, so 0 is case 1. It is set only by the GotoLevel methods and read by
	/// ShowLevelBriefing and LoadLevel.
	/// </summary>
	private int selectedLevel;								//Number of selected level
	public int currentPoints;
	public UIPanel reallyWantToQuitPanel;
	public InputBox inputBox;
	public AudioClip buttonSound;
	public GameObject feedbackButton;

	public AutoMsgBox msgBox;
	public Feedback feedbackWindow;

	public GameObject signInButton;
	public GameObject signOutButton;

	/// <summary>
	/// Static, so the brightness tip appears once per run rather than on each Awake.
	/// </summary>
	private static bool showTipPopUp;
	/// <summary>
	/// True while the options panel is open; Update leaves the banner alone then, because
	/// ShowOptionsPanel shows it.
	/// </summary>
	private bool optionPanelShown;

	#endregion
	#region VOIDS
	void Awake()
	{
		// The first copy becomes the persistent instance; any later copy destroys its own
		// GameObject.
		if(level == null)
		{
			DontDestroyOnLoad(gameObject);
			level = this;
		}
		else if(level != this)
		{
			Destroy(gameObject);
		}
		// Logged by every copy, including one that is about to be destroyed.
		FlurryManager.LogEvent("Case Select");

		if(!showTipPopUp)
		{
			StartCoroutine(DelayStart());
			showTipPopUp = true;
		}
	}

	void Start()
	{
		// GetString returns an empty string for a missing key, so the first run stores the current
		// UTC time and later runs keep the stored value.
		if(PlayerPrefs.GetString("New Time")== null || PlayerPrefs.GetString("New Time") == string.Empty)
			PlayerPrefs.SetString("New Time", DateTime.UtcNow.ToString());

		// Set the button sound for all UIButtons and UIImageButtons:
		UIPlaySound[] uiObjects = GetComponentsInChildren<UIPlaySound>();
		// Gives every UIPlaySound under this object the same click clip.
		for(int objectIndex = 0; objectIndex < uiObjects.Length; objectIndex++)
		{
			uiObjects[objectIndex].audioClip = buttonSound;
		}
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Hands the back key to BackButtonManager, which holds the hide actions pushed by the
			// show methods below.
			BackButtonManager.Pop();
		}

		// Checked every frame: in the Level Select scene the banner is hidden unless the options
		// panel, which shows it, is open.
		if(!optionPanelShown && AdManager.instance.bannerAdVisible && Application.loadedLevelName == "Level Select")
			AdManager.instance.HideBanner();

		// Both coin labels are refreshed each frame from the stored coins, so a change shows up
		// without an explicit update.
		coinsLabel.text = PlayerPrefsManager.GetCoins().ToString();
		coinsLabelInStore.text = PlayerPrefsManager.GetCoins().ToString();
	}

	public void LoadLevel()
	{
		++levelPlayed;
		// Drops the briefing's back action before leaving, so the back key cannot try to hide the
		// briefing in the next scene.
		BackButtonManager.RemoveAction(HideLevelBriefing);
		// Check if it's Level 1 the player's about to play..
		if (selectedLevel == 0) 
		{
			// Check if it's the first time the user is playing level 1..
			if(!PlayerPrefsManager.IsTutorialPlayed())
			{
				// Set tutorial played flag to true..
				PlayerPrefsManager.SetTutorialPlayed(1);

				// Records where the tutorial was started from; LoadTutorialLevel sends the same
				// event with a different source.
				Dictionary<string,string > articleParameters = new Dictionary<string,string>();
				articleParameters.Add("Source", "Case 1");

				FlurryManager.LogEvent("Tutorial-Step 1", articleParameters);
				Application.LoadLevel("Tutorial e01");
			}
			else
			{
				Application.LoadLevel ("Level 1 e01"); 
			}
		}
		else
		{
			// Other cases load levelToLoad by the same zero-based index, so levelToLoad needs an
			// entry for every case button; index 0 is never read.
			Application.LoadLevel(levelToLoad[selectedLevel]);  
		}
	}
	public void LoadTutorialLevel()
	{
		AdManager.instance.HideBanner ();
		Dictionary<string,string > articleParameters = new Dictionary<string,string>();
		articleParameters.Add("Source", "Settings");
		FlurryManager.LogEvent("Tutorial-Step 1", articleParameters);
		// Closes options first, so their banner and back action do not carry over into the
		// tutorial scene.
		HideOptionsPanel ();
		Application.LoadLevel("Tutorial_Setting");
	}

	public void ShowReallyWantToQuitPanel()
	{
		// Tween pattern used by every panel below: set from and to, rewind with ResetToBeginning
		// so a tween that already ran starts again from the new from value, then play forward.
		// Showing scales from zero to one, hiding from one to zero.
		TweenScale objectTween = reallyWantToQuitPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		objectTween.ResetToBeginning();
		reallyWantToQuitPanel.GetComponent<TweenScale>().Play(true);
	}

	public void HideReallyWantToQuitPanel()
	{
		TweenScale objectTween = reallyWantToQuitPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		reallyWantToQuitPanel.GetComponent<TweenScale>().Play(true);
	}

	public void ShowOptionsPanel()
	{
		TweenScale objectTween = optionsPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		objectTween.ResetToBeginning();
		optionsPanel.GetComponent<TweenScale>().Play(true);
		Cloud.cloud.MoveCloud();

		// The banner is shown while options are open; optionPanelShown below stops Update from
		// hiding it.
		AdManager.instance.CreateOrShowBanner ();

		BackButtonManager.Push (HideOptionsPanel);

		// Only one of the sign-in and sign-out buttons is active, matching the current login.
		signInButton.SetActive(!PlayGameServiceManager.IsLoggedIn());
		signOutButton.SetActive(PlayGameServiceManager.IsLoggedIn());

		// Any scene other than Level Select is reported as the level end screen.
		string sourceName = Application.loadedLevelName == "Level Select" ? "Level Selection Screen" : "Level End Screen";
		Dictionary<string,string > articleParameters = new Dictionary<string,string>();
		articleParameters.Add("Source", sourceName);
		FlurryManager.LogEvent("Setting", articleParameters);
		optionPanelShown = true;
	}

	public void HideOptionsPanel()
	{
		TweenScale objectTween = optionsPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		optionsPanel.GetComponent<TweenScale>().Play(true);
		Cloud.cloud.MoveCloud();
		AdManager.instance.HideBanner ();
		BackButtonManager.RemoveAction(HideOptionsPanel);
		optionPanelShown = false;
	}

	public void ShowDiaryPanel()
	{
		// Restores normal time, which ShowPauseMenu and HidePauseMenuPanel can leave at 0.
		Time.timeScale = 1;
		TweenScale objectTween = diaryMenu.GetComponent<TweenScale>();
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		objectTween.ResetToBeginning();
		diaryMenu.GetComponent<TweenScale>().Play(true);

		objectTween = diaryPanel;
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		objectTween.ResetToBeginning();
		objectTween.Play(true);
		// The diary panel also slides: its TweenPosition plays forward here and in reverse in
		// HideDiaryPanel.
		TweenPosition tweenPos = diaryPanel.GetComponent<TweenPosition>();
		tweenPos.Play(true);

		isShowingDiary = true;
	}

	public void HideDiaryPanel()
	{
		TweenScale objectTween = diaryMenu.GetComponent<TweenScale>();
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		diaryMenu.GetComponent<TweenScale>().Play(true);

		objectTween = diaryPanel;
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		objectTween.Play(true);
		TweenPosition tweenPos = diaryPanel.GetComponent<TweenPosition>();
		tweenPos.Play(false);

		isShowingDiary = false;
	}

	public void ShowChangeNamePanel()
	{
		TweenScale objectTween = changeNamePanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		objectTween.ResetToBeginning();
		objectTween.Play(true);
	}

	public void HideChangeNamePanel()
	{
		TweenScale objectTween = changeNamePanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		objectTween.Play(true);
	}

	public void NextPageInDiary()
	{
		NewDiary.diary.NextPage();
	}

	public void PreviousPageInDiary()
	{
		NewDiary.diary.PreviousPage();
	}

	public void ShowStoreWindow()
	{
		Dictionary<string,string > articleParameters = new Dictionary<string,string>	();
		articleParameters.Add("Source", "Case Select Screen");
		FlurryManager.LogEvent("Open Store", articleParameters);

		StoreManager.store.SelectCoins();
		StoreManager.store.ShowStorePanel();
		Cloud.cloud.MoveCloud();
	}

	public void ShowAchievementWindow()
	{
		// When offline, shows a popup and stops; the same check guards each online action below.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
			return;
		}
		AchievementInterface.instance.ShowAchievement();
	}

	public void ShowLeaderboardWindow()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
			return;
		}

		LeaderboardInterface.instance.ShowLeaderboard();
	}

	public void ShowFeedbackWindow()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
			return;
		}
		// Cancel is pushed before opening, so the back key closes the feedback window.
		BackButtonManager.Push(feedbackWindow.Btn_Cancel);
		feedbackWindow.Open();
	}

	public void HideFeedbackWindow()
	{
	}

	public void OnNameChangedOK()
	{
		// An empty name is ignored and the panel stays open.
		if(changeNameInput.value != string.Empty)
		{
			TweenScale objectTween = changeNamePanel.GetComponent<TweenScale>();
			objectTween.to = Vector3.zero;
			objectTween.from = Vector3.one;
			objectTween.ResetToBeginning();
			objectTween.Play(true);

			PlayerPrefs.SetString("Player Name", changeNameInput.value);
			// Writes the preferences to disk at once instead of waiting for Unity's own save.
			PlayerPrefs.Save();
		}
	}

	public void ShowFeedbackButton()
	{
		feedbackButton.SetActive(true);
	}

	public void HideFeedbackButton()
	{
		feedbackButton.SetActive(false);
	}

	/// <summary>
	/// Unity calls this after each scene load. Here level is the build index and hides the static
	/// field of the same name. Build index 2 hides the briefing, clears currentPoints, re-enables
	/// back and returns objectsToMove to their local origin; any other index disables back and
	/// parks them at x 12000.
	/// </summary>
	public void OnLevelWasLoaded(int level)
	{
		if (level != 2) 
		{
			canGoBack = false;
			for (int counter = 0; counter < objectsToMove.Length; counter++) 
			{
				objectsToMove [counter].transform.localPosition = new Vector3 (12000, 0, 0);
			}
		} 
		else 
		{
			HideLevelBriefing();
		
			canGoBack = true;
			currentPoints = 0;
			for (int counter = 0; counter < objectsToMove.Length; counter++) 
			{
				objectsToMove [counter].transform.localPosition = Vector3.zero;
			}
		}
		// An interstitial is requested after every load, whatever the index.
		AdManager.instance.RequestInterstitial();
	}



	public void ShowPauseMenu()
	{
		TweenScale objectTween = pauseMenuPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		objectTween.ResetToBeginning();
		objectTween.Play(true);
		// Pauses scaled time; HidePauseMenuPanel decides whether to resume it.
		Time.timeScale = 0;
	}

	public void HidePauseMenuPanel()
	{
		TweenScale objectTween = pauseMenuPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		objectTween.Play(true);
		// Resumes only if the case briefing is complete; otherwise time stays at 0.
		Time.timeScale = GameManager.gameManager.caseBriefingComplete ? 1 : 0;
	}

	public void RestartLevel()
	{
		// Without a GameManager nothing happens and the pause menu stays open.
		if (GameManager.gameManager != null)
		{
			GameManager.gameManager.RestartLevel();
			HidePauseMenuPanel();
		}
	}

	public void ResumeLevel()
	{
		HidePauseMenuPanel();
	}

	public void GoToCaseSelect()
	{
		Cloud.cloud.MoveCloud();
		Application.LoadLevel("Level Select");
		HidePauseMenuPanel();
		HideReallyWantToQuitPanel();
		// Set last because HidePauseMenuPanel can leave timeScale at 0 when the briefing is
		// incomplete, and Level Select would otherwise start frozen.
		Time.timeScale = 1;
	}

	public void ShowLevelBriefing()
	{
		FlurryManager.LogEvent("Start Scene");
		// selectedLevel is zero based; case 3 is selectedLevel 2, shown as "Case 3:", and
		// levelBriefings needs an entry per case.
		levelIndexLabel.text = "Case " + (selectedLevel + 1) + ":";
		levelNameLabel.text = levelBriefings[selectedLevel];
		TweenScale objectTween = popUpPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		objectTween.ResetToBeginning();
		popUpPanel.GetComponent<TweenScale>().Play(true);
		Cloud.cloud.MoveCloud();
		// Pushed so Escape closes the briefing; HideLevelBriefing and LoadLevel remove it again.
		BackButtonManager.Push (HideLevelBriefing);
	}

	public void HideLevelBriefing()
	{
		TweenScale objectTween = popUpPanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		popUpPanel.GetComponent<TweenScale>().Play(true);
		Cloud.cloud.MoveCloud();
		BackButtonManager.RemoveAction(HideLevelBriefing);
	}

	public void ShowPopUpPanel (string msg)
	{
		msgBox.Show(msg);
	}

	public void GotoLevel1()
	{

		// A locked case 1 shows no popup, while cases 2 to 10 tell the player to solve the
		// previous case.
		selectedLevel = 0;
		// IsLevelPlayable takes the one based case number, so selectedLevel + 1.
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
	}

	public void GotoLevel2()
	{

		selectedLevel = 1;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel3()
	{

		selectedLevel = 2;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel4()
	{

		selectedLevel = 3;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel5()
	{

		selectedLevel = 4;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel6()
	{

		selectedLevel = 5;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel7()
	{

		selectedLevel = 6;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel8()
	{
		selectedLevel = 7;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel9()
	{

		selectedLevel = 8;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void GotoLevel10()
	{
		selectedLevel = 9;
		if (PlayerPrefsManager.IsLevelPlayable (selectedLevel + 1)) 
		{
			ShowLevelBriefing();
		} 
		else
		{
			ShowPopUpPanel("Solve previous case to play this case!");
		}
	}

	public void Btn_ChangeName()
	{
		// The name change is offered only after case 10 is solved.
		if(PlayerPrefsManager.IsLevelSolved(10))
		{
			// Prefills the box with the current nickname and pushes its cancel, so Escape closes
			// it.
			inputBox.inputText.value = PlayerPrefsManager.GetNickName();
			BackButtonManager.Push (inputBox.Btn_Cancel);
			inputBox.Open();

			Dictionary<string,string > articleParameters = new Dictionary<string,string>();
			articleParameters.Add("Source", "Setting");
			FlurryManager.LogEvent("Player Name Change", articleParameters);
		}
		else
		{
			ShowPopUpPanel("Solve Case 10 to get your certificate!");
		}
	}

	private void OnTextChange(string text)
	{
		PlayerPrefsManager.SetNickName(text);
	}

	public void Btn_Authenticate()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else
		{
			// When signed in, signs out and swaps the buttons at once. When signed out, the
			// buttons are set from the authentication result once its callback runs.
			if(PlayGameServiceManager.IsLoggedIn())
			{
				PlayGameServiceManager.SignOut();
				signInButton.SetActive(true);
				signOutButton.SetActive(false);
			}
			else
			{
				LeaderboardInterface.instance.Authenticate((bool res) => 
				{
					signInButton.SetActive(!res);
					signOutButton.SetActive(res);
				});
			}
		}
	}

	public void Btn_WhatsAppShare()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else
		{
			URLManager.ShareViaWhatsApp();
			FlurryManager.LogEvent("Share - Whatsapp");
		}
	}

	public void Btn_FacebookShare()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else
		{
			// The achievement is unlocked on the tap, before the share starts, whether or not the
			// share completes.
			AchievementInterface.instance.UnlockAchievement(AchievementInterface.IVESTIGATION_BROADCAST_NETWORK);
			URLManager.ShareViaFb();
		}
	}

	public void Btn_TwitterShare()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else
		{
			AchievementInterface.instance.UnlockAchievement(AchievementInterface.CALLING_IN_ENFORCEMENTS);
			URLManager.ShareViaTwitter();
		}
	}

	public void Btn_Email()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else URLManager.ShareViaEmail();
	} 

	public void Btn_RateUs()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else URLManager.RateUs();
	}

	public void Btn_MoreGames()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else URLManager.MoreGames();
	}

	public void Btn_YoYoAd()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopUpPanel("Please check your internet connection.");
		}
		else URLManager.ShowYoYoAd();
	}

	private IEnumerator DelayStart()
	{
		// WaitForSeconds counts scaled time, so the tip is held back while timeScale is 0.
		yield return new WaitForSeconds(0.2f);
		ShowPopUpPanel("Tip: Increase brightness in your device to the maximum for best gaming experience.");
	}

	#endregion
}
