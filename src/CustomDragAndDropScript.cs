/*
 * Tracks whether a dragged evidence item sits in its own slot and writes the result each frame
 * into EvidenceVerificationGameManager.evidence.isObjectPlaced at index myPlaceNumber. A drag that
 * ends in slot 1 or 2, when that is not the item's own slot, replays the wrong-placement
 * notification tweens once. Clicking an item that has info text opens the info popup with its
 * image, fitted to 600 by 300.
 */
using UnityEngine;

public class CustomDragAndDropScript : MonoBehaviour {
	
	public int myPlaceNumber;
	public string myInfo;

	public string myImageName;
	private bool canShowNotification;


	// Use this for initialization
	void Start () {

		myImageName = transform.GetChild (0).GetComponent<UISprite> ().spriteName;


	}
	
	// Update is called once per frame
	void Update () {

		// A slot is a parent object named after the number, so place 2 matches a parent named "2".
		if (transform.parent.name == myPlaceNumber.ToString ()) {
			EvidenceVerificationGameManager.evidence.isObjectPlaced [myPlaceNumber] = true;
		} 
		else 
		{
			// Guards the index, so an item whose place number lies past the end of the array skips
			// the write.
			if(EvidenceVerificationGameManager.evidence.isObjectPlaced.Length-1 >= myPlaceNumber){
				EvidenceVerificationGameManager.evidence.isObjectPlaced [myPlaceNumber] = false;

			}
			if(Input.GetMouseButtonUp(0) && canShowNotification == true)
			{
				

				if(transform.parent.name == "1" || transform.parent.name == "2")
				if(EvidenceVerificationGameManager.evidence.wrongObjectPlacedNotification != null)
				{
					TweenScale tScale = EvidenceVerificationGameManager.evidence.wrongObjectPlacedNotification.GetComponent<TweenScale>();
					tScale.ResetToBeginning();
					tScale.Play();
					
					
					TweenPosition tPosition = EvidenceVerificationGameManager.evidence.wrongObjectPlacedNotification.GetComponent<TweenPosition>();
					tPosition.ResetToBeginning();
					tPosition.Play();
					
				}

				// Cleared even when no notification plays, so only a new drag can raise another
				// one.
				canShowNotification = false;
				
			}
		}
	}

	void OnClick()
	{
		if(myInfo != string.Empty)
		{
			EvidenceVerificationGameManager.evidence.ShowInfoPopUP();
			EvidenceVerificationGameManager.evidence.clueDescriptionLabel.text = myInfo;
			EvidenceVerificationGameManager.evidence.infoSprite.spriteName = myImageName;
			MaintainEvidenceSpriteSize();
		}
	}

	private void MaintainEvidenceSpriteSize()
	{
		UISpriteData spriteData = EvidenceVerificationGameManager.evidence.infoSprite.GetAtlasSprite();
		float width = spriteData.width * 2f;
		float height = spriteData.height * 2f;	
		
		float aspectRatio = width / height;
		
		EvidenceVerificationGameManager.evidence.infoSprite.aspectRatio = aspectRatio;
		if(width > 600)
		{
			width = 600;
			height = width / aspectRatio ;
			
		}
		if(height > 300)
		{	
			height = 300;
			width = aspectRatio * height;
		}
		
		EvidenceVerificationGameManager.evidence.infoSprite.SetDimensions((int)width, (int)height);
	}

	void OnDrag()
	{
		canShowNotification = true;
	}
}
