/*
 * Registers every scene with the Driver as a function that builds the scene's objects in code.
 * Register adds the clue sprites to the atlas and then registers the menu, level select, three
 * tutorial scenes and two parts for each of ten cases. Scene wraps each build so that, after it
 * runs, every root object it created is passed to Fill. Fill walks components and children, giving
 * each unset public field of a MonoBehaviour a default value or a freshly built child object, so
 * scripts find their references already present.
 */
using System;
using System.Reflection;
using UnityEngine;

// The game's scenes, built in code the way their scene files would hold them. Fill sets what the
// inspector would; the rest, which the scripts reach by child index, tag, array or name, is built
// here by hand.
static class Scenes
{
	/// <summary>
	/// Clue names double as sprite names. A case uses the first six in tutorials and all eight
	/// otherwise, and the evidence screen uses the first three.
	/// </summary>
	static string[] clueNames = { "Revolver", "Letter", "Watch", "Key", "Notebook", "Lens", "Ring", "Dagger" };

	internal static void Register()
	{
		// Each clue sprite grows with its index: Revolver gets 120 by 80, and Dagger at index 7
		// gets 540 by 290.
		for (int i = 0; i < clueNames.Length; i++)
			UISprite.atlas[clueNames[i]] = new UISpriteData { width = 120 + 60 * i, height = 80 + 30 * i };
		Scene("Init", Init);
		Scene("Main Menu", MainMenu);
		Scene("Level Select", LevelSelect);
		// All three tutorial scenes are built as case 1.
		foreach (string tutorial in new[] { "Tutorial e01", "Tutorial e02", "Tutorial_Setting" })
			Scene(tutorial, () => Case(1, tutorial));
		for (int n = 1; n <= 10; n++)
		{
			// The copy gives each lambda its own number; capturing n itself would leave every
			// closure reading 11 once the loop ends.
			int number = n;
			Scene(FirstScene(n), () => Case(number, FirstScene(number)));
			Scene(SecondScene(n), () => Case(number, SecondScene(number)));
		}
	}

	static string FirstScene(int n)
	{
		return "Level " + n + " e01";
	}

	static string SecondScene(int n)
	{
		// Case 10's second part is named e05, which Case also uses to flag the final level.
		return n == 10 ? "Level 10 e05" : "Level " + n + " e02";
	}

	static void Scene(string name, Action build)
	{
		Driver.AddScene(name, () =>
		{
			// Objects created by build are those past this index, which holds while World.objects
			// only grows by appending. Only roots are filled here because Fill recurses into
			// children.
			int first = World.objects.Count;
			build();
			foreach (GameObject go in World.objects.GetRange(first, World.objects.Count - first))
				if (go.transform.parent == null)
					Fill(go);
		});
	}

	static void Init()
	{
		MainCamera("Main Camera", new Vector3(0f, 0f, -10f), 360f);
		foreach (Type script in new[] { typeof(AdManager), typeof(AchievementInterface), typeof(LeaderboardInterface), typeof(EtceteraInterface),
			typeof(ServerPNSInterface), typeof(InterstitialManager), typeof(EnergySystem), typeof(DeviceCheckScript), typeof(InitializeComponents) })
		{
			// Each script gets its own root object named after its type.
			Component part = new GameObject(script.Name).AddComponent(script);
			if (part is EnergySystem)
				((EnergySystem)part).minRetryTime = 60;
		}
	}

	static void MainMenu()
	{
		MainCamera("Main Camera", new Vector3(0f, 0f, -10f), 360f).gameObject.AddComponent<CameraFOVManager>();
		new GameObject("MainMenuManager").AddComponent<MainMenuManager>();
		new GameObject("TestScript").AddComponent<TestScript>();
	}

	static void LevelSelect()
	{
		Camera main = MainCamera("Main Camera", new Vector3(0f, 0f, -10f), 360f);
		GameObject root = new GameObject("LevelSelectManager");
		LevelSelectManager level = root.AddComponent<LevelSelectManager>();
		root.AddComponent<SoundManager>();
		root.AddComponent<StoreManager>();
		// Both arrays are indexed by case number minus one, and every case loads its first part.
		level.levelBriefings = new string[10];
		level.levelToLoad = new string[10];
		GameObject buttons = Child(root, "LevelButtons");
		for (int n = 1; n <= 10; n++)
		{
			level.levelBriefings[n - 1] = "Briefing of case " + n + ".";
			level.levelToLoad[n - 1] = FirstScene(n);
			GameObject button = Child(buttons, "LevelButton" + n);
			button.AddComponent<LevelButton>().levelNumber = n;
			// Each level button gets four empty children for the parts it reaches.
			foreach (string part in new[] { "Frame", "Number", "Open", "Solved" })
				Child(button, part);
		}
		GameObject coins = Child(root, "UpdateCoin");
		coins.AddComponent<UpdateCoin>();
		Child(coins, "Icon");
		Child(coins, "Label").AddComponent<UILabel>();
		level.objectsToMove = new[] { buttons, coins };
		level.inputBox = Box(root, "inputBox");
		Cloud cloud = Child(root, "Cloud").AddComponent<Cloud>();
		cloud.myCloud = Child(cloud.gameObject, "myCloud");
		cloud.myCloud.AddComponent<TweenPosition>().enabled = false;

		GameObject diary = Child(root, "Diary");
		// The diary starts at zero scale, 800 units below centre, with its tweens disabled until
		// it opens.
		diary.transform.localScale = Vector3.zero;
		diary.AddComponent<DiaryDontDestroyOnLoad>();
		NewDiary pages = diary.AddComponent<NewDiary>();
		DiaryController turner = diary.AddComponent<DiaryController>();
		level.diaryPanel = diary.AddComponent<TweenScale>();
		TweenPosition slide = diary.AddComponent<TweenPosition>();
		// The slide's start point and the diary's position are set together, so the tween begins
		// where the diary sits.
		slide.from = diary.transform.localPosition = new Vector3(0f, -800f, 0f);
		level.diaryPanel.enabled = slide.enabled = false;
		pages.pages = new GameObject[4];
		// The four pages are Page1 to Page4 in order, matching their indexes in pages.
		for (int i = 0; i < pages.pages.Length; i++)
			pages.pages[i] = Child(diary, "Page" + (i + 1));
		turner.flipPageTween = new TweenRotation[2];
		turner.subPages = new UISprite[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject leaf = Child(diary, "Leaf" + (i + 1));
			turner.flipPageTween[i] = leaf.AddComponent<TweenRotation>();
			turner.flipPageTween[i].enabled = false;
			turner.subPages[i] = Child(leaf, "Face").AddComponent<UISprite>();
		}
		GameObject viewport = Child(diary, "UIViewport");
		viewport.AddComponent<Camera>();
		UIViewport view = viewport.AddComponent<UIViewport>();
		view.sourceCamera = main;
		view.topLeft = Child(diary, "topLeft").transform;
		// The viewport corners frame a 640 by 360 area around the diary's centre.
		view.topLeft.localPosition = new Vector3(-320f, 180f, 0f);
		view.bottomRight = Child(diary, "bottomRight").transform;
		view.bottomRight.localPosition = new Vector3(320f, -180f, 0f);
		Page(diary, "LeftPage", -200f, turner.OnLeftPageClick);
		Page(diary, "RightPage", 200f, turner.OnRightPageClick);
	}

	static void Page(GameObject diary, string name, float x, Action onPress)
	{
		GameObject page = Child(diary, name);
		page.transform.localPosition = new Vector3(x, 0f, 0f);
		// A 400 by 500 collider, centred 200 units left or right, gives each half of the diary its
		// own press area wired to the turner.
		page.AddComponent<BoxCollider2D>().size = new Vector2(400f, 500f);
		page.onPress = onPress;
	}

	// A case scene: part one ("Level N e01"), part two with the evidence, or a tutorial scene.
	static void Case(int n, string scene)
	{
		bool tutorial = scene.StartsWith("Tutorial"), setting = scene == "Tutorial_Setting";
		// && binds before ||, so a tutorial counts as part two only as "Tutorial e02". For "Level
		// 3 e02", partTwo is true, part2Level is empty and myPreviousLevelName is "Level 3 e01".
		// For "Tutorial e01", part2Level is "Tutorial e02". Tutorial_Setting gets neither a next
		// nor a previous part.
		bool partTwo = scene == "Tutorial e02" || scene == SecondScene(n) && !tutorial;
		// The camera sits at the centre of a 1920 by 1080 play area whose top left is the origin,
		// with y running negative downwards. The zoom tween swings its size between 530 and 400.
		Camera cam = MainCamera("GameManager", new Vector3(960f, -540f, -50f), 530f);
		GameManager game = cam.gameObject.AddComponent<GameManager>();
		game.levelNumber = n - 1;
		game.prizes = new[] { 300, 200, 100 };
		game.isTutorialLevel = scene == "Tutorial e01";
		game.isPart2 = partTwo;
		game.isFinalLevel = scene == "Level 10 e05";
		game.part2Level = partTwo || setting ? string.Empty : tutorial ? "Tutorial e02" : SecondScene(n);
		game.myPreviousLevelName = !partTwo ? string.Empty : tutorial ? "Tutorial e01" : FirstScene(n);
		game.preVerificationText = "All the evidence is in. Put the clues together.";
		game.correctGlowEffects = Glow("CorrectGlow", game);
		game.wrongGlowEffects = Glow("WrongGlow", game);
		game.hintParticles = new GameObject("HintParticles");
		game.hintParticles.transform.position = new Vector3(-10000f, 0f, 0f);
		TweenOrthoSize zoom = cam.gameObject.AddComponent<TweenOrthoSize>();
		zoom.enabled = false;
		zoom.style = UITweener.Style.PingPong;
		zoom.from = 530f;
		zoom.to = 400f;
		Drag drag = cam.gameObject.AddComponent<Drag>();
		// Each edge is a 40-unit strip just outside the area: the left one spans x -40 to 0, and
		// the bottom one spans y -1120 to -1080.
		drag.left = Edge("LeftEdge", -20f, -540f, 40f, 1080f);
		drag.right = Edge("RightEdge", 1940f, -540f, 40f, 1080f);
		drag.top = Edge("TopEdge", 960f, 20f, 1920f, 40f);
		drag.bottom = Edge("BottomEdge", 960f, -1100f, 1920f, 40f);

		GameObject[] clues = new GameObject[tutorial ? 6 : 8];
		// The first half of the clues is tagged Main and the rest Other, so eight clues give four
		// of each. They sit 200 units apart from x 240 and alternate between two rows.
		for (int i = 0; i < clues.Length; i++)
			clues[i] = Clue(clueNames[i], i < clues.Length / 2 ? "Main" : "Other", new Vector3(240f + 200f * i, i % 2 == 0 ? -360f : -720f, 0f), 120f).gameObject;
		// A y scale of 0.5625, that is 1080 over 1920, makes the 1920-unit square background cover
		// the 1920 by 1080 area.
		Clue("Background", "BG", new Vector3(960f, -540f, 10f), 1920f).transform.localScale = new Vector3(1f, 0.5625f, 1f);
		// Only case 1's non-tutorial scenes get the lantern, plus a dark overlay that can fade
		// from clear to 0.6 alpha.
		if (n == 1 && !tutorial)
		{
			ClueObject lantern = Clue("Lantern", "Untagged", new Vector3(1700f, -200f, 0f), 120f);
			lantern.isLantern = true;
			lantern.GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.4f, 0.4f);
			lantern.gameObject.AddComponent<LightGlow>();
			GameObject dark = new GameObject("DarkBG");
			dark.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
			game.darkBG = dark.AddComponent<TweenAlpha>();
			game.darkBG.from = 0f;
			game.darkBG.to = 0.6f;
			game.darkBG.enabled = false;
		}

		GameObject ui = new GameObject("UIManager");
		UIManager manager = ui.AddComponent<UIManager>();
		// Outside tutorials this array stays full of nulls, and Tutorial is never called with it.
		TutorialObjectNameLabel[] labels = new TutorialObjectNameLabel[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject entry = Child(ui, "ObjectsNameButtons" + (i + 1));
			entry.AddComponent<ObjectsNameButtons>().myNumber = i;
			if (tutorial)
				labels[i] = entry.AddComponent<TutorialObjectNameLabel>();
		}
		// In Tutorial_Setting the intro panel starts at zero scale. Elsewhere it starts open, with
		// only its first page active and the go button hidden.
		manager.levelIntroPanel = Panel(ui, "levelIntroPanel", setting ? 0f : 1f);
		manager.levelIntroPanels = new GameObject[3];
		for (int i = 0; i < 3; i++)
			manager.levelIntroPanels[i] = Child(manager.levelIntroPanel.gameObject, "Page" + (i + 1), i == 0);
		manager.goButton = Child(manager.levelIntroPanel.gameObject, "goButton", false);
		manager.increaseTimePanel = Panel(ui, "increaseTimePanel", 0f);
		// The time panel's parts are reached by child index, so the seven children must keep this
		// order: Part3 holds the label, and Part6 the icon and price.
		for (int i = 0; i < 7; i++)
			Child(manager.increaseTimePanel.gameObject, "Part" + i);
		manager.increaseTimePanel.transform.GetChild(3).gameObject.AddComponent<UILabel>();
		Child(manager.increaseTimePanel.transform.GetChild(6).gameObject, "Icon");
		Child(manager.increaseTimePanel.transform.GetChild(6).gameObject, "Price").AddComponent<UILabel>();
		manager.popUpPanel1 = Panel(ui, "popUpPanel1", 0f);
		GameObject next = Child(manager.popUpPanel1.gameObject, "NextButton");
		next.transform.localPosition = new Vector3(352f, 120f, 0f);
		Child(next, "Frame");
		Child(next, "Icon").AddComponent<UISprite>();
		manager.objectsToHideAfterEvindenceVerification = new[] { Child(ui, "ClueTitle"), Child(ui, "CulpritTitle") };
		manager.objectsToHideAfterEvindenceVerification[1].AddComponent<UISprite>();
		manager.sideButtonPanel = Panel(ui, "sideButtonPanel", 1f);
		manager.sideButtonPanel.gameObject.SetActive(false);
		manager.sideButtonPanel.gameObject.AddComponent<SideButtonPanelManager>();
		manager.sideButtonPanel.gameObject.AddComponent<YoYoManager>();
		GameObject hint = Child(ui, "Hint Button");
		hint.AddComponent<TweenScale>().enabled = false;
		hint.AddComponent<HighlightHintsButton>();
		if (game.isFinalLevel)
		{
			Certificate certificate = Child(ui, "Certificate").AddComponent<Certificate>();
			certificate.inputBox = Box(certificate.gameObject, "inputBox");
			certificate.nameField = Box(certificate.gameObject, "nameField");
			certificate.certificateSprite = Child(certificate.gameObject, "certificateSprite").AddComponent<UISprite>();
			certificate.certificateSprite.SetDimensions(800, 600);
			manager.certificatePanel = certificate;
		}
		new GameObject("Timer").AddComponent<Timer>();

		// The evidence screen exists only in second parts and in Tutorial_Setting, and it starts
		// inactive.
		GameObject evidence = partTwo || setting ? Evidence(game, clues) : null;
		if (setting)
		{
			AutoTutorial auto = new GameObject("AutoTutorial").AddComponent<AutoTutorial>();
			Tutorial(auto, clues, labels, ui, cam);
			auto.eviPopUpBox = PopUpBox("EviPopUpBox", auto.gameObject);
			auto.evidenceVerificationObject = evidence;
			auto.popUpPanel1 = manager.popUpPanel1;
		}
		else if (tutorial)
			Tutorial(new GameObject("TestScriptII").AddComponent<TestScriptII>(), clues, labels, ui, cam);
	}

	/// <summary>
	/// Builds the hidden evidence screen with three numbered drop places along the top row and a
	/// card for each of the first three clues beneath them. Place n sits at x -300 + 300n, so each
	/// card lines up under its place, and each card's sprite is its clue's name.
	/// </summary>
	static GameObject Evidence(GameManager game, GameObject[] clues)
	{
		GameObject screen = new GameObject("EvidenceVerificationGameManager");
		screen.SetActive(false);
		EvidenceVerificationGameManager evidence = screen.AddComponent<EvidenceVerificationGameManager>();
		evidence.isObjectPlaced = new bool[3];
		evidence.enemyPhoto = Child(screen, "enemyPhoto", false);
		evidence.okButton = Child(screen, "okButton", false);
		evidence.mainClueSpriteName = clues[0].name;
		evidence.endText = "Case solved: the culprit is behind bars.";
		GameObject notice = Child(screen, "wrongObjectPlacedNotification");
		notice.transform.localScale = Vector3.zero;
		evidence.wrongObjectPlacedNotification = notice.AddComponent<UILabel>();
		evidence.wrongObjectPlacedNotification.text = "This clue does not belong here.";
		TweenScale grow = notice.AddComponent<TweenScale>();
		grow.from = Vector3.zero;
		grow.enabled = false;
		notice.AddComponent<TweenPosition>().enabled = false;
		evidence.caseNotesPanel = Panel(screen, "caseNotesPanel", 1f);
		evidence.caseNotesPanel.transform.localPosition = new Vector3(-4000f, 0f, 0f);
		GameObject deck = Child(screen, "Cards");
		for (int place = 0; place < 3; place++)
		{
			Child(screen, place.ToString()).transform.localPosition = new Vector3(-300f + 300f * place, 200f, 0f);
			GameObject card = Child(deck, "Card" + place);
			card.transform.localPosition = new Vector3(-300f + 300f * place, -200f, 0f);
			CustomDragAndDropScript drag = card.AddComponent<CustomDragAndDropScript>();
			drag.myPlaceNumber = place;
			drag.myInfo = "What the " + clues[place].name + " tells of the case.";
			Child(card, "Sprite").AddComponent<UISprite>().spriteName = clues[place].name;
		}
		game.evidenceVerificationUI = screen;
		return screen;
	}

	// The parts that TestScriptII and AutoTutorial share, by the same field names.
	static void Tutorial(MonoBehaviour tutorial, GameObject[] clues, TutorialObjectNameLabel[] labels, GameObject ui, Camera cam)
	{
		GameObject go = tutorial.gameObject;
		// Two unrelated types share these member names, so they are reached by reflection;
		// CreateDelegate or Set fails if a name is missing from the type.
		Action handDone = (Action)Delegate.CreateDelegate(typeof(Action), tutorial, "HandTweenComplete");
		Set(tutorial, "fixedClueObject", clues);
		Set(tutorial, "objectNameLabels", labels);
		Set(tutorial, "sceneCamera", cam);
		Set(tutorial, "wrongItem", Clue("WrongItem", "Untagged", new Vector3(1700f, -900f, 0f), 120f).gameObject);
		Set(tutorial, "popUpBox", PopUpBox("TutorialPopUpBox", go));
		Set(tutorial, "skipButton", Child(ui, "SkipButton", false));
		Set(tutorial, "pauseButton", Child(ui, "Pause Button", false));
		Set(tutorial, "tutorialHand_Zoom", Child(go, "tutorialHand_Zoom", false));
		// Glow1 and Glow3 start active, and the other two start hidden.
		Set(tutorial, "objectGlowTexture", new[] { Child(go, "Glow1"), Child(go, "Glow2", false), Child(go, "Glow3"), Child(go, "Glow4", false) });
		Set(tutorial, "arrows", new[] { Child(go, "Arrow1", false), Child(go, "Arrow2", false), Child(go, "Arrow3", false) });
		foreach (string hand in new[] { "tutorialHand_NormalObject", "tutorialHand_ClueObject", "tutorialHand_WrongObject", "tutorialHand_Hint", "tutorialHand_CaseNotes" })
		{
			TweenPosition move = Child(go, hand, false).AddComponent<TweenPosition>();
			move.from = new Vector3(0f, -200f, 0f);
			// Every hand tween calls the tutorial's HandTweenComplete when it finishes.
			move.AddOnFinished(handDone);
			Set(tutorial, hand, move);
		}
		foreach (string glow in new[] { "timerGlowEffect", "hintGlowEffect", "evidencePlacingGlowEffect", "caseNotesGlowEffect" })
			Set(tutorial, glow, Child(go, glow, false));
		// clues[5] exists because even a tutorial builds six clues.
		clues[5].GetComponent<ClueObject>().notificationText = "A clue! Read it well.";
		// The first five clues show notifications only when the loaded level is Tutorial e02.
		for (int i = 0; i < 5; i++)
			clues[i].GetComponent<ClueObject>().showNotification = Application.loadedLevelName == "Tutorial e02";
	}

	static void Set(object target, string field, object value)
	{
		// GetField finds only public fields; a missing name gives null, and the call fails there.
		target.GetType().GetField(field).SetValue(target, value);
	}

	static TutorialPopUpBox PopUpBox(string name, GameObject tutorial)
	{
		GameObject go = new GameObject(name);
		// Pop-up boxes start inactive, so they stay hidden until something activates them.
		go.SetActive(false);
		TutorialPopUpBox box = go.AddComponent<TutorialPopUpBox>();
		box.tutorial = tutorial;
		return box;
	}

	static Camera MainCamera(string name, Vector3 at, float size)
	{
		GameObject go = new GameObject(name);
		// The MainCamera tag is what Camera.main looks for.
		go.tag = "MainCamera";
		go.transform.position = at;
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = size;
		return cam;
	}

	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		// A child starts at its parent's origin.
		child.transform.localPosition = Vector3.zero;
		child.SetActive(active);
		return child;
	}

	static UIPanel Panel(GameObject parent, string name, float scale)
	{
		UIPanel panel = (UIPanel)Part(Child(parent, name), typeof(UIPanel));
		// Part has zeroed the panel's scale; this value replaces it, so 1 opens the panel and 0
		// keeps it closed.
		panel.transform.localScale = Vector3.one * scale;
		return panel;
	}

	static InputBox Box(GameObject target, string name)
	{
		InputBox box = Child(target, name).AddComponent<InputBox>();
		box.target = target;
		return box;
	}

	static TweenScale Glow(string name, GameManager game)
	{
		GameObject go = new GameObject(name);
		go.transform.localScale = Vector3.zero;
		TweenScale glow = go.AddComponent<TweenScale>();
		glow.from = Vector3.zero;
		glow.duration = 0.5f;
		glow.enabled = false;
		// A finished glow calls the GameManager's TakeGlowEffectBack.
		glow.AddOnFinished(game.TakeGlowEffectBack);
		return glow;
	}

	static Renderer Edge(string name, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		SpriteRenderer edge = go.AddComponent<SpriteRenderer>();
		edge.size = new Vector2(width, height);
		return edge;
	}

	static ClueObject Clue(string name, string tag, Vector3 at, float size)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = at;
		go.AddComponent<SpriteRenderer>().size = new Vector2(size, size);
		// Collider and sprite share one size, so a press hits exactly what is drawn.
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		return go.AddComponent<ClueObject>();
	}

	static void Fill(GameObject go)
	{
		// The component list is copied before the walk. The children list is read only after it,
		// so children that FillFields has just created are filled too.
		foreach (Component c in go.components.ToArray())
			if (c is MonoBehaviour)
				FillFields(c);
		foreach (Transform child in go.transform.children.ToArray())
			Fill(child.gameObject);
	}

	// Unset public fields get what the inspector would give: empty strings and arrays, a linear
	// curve, a clip, or a child object holding the component.
	static void FillFields(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType;
			object value;
			// Only null fields are filled, so values set by the build are kept and value-type
			// fields are never touched. GameObject and Transform fields are checked before the
			// general Component case, and each gets a new child named after the field. Other
			// components come through Part, so panels, pop-ups and tweens start closed or
			// disabled.
			if (f.GetValue(c) != null)
				continue;
			else if (type == typeof(string))
				value = string.Empty;
			else if (type.IsArray)
				value = Array.CreateInstance(type.GetElementType(), 0);
			else if (type == typeof(AnimationCurve))
				value = new AnimationCurve(0f, 0f, 1f, 1f);
			else if (type == typeof(AudioClip))
				value = new AudioClip(f.Name);
			else if (type == typeof(GameObject))
				value = Child(c.gameObject, f.Name);
			else if (type == typeof(Transform))
				value = Child(c.gameObject, f.Name).transform;
			else if (typeof(Component).IsAssignableFrom(type))
				value = Part(Child(c.gameObject, f.Name), type);
			else
				continue;
			f.SetValue(c, value);
		}
	}

	// Panels and pop-ups start closed; a panel opens and closes by its TweenScale and TweenPosition.
	static Component Part(GameObject go, Type type)
	{
		Component part = go.AddComponent(type);
		// Closed here means zero scale; Panel overrides this with its own scale argument.
		if (part is UIPanel || part is PopUp)
			go.transform.localScale = Vector3.zero;
		if (part is UIPanel)
		{
			go.AddComponent<TweenScale>().enabled = false;
			go.AddComponent<TweenPosition>().enabled = false;
		}
		// A tween built here stays disabled until a script plays it.
		if (part is UITweener)
			((UITweener)part).enabled = false;
		return part;
	}
}
