/*
 * Runs an eleven-step tutorial, numbered by currentTutorialState, on top of GameManager's game
 * state. Start picks the first half (step 0) or the second half (step 7) from the scene name.
 * Update pulls the game back to WAITING when a half should run, and ChangeTutorialRound then
 * starts UpdateRound, which shows the current step's message after about a second. Closing that
 * popup, or a hand tween finishing, leads to TutorialRoundComplete, which clears the step's
 * effects, advances the state and starts the next round. Step 6 hands the first half back to play,
 * step 10 ends the second half, and BtnSkip can end either half early.
 */
using UnityEngine;
using System.Collections;

public class TestScriptII : MonoBehaviour {

	public GameObject[] fixedClueObject;
	public GameObject[] objectGlowTexture;
	public GameObject wrongItem;
	public GameObject skipButton;
	public GameObject pauseButton;
	public Camera sceneCamera;
	public TutorialPopUpBox popUpBox;
	public TutorialObjectNameLabel[] objectNameLabels;
	bool isTutorialStarted =false;
	bool isTutorialSkiped=false;
	bool isTutorialComplete=false;
	int currentTutorialState;
	bool tutorialFirstHalfComplete;
	bool tutorialSecondHalfComplete;
	public GameObject timerGlowEffect;
	public GameObject hintGlowEffect;
	public GameObject evidencePlacingGlowEffect;
	public GameObject caseNotesGlowEffect;
	public TweenPosition tutorialHand_NormalObject;
	public TweenPosition tutorialHand_ClueObject;
	public TweenPosition tutorialHand_WrongObject;
	public TweenPosition tutorialHand_Hint;
	public TweenPosition tutorialHand_CaseNotes;
	public GameObject tutorialHand_Zoom;
	public GameObject []arrows;
	public GameObject collider;


	/// <summary>
	/// Indexed by currentTutorialState, so both this array and popUpBoxPosition need an entry for
	/// each step from 0 to 10.
	/// </summary>
	[SerializeField]
	string[] tutorialMessages =	{"Ready to search the crime\nscene? Here’s the search list.\nTap on an object when\nyou find it.","A clue object will reveal\nimportant information.\nRead everything. Don't\nmiss the details.","Careful, a wrong tap will\ncost you precious 3 secs.","You can zoom into the\nscene to search for smaller\nobjects.","Find all objects before\ntime runs out. The faster\n you work, the more coins\nyou earn.","If you're feeling\nparticularly dumb,\n tap on Hints.","Now find the remaining objects.",
		"Now put together the clues\nfrom the case.","Think hard and drag the\nobject to the correct\nsection. Get it right to solve\nthe case.","Don't be hasty. If you're\nunsure, check the case\nnotes.","Alas! A wrong combination\n will leave the mystery\n unsolved."
										};
	[SerializeField]
	Vector3[] popUpBoxPosition = 	{new Vector3(0,137,0),
		new Vector3(-185,-106,0),
		new Vector3(0,-100,0),
		new Vector3(0,-87,0),
		new Vector3(-266,-57,0),
		new Vector3(0,100,0),
		new Vector3(0,100,0),
		new Vector3(330,-182,0),
		new Vector3(-293,-182,0),
		new Vector3(200,-218,0),
		new Vector3(-371,-62,0)
	};
	void Start () 
	{
		// Any other scene destroys this component's object, so no tutorial runs there.
		if (Application.loadedLevelName=="Tutorial e01")
		{
			tutorialFirstHalfComplete = false;
			tutorialSecondHalfComplete = false;
			currentTutorialState = 0;
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.WAITING;
			// The first half searches only these objects; fixedClueObject[1], [2] and [5] are the
			// ones later tapped on the player's behalf.
			GameManager.gameManager.allObjectsToFind = fixedClueObject;
			Timer.timer.stopTimer = true;
			isTutorialComplete = false;
		}else if (Application.loadedLevelName=="Tutorial e02")
		{
			tutorialFirstHalfComplete = true;
			tutorialSecondHalfComplete = false;
			currentTutorialState=7;
			isTutorialComplete=false;
		}
		else
		{
			Destroy(gameObject);
		}

		AchievementInterface.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
	}

	void Update ()
	{
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.WAITING)
		{
			// isTutorialStarted makes this start the first round only once.
			if(!isTutorialStarted && !tutorialFirstHalfComplete && Application.loadedLevelName=="Tutorial e01")
			{
				ChangeTutorialRound();
				isTutorialStarted = true;
			}
		}
		else if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.INGAME && !tutorialFirstHalfComplete)
		{
			// During the first half, every switch to INGAME is sent back to WAITING and the next
			// round is started. Step 6 sets tutorialFirstHalfComplete before it hands back INGAME,
			// so that hand-off is not undone here.
			if(!isTutorialSkiped)
			{

				GameManager.gameManager.currentGameState = GameManager.AllGameStates.WAITING;
				ChangeTutorialRound();
				
			}
		}
		else if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.VERIFICATION_GAME && ! isTutorialStarted && !tutorialSecondHalfComplete)
		{
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.WAITING;
			ChangeTutorialRound();
			// Set right after the coroutine starts; UpdateRound's wait does not advance while
			// timeScale is 0.
			Time.timeScale = 1;
			// Nothing here sets isTutorialStarted back to false, so this branch runs at most once
			// for this instance.
			isTutorialStarted = true;
			Timer.timer.stopTimer = true;
		}

		// Hides the banner while the tutorial holds the game in WAITING once the case briefing is
		// complete.
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.WAITING  && GameManager.gameManager.caseBriefingComplete && AdManager.instance.bannerAdVisible)
		{
			AdManager.instance.HideBanner();
		}

		//tutorial popUp is active then close it...
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.INGAME && popUpBox !=null)
		{
			if(popUpBox.gameObject.activeSelf)
			{
				popUpBox.Close();
				popUpBox.gameObject.SetActive(false);
			}
		}
	}

	void OnDestroy()
	{
		// Stopping by name works because every start uses StartCoroutine with this same string.
		StopCoroutine("UpdateRound");
	}

	public void BtnSkip()
	{
		FlurryManager.LogEvent("Skip Tutorial");
		StopCoroutine("UpdateRound");
		ForceEndTutorial();
		isTutorialSkiped = true;
		skipButton.SetActive(false);
		pauseButton.SetActive(true);
		// A state below 7 means the skip came during the first half, so the timer restarts and
		// play continues. From 7 on, timeScale is set to 0 and the collider is turned off.
		if(currentTutorialState<7)
		{
			tutorialFirstHalfComplete = true;
			isTutorialComplete=true;
			Timer.timer.ResetTimer();
			Timer.timer.stopTimer=false;
		}
		else
		{
			Time.timeScale=0;
			Timer.timer.stopTimer=false;
			collider.SetActive(false);
		}
		// Only step 7 maps to SCENE_DELIVERY; every other step maps to INGAME.
		GameManager.gameManager.currentGameState=currentTutorialState==7?GameManager.AllGameStates.SCENE_DELIVERY:GameManager.AllGameStates.INGAME;

	}
	/// <summary>
	/// Turns on the pointer for the step whose popup is opening; arrows is read up to index 2, so
	/// it needs three entries.
	/// </summary>
	void PopUpOpen()
	{
		if(currentTutorialState==1)
		{
			arrows[0].SetActive(true);
		}
		else if(currentTutorialState==4)
		{
			arrows[1].SetActive(true);
			timerGlowEffect.SetActive(true);
		}
		else if(currentTutorialState==5)
		{
			hintGlowEffect.SetActive(true);
		}
		else if(currentTutorialState==6)
		{

		}
		else if(currentTutorialState==7)
		{
			arrows[2].SetActive(true);
		}
		else if(currentTutorialState==8)
		{
			evidencePlacingGlowEffect.SetActive(true);
		}
		else if(currentTutorialState==9)
		{
			caseNotesGlowEffect.SetActive(true);
		}
		else if(currentTutorialState==10)
		{

		}

	}
	/// <summary>
	/// Set by the first PopUpClose after a popup and cleared by UpdateRound just before the next
	/// popup is shown, so repeated close events for one popup act once.
	/// </summary>
	bool popupEventRecived;
	public void PopUpClose()
	{
		if(popupEventRecived)
		{
			return;
		}
		popupEventRecived = true;
		// Steps 0, 1 and 5 only set up highlights and the hand here and leave the round open;
		// every other step ends its round on close.
		if(currentTutorialState==0)
		{
			objectNameLabels[2].ShowHighLightingSprite();
			StartHandTween();
		}
		else if(currentTutorialState==1)
		{
			arrows[0].SetActive(false);
			objectGlowTexture[1].SetActive(true);
			objectNameLabels[5].ShowHighLightingSprite();
			StartHandTween();
		}
		else if(currentTutorialState==2)
		{
			TutorialRoundComplete();
		}
		else if(currentTutorialState==3)
		{
			TutorialRoundComplete();
		}
		else if(currentTutorialState==4)
		{
			TutorialRoundComplete();
		}
		else if(currentTutorialState==5)
		{
			objectGlowTexture[3].SetActive(true);
			tutorialHand_Hint.gameObject.SetActive(true);
			objectNameLabels[1].ShowRedHighLightingSprite();
		}
		else if(currentTutorialState==6)
		{
			TutorialRoundComplete();
		}
		else if(currentTutorialState==7)
		{
			TutorialRoundComplete();
		}
		else if(currentTutorialState==8)
		{
			TutorialRoundComplete();
		}
		else if(currentTutorialState==9)
		{
			TutorialRoundComplete();
		}
		else if(currentTutorialState==10)
		{
			TutorialRoundComplete();
			collider.SetActive(false);
		}

	}
	IEnumerator UpdateRound()
	{
		float timer = 0.0f;

		// Unity's == reports a destroyed component as null, so the wait stops early if this object
		// is destroyed mid-wait.
		while(this!=null)
		{
			if(timer > 1.0f || this == null)
				break;
			// Counts scaled time, so the wait lasts just over one second at timeScale 1.
			timer+= Time.deltaTime;
			yield return null;
		}
		popupEventRecived = false;
		if(currentTutorialState==0)
		{
			objectNameLabels[2].ShowHighLightingSprite();
			popUpBox.SetPosistion(popUpBoxPosition[0]);
			popUpBox.Show(tutorialMessages[0],1);

		}
		else if(currentTutorialState==1)
		{
			popUpBox.SetPosistion(popUpBoxPosition[1]);
			popUpBox.Show(tutorialMessages[1],-1);
		}
		else if(currentTutorialState==2)
		{
			popUpBox.SetPosistion(popUpBoxPosition[2]);
			popUpBox.Show(tutorialMessages[2],-1);
			// Step 2 starts its hand at once, so the wrong-tap demo plays while its popup is open.
			StartHandTween();
		}
		else if(currentTutorialState==3)
		{
			popUpBox.SetPosistion(popUpBoxPosition[3]);
			sceneCamera.GetComponent<TweenOrthoSize>().enabled = true;
			popUpBox.Show(tutorialMessages[3],1);
			tutorialHand_Zoom.SetActive(true);
		}
		else if(currentTutorialState==4)
		{
			popUpBox.SetPosistion(popUpBoxPosition[4]);
			popUpBox.Show(tutorialMessages[4],1);
		}
		else if(currentTutorialState==5)
		{
			popUpBox.SetPosistion(popUpBoxPosition[5]);
			popUpBox.Show(tutorialMessages[5],1);
		}
		else if(currentTutorialState==6)
		{
			skipButton.SetActive(false);
			popUpBox.SetPosistion(popUpBoxPosition[6]);
			popUpBox.Show(tutorialMessages[6],1);
		}
		else if(currentTutorialState==7)
		{
			popUpBox.SetPosistion(popUpBoxPosition[7]);
			popUpBox.Show(tutorialMessages[7],1);
		}
		else if(currentTutorialState==8)
		{
			popUpBox.SetPosistion(popUpBoxPosition[8]);
			popUpBox.Show(tutorialMessages[8],-1);
		}
		else if(currentTutorialState==9)
		{
			popUpBox.SetPosistion(popUpBoxPosition[9]);
			popUpBox.Show(tutorialMessages[9],-1);
		}
		else if(currentTutorialState==10)
		{
			popUpBox.SetPosistion(popUpBoxPosition[10]);
			popUpBox.Show(tutorialMessages[10],1);
		}
		// If the tutorial has been skipped by the time the wait ends, the popup just shown is
		// closed again.
		if(isTutorialSkiped && popUpBox!=null)
		{
			popUpBox.Close();
		}

	}

	/// <summary>
	/// Ends the current step: it undoes what the step turned on, taps the step's object for the
	/// player where it has one, advances the state and starts the next round. Steps 6 and 10
	/// instead end their half without advancing.
	/// </summary>
	public void TutorialRoundComplete()
	{
		if(currentTutorialState==0)
		{
			objectGlowTexture[0].SetActive(false);
			ObjectFound(fixedClueObject[2]);
			tutorialHand_NormalObject.gameObject.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==1)
		{
			arrows[0].SetActive(false);
			objectGlowTexture[1].SetActive(false);
			ObjectFound(fixedClueObject[5]);
			tutorialHand_ClueObject.gameObject.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==2)
		{
			
			objectGlowTexture[2].SetActive(false);
			tutorialHand_WrongObject.gameObject.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==3)
		{
			sceneCamera.GetComponent<TweenOrthoSize>().enabled = false;
			tutorialHand_Zoom.SetActive(false);
			// The zoom tween is disabled first so it no longer drives the size, which is then
			// fixed at 530.
			sceneCamera.orthographicSize = 530;
			// Advances by two, so after step 3 the next popup shown is step 5's.
			currentTutorialState+=2;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==4)
		{
			arrows[1].SetActive(false);
			timerGlowEffect.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==5)
		{	
			hintGlowEffect.SetActive(false);
			objectGlowTexture[3].SetActive(false);
			tutorialHand_Hint.gameObject.SetActive(false);
			ObjectFound(fixedClueObject[1]);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==6)
		{
			pauseButton.SetActive(true);
			tutorialFirstHalfComplete = true;
			Timer.timer.ResetTimer();
			Timer.timer.stopTimer=false;
			StopCoroutine("UpdateRound");
			isTutorialComplete=true;
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;
			if(popUpBox!=null)
			{
				popUpBox.Close();
			}
		}
		else if(currentTutorialState==7)
		{
		
			arrows[2].SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==8)
		{
		
			evidencePlacingGlowEffect.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==9)
		{
		
			caseNotesGlowEffect.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
		}
		else if(currentTutorialState==10)
		{
			isTutorialComplete=true;
			skipButton.SetActive(false);
			pauseButton.SetActive(true);
			StopCoroutine("UpdateRound");
			ForceEndTutorial();
			Time.timeScale=0;
			Timer.timer.stopTimer = false;
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.VERIFICATION_GAME;
			if(popUpBox!=null)
			{
				popUpBox.Close();
			}
		}
		// Logs the state after any increment, plus one: finishing step 0 logs Tutorial-Step 2,
		// while steps 6 and 10, which do not advance, log 7 and 11.
		FlurryManager.LogEvent("Tutorial-Step "+(currentTutorialState+1));
	}
	public void StartHandTween()
	{
		// Hands exist only for steps 0 to 2, and only while the game is held in WAITING.
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.WAITING)
		{
			if(currentTutorialState==0)
			{
				tutorialHand_NormalObject.gameObject.SetActive(true);
			}
			else if(currentTutorialState==1)
			{
				tutorialHand_ClueObject.gameObject.SetActive(true);
			}
			else if(currentTutorialState==2)
			{
				
				tutorialHand_WrongObject.gameObject.SetActive(true);
			}
			
		}
		
	}	
	public void HandTweenComplete()
	{
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.WAITING)
		{
			if(currentTutorialState==0)
			{
				TutorialRoundComplete();
			}
			else if(currentTutorialState==1)
			{
				TutorialRoundComplete();
			}
			else if(currentTutorialState==2)
			{
				
				// Step 2 shows the wrong-tap effect but does not advance; its round ends when its
				// popup closes.
				objectGlowTexture[2].SetActive(false);
				tutorialHand_WrongObject.gameObject.SetActive(false);
				ObjectFound(wrongItem);
			}
			else if(currentTutorialState==5)
			{
				TutorialRoundComplete();
			}
			else if(currentTutorialState==9)
			{
			}
		}
	}
	public void ObjectFound(GameObject tutObject)
	{
		// Outside step 2, the object is tapped for the player by sending TutorialMouseDown; by
		// default, SendMessage logs an error if no component on that object handles it.
		if(currentTutorialState!=2)
		{
			tutObject.SendMessage("TutorialMouseDown");
		}
		else
		{

			GameManager.gameManager.wrongGlowEffects.PlayForward();
			// The effect is placed one unit lower in z than the wrong item.
			GameManager.gameManager.wrongGlowEffects.transform.position = new Vector3(wrongItem.transform.position.x,wrongItem.transform.position.y,wrongItem.transform.position.z-1);
		}
	}
	public void DisableScript()
	{
	}
	/// <summary>
	/// Undoes only what the current step turned on, like the clean-up in TutorialRoundComplete but
	/// without advancing; label highlights are hidden here as well.
	/// </summary>
	private void ForceEndTutorial()
	{
		if(popUpBox!=null)
		{
			popUpBox.Close();
		}
		if(currentTutorialState==0)
		{
			objectGlowTexture[0].SetActive(false);
			tutorialHand_NormalObject.gameObject.SetActive(false);
			objectNameLabels[2].HideAllSpriteEffect();
		}
		else if(currentTutorialState==1)
		{
			arrows[0].SetActive(false);
			objectGlowTexture[1].SetActive(false);
			tutorialHand_ClueObject.gameObject.SetActive(false);
			objectNameLabels[5].HideAllSpriteEffect();
		}
		else if(currentTutorialState==2)
		{
	
			objectGlowTexture[2].SetActive(false);
			tutorialHand_WrongObject.gameObject.SetActive(false);
		}
		else if(currentTutorialState==3)
		{
			sceneCamera.GetComponent<TweenOrthoSize>().enabled = false;
			tutorialHand_Zoom.SetActive(false);
			sceneCamera.orthographicSize = 530;
		}
		else if(currentTutorialState==4)
		{
			arrows[1].SetActive(false);
			timerGlowEffect.SetActive(false);
		}
		else if(currentTutorialState==5)
		{	
			hintGlowEffect.SetActive(false);
			objectGlowTexture[3].SetActive(false);
			tutorialHand_Hint.gameObject.SetActive(false);
			objectNameLabels[1].HideAllSpriteEffect();
		}
		else if(currentTutorialState==6)
		{
			
			
		}
		else if(currentTutorialState==7)
		{
			
			arrows[2].SetActive(false);
		}
		else if(currentTutorialState==8)
		{
			
			evidencePlacingGlowEffect.SetActive(false);
		}
		else if(currentTutorialState==9)
		{
			caseNotesGlowEffect.SetActive(false);
		}
		else if(currentTutorialState==10)
		{
		}
	}
	void ChangeTutorialRound()
	{
		// Outside WAITING nothing starts, so a round only begins while the tutorial holds the
		// game.
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.WAITING)
		{
			StartCoroutine("UpdateRound");
			// The skip button is shown again for each round unless the tutorial was skipped; step
			// 6 hides it again once its popup appears.
			if(!skipButton.activeSelf && !isTutorialSkiped)
			{
				skipButton.SetActive(true);
			}
		}
	}
}
