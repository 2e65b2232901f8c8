/*
 * In-game HUD and panel controller. Awake publishes the instance in UI, and Update refreshes the
 * timer, found-count and points labels and offers a paid time extension once when little time is
 * left. Most panels are shown or hidden by resetting their TweenScale between zero and full scale,
 * usually paired with setting Time.timeScale and GameManager's state to pause or resume play.
 * HidePopUp1 and HidePopUp2 step the level ending through counter: loading part two, then the
 * evidence verification game, then the win screen. The win, lose and retry paths also drive ads,
 * energy retry penalties and analytics events.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the UIManager that woke last; other code and this class reach the active
    /// instance through it.
    /// </summary>
    public static UIManager UI;

    public UILabel timerLabel;
    public UILabel gameStatusLabel;
    public UILabel numberOfHintsLeftLabel;
    public UIPanel popUpPanel1, popUpPanel2;
    public UILabel popUpLabel1, popUpLabel2;
    public UIPanel levelIntroPanel;
    public UIPanel levelBriefingPanel;
    public UIPanel diaryPanel;
    public UIPanel gameWinPanel;
    public UIPanel gameLosepanel;
    public UIPanel outOfHintsPanel;
    public UILabel coinsLabel;
    public UIPanel DBBDialogPanel;
    public UILabel DBBDialogLabel;
    public UIPanel quitGamePopUpPanel;
    public UIPanel instantRetryPanel;
    public UILabel timeLeftToRetryLabel;
    public UIPanel instatRetryPanelWithoutTimer;
    public UILabel gameLoseCoinsLabel;
    public UILabel gameWinCoinsLabel;
    public UIPanel pauseMenuPanel;
    /// <summary>
    /// Step in the part-two ending: at 0 HidePopUp1 shows the second popup, at 1 it starts the
    /// verification game, and at 2 it shows the win screen; HidePopUp1 and HidePopUp2 advance it.
    /// </summary>
    public int counter;
    /// <summary>
    /// Set once ShowInstantReplayPanel has charged the retry penalty, so it is charged once;
    /// OnCasesSelect checks it to avoid charging again.
    /// </summary>
    public bool isPressedRestart;
    public UILabel objectsLeftLabel;
    public UILabel gameWinCoinLabel;
    public UILabel gameLoseCoinsLabelTop;
    public UILabel gameWinPointsLabel;
    public UILabel gameLosePointsLabel;
    public UILabel gameLosePointsInThisLevelLabel;
    public UILabel gameWinPointsInThisLevelLabel;
    public UILabel gameWinCoinsInThisLevelLabel;
    public UILabel gameLoseCointsInThisLevelLabel;
    public UIPanel increaseTimePanel;

    /// <summary>
    /// Keeps the time-extension offer from reopening every frame. Only IncreaseTime clears it;
    /// declining leaves it set.
    /// </summary>
    private bool hasShownIncreaseTimePanel = false;

    public UISprite evindecePopUpSprite;
    public GameObject[] objectsToHideAfterEvindenceVerification;
    public UILabel pointsLabel;
    public UILabel timeOutMoneyLabel;
    public TweenPosition characterTween;
    public GameObject introLabel;
    public UIButton closeButton;
    public UISprite closeIcon;
    public UISprite culpritPhotoInCluePopUp;
    public Transform bottomPanel;
    public Certificate certificatePanel;
    public AudioClip buttonSound;
    public AutoMsgBox msgBox;

	public UIPanel sideButtonPanel;

    public GameObject[] levelIntroPanels;
    public GameObject nextPanelButton;
    public GameObject goButton;
    /// <summary>
    /// Index of the visible entry in levelIntroPanels, starting at the first page.
    /// </summary>
    int curLevelIntroPanel=0;
    void Awake()
    {
        UI = this;
    }

    void Start(){
        // Filled once here; IncreaseTime refreshes it after spending coins.
        timeOutMoneyLabel.text = PlayerPrefsManager.GetCoins() + "";
    }
    // Update is called once per frame
    void Update()
    {
        timerLabel.text = Timer.timer.GetRemainingTime().ToString();

        if (objectsLeftLabel != null)
        {
            // Shows found/total: with 6 to find and 2 remaining, the label reads 4/6.
            objectsLeftLabel.text = (GameManager.gameManager.totalObjectsToFindInLevel - GameManager.gameManager.ObjectsRemaining)+ "/" + GameManager.gameManager.totalObjectsToFindInLevel;
        }
        pointsLabel.text = LevelSelectManager.level.currentPoints + "";
        // The offer needs under 4 seconds left, at least the 150-coin price and running play. Once
        // it opens, the state becomes PAUSED and the flag is set, so this check stops matching.
        if (!hasShownIncreaseTimePanel && Timer.timer.GetRemainingTime() < 4 && PlayerPrefsManager.GetCoins() >= 150 && GameManager.gameManager.currentGameState==GameManager.AllGameStates.INGAME)
        {
            // A clock already at or below zero skips the offer; the print still runs.
            if(Timer.timer.GetRemainingTime()>0){
                ShowIncreaseTimePanel();
            }
            print("showing increase panel");
        }

        // Runs every frame over the active children, so buttons that appear later get the same
        // click clip.
        UIPlaySound[] soundplayers = GetComponentsInChildren<UIPlaySound>();
        foreach(UIPlaySound x in soundplayers){
            x.audioClip=buttonSound;
        }
    }

    /// <summary>
    /// FixedUpdate is not called while Time.timeScale is 0, so these labels freeze on paused
    /// screens; ShowGameWinScreen also sets gameWinCoinLabel directly for that reason.
    /// </summary>
    void FixedUpdate()
    {
        gameWinCoinLabel.text = PlayerPrefsManager.GetCoins() + "";
        gameLoseCoinsLabelTop.text = PlayerPrefsManager.GetCoins() + "";        
    }

    /// <summary>
    /// Unity calls this after a scene loads; it replays characterTween forward if one is assigned.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        if (characterTween != null)
        {
            characterTween.Play(true);
        }
    }

    public void ConvertXtoNextButton()
    {
        if (closeButton != null)
        {
            // Moves the close button to a fixed spot and switches its icon to the play/resume
            // sprite, so it reads as a next button; closeIcon must be set whenever closeButton is.
            closeButton.transform.localPosition = new Vector3(352f,-384.4439f, 0f);
            closeIcon.spriteName = "Button_play_resume";
        }
    }

    public void StartIntro()
    {
		// The analytics event name carries the case number.
		FlurryManager.LogEvent ("Case Brief "+GameManager.gameManager.lvlNumber);
        if (introLabel != null)
        {
            introLabel.SetActive(true);
        }
    }

    public void ShowIncreaseTimePanel()
    {
        // Offers half the level's maximum time, so a 120-second level offers 60 seconds. Children
        // 3 and 6 are found by index, so reordering the panel's hierarchy breaks these lookups.
        increaseTimePanel.transform.GetChild(3).GetComponent<UILabel>().text = "............................................................\n\nExtend time by   "+Timer.timer.maximumTimeAllowedForLevelInSeconds/2+"   Seconds ?";
        // The shown price matches the 150 coins that IncreaseTime deducts.
        increaseTimePanel.transform.GetChild(6).GetChild(1).GetComponent<UILabel>().text = "150";




        TweenScale ts = increaseTimePanel.GetComponent<TweenScale>();
        ts.from = Vector3.zero;
        ts.to = Vector3.one;
        // ResetToBeginning returns the tween to its from value before Play(true) runs it forward;
        // without it, a tween that finished earlier would not replay.
        ts.ResetToBeginning();
        ts.Play(true);
        // Freezes scaled time and marks the game paused until the player accepts or declines.
        Time.timeScale = 0;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.PAUSED;
        hasShownIncreaseTimePanel = true;
    }


    /// <summary>
    /// Declining closes the panel and resumes play, but hasShownIncreaseTimePanel stays true, so
    /// the offer is not made again.
    /// </summary>
    public void HideShowIncreaseTimePanel()
    {
        TweenScale ts = increaseTimePanel.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = Vector3.zero;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 1;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;
    }

    public void IncreaseTime()
    {
        TweenScale ts = increaseTimePanel.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = Vector3.zero;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 1;
        // Lowers overHeadForWrongClick by half the level's maximum time, by 60 for a 120-second
        // level.
        Timer.timer.overHeadForWrongClick -= Timer.timer.maximumTimeAllowedForLevelInSeconds / 2;
        GameManager.gameManager.noHintNoETime = false;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;
        // Clearing the flag lets the offer return the next time the clock drops below 4 seconds.
        hasShownIncreaseTimePanel = false;

        // Charges the 150 coins that Update required the player to hold.
        PlayerPrefsManager.UpdateCoins(-150);
        timeOutMoneyLabel.text = PlayerPrefsManager.GetCoins() + "";

        AchievementInterface.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
        // Counts the extensions in this level; the count is sent with the event below.
        GameManager.gameManager.timeExtend++;

		Dictionary<string,string> parameters = new Dictionary<string,string> ();
		parameters.Add ("No.Of Times", GameManager.gameManager.timeExtend.ToString ());
        parameters.Add(" Coins used", "150");
		FlurryManager.LogEvent ("Case "+GameManager.gameManager.lvlNumber+" - Time Extention Scene "+GameManager.gameManager.sceneNumber,parameters);
    }

    public void ShowPopUp1()
    {
        TweenScale ts = popUpPanel1.GetComponent<TweenScale>();
        ts.from = Vector3.zero;
        ts.to = Vector3.one;
        ts.ResetToBeginning();
        ts.Play(true);
        // Opening the first popup pauses play.
        Time.timeScale = 0;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.PAUSED;
    }

    /// <summary>
    /// Resumes play. Once no objects remain, it moves the level ending forward according to isPart2
    /// and counter.
    /// </summary>
    public void HidePopUp1()
    {
        TweenScale ts = popUpPanel1.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = Vector3.zero;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 1;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;

        if (GameManager.gameManager.ObjectsRemaining <= 0)
        {
            Time.timeScale = 1;

            if (!GameManager.gameManager.isPart2)
            {
                // The scene load finishes on the next frame, so the lines after it still run in
                // this scene.
                Application.LoadLevel(GameManager.gameManager.part2Level);
                UI.popUpLabel2.text = GameManager.gameManager.preVerificationText;
                ShowPopUp2();
            }

            /* Final Panel end */
            if (GameManager.gameManager.isPart2 && counter == 0)
            {
                // An empty part2Level skips the load, but the popup still shows and counter still
                // moves to 1.
                if (GameManager.gameManager.part2Level != string.Empty)
                {
                    Application.LoadLevel(GameManager.gameManager.part2Level);
                }
                    UI.popUpLabel2.text = GameManager.gameManager.preVerificationText;
                    UI.ShowPopUp2();
                counter++;
            }
             /*VERIFICATION GAME*/
            else if (GameManager.gameManager.isPart2 && counter == 1)
            {
                // Step 1 turns on the evidence verification UI, sets its state and freezes time.
                GameManager.gameManager.evidenceVerificationUI.SetActive(true);
                
                GameManager.gameManager.currentGameState = GameManager.AllGameStates.VERIFICATION_GAME;
                Time.timeScale = 0;
                counter++;
            }
            /*WIN GAME*/
            else if (GameManager.gameManager.isPart2 && counter == 2)
            {
               // The scene "Level 10 e05" only sets the win state without opening the win panel;
               // every other scene opens it.
               if (Application.loadedLevelName != "Level 10 e05")
                {
                    ShowGameWinScreen();
                }
                else
                {
                    GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAME_WIN;
                }
                Cloud.cloud.MoveCloud();
            }
        }
    }

    public void ShowPopUp2()
    {
        TweenScale ts = popUpPanel2.GetComponent<TweenScale>();
        ts.from = Vector3.zero;
        ts.to = Vector3.one;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 0;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.PAUSED;
    }

    /// <summary>
    /// In part two, closing this popup starts the verification game and advances counter, so the
    /// next HidePopUp1 with counter 2 shows the win screen. In part one it loads part2Level.
    /// </summary>
    public void HidePopUp2()
    {
        TweenScale ts = popUpPanel2.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = Vector3.zero;
        ts.ResetToBeginning();
        ts.Play(true);
        if (GameManager.gameManager.isPart2)
        {
            GameManager.gameManager.evidenceVerificationUI.SetActive(true);
            GameManager.gameManager.currentGameState = GameManager.AllGameStates.VERIFICATION_GAME;
            Time.timeScale = 0;
            counter++;
			FlurryManager.LogEvent("End Scene");
        }
        else
        {
            Application.LoadLevel(GameManager.gameManager.part2Level);
        }
    }

    public void ShowDiaryPanel()
    {
        LevelSelectManager.level.ShowDiaryPanel();
    }

    public void HideDiaryPanel()
    {
        LevelSelectManager.level.HideDiaryPanel();
    }
    /// <summary>
    /// Shows the win panel, then replaces the GAME_WIN state it set with OTHER.
    /// </summary>
    public void OpenWinScreenFromCertificate()
    {
        ShowGameWinScreen();
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.OTHER;
    }

    public void ShowGameWinScreen()
    {
        // Shows an interstitial every interstitialFreq levels played: with a frequency of 3, after
        // levels 3, 6 and 9. A played count of 0 never shows one.
        if(LevelSelectManager.levelPlayed!=0 && LevelSelectManager.levelPlayed%InterstitialManager.instance.interstitialFreq==0){
            AdManager.instance.ShowInterstitial();
        }

        TweenScale ts = gameWinPanel.GetComponent<TweenScale>();
        ts.to = Vector3.one;
        ts.from = Vector3.zero;
        ts.ResetToBeginning();
        gameWinPanel.GetComponent<TweenScale>().Play(true);
        // Set here because the FixedUpdate refresh stops while time is frozen.
        UI.gameWinCoinLabel.text = PlayerPrefsManager.GetCoins() + "";
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAME_WIN;

        AdManager.instance.CreateOrShowBanner();
        ShowSideButtonPanel();
    }

    public void ShowGameLoseScreen()
    {
        if(LevelSelectManager.levelPlayed!=0 && LevelSelectManager.levelPlayed%InterstitialManager.instance.interstitialFreq==0){
            AdManager.instance.ShowInterstitial();
        }

        TweenScale ts = gameLosepanel.GetComponent<TweenScale>();
        ts.to = Vector3.one;
        ts.from = Vector3.zero;
        ts.ResetToBeginning();
        gameLosepanel.GetComponent<TweenScale>().Play(true);

        AdManager.instance.CreateOrShowBanner();
        // The lose screen's points label shows the coin balance.
        UI.gameLosePointsLabel.text = PlayerPrefsManager.GetCoins() + "";

        ShowSideButtonPanel();
        // Logs why the case was lost and which evidence was missed.
        LogCaseLoseEvent();
    }

    public void ShowOutOfHintsScreen()
    {
        TweenScale ts = outOfHintsPanel.GetComponent<TweenScale>();
        ts.to = Vector3.one;
        ts.from = Vector3.zero;
        ts.ResetToBeginning();
        outOfHintsPanel.GetComponent<TweenScale>().Play(true);
    }

    public void HideOutOfHintsScreen()
    {
        TweenScale ts = outOfHintsPanel.GetComponent<TweenScale>();
        ts.to = Vector3.zero;
        ts.from = Vector3.one;
        ts.ResetToBeginning();
        outOfHintsPanel.GetComponent<TweenScale>().Play(true);
    }

    /// <summary>
    /// Ignored unless introLabel is active. Each call hides the current page and shows the next; on
    /// reaching the last index, Next gives way to Go. With 3 pages, the second call shows page 2
    /// and enables goButton.
    /// </summary>
    public void NextLevelIntroPanel(){
        if(!introLabel.activeSelf)
            return;
       
      
        curLevelIntroPanel++;
        levelIntroPanels[curLevelIntroPanel-1].SetActive(false);
        levelIntroPanels[curLevelIntroPanel].SetActive(true);


        if(curLevelIntroPanel == levelIntroPanels.Length-1){
            goButton.SetActive(true);
            nextPanelButton.SetActive(false);
        }
    }

    /// <summary>
    /// Pauses scaled time while the auto message box is up, and the box's callback resumes it; this
    /// works because AutoMsgBox counts frames in Update, which keep running at time scale 0.
    /// </summary>
    public void ShowMessageBox(){
        if(msgBox!=null){
            Time.timeScale=0;
            msgBox.Show(()=>{
                Time.timeScale=1;
            });
        }
    }

    /// <summary>
    /// Ends the case briefing. It closes the intro panel, resumes time and marks the briefing
    /// complete, which HideQuitGamePopUp reads. On tutorial levels it starts the dialog, then logs
    /// the start and shows the message box, which freezes time again until it closes.
    /// </summary>
    public void HideLevelIntroPanel()
    {
        TweenScale ts = levelIntroPanel.GetComponent<TweenScale>();
        ts.to = Vector3.zero;
        ts.from = Vector3.one;
        ts.delay = 0;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 1;
        Cloud.cloud.MoveCloud();
        GameManager.gameManager.caseBriefingComplete = true;

        if (GameManager.gameManager.isTutorialLevel)
        {
            // Tutorial step 1 is the value ShowDBBPanel requires before it opens.
            GameManager.gameManager.counter = 1;
            ShowDBBPanel();
        }

        Dictionary<string,string> parameters = new Dictionary<string,string>();
        parameters.Add("Coin Balance",PlayerPrefsManager.GetCoins().ToString());
        FlurryManager.LogEvent("Case "+GameManager.gameManager.lvlNumber+" - Start Scene "+GameManager.gameManager.sceneNumber,parameters);
     
     
        ShowMessageBox();
    }

    public void ShowDBBPanel()
    {
        // Opens only at tutorial step 1, after a one-second tween delay.
        if (GameManager.gameManager.counter == 1)
        {
            TweenScale ts = DBBDialogPanel.GetComponent<TweenScale>();
            ts.to = Vector3.one;
            ts.from = Vector3.zero;
            ts.delay = 1;
            ts.ResetToBeginning();
            ts.Play(true);
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Each click advances GameManager's tutorial counter: 1 goes to 2, 2 closes the dialog and
    /// goes to 3, and 3 goes to 4; other values are ignored.
    /// </summary>
    public void OnDBBDialogClick()
    {
        if (GameManager.gameManager.counter == 1)
        {
            GameManager.gameManager.counter = 2;
        }
        else if (GameManager.gameManager.counter == 2)
        {
            HideDBBDialogPanel();
            Time.timeScale = 1;
            GameManager.gameManager.counter = 3;
        }
        else if (GameManager.gameManager.counter == 3)
        {
            GameManager.gameManager.counter = 4;
        }
    }

    public void HideDBBDialogPanel()
    {
        TweenScale ts = DBBDialogPanel.GetComponent<TweenScale>();
        ts.to = Vector3.zero;
        ts.from = Vector3.one;
        ts.delay = 0;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 1;
    }

    public void HideQuitGamePopUp()
    {
        TweenScale ts = quitGamePopUpPanel.GetComponent<TweenScale>();
        ts.to = Vector3.zero;
        ts.from = Vector3.one;
        ts.delay = 0;
        ts.ResetToBeginning();
        ts.Play(true);
        // Play resumes only if the briefing is done; during the briefing the game stays frozen.
        Time.timeScale = GameManager.gameManager.caseBriefingComplete ? 1 : 0;
        GameManager.gameManager.isShowingQuitMenu = false;
    }

    public void ShowQuitGamePopUp()
    {
        TweenScale ts = quitGamePopUpPanel.GetComponent<TweenScale>();
        ts.to = Vector3.one;
        ts.from = Vector3.zero;
        ts.delay = 0;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 0;
    }

    public void HideInstatntReplayPanel()
    {
        TweenScale ts = instantRetryPanel.GetComponent<TweenScale>();
        ts.to = Vector3.zero;
        ts.from = Vector3.one;
        ts.delay = 0;
        ts.ResetToBeginning();
        ts.Play(true);
        Time.timeScale = 1;
    }

    public void ShowInstantReplayPanel()
    {
        // With no retry wait, part two reloads the previous scene, and any other scene reloads
        // itself.
        if (EnergySystem.energy.minRetryTime == 0 && GameManager.gameManager.isPart2)
        {
            Application.LoadLevel(GameManager.gameManager.myPreviousLevelName);
        }
        else if (EnergySystem.energy.minRetryTime == 0)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            TweenScale ts = instantRetryPanel.GetComponent<TweenScale>();
            ts.to = Vector3.one;
            ts.from = Vector3.zero;
            ts.delay = 0;
            ts.ResetToBeginning();
            ts.Play(true);
            Time.timeScale = 0;

            // The retry penalty adds one overhead step, saved under "Retry Overhead", and records
            // a fresh start time, once per instance of this manager.
            if (!isPressedRestart)
            {
                EnergySystem.energy.overHead++;
                PlayerPrefs.SetInt("Retry Overhead", EnergySystem.energy.overHead);
                PlayerPrefs.Save();
                EnergySystem.energy.SaveStartTime();
                EnergySystem.energy.AddOverheadTime();
                isPressedRestart = true;
            }
        }
    }

    public void ShowInstantReplayWithoutTimer()
    {
        // Swaps the panels without tweens: the timerless retry panel moves to the centre and the
        // timed one moves far off screen.
        instatRetryPanelWithoutTimer.transform.localPosition = Vector3.zero;
        instantRetryPanel.transform.position = new Vector3(-2000, 2000, 0);
    }

    /// <summary>
    /// Leaving for level select charges the retry penalty unless ShowInstantReplayPanel already
    /// did, then hides the banner and loads Level Select.
    /// </summary>
    public void OnCasesSelect()
    {
        if (!isPressedRestart)
        {
            EnergySystem.energy.overHead++;
            PlayerPrefs.SetInt("Retry Overhead", EnergySystem.energy.overHead);
            PlayerPrefs.Save();
            EnergySystem.energy.SaveStartTime();
            EnergySystem.energy.AddOverheadTime();
        }
		AdManager.instance.HideBanner();
        Application.LoadLevel("Level Select");
    }

    public void ShowPauseMenuPanel()
    {
        LevelSelectManager.level.ShowPauseMenu();
    }

    public void HidePauseMenuPanel()
    {
        LevelSelectManager.level.HidePauseMenuPanel();
    }

    public void ShowOptionsInGame()
    {
        LevelSelectManager.level.ShowOptionsPanel();
    }

    public void Retry()
    {
        // An empty myPreviousLevelName reloads the current scene; otherwise that named scene
        // loads, as in ShowInstantReplayPanel's part-two case.
        if (GameManager.gameManager.myPreviousLevelName == string.Empty)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            Application.LoadLevel(GameManager.gameManager.myPreviousLevelName);
        }
    }

    public void GotoLevelSelect()
    {
		AdManager.instance.HideBanner();
        Application.LoadLevel("Level Select");
    }

    public void ShowSideButtonPanel(){
        sideButtonPanel.gameObject.SetActive(true);
        // The side panel and the YoYo activation appear together on both the win and lose screens.
        YoYoManager.instance.ActivateYoYo();
    }

    /// <summary>
    /// This and the button handlers below forward to LevelSelectManager.level, which owns those
    /// windows.
    /// </summary>
    public void ShowFeedbackPanel(){
        LevelSelectManager.level.ShowFeedbackWindow();
    }

    public void Btn_WhatsApp(){
        LevelSelectManager.level.Btn_WhatsAppShare();
    }

    public void Btn_ShowAchievement(){
        LevelSelectManager.level.ShowAchievementWindow();
    }
    
    public void Btn_ShowLeaderboard(){
        LevelSelectManager.level.ShowLeaderboardWindow();
    }

    public void Btn_ShowYoYoAd(){
        LevelSelectManager.level.Btn_YoYoAd();
    }

    private void LogCaseLoseEvent()
    {
        Dictionary<string,string> parameters = new Dictionary<string,string> ();
        // A balance of zero or less is logged as running out of coins; anything else counts as a
        // time out.
        if (PlayerPrefsManager.GetCoins() <= 0)
        {
            parameters.Add ("Reason to lose", " Out of Coins");
        } 
        else
        {
            parameters.Add("Reason to lose", "Time out");
        }
        string evidences = string.Empty;
        // Checks the first six slots only; each null entry in ObjectsFound adds the matching
        // allObjectsToFind name, so empty slots 1 and 4 give "name1;name4;". Both arrays need at
        // least six entries.
        for (int i = 0; i < 6; i++)
        {
            if (GameManager.gameManager.ObjectsFound [i] == null)
            {
                evidences += GameManager.gameManager.allObjectsToFind [i].name + ";";
            }
        }
        parameters.Add ("Evidence not found", evidences);
        FlurryManager.LogEvent ("Case "+GameManager.gameManager.lvlNumber+" - Lose Scene" + GameManager.gameManager.sceneNumber, parameters);
    }
}
