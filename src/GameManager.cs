/*
 * Drives one hidden-object scene. Awake registers the static singleton, shows a banner ad and
 * parses the scene name into case and scene numbers. Start freezes time, collects objects tagged
 * Main and Other, picks a random subset of each, shuffles them and lists their names. Update is a
 * state machine over currentGameState: WAITING and INGAME handle the Escape quit pop-up and
 * zooming, while GAME_LOSE and a completed GAME_WIN do their saving, labels and analytics once and
 * then switch to OTHER, which resumes time. Hint, restart, quit and store methods tie the scene to
 * UIManager, PlayerPrefsManager and FlurryManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; EvidenceVerificationGameManager and others reach the scene's manager through
    /// it.
    /// </summary>
    public static GameManager gameManager;

	public bool isTutorialLevel;

	public AudioClip bgSound;

    /// <summary>
    /// Indices 0, 1 and 2 are the first, second and third finishing prizes read in the GAME_WIN
    /// case.
    /// </summary>
    public int[] prizes;

    /// <summary>
    /// Overwritten in Start by a search for active objects tagged Main, so inspector values here
    /// are discarded.
    /// </summary>
    public GameObject[] mainClueObjects;

    public GameObject[] otherClueObjects;

    public string nextObjectToFind;

    public GameObject[] allObjectsToFind;

    //when gameObject is initialized then this will be number of objects in the level
    
    public int ObjectsRemaining;
    
    //Total number of objects found in the level

    public GameObject[] ObjectsFound;

    //time remaining to get 3rd position
    public int timeFor3rdPosition;
  

    //just reference of the previous scene
    public string myPreviousLevelName;

    //Reference of the last scene, verfication scene.
    public GameObject evidenceVerificationUI;

    //just index of current level
    public int levelNumber;

    public GameObject myScene;

    public TweenAlpha darkBG;

    public enum AllGameStates
    {
		
        WAITING,
		
		INGAME,

        PAUSED,

        GAME_WIN,

        GAME_LOSE,

        VERIFICATION_GAME,

        SCENE_DELIVERY,

        OTHER
    }

    public AllGameStates currentGameState;

    //Number of Other objects to find in the game
    public int numberOfOtherObjectsToFind = 3;

    //Number of Main objects to find in the game
    public int numberOfMainObjectsToFind = 3;

    int temp;

    /// <summary>
    /// Indices not yet drawn from mainClueObjects. PickNumber removes each index it returns, so no
    /// object is chosen twice.
    /// </summary>
    List<int> randomNumbers = new List<int>();

    /// <summary>
    /// The same kind of pool for otherClueObjects, drained by PickNumber2.
    /// </summary>
    List<int> randomNumbers2 = new List<int>();

    public float perspectiveZoomSpeed = 0.5f;        

    public float orthoZoomSpeed = 0.5f;     

    public int overHeadForWrongClick = 3; //Number of seconds eleminated from time, for each wrong click

    /// <summary>
    /// Replaced in Start by the saved hint count.
    /// </summary>
    public int numberOfHintsAvailable = 3;

    public bool[] slotsForNames;

    public TweenScale correctGlowEffects;

    public TweenScale wrongGlowEffects;

    public GameObject hintParticles;


    public int counter;

    public string preVerificationText = string.Empty;

    public bool isPart2;

    public bool isShowingQuitMenu;

    public int moneyInThisLevel;

    public int totalObjectsToFindInLevel;

    public bool isFinalLevel;

    public bool showPopUpAtTheEndOfGame;

    public ObjectsNameButtons[] objLabels;

    public string part2Level = string.Empty;

    public string lvlNumber;
    public string sceneNumber;

    public int timeFor1stPosition = 40; //in seconds
    public int timeFor2ndPosition = 20; //in seconds

    /// <summary>
    /// Hidden in the inspector and reset to 50 in Awake, so the coin and money formulas always use
    /// 50.
    /// </summary>
    [HideInInspector]
    public int moneyMultiplier = 50;

    /// <summary>
    /// Added to this scene's counts when a part-two win works out moneyInThisLevel.
    /// </summary>
    public int numberOfObjectsInPreviousLevelIf2ndLevel = 6;

    public bool caseBriefingComplete;

    public bool canUseHint = true;

    public int levelReplay;

    public int timeExtend;

    public bool loadNextLevel;

    /// <summary>
    /// Cleared when a hint is used, or when Hint finds every object already found. While it stays
    /// true, a win advances the pro-player rank.
    /// </summary>
    public bool noHintNoETime = true;

    void Awake()
    {
        gameManager = this;
        if (AdManager.instance != null)
        {
            AdManager.instance.CreateOrShowBanner();
        }
        // Must run before Start, because the scene number parsed here decides the point reset and,
        // later, the coin reward.
        CalculateLvlInfo();
        moneyMultiplier = 50;
    }    


    /// <summary>
    /// Losing focus while the game is running and unpaused opens the pause menu.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {



        if (focusStatus == false)
        {
            if (Time.timeScale != 0 && currentGameState == AllGameStates.INGAME)
            {
                UIManager.UI.ShowPauseMenuPanel();
            }
        }


    }
    void CalculateLvlInfo()
    {
        // A name such as "Level 10 e05" splits into "Level", "10" and "e05". Splitting "e05" on
        // '0' gives "e" and "5", so sceneNumber becomes "5". The Level branch leaves levelNumber
        // at its inspector value.
        string sceName = Application.loadedLevelName;
        string[] splitWords = sceName.Split(' ');

        if (splitWords[0] == "Level")
        {
            lvlNumber = splitWords[1];
            sceneNumber = splitWords[2].Split('0')[1];
        }
        else if (splitWords[0] == "Tutorial")
        {
            levelNumber = 0;
            lvlNumber = "1";
            sceneNumber = splitWords[1].Split('0')[1];
        }

        // Only the first scene of a case clears the money and point counters, so points carry over
        // through the case's later scenes.
        if (sceneNumber == "1")
        {
            moneyInThisLevel = 0;
            LevelSelectManager.level.currentPoints = 0;
        }
    }

    void Start()
    {
        // Time stays frozen until other code resumes it, for example GoBackToGame or the OTHER
        // state.
        Time.timeScale = 0;
        otherClueObjects = GameObject.FindGameObjectsWithTag("Other");
        mainClueObjects = GameObject.FindGameObjectsWithTag("Main");
        numberOfHintsAvailable = PlayerPrefsManager.GetHints();
        // Needs the tagged arrays just gathered, so it must follow the two searches.
        InitializeObjects();
        currentGameState = AllGameStates.INGAME;
        totalObjectsToFindInLevel = numberOfMainObjectsToFind + numberOfOtherObjectsToFind;
        if (numberOfHintsAvailable == 0)
        {
            UIManager.UI.numberOfHintsLeftLabel.text = "BUY";
        }
        // Hint and ResetObjectNameList read these labels; each label's myNumber indexes
        // allObjectsToFind.
        objLabels = UIManager.UI.transform.GetComponentsInChildren<ObjectsNameButtons>();
    }

    void Update()
    {
        switch (currentGameState)
        {
            case AllGameStates.WAITING:
                // The quit pop-up is not offered in the scene named "Tutorial_Setting" while
                // waiting.
                if (Application.loadedLevelName != "Tutorial_Setting" && Input.GetKeyDown(KeyCode.Escape))
                {
                    if (isShowingQuitMenu == false)
                    {
                        UIManager.UI.ShowQuitGamePopUp();
                        isShowingQuitMenu = true;
                    }
                    else
                    {
                        UIManager.UI.HideQuitGamePopUp();
                        isShowingQuitMenu = false;
                    }
                }
                break;
            case AllGameStates.INGAME:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (isShowingQuitMenu == false)
                    {
                        UIManager.UI.ShowQuitGamePopUp();
                        isShowingQuitMenu = true;
                    }
                    else
                    {
                        UIManager.UI.HideQuitGamePopUp();
                        isShowingQuitMenu = false;
                    }
                }
                // The banner is hidden once the case briefing is complete.
                if (AdManager.instance != null && AdManager.instance.bannerAdVisible == true)
                {
                    if (caseBriefingComplete)
                    {
                        AdManager.instance.HideBanner();
                    }
                }
                // Arrow keys change the orthographic size in steps of 10 with no clamp; only
                // PinchToZoom clamps.
                if (Input.GetKeyUp(KeyCode.UpArrow))
                {
                    camera.orthographicSize += 10;
                }
                if (Input.GetKeyUp(KeyCode.DownArrow))
                {
                    camera.orthographicSize -= 10;
                }
                PinchToZoom();
                break;
            case AllGameStates.GAME_LOSE:

                // The stored "New Time" string is parsed and now is subtracted from it. A
                // remaining span such as 00:00:30 fails the test below, so the countdown goes to
                // the label instead.
                TimeSpan timeLeftToRetry = (Convert.ToDateTime(PlayerPrefs.GetString("New Time")) - System.DateTime.UtcNow);
                if (UIManager.UI.isPressedRestart && timeLeftToRetry.Seconds <= 0 && timeLeftToRetry.Minutes <= 0 && timeLeftToRetry.Hours <= 0)
                {
                    UIManager.UI.ShowInstantReplayWithoutTimer();
                }
                else
                {
                    UIManager.UI.timeLeftToRetryLabel.text = timeLeftToRetry.ToString();
                }
                UIManager.UI.gameLosePointsInThisLevelLabel.text = LevelSelectManager.level.currentPoints.ToString();
                PlayerPrefsManager.UpdatePoints(LevelSelectManager.level.currentPoints);
                UIManager.UI.gameLosePointsLabel.text = PlayerPrefsManager.GetPoints().ToString();
                UIManager.UI.gameLoseCoinsLabelTop.text = PlayerPrefsManager.GetCoins().ToString();
                LeaderboardInterface.instance.SumbitScore(PlayerPrefsManager.GetPoints());
                // Leaving GAME_LOSE straight away makes the saving, labels and score submission
                // above happen only once.
                currentGameState = AllGameStates.OTHER;
                break;
            case AllGameStates.GAME_WIN:
                int prize = 0;
                if (UIManager.UI.bottomPanel != null)
                {
                    UIManager.UI.bottomPanel.position = new Vector3(0, -5000, 0);
                }
                // A non-empty part2Level marks a first part: the cloud transition starts, and on
                // the next frame the OTHER case sets timeScale back to 1.
                if (part2Level != string.Empty)
                {
                    Cloud.cloud.MoveCloud();
                    Time.timeScale = 0;
                    currentGameState = AllGameStates.OTHER;
                }
        
				else if (isPart2 && EvidenceVerificationGameManager.evidence != null && EvidenceVerificationGameManager.evidence.CheckIfAllObjectsArePlacedProperly())
                {

                    
                    // With the defaults of 40 and 20, 45 seconds left gives prizes[0] and 25 gives
                    // prizes[1]. Ten seconds gives prizes[2] only if it exceeds
                    // timeFor3rdPosition; otherwise prize stays 0.
                    if (Timer.timer.GetRemainingTime() >= (timeFor1stPosition))
                    {
                        prize = prizes[0];
                        print("finished 1st");

                    }
                    else if (Timer.timer.GetRemainingTime() >= timeFor2ndPosition)
                    {
                        prize = prizes[1];
                        print("finished 2nd");
                    }
                    else if (Timer.timer.GetRemainingTime() > timeFor3rdPosition)
                    {
                        prize = prizes[2];
                        print("finished 3rd");
                    }
                    // For example, with 6 previous objects, 3 main and 3 other, 12 × 50 = 600 is
                    // added to the prize.
                    moneyInThisLevel = prize + ((numberOfObjectsInPreviousLevelIf2ndLevel + numberOfMainObjectsToFind + numberOfOtherObjectsToFind) * moneyMultiplier);
                    // The scene named "Level 10 e05" opens the certificate name field instead of
                    // the win screen.
                    if (Application.loadedLevelName != "Level 10 e05")
                    {
                        UIManager.UI.ShowGameWinScreen();
                    }
                    else
                    {
                        AchievementInterface.instance.UnlockAchievement("ACHIEVEMENT_ID_CERTIFICATE");

                        UIManager.UI.certificatePanel.OpenNameField();
                        FlurryManager.LogEvent("Certificate");
                    }
                    AchievementInterface.instance.UnlockAchievement(AchievementInterface.instance.levelAchievements[levelNumber]);
                    // The rank is checked before UpdateProPlayerRank changes it, so the tiers
                    // unlock at ranks 0, 3 and 5.
                    if (noHintNoETime)
                    {
                        int proPlayerRank = PlayerPrefsManager.GetProPlayerRank();
                        if (proPlayerRank == 0)
                        {
                            AchievementInterface.instance.UnlockAchievement("ACHIEVEMENT_ID_PRO_PLAYER_1");
                        }
                        if (proPlayerRank == 3)
                        {
                            AchievementInterface.instance.UnlockAchievement("ACHIEVEMENT_ID_PRO_PLAYER_2");
                        }
                        if (proPlayerRank == 5)
                        {
                            AchievementInterface.instance.UnlockAchievement("ACHIEVEMENT_ID_PRO_PLAYER_3");
                        }
                        PlayerPrefsManager.UpdateProPlayerRank();
                    }
                    UIManager.UI.gameWinPointsInThisLevelLabel.text = LevelSelectManager.level.currentPoints.ToString();
                    PlayerPrefsManager.UpdatePoints(LevelSelectManager.level.currentPoints);
                    UIManager.UI.gameWinPointsLabel.text = PlayerPrefsManager.GetPoints().ToString();
                    int intSceName = 0;
                    int.TryParse(sceneNumber, out intSceName);
                    // Scene 5 with 6 objects gives 5 × 6 × 50 = 1500 coins. If sceneNumber does
                    // not parse, intSceName stays 0 and no coins are given.
                    int coins = (intSceName * this.totalObjectsToFindInLevel) * moneyMultiplier;
                    PlayerPrefsManager.UpdateCoins(coins);
                    UIManager.UI.gameWinCoinsLabel.text = coins.ToString();
                    UIManager.UI.gameWinCoinLabel.text = PlayerPrefsManager.GetCoins().ToString();
                    currentGameState = AllGameStates.OTHER;
                    Time.timeScale = 0;
                    LeaderboardInterface.instance.SumbitScore(PlayerPrefsManager.GetPoints());
                    // With levelNumber 3, level 4 is marked solved and level 5 is unlocked;
                    // nothing above 10 is unlocked.
                    PlayerPrefsManager.SetLevelSolved(levelNumber + 1, 1);
                    if (levelNumber + 2 <= 10)
                    {
                        PlayerPrefsManager.SetLevelStatus(levelNumber + 2, 1);
                    }
                    Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
                    FlurryParams.Add("Coins Earned", PlayerPrefsManager.GetCoins().ToString());
                    FlurryParams.Add("Points Earned", LevelSelectManager.level.currentPoints.ToString());
                    FlurryManager.LogEvent("Case " + lvlNumber + " - Win Scene " + sceneNumber, FlurryParams);
                }
                break;
            // Every state that ends its work here resumes normal time on the next frame.
            case AllGameStates.OTHER:
                Time.timeScale = 1;
                break;
        }

    }

    /// <summary>
    /// When loadNextLevel is set, the win is logged and the part-two scene is loaded; otherwise
    /// both glow tweens play back.
    /// </summary>
    public void TakeGlowEffectBack()
    {
        if (loadNextLevel)
        {
            Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
            FlurryParams.Add("Coins Earned", PlayerPrefsManager.GetCoins().ToString());
            FlurryParams.Add("Points Earned", LevelSelectManager.level.currentPoints.ToString());
            FlurryManager.LogEvent("Case " + lvlNumber + " - Win Scene " + sceneNumber, FlurryParams);
            Application.LoadLevel(part2Level);
        }
        else
        {
            correctGlowEffects.PlayReverse();
            wrongGlowEffects.PlayReverse();
        }
    }
    void PinchToZoom()
    {


        // Only an exact two-finger touch zooms; one or three fingers do nothing.
        if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
            // Fingers that were 300 pixels apart and are now 200 give +100. At the default speed
            // of 0.5 that grows the orthographic size by 50, which zooms out.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            if (deltaMagnitudeDiff > 0)
            {
                // Zooming out also pulls the main camera toward a fixed centre. Lerp clamps its
                // factor at 1, so at 60 fps it moves about 83 percent of the way in each frame.
                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(960, -540, -50f), 50 * Time.deltaTime);
            }
            if (camera.isOrthoGraphic)
            {
                camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                // The orthographic size stays between 300 and 520.
                camera.orthographicSize = Mathf.Clamp(camera.orthographicSize, 300, 520);
            }
            else
            {
                camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
                camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 0.1f, 179.9f);
            }

            // This second clamp also applies in the perspective branch, where it limits the unused
            // orthographic size.
            if (camera.orthographicSize > 520)
            {
                camera.orthographicSize = 520;
            }
            else if (camera.orthographicSize < 300)
            {
                camera.orthographicSize = 300;
            }
        }
    }

    void InitializeObjects()
    {
		UIManager.UI.numberOfHintsLeftLabel.text = numberOfHintsAvailable.ToString ();
		int sumOfNumberOfObjects = numberOfMainObjectsToFind + numberOfOtherObjectsToFind;

		ObjectsRemaining = sumOfNumberOfObjects;
        allObjectsToFind = new GameObject[sumOfNumberOfObjects];
        ObjectsFound = new GameObject[sumOfNumberOfObjects];
        string allnames = string.Empty;

        for (int i = 0; i < mainClueObjects.Length; i++)
        {
            randomNumbers.Add(i);
        }
        for (int i = 0; i < otherClueObjects.Length; i++)
        {
            randomNumbers2.Add(i);
        }
        // The first numberOfMainObjectsToFind slots come from the main pool and the rest from the
        // other pool. Each pool must hold at least as many objects as requested, since a drained
        // pool returns -1.
        for (int i = 0; i < sumOfNumberOfObjects; i++)
        {
            if (i < numberOfMainObjectsToFind)
            {
                allObjectsToFind[i] = mainClueObjects[PickNumber()];
            }
            else
            {
                allObjectsToFind[i] = otherClueObjects[PickNumber2()];
            }
            if (allObjectsToFind[i].GetComponent<ClueObject>() != null)
            {
                allObjectsToFind[i].GetComponent<ClueObject>().isActive = true;
            }
        }
       

        // Shuffling mixes main and other objects, so the list order does not reveal which are main
        // clues.
        Reshuffle(allObjectsToFind);
        for (int i = 0; i < sumOfNumberOfObjects; i++)
        {
            // Each name is prefixed by a space, so two objects give " Key Cup".
            allnames += " " + allObjectsToFind[i].name;
            
        }

        UIManager.UI.gameStatusLabel.text = allnames;
    }

    /// <summary>
    /// Draws without replacement: it picks a random position, returns the index stored there and
    /// removes it. It returns -1 once the pool is empty.
    /// </summary>
    int PickNumber()
    {
        if (randomNumbers.Count <= 0)
            return -1;
        int rpos = UnityEngine.Random.Range(0, randomNumbers.Count);
        int num = randomNumbers[rpos];
        randomNumbers.RemoveAt(rpos);
        return num;
    }

    int PickNumber2()
    {
        if (randomNumbers2.Count <= 0)
            return -1;
        int rpos = UnityEngine.Random.Range(0, randomNumbers2.Count);
        int num = randomNumbers2[rpos];
        randomNumbers2.RemoveAt(rpos);
        return num;
    }

    // Fisher-Yates shuffle
    void Reshuffle(GameObject[] objArray)
    {
        for (int i = 0; i < objArray.Length; i++)
        {
            // Save the value of the current i, otherwise it'll overright when we swap the values
            GameObject temp = objArray[i];

            // Pick a random index between the current i and the length of the array
            // Don't select from the beginning of the array, otherwise it could be swapped more than once.
            int randomIndex = UnityEngine.Random.Range(i, objArray.Length);

            // Swap the new and old values
            objArray[i] = objArray[randomIndex];
            objArray[randomIndex] = temp;
        }
    }

    public void Hint()
    {
        if (Time.timeScale != 1)
        {
            return;
        }
        if (currentGameState == AllGameStates.WAITING)
        {
            return;
        }
        // Hint particles parked at (-10000, 0, 0) mean no hint is showing, so a hint already on
        // screen blocks another.
        if (hintParticles.transform.position == new Vector3(-10000, 0, 0))
        {
            if (numberOfHintsAvailable > 0)
            {
                List<int> indexNotFound = new List<int>();
                for (int i = 0; i < objLabels.Length; i++)
                {
                    // A label whose cross sprite is not "object_name_cross" is treated as not
                    // found yet.
                    if (objLabels[i].myCrossMark.spriteName != "object_name_cross")
                    {
                        indexNotFound.Add(i);
                    }
                }
                // When every object is found, no hint is spent, but the flag is still cleared.
                if (indexNotFound.Count == 0)
                {
                    noHintNoETime = false;
                    return;
                }
                int rIndex = UnityEngine.Random.Range(0, indexNotFound.Count);
                objLabels[indexNotFound[rIndex]].Highlight();
                int objNumber = objLabels[indexNotFound[rIndex]].myNumber;
                print(allObjectsToFind[objNumber].name);
                // Keeps z at 400 and places the particles at the centre of the target's
                // Collider2D, so the object needs one.
                Vector3 newPos = new Vector3(0, 0, 400);
                Collider2D col = allObjectsToFind[objNumber].GetComponent<Collider2D>();
                newPos.x = col.bounds.center.x;
                newPos.y = col.bounds.center.y;
                hintParticles.transform.position = newPos;
                numberOfHintsAvailable--;
                UIManager.UI.numberOfHintsLeftLabel.text = numberOfHintsAvailable.ToString();
                // The reduced count is saved right away, so hints spent here persist across
                // scenes.
                PlayerPrefsManager.SetHints(numberOfHintsAvailable);
                if (numberOfHintsAvailable == 0)
                {
                    UIManager.UI.numberOfHintsLeftLabel.text = "BUY";
                }
                Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
                FlurryParams.Add("Case", lvlNumber);
                FlurryParams.Add("Scene", sceneNumber);

                FlurryManager.LogEvent("Hint Used", FlurryParams);
                PlayerPrefsManager.UpdateHintUsed();
                // "Hint Exhaust" is logged only on the call where the lifetime hint count reaches
                // exactly 10.
                if (PlayerPrefsManager.GetHintUsedCount() == 10)
                {
                    FlurryParams = new Dictionary<string, string>();
                    FlurryParams.Add("Case", lvlNumber);
                    FlurryParams.Add("Scene", sceneNumber);

                    FlurryManager.LogEvent("Hint Exhaust", FlurryParams);
                }
                noHintNoETime = false;

            }
            else
            {
                // With no hints left, the store opens on the hint section and time freezes until
                // GoBackToGame resumes it.
                UIManager.UI.ShowOutOfHintsScreen();
                StoreManager.store.SelectHints();
                Time.timeScale = 0;
                print("No hints Left, Buy hints from the store.");
            }
        }
    }

    public void ResetObjectNameList()
    {
        for
        (int i = 0; i < objLabels.Length; i++)
        {
            objLabels[i].ClearHighlight();
        }
    }

    public void RestartLevel()
    {
        // Restarting any tutorial scene loads the first level instead.
        if (Application.loadedLevelName.Contains("Tutorial"))
        {
            Application.LoadLevel("Level 1 e01");
        }
        else
        {
            // An empty myPreviousLevelName reloads the current scene; otherwise the named earlier
            // scene is replayed.
            if (myPreviousLevelName == string.Empty)
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                Application.LoadLevel(myPreviousLevelName);
            }
            // The replay count lives on this scene's manager and is sent with the replay event.
            gameManager.levelReplay++;
            Dictionary<string, string> FlurryParams = new Dictionary<string, string>();
            FlurryParams.Add("No.Of Times", levelReplay.ToString());
            FlurryManager.LogEvent("Case " + gameManager.lvlNumber + " - Replay Scene " + gameManager.sceneNumber, FlurryParams);
        }
    }

    public void GoBackToGame()
    {
        UIManager.UI.HideOutOfHintsScreen();
        // Undoes the freeze set when the out-of-hints screen opened.
        Time.timeScale = 1;
    }

    public void OnQuit()
    {
        AdManager.instance.HideBanner();
        Application.LoadLevel("Level Select");
    }

    public void OpenStorePanel()
    {
        Cloud.cloud.MoveCloud();
        StoreManager.store.ShowStorePanel();

    }

}
