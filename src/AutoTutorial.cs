/*
 * Runs a scripted, step-by-step tutorial over a play scene, driven by currentTutorialState from 0
 * to 10. ChangeTutorialRound starts the UpdateRound coroutine, which waits about a second and then
 * shows the message and box position indexed by the current state. PopUpClose or HandTweenComplete
 * then lead to TutorialRoundComplete, which clears that step's highlights, advances the state and
 * usually starts the next round. GameManager's game state is shared: rounds only start while it is
 * WAITING, and Update restarts a round whenever it turns INGAME.
 */
using UnityEngine;
using System.Collections;

public class AutoTutorial : MonoBehaviour {
	
	/// <summary>
	/// Handed to GameManager as the objects to find; entries 2, 5 and 1 are the objects marked
	/// found in states 0, 1 and 5.
	/// </summary>
	public GameObject[] fixedClueObject;
	/// <summary>
	/// Entries 0 to 3 are the glows for states 0, 1, 2 and 5.
	/// </summary>
	public GameObject[] objectGlowTexture;
	public GameObject wrongItem;
	public GameObject skipButton;
	public GameObject pauseButton;
	public Camera sceneCamera;
	public TutorialPopUpBox popUpBox;
	public TutorialPopUpBox eviPopUpBox;
	public TutorialObjectNameLabel[] objectNameLabels;
	public GameObject evidenceVerificationObject;
	public UIPanel popUpPanel1;
	/// <summary>
	/// Indexes tutorialMessages and popUpBoxPosition, so its range 0 to 10 must match both arrays.
	/// </summary>
	public int currentTutorialState;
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
	public GameObject[] arrows;
	public GameObject collider;
	/// <summary>
	/// Set once PopUpClose has acted in the current round and cleared when UpdateRound shows the
	/// next popup, so repeated close calls in one round are ignored.
	/// </summary>
	private bool popupEventRecived;

	void Start () {
	
		// Starts at step 0 in WAITING with the countdown stopped and time at normal speed, so
		// ChangeTutorialRound's WAITING check passes and the first popup is scheduled.
		currentTutorialState=0;
		GameManager.gameManager.currentGameState=GameManager.AllGameStates.WAITING;
		GameManager.gameManager.allObjectsToFind=fixedClueObject;
		Timer.timer.stopTimer=true;
		Time.timeScale=1;
		AchievementInterface.instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
		ChangeTutorialRound();
		AdManager.instance.HideBanner();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Anything that sets the game to INGAME hands control back here; the state goes back to
		// WAITING first because ChangeTutorialRound only starts a round in WAITING.
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.INGAME)
		{
			GameManager.gameManager.currentGameState=GameManager.AllGameStates.WAITING;
			ChangeTutorialRound();
		}
		// Checked every frame, so a banner shown after Start is hidden again.
		if(AdManager.instance.bannerAdVisible==true)
		{
			AdManager.instance.HideBanner();
		}
		
	}
	
	void OnDestroy()
	{
		// Stopping by name matches the string ChangeTutorialRound passes to StartCoroutine.
		StopCoroutine("UpdateRound");
	}
	
	public void BtnSkip()
	{
		
		FlurryManager.LogEvent("Skip Tutorial");
		Application.LoadLevel("Level Select");
	}
	
	/// <summary>
	/// Undoes the current step's hand, glow, arrow and camera effects as TutorialRoundComplete
	/// does, but leaves currentTutorialState unchanged; state 3 stops the zoom tween and sets the
	/// camera size back to 530.
	/// </summary>
	void ForceEndTutorial()
	{
		if(popUpBox!=null)
		popUpBox.Close();
		
		switch(currentTutorialState)
		{
		case 0:
			objectGlowTexture[0].SetActive(false);
			tutorialHand_NormalObject.gameObject.SetActive(false);
			objectNameLabels[2].HideAllSpriteEffect();
			break;
		case 1:
			arrows[0].SetActive(false);
			objectGlowTexture[1].SetActive(false);
			tutorialHand_ClueObject.gameObject.SetActive(false);
			objectNameLabels[5].HideAllSpriteEffect();
			break;
		case 2:
			objectGlowTexture[2].SetActive(false);
			tutorialHand_WrongObject.gameObject.SetActive(false);
			break;
		case 3:
			sceneCamera.GetComponent<TweenOrthoSize>().enabled=false;
			tutorialHand_Zoom.SetActive(false);
			sceneCamera.orthographicSize=530;
			break;
		case 4:
			arrows[1].SetActive(false);
			timerGlowEffect.SetActive(false);
			break;
		case 5:
			hintGlowEffect.SetActive(false);
			objectGlowTexture[3].SetActive(false);
			tutorialHand_Hint.gameObject.SetActive(false);
			break;
		case 6:
			break;
		case 7:
			arrows[2].SetActive(false);
			break;
		case 8:
			evidencePlacingGlowEffect.SetActive(false);
			break;
		case 9:
			caseNotesGlowEffect.SetActive(false);
			break;
		case 10:
		
			break;
		}
	}
	
	void ChangeTutorialRound()
	{
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.WAITING)
		{
			StartCoroutine("UpdateRound");
			if(skipButton.activeSelf==false)
				skipButton.SetActive(true );
		}
	}
	
	/// <summary>
	/// Turns on the arrow or glow for the step whose popup opens; TutorialRoundComplete and
	/// ForceEndTutorial turn the same objects off.
	/// </summary>
	void PopUpOpen()
	{
		
		switch(currentTutorialState)
		{
		case 1:
			arrows[0].SetActive(true);
			break;
		case 4:
			arrows[1].SetActive(true);
			timerGlowEffect.SetActive(true);
			break;
		case 5:
			hintGlowEffect.SetActive(true);
			break;
		case 6:
			break;
		case 7:
			arrows[2].SetActive(true);
			break;
		case 8:
			evidencePlacingGlowEffect.SetActive(true);
			break;
		case 9:
			caseNotesGlowEffect.SetActive(true);
			break;
		case 10:
		
			break;
		}
	}
	
	public void PopUpClose()
	{
		if(popupEventRecived==true)
		{
			return;
		}
		popupEventRecived=true;
		// States 0, 1 and 5 wait for the player, so they set up highlights and a hand instead of
		// completing; every other state completes the step at once, and state 10 also disables
		// collider.
		switch(currentTutorialState)
		{
		case 0:
			Debug.Log("Here");
			objectNameLabels[2].ShowHighLightingSprite();
			StartHandTween();
			break;
		case 1:
			arrows[0].SetActive(false);
			objectGlowTexture[1].SetActive(true);
			objectNameLabels[5].ShowHighLightingSprite();
			StartHandTween();
			break;
		case 2:
			TutorialRoundComplete();
			break;
		case 3:
			TutorialRoundComplete();
			break;
		case 4:
			TutorialRoundComplete();
			break;
		case 5:
			objectGlowTexture[3].SetActive(true);
			tutorialHand_Hint.gameObject.SetActive(true);
			objectNameLabels[1].ShowRedHighLightingSprite();
			break;
		case 6:
			TutorialRoundComplete();
			break;
		case 7:
			TutorialRoundComplete();
			break;
		case 8:
			TutorialRoundComplete();
			break;
		case 9:
			TutorialRoundComplete();
			break;
		case 10:
			TutorialRoundComplete();
			collider.SetActive(false);
			break;

		}
	}
	
	/// <summary>
	/// Waits until more than one second of scaled time has passed; the this!=null test uses Unity's
	/// destroyed-object check, so the wait also ends if the component is destroyed.
	/// </summary>
	IEnumerator UpdateRound()
	{
		float timer=0;
		while(this!=null)
		{
			if(timer>1 || this==null)
			{

				break;
				
			}
			timer+=Time.deltaTime;
			yield return null;
		}
		popupEventRecived=false;
		// States 0 to 6 use popUpBox and 7 to 10 use eviPopUpBox; state 2 starts its hand here
		// because its PopUpClose completes the step without starting one.
		switch(currentTutorialState)
		{
		case 0:
			objectNameLabels[2].ShowHighLightingSprite();
			popUpBox.SetPosistion(popUpBoxPosition[0]);
			popUpBox.Show(tutorialMessages[0],1);
			break;
		case 1:
			popUpBox.SetPosistion(popUpBoxPosition[1]);
			popUpBox.Show(tutorialMessages[1],-1);
			break;
		case 2:
			popUpBox.SetPosistion(popUpBoxPosition[2]);
			popUpBox.Show(tutorialMessages[2],-1);
			StartHandTween();
			break;
		case 3:
			popUpBox.SetPosistion(popUpBoxPosition[3]);
			// TutorialRoundComplete state 3 disables this tween again and resets the size to 530.
			sceneCamera.GetComponent<TweenOrthoSize>().enabled=true;
			popUpBox.Show(tutorialMessages[3],1);
			tutorialHand_Zoom.SetActive(true);
			break;
		case 4:
			popUpBox.SetPosistion(popUpBoxPosition[4]);
			popUpBox.Show(tutorialMessages[4],1);
			break;
		case 5:
			popUpBox.SetPosistion(popUpBoxPosition[5]);
			popUpBox.Show(tutorialMessages[5],1);
			break;
		case 6:
			// Hidden for step 6 only; the next ChangeTutorialRound call shows it again.
			skipButton.SetActive(false);
			popUpBox.SetPosistion(popUpBoxPosition[6]);
			popUpBox.Show(tutorialMessages[6],1);

			break;
		case 7:
			eviPopUpBox.SetPosistion(popUpBoxPosition[7]);
			eviPopUpBox.Show(tutorialMessages[7],1);
			break;
		case 8:
			eviPopUpBox.SetPosistion(popUpBoxPosition[8]);
			eviPopUpBox.Show(tutorialMessages[8],-1);
			break;
		case 9:
			eviPopUpBox.SetPosistion(popUpBoxPosition[9]);
			eviPopUpBox.Show(tutorialMessages[9],-1);
			break;
		case 10:
			eviPopUpBox.SetPosistion(popUpBoxPosition[10]);
			eviPopUpBox.Show(tutorialMessages[10],1);
			break;
		}
		
	}
	
	/// <summary>
	/// Clears the current step's effects, marks its object found where it has one, and advances the
	/// state; most cases then call ChangeTutorialRound to schedule the next popup.
	/// </summary>
	public void TutorialRoundComplete()
	{
		switch(currentTutorialState)
		{
		case 0:
			objectGlowTexture[0].SetActive(false);
			ObjectFound(fixedClueObject[2]);
			tutorialHand_NormalObject.gameObject.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
			break;
		// Advances to 2 without starting a round; the next popup waits for another
		// ChangeTutorialRound call, such as from HidePopUp1 or from Update when the game turns
		// INGAME.
		case 1:
			arrows[0].SetActive(false);
			objectGlowTexture[1].SetActive(false);
			ObjectFound(fixedClueObject[5]);
			tutorialHand_ClueObject.gameObject.SetActive(false);
			currentTutorialState++;
			break;
		case 2:
			objectGlowTexture[2].SetActive(false);
			tutorialHand_WrongObject.gameObject.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
			break;
		case 3:
			sceneCamera.GetComponent<TweenOrthoSize>().enabled=false;
			tutorialHand_Zoom.SetActive(false);
			sceneCamera.orthographicSize=530;
			// Goes from 3 straight to 5, skipping step 4.
			currentTutorialState+=2;
			ChangeTutorialRound();
			break;
		case 4:
			arrows[1].SetActive(false);
			timerGlowEffect.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
			break;
		case 5:
			hintGlowEffect.SetActive(false);
			objectGlowTexture[3].SetActive(false);
			tutorialHand_Hint.gameObject.SetActive(false);
			ObjectFound(fixedClueObject[1]);
			// Goes from 5 to 7, skipping step 6, and enables the evidence verification object that
			// the eviPopUpBox steps follow.
			currentTutorialState+=2;
			evidenceVerificationObject.SetActive(true);
			ChangeTutorialRound();
			break;
		case 6:
			pauseButton.SetActive(true);
			// State stays 6; Update sees INGAME on the next frame, sets WAITING and starts a round
			// for the same step.
			GameManager.gameManager.currentGameState=GameManager.AllGameStates.INGAME;
			break;
		case 7:
			arrows[2].SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
			break;
		case 8:
			evidencePlacingGlowEffect.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
			break;
		case 9:
			caseNotesGlowEffect.SetActive(false);
			currentTutorialState++;
			ChangeTutorialRound();
			break;
		case 10:
			// Leaves the tutorial by loading Level Select.
			BtnSkip();
			break;
		}
		// Logs the new step 1-based: completing state 0 gives 1 and logs "Tutorial-Step 2",
		// completing 3 gives 5 and logs "Tutorial-Step 6"; state 10 still logs "Tutorial-Step 11"
		// after BtnSkip returns.
		if(currentTutorialState > 0)
		{
			FlurryManager.LogEvent("Tutorial-Step "+(currentTutorialState+1));
		}
	}
	
	public void StartHandTween()
	{
		// A hand appears only in WAITING and only for states 0, 1 and 2.
		if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.WAITING)
		{
			if(currentTutorialState==0)
				tutorialHand_NormalObject.gameObject.SetActive(true);
			else if(currentTutorialState==1)
				tutorialHand_ClueObject.gameObject.SetActive(true);
			else if(currentTutorialState==2)
				tutorialHand_WrongObject.gameObject.SetActive(true);
		}
	}
	
	public void HandTweenComplete()
	{
		// In states 0, 1 and 5 the hand finishing completes the step; in state 2 it only removes
		// the glow and hand and plays the wrong-tap effect, leaving completion to PopUpClose.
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
		// Outside state 2 the object gets the TutorialMouseDown message; in state 2 tutObject is
		// ignored and the wrong glow is placed on wrongItem with z reduced by 1.
		if(currentTutorialState!=2)
		{
			tutObject.SendMessage("TutorialMouseDown");
		}
		else
		{
			GameManager.gameManager.wrongGlowEffects.PlayForward();
			GameManager.gameManager.wrongGlowEffects.transform.position=new Vector3(wrongItem.transform.position.x,wrongItem.transform.position.y,wrongItem.transform.position.z-1);
		}
	}
	
	public void HidePopUp1()
	{
		
		// Reverses the panel's scale tween from full size to zero, restores time scale 1, then
		// returns to WAITING so ChangeTutorialRound can start the next round.
		TweenScale tween=popUpPanel1.GetComponent<TweenScale>();
		tween.from=Vector3.one;
		tween.to=Vector3.zero;
		tween.ResetToBeginning();
		tween.Play(true);
		Time.timeScale=1;
		GameManager.gameManager.currentGameState=GameManager.AllGameStates.WAITING;
			ChangeTutorialRound();
		
	}
	
	/// <summary>
	/// One message per state 0 to 10, read by UpdateRound with currentTutorialState as index.
	/// </summary>
	string[] tutorialMessages=new string[] {"Ready to search the crime\nscene? Here’s the search list.\nTap on an object when\nyou find it.",
		"A clue object will reveal\nimportant information.\nRead everything. Don't\nmiss the details.",
		"Careful, a wrong tap will\ncost you precious 3 secs.",
		"You can zoom into the\nscene to search for smaller\nobjects.",
		"Find all objects before\ntime runs out. The faster\n you work, the more coins\nyou earn.",
		"If you're feeling\nparticularly dumb,\n tap on Hints.",
		"Now find the remaining objects.",
		"Now put together the clues\nfrom the case.",
		"Think hard and drag the\nobject to the correct\nsection. Get it right to solve\nthe case.",
		"Don't be hasty. If you're\nunsure, check the case\nnotes.",
		"Alas! A wrong combination\n will leave the mystery\n unsolved."};
	
	/// <summary>
	/// Box position per state with the same indexing; it needs the same 11 entries as
	/// tutorialMessages.
	/// </summary>
	Vector3[] popUpBoxPosition=new Vector3[]{
	
		new Vector3(0,137,0),//0
		new Vector3(-185,-106,0),//1
		new Vector3(0,-100,0),//2
		new Vector3(0,-87,0),//3
		new Vector3(-266,-57,0),//4
		new Vector3(0,100,0),//5
		new Vector3(0,100,0),//6
		new Vector3(330,-182,0),//7
		new Vector3(-293,-182,0),//8
		new Vector3(200,-218,0),//9
		new Vector3(-371,-62,0)//10
	};
	
	
}
