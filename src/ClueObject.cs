/*
 * Handles a tap on one scene item and decides whether it is a lantern reveal, a correct find or a
 * wrong-tap penalty. Update tracks whether the current press has moved more than 50 pixels, and
 * OnMouseUp reads that flag so that drags never count as taps. A correct find calls
 * CheckIfObjectIsValid, which records the item in GameManager's ObjectsFound and fades it out. It
 * then adds points, decrements ObjectsRemaining, and either shows the clue popup or, on the last
 * object, flags the next level or the win. All shared game state lives in the GameManager,
 * UIManager, Timer and LevelSelectManager singletons.
 */
using UnityEngine;

public class ClueObject : MonoBehaviour {
		public	string	name;
		public	bool	isFound;
		public	bool	isActive;
		private	bool	isBeingDragged;
		/// <summary>
		/// Lantern objects skip every game-state check: a release fades them out and removes their
		/// collider.
		/// </summary>
		public 	bool	isLantern;
		private	Vector3	startpos;
		/// <summary>
		/// Added to Timer.timer.overHeadForWrongClick on each penalised tap, so with the default of
		/// 3, two wrong taps add 6.
		/// </summary>
		public  int     overHeadForWrongClick = 3;
		/// <summary>
		/// When false, a correct find shows no popup and runs the end-of-level check in its place.
		/// </summary>
		public 	bool	showNotification = true;
		public 	string	notificationText = "found me";
		/// <summary>
		/// Shown in the clue popup's culprit photo slot, but only when that slot exists.
		/// </summary>
		public 	string	culpritPhotoName = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			// Recorded on every press so the drag test below measures from where this press began;
			// every ClueObject records the same position.
			startpos = Input.mousePosition;
		}
		if(Input.GetMouseButton(0))
		{
			// More than 50 pixels on either axis counts as a drag. A press at (100, 100) held at
			// (100, 160) is a drag, while one held at (140, 130) is not. Moving back within range
			// clears the flag again.
			if(Mathf.Abs(Input.mousePosition.x - startpos.x) > 50 || Mathf.Abs(Input.mousePosition.y - startpos.y) > 50)
			{
				isBeingDragged = true;
			}
			else
			{
				isBeingDragged = false;
			}
		}
	}

	void OnMouseUp()
	{
		// Releases over these NGUI widgets are matched by object name and ignored, so button taps
		// count as neither finds nor misses.
		if(UICamera.hoveredObject.name == "Hint Button" || UICamera.hoveredObject.name == "Pause Button"
		   || UICamera.hoveredObject.name == "bg")
		{
			return;
		}

		if(isLantern)
		{
			if(GameManager.gameManager.darkBG != null)
			{
				GameManager.gameManager.darkBG.PlayForward();
			}

			if(gameObject.GetComponent<LightGlow>() != null)
			{
				gameObject.GetComponent<LightGlow>().enabled = false;
			}

			// GetComponent returns the first TweenAlpha on the object, so it configures the one
			// just added only when none was already there; the fade goes to alpha 0 over 0.5
			// seconds.
			gameObject.AddComponent<TweenAlpha>();
			gameObject.GetComponent<TweenAlpha>().to = 0f;
			gameObject.GetComponent<TweenAlpha>().duration = 0.5f;
			gameObject.GetComponent<TweenAlpha>().Play();
			
			// Removing the collider stops further mouse events, so the lantern reacts only once.
			Destroy(gameObject.collider2D);
		}
		else if (GameManager.gameManager.currentGameState == GameManager.AllGameStates.INGAME  && Time.timeScale == 1 ) 
		{
			// This is reached only in the INGAME state at normal time scale. Only items that are
			// still active and named by a tray label count as finds; any other tap falls to the
			// penalty branch below.
			if (isActive && IsInTray()) {
		
				// A drag release here produces neither a find nor a penalty.
				if (isBeingDragged == false) {

					// Levels 2 and 9 require a fixed order: only allObjectsToFind[ObjectsRemaining
					// - 1] is accepted, so finds run from the last array entry to the first. With
					// ObjectsRemaining at 3 only index 2 counts; after that find the count drops
					// to 2 and index 1 comes next.
					if (GameManager.gameManager.levelNumber == 2 || GameManager.gameManager.levelNumber == 9) {

						if (gameObject.name == GameManager.gameManager.allObjectsToFind [GameManager.gameManager.ObjectsRemaining - 1].name) {
				                

							CheckIfObjectIsValid ();
																
							// Points scale with the time left; for example, 42 remaining gives 420
							// points.
							LevelSelectManager.level.currentPoints += 10 * Timer.timer.GetRemainingTime();
							// Clearing isActive and destroying the collider below keep this item
							// from scoring twice.
							isActive = false;

							GameManager.gameManager.correctGlowEffects.PlayForward ();
							GameManager.gameManager.correctGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1f);
							// The hint particles move far off along x so they no longer mark this
							// item.
							GameManager.gameManager.hintParticles.transform.position = new Vector3 (-10000, 0, 0);
							GameManager.gameManager.ObjectsRemaining -= 1;
							Destroy (gameObject.collider2D);
					                
							SoundManager.instance.OnCorrectObjectSelect ();


						
							if(showNotification == true)
							{
							UIManager.UI.popUpLabel1.text = notificationText;
							UIManager.UI.ShowPopUp1();
					
								if(UIManager.UI.culpritPhotoInCluePopUp != null)
								{
									UIManager.UI.culpritPhotoInCluePopUp.spriteName = culpritPhotoName;
								}

							UIManager.UI.evindecePopUpSprite.spriteName = gameObject.name;
							MaintainEvidenceSpriteSize();
							}
							else 
							{		
								// Only the last find ends the level, and here both checks below
								// run independently of each other.
								if (GameManager.gameManager.ObjectsRemaining <= 0) {

									if(GameManager.gameManager.part2Level!=string.Empty)
									{
										GameManager.gameManager.loadNextLevel = true;
									}

									if(GameManager.gameManager.isPart2)
									{
										UIManager.UI.popUpLabel2.text = GameManager.gameManager.preVerificationText;
										UIManager.UI.ShowPopUp2();
										UIManager.UI.counter = UIManager.UI.counter + 1;

										Time.timeScale = 0f;
										Time.timeScale = 1f;
										GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAME_WIN;
									}
								}

							}

								

						}
			                
						else {

								
							// A tap out of order plays the wrong sound and glow but adds no time
							// penalty.
							SoundManager.instance.OnWrongObjectSelect ();

							GameManager.gameManager.wrongGlowEffects.PlayForward ();
							GameManager.gameManager.wrongGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1);

						}

					} else {
			                
							CheckIfObjectIsValid ();
							LevelSelectManager.level.currentPoints += 10 * Timer.timer.GetRemainingTime();
							isActive = false;
							GameManager.gameManager.correctGlowEffects.PlayForward ();
							GameManager.gameManager.correctGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1);
							GameManager.gameManager.hintParticles.transform.position = new Vector3 (-10000, 0, 0);
							GameManager.gameManager.ObjectsRemaining -= 1;
							Destroy (gameObject.collider2D);
					                
							SoundManager.instance.OnCorrectObjectSelect ();

							if(showNotification == true)
							{

							if(UIManager.UI.culpritPhotoInCluePopUp != null)
								{
									UIManager.UI.culpritPhotoInCluePopUp.spriteName = culpritPhotoName;
								}

							UIManager.UI.popUpLabel1.text = notificationText;
							UIManager.UI.ShowPopUp1();

								UIManager.UI.evindecePopUpSprite.spriteName = gameObject.name;
							MaintainEvidenceSpriteSize();
							}
							else
							{

							if(GameManager.gameManager.ObjectsRemaining <= 0)
							{
								// Unlike the ordered branch, isPart2 is checked only when
								// part2Level is empty.
								if(GameManager.gameManager.part2Level!=string.Empty)
								{
									GameManager.gameManager.loadNextLevel = true;

								}
								else if(GameManager.gameManager.isPart2)
								{

									UIManager.UI.popUpLabel2.text = GameManager.gameManager.preVerificationText;
									UIManager.UI.ShowPopUp2();
									UIManager.UI.counter = UIManager.UI.counter + 1;
									Time.timeScale = 0f;
									Time.timeScale = 1f;
									GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAME_WIN;
								}
							}
						


					}
				}

			}

						

		} else {

			// A miss counts only for a tap, not for a drag release.
			if (isBeingDragged == false) {
				if (gameObject.tag == "BG") {

					// A ray with zero direction acts as a point query at the tap's world position;
					// its hit point places the wrong glow where the background was touched.
					RaycastHit2D rayHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);


					SoundManager.instance.OnWrongObjectSelect ();
                        Timer.timer.overHeadForWrongClick += overHeadForWrongClick;
							GameManager.gameManager.wrongGlowEffects.PlayForward ();
							GameManager.gameManager.wrongGlowEffects.transform.position = new Vector3 (rayHit.point.x, rayHit.point.y, transform.position.z - 1);

				} else if (Input.touchCount == 1) {
					if (gameObject.tag == "Main" || gameObject.tag == "Other") {
						Debug.Log ("Eff3");

						SoundManager.instance.OnWrongObjectSelect ();
                        Timer.timer.overHeadForWrongClick += overHeadForWrongClick;
								GameManager.gameManager.wrongGlowEffects.PlayForward ();
								GameManager.gameManager.wrongGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1);

					}
						
				}
			}

				

		}
		}

			// Cleared after the release is handled; the next press sets it again in Update.
			isBeingDragged = false;
	

		}



	private bool IsInTray()
	{
		// Matches this object's name against the tray label texts and stops at the first hit; an
		// empty tray returns false.
		foreach(ObjectsNameButtons label in GameManager.gameManager.objLabels)
		{
			if(label.myLabel.text == gameObject.name)
			{
				return true;
			}
		}
		return false;
	}


	private void CheckIfObjectIsValid()
	{
		// Matches by object reference, unlike the name match in IsInTray. ObjectsFound must be at
		// least as long as allObjectsToFind.
		for(int i=0; i<GameManager.gameManager.allObjectsToFind.Length ;i++)
		{
			if(gameObject == GameManager.gameManager.allObjectsToFind[i])
			{

				// An empty slot means a first find, so the item is stored and faded to alpha 0
				// over 0.5 seconds; a slot that is already filled is left as is.
				if(GameManager.gameManager.ObjectsFound[i] == null){
				  GameManager.gameManager.ObjectsFound[i] = gameObject;

				  gameObject.AddComponent<TweenAlpha>();
				  gameObject.GetComponent<TweenAlpha>().to = 0f;
				  gameObject.GetComponent<TweenAlpha>().duration = 0.5f;
				  gameObject.GetComponent<TweenAlpha>().Play();
				}

				// Runs on every match, even when the slot was already filled.
				GameManager.gameManager.ResetObjectNameList();
			}
		}
	}

	private void MaintainEvidenceSpriteSize()
	{
		UISpriteData spriteData = UIManager.UI.evindecePopUpSprite.GetAtlasSprite();
		// The atlas size is doubled, then fitted into 600 by 300 with its aspect kept. A 400 by
		// 100 sprite becomes 800 by 200 with ratio 4, so width is capped to 600 and height becomes
		// 150. A 200 by 250 sprite becomes 400 by 500 with ratio 0.8, so height is capped to 300
		// and width becomes 240.
		float width = spriteData.width * 2f;
		float height = spriteData.height * 2f;	

		float aspectRatio = width / height;
		
		// The ratio comes from the doubled size before clamping, and clamping keeps it.
		UIManager.UI.evindecePopUpSprite.aspectRatio = aspectRatio;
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
		
		// The int casts truncate, so 150.7 becomes 150.
		UIManager.UI.evindecePopUpSprite.SetDimensions((int)width, (int)height);
	}



	/// <summary>
	/// Same flow as OnMouseUp without the lantern and UI-button checks, for the tutorials' finds made
	/// while they wait, except that the unordered branch plays no correct sound, and a single touch
	/// is penalised even when the tag is not Main or Other.
	/// </summary>
	private void TutorialMouseDown()
	{
		{
			
			// Tutorial taps count only in the WAITING state at normal time scale.
			if (GameManager.gameManager.currentGameState == GameManager.AllGameStates.WAITING && Time.timeScale == 1 ) 
			{
				if (isActive && IsInTray()) {
					
					if (isBeingDragged == false) {
						

						if (GameManager.gameManager.levelNumber == 2 || GameManager.gameManager.levelNumber == 9) {
							
							if (gameObject.name == GameManager.gameManager.allObjectsToFind [GameManager.gameManager.ObjectsRemaining - 1].name) {
				                

								CheckIfObjectIsValid ();
								
								LevelSelectManager.level.currentPoints += 10 * Timer.timer.GetRemainingTime();
								isActive = false;
								
								GameManager.gameManager.correctGlowEffects.PlayForward ();
								GameManager.gameManager.correctGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1f);
								GameManager.gameManager.hintParticles.transform.position = new Vector3 (-10000, 0, 0);
								GameManager.gameManager.ObjectsRemaining -= 1;
								Destroy (gameObject.collider2D);
					                
								SoundManager.instance.OnCorrectObjectSelect ();
						
							if(showNotification == true)
							{
							UIManager.UI.popUpLabel1.text = notificationText;
							UIManager.UI.ShowPopUp1();
					
								if(UIManager.UI.culpritPhotoInCluePopUp != null)
								{
									UIManager.UI.culpritPhotoInCluePopUp.spriteName = culpritPhotoName;
								}

							UIManager.UI.evindecePopUpSprite.spriteName = gameObject.name;
							MaintainEvidenceSpriteSize();
							}
							else 
							{		
								if (GameManager.gameManager.ObjectsRemaining <= 0) {

									if(GameManager.gameManager.part2Level!=string.Empty)
									{
										GameManager.gameManager.loadNextLevel = true;
									}

									if(GameManager.gameManager.isPart2)
									{
										UIManager.UI.popUpLabel2.text = GameManager.gameManager.preVerificationText;
										UIManager.UI.ShowPopUp2();
										UIManager.UI.counter = UIManager.UI.counter + 1;
										Time.timeScale = 0f;
										Time.timeScale = 1f;
										GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAME_WIN;
									}
								}

							}

								

							}
			                
							 else {

								
								SoundManager.instance.OnWrongObjectSelect ();

								GameManager.gameManager.wrongGlowEffects.PlayForward ();
								GameManager.gameManager.wrongGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1);

							}

						} else {
			                
							CheckIfObjectIsValid ();
							LevelSelectManager.level.currentPoints += 10 * Timer.timer.GetRemainingTime();
							isActive = false;
							GameManager.gameManager.correctGlowEffects.PlayForward ();
							GameManager.gameManager.correctGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1);
							GameManager.gameManager.hintParticles.transform.position = new Vector3 (-10000, 0, 0);
							GameManager.gameManager.ObjectsRemaining -= 1;
							Destroy (gameObject.collider2D);

							if(showNotification == true)
							{

							if(UIManager.UI.culpritPhotoInCluePopUp != null)
								{
									UIManager.UI.culpritPhotoInCluePopUp.spriteName = culpritPhotoName;
								}

							UIManager.UI.popUpLabel1.text = notificationText;
							UIManager.UI.ShowPopUp1();

								UIManager.UI.evindecePopUpSprite.spriteName = gameObject.name;
							MaintainEvidenceSpriteSize();
							}
							else
							{

							if(GameManager.gameManager.ObjectsRemaining <= 0)
							{
								if(GameManager.gameManager.part2Level!=string.Empty)
								{
									GameManager.gameManager.loadNextLevel = true;

								}
								else if(GameManager.gameManager.isPart2)
								{

									UIManager.UI.popUpLabel2.text = GameManager.gameManager.preVerificationText;
									UIManager.UI.ShowPopUp2();
									UIManager.UI.counter = UIManager.UI.counter + 1;
									Time.timeScale = 0f;
									Time.timeScale = 1f;
									GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAME_WIN;
								}
							}
						


							}
						}

					}

						

				} else {
					
					

					
					if (isBeingDragged == false) {
						if (gameObject.tag == "BG") {

							RaycastHit2D rayHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
							Debug.Log ("Eff2");
							
							SoundManager.instance.OnWrongObjectSelect ();
                            Timer.timer.overHeadForWrongClick += overHeadForWrongClick;
								GameManager.gameManager.wrongGlowEffects.PlayForward ();
								GameManager.gameManager.wrongGlowEffects.transform.position = new Vector3 (rayHit.point.x, rayHit.point.y, transform.position.z - 1);

						} else if (Input.touchCount == 1) {
                            Timer.timer.overHeadForWrongClick += overHeadForWrongClick;
							if (gameObject.tag == "Main" || gameObject.tag == "Other") {
								Debug.Log ("Eff3");
								
								
									GameManager.gameManager.wrongGlowEffects.PlayForward ();
									GameManager.gameManager.wrongGlowEffects.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1);
							
							}
						
						}
					}
				}

			}

			isBeingDragged = false;

		}


	}

































}
