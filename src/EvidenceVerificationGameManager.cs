/*
 * Runs the evidence-verification screen. Every frame it polls the isObjectPlaced flags, and once
 * all are true it shows the culprit photo and OK button, locks and hides the case notes, and parks
 * the close button off screen. The case-notes, quit and info panels open and close by replaying
 * NGUI tweens in reverse directions. Case notes register their hide action with BackButtonManager,
 * so Back closes them before the quit panel can toggle. OnOK passes the end text and clue sprite
 * to UIManager's pop-up and then deactivates this object. GameManager reads the static evidence
 * field to test completion.
 */
using UnityEngine;

public class EvidenceVerificationGameManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one that others reach.
    /// </summary>
    public static EvidenceVerificationGameManager evidence;
    /// <summary>
    /// With an empty array CheckIfAllObjectsArePlacedProperly returns true, so the screen counts as
    /// solved at once.
    /// </summary>
    public bool[] isObjectPlaced;
    public GameObject enemyPhoto;
    public UIPanel quitGamePanelTweenScale;
    public GameObject okButton;
    public UILabel clueDescriptionLabel;
    public UISprite infoSprite;
    public UIPanel infoPanel;
    public UIPanel caseNotesPanel;
    public UILabel wrongObjectPlacedNotification;
    public Transform closeButton;
    public AudioClip buttonSound;
    bool quitPanelOpened;
    public string endText = string.Empty;
    public string mainClueSpriteName = string.Empty;
    /// <summary>
    /// Becomes true once every object is placed, and from then on ShowCaseNotes does nothing.
    /// </summary>
    bool disableCaseNote;
    /// <summary>
    /// Guards HideCaseNotes so it can safely be called every frame without replaying the tween or
    /// removing the back action twice.
    /// </summary>
    bool caseNoteVisible;
    void Awake ()
    {
        evidence = this;
    }
    void Start()
    {
        // Gives every button sound in the children the same clip, overriding whatever each one
        // had.
        UIPlaySound[] sounds = GetComponentsInChildren<UIPlaySound>();
        for (int i = 0; i < sounds.Length; i++)
        {
            sounds[i].audioClip = buttonSound;
        }
    }
    void Update()
    {
        // This block runs on every frame after completion; only the first HideCaseNotes call has
        // any effect because caseNoteVisible is then false.
        if (CheckIfAllObjectsArePlacedProperly())
        {
            enemyPhoto.SetActive(true);
            okButton.SetActive(true);
            disableCaseNote = true;
            HideCaseNotes();
            closeButton.position = new Vector3(5000, 0, 0);
        }
        // Escape toggles the quit panel only when no other back action is queued and placement is
        // unfinished, so an open case-notes panel is closed first.
        if (Input.GetKeyDown(KeyCode.Escape) && BackButtonManager.GetQueueCount() <= 0 && CheckIfAllObjectsArePlacedProperly() == false)
        {
            if (quitPanelOpened == false)
            {
                ShowQuitGamePanel();
            }
            else
            {
                HideQuitGamePanel();
            }
        }
    }
    public void ShowCaseNotes()
    {
        if (disableCaseNote)
        {
            return;
        }
        caseNoteVisible = true;

        // The panel slides in from x = -4000 to 0. ResetToBeginning before Play restarts the tween
        // even if it is mid-run.
        TweenPosition casenNotesButtonTween = caseNotesPanel.GetComponent<TweenPosition>();
        casenNotesButtonTween.to = Vector3.zero;
        casenNotesButtonTween.from = new Vector3(-4000, 0, 0);
        casenNotesButtonTween.ResetToBeginning();
        casenNotesButtonTween.Play(true);
        // Paired with RemoveAction in HideCaseNotes, so the queue holds at most this one entry
        // while the notes are shown.
        BackButtonManager.Push(HideCaseNotes);
    }
    public void HideCaseNotes()
    {
        if (caseNoteVisible == false)
        {
            return;
        }
        caseNoteVisible = false;

        TweenPosition casenNotesButtonTween = caseNotesPanel.GetComponent<TweenPosition>();
        casenNotesButtonTween.from = Vector3.zero;
        casenNotesButtonTween.to = new Vector3(-4000, 0, 0);
        casenNotesButtonTween.ResetToBeginning();
        casenNotesButtonTween.Play(true);
        // The entry is removed here as well, so closing by button or by Back leaves the queue
        // consistent.
        BackButtonManager.RemoveAction(HideCaseNotes);
    }
    public bool CheckIfAllObjectsArePlacedProperly ()
    {
        // Returns false at the first unplaced object; true only when all are placed.
        for (int i = 0; i < isObjectPlaced.Length; i++)
        {
            if (isObjectPlaced[i] == false)
            {
                return false;
            }
        }
        return true;
    }
    public void ShowQuitGamePanel()
    {

        // Scales the panel from 0 to 1; quitPanelOpened records this so Escape in Update knows
        // which way to toggle.
        TweenScale QuitButtonTween = quitGamePanelTweenScale.GetComponent<TweenScale>();
        QuitButtonTween.to = Vector3.one;
        QuitButtonTween.from = Vector3.zero;
        QuitButtonTween.ResetToBeginning();
        QuitButtonTween.Play(true);
        quitPanelOpened = true;
    }
    public void HideQuitGamePanel()
    {
        TweenScale QuitButtonTween = quitGamePanelTweenScale.GetComponent<TweenScale>();
        QuitButtonTween.to = Vector3.zero;
        QuitButtonTween.from = Vector3.one;
        QuitButtonTween.ResetToBeginning();
        QuitButtonTween.Play(true);
        quitPanelOpened = false;
    }
    public void GotoLevelSelect()
    {
        AdManager.instance.HideBanner();
        Application.LoadLevel("Level Select");
    }
    public void OnOK()
    {
        // The level number decides whether the title sprite is swapped to the culprit title or the
        // title object is hidden (level 1).
        UIManager.UI.ConvertXtoNextButton();
        UIManager.UI.popUpLabel1.text = endText;
        if (GameManager.gameManager.levelNumber != 1)
        {
            UIManager.UI.objectsToHideAfterEvindenceVerification[1].GetComponent<UISprite>().spriteName = "Title_culprit";
        }
        else
        {
            UIManager.UI.objectsToHideAfterEvindenceVerification[1].SetActive(false);
        }
        Transform button = UIManager.UI.popUpPanel1.transform.GetChild(0);
        button.GetChild(1).GetComponent<UISprite>().spriteName = "Button_play_resume";
        Vector3 currentPos = button.localPosition;
        // Forces y to be negative, so 120 becomes -120 and -120 stays as it is.
        currentPos.y = currentPos.y < 0f ? currentPos.y : -currentPos.y;
        button.transform.localPosition = currentPos;
        
        
        UIManager.UI.ShowPopUp1();
        UIManager.UI.evindecePopUpSprite.spriteName = mainClueSpriteName;
        MaintainEvidenceSpriteSize();
        // Only index 0 is checked for null, and the loop stops before the last element, so the
        // final entry is never moved off screen.
        if (UIManager.UI.objectsToHideAfterEvindenceVerification[0] != null)
        {
            for (int i = 0; i < UIManager.UI.objectsToHideAfterEvindenceVerification.Length - 1; i++)
            {
                UIManager.UI.objectsToHideAfterEvindenceVerification[i].transform.position = new Vector3(2000, 0, 0);
            }
        }

        // On the final level the total shown is the stored Points plus this level's points;
        // nothing is written back here.
        if (GameManager.gameManager.isFinalLevel)
        {
            UIManager.UI.gameWinPointsInThisLevelLabel.text = LevelSelectManager.level.currentPoints.ToString();
            int totalPoints = PlayerPrefs.GetInt("Points");
            UIManager.UI.gameWinPointsLabel.text = (totalPoints + LevelSelectManager.level.currentPoints).ToString();
        }
        // Deactivating this object also stops its Update polling.
        gameObject.SetActive(false);
    }

    public void ShowInfoPopUP()
    {
        TweenScale InfoButtonTween = infoPanel.GetComponent<TweenScale>();
        InfoButtonTween.to = Vector3.one;
        InfoButtonTween.from = Vector3.zero;
        InfoButtonTween.ResetToBeginning();
        InfoButtonTween.Play(true);
    }
    public void HideInfoPopUP()
    {
        TweenScale InfoButtonTween = infoPanel.GetComponent<TweenScale>();
        InfoButtonTween.to = Vector3.zero;
        InfoButtonTween.from = Vector3.one;
        InfoButtonTween.ResetToBeginning();
        InfoButtonTween.Play(true);
    }

    void MaintainEvidenceSpriteSize()
    {
        // Resizes the clue sprite to a fixed 300 by 300, whatever size the new sprite name would
        // otherwise give it.
        UIManager.UI.evindecePopUpSprite.SetDimensions(300, 300);

    }

}
