/*
 * Creates the game's scene in code. RegisterPrefabs tells Resources how to make each pet, text
 * effect, dialog and ranking row when loaded. Build makes the managers, the physics board with two
 * starting pets, and a canvas holding the play, home, game-over, victory and ranking views,
 * filling every field and button handler that the game's behaviours read. Game.Start registers the
 * prefabs once and hands Build to Engine.Launch, which runs it at launch and again on each scene
 * reload, so Build makes everything afresh each time. Small helpers make plain, collider, UI,
 * label and button objects.
 */
using System;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene: the prefabs that Resources.Load names and the objects that the game's
/// public fields expect. The world is 10 units high; the UI is laid out in screen pixels from the centre
/// (a canvas scaled 1/192). Art and sounds are blank placeholders with names.
/// </summary>
public static class Scene
{
	public static void RegisterPrefabs()
	{
		foreach (PetType type in Enum.GetValues(typeof(PetType)))
		{
			// The per-iteration copy binds each factory lambda to its own type.
			PetType petType = type;
			// Paths follow the enum names, e.g. "Prefabs/Pets/Panda", which BoardPet loads back.
			Resources.AddPrefab("Prefabs/Pets/" + type, () => Pet(petType));
		}
		Resources.AddPrefab("Prefabs/Effects/text_Perfect", () => TextEffect("Perfect!"));
		Resources.AddPrefab("Prefabs/Effects/text_NextStage", () => TextEffect("Next Stage!"));
		Resources.AddPrefab("Prefabs/GUI/BasicDialog", Dialog);
		Resources.AddPrefab("Prefabs/GUI/ranking_row", RankingRow);
	}

	// A 1 x 1 pet with a sensor trigger on its top edge and one on its bottom edge.
	static GameObject Pet(PetType type)
	{
		GameObject pet = new GameObject(type.ToString());
		pet.tag = "PetCube";
		pet.AddComponent<BoxCollider2D>();
		Rigidbody2D body = pet.AddComponent<Rigidbody2D>();
		body.mass = 100;
		// With gravity scale 0, physics gravity never moves a pet; mass 100 makes it heavy against
		// other bodies in collisions.
		body.gravityScale = 0;
		pet.AddComponent<SkeletonAnimation>();
		pet.AddComponent<SmoothMove>();
		pet.AddComponent<PetControl>().petType = type;
		// Centred 0.5 above the pet's middle, the 0.4 by 0.2 trigger spans y 0.4 to 0.6 and the
		// middle 0.4 of the 1-unit width.
		GameObject top = Box("PetSensor", pet.transform, 0, 0.5f, 0.4f, 0.2f, true);
		PetSensor sensor = top.AddComponent<PetSensor>();
		sensor.matchedEffect = new GameObject("matchedEffect");
		sensor.matchedEffect.transform.parent = top.transform;
		sensor.matchedEffect.SetActive(false);
		// Only this tag tells the lower trigger apart, since it gets no PetSensor.
		Box("BottomSensor", pet.transform, 0, -0.5f, 0.4f, 0.2f, true).tag = "BottomSensor";
		return pet;
	}

	static GameObject TextEffect(string text)
	{
		GameObject effect = new GameObject("text");
		effect.AddComponent<Text>().text = text;
		return effect;
	}

	static GameObject Dialog()
	{
		GameObject dialog = new GameObject("BasicDialog", typeof(RectTransform));
		BasicDialog basic = dialog.AddComponent<BasicDialog>();
		basic.message = Label("message", dialog.transform, 0, 100, "");
		// OK sits at -100, 200 pixels below the message, and calls the dialog's own OnButtonOK.
		AddButton("btnOK", dialog.transform, 0, -100).onClick.AddListener(basic.OnButtonOK);
		return dialog;
	}

	static GameObject RankingRow()
	{
		GameObject row = new GameObject("ranking_row", typeof(RectTransform));
		// Columns run left to right in pixels from the row centre: rank -280, avatar and its
		// border -200, name 0, score 250.
		Label("rank", row.transform, -280, 0, "");
		Ui("avatar", row.transform, -200, 0).AddComponent<Image>();
		Ui("avatar_border", row.transform, -200, 0);
		Label("name", row.transform, 0, 0, "");
		Label("score", row.transform, 250, 0, "");
		row.AddComponent<LeaderBoardDataListener>();
		return row;
	}

	/// <summary>Builds the scene; Application.LoadLevel builds it again.</summary>
	public static void Build()
	{
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		GameObject managers = new GameObject("Managers");
		DataManager data = managers.AddComponent<DataManager>();
		AudioManager audio = managers.AddComponent<AudioManager>();
		audio.sprSoundOn = Art("sound_on");
		audio.sprSoundOff = Art("sound_off");
		// Every public AudioClip field of AudioManager gets a blank clip named after the field, so
		// a new clip field needs no edit here.
		foreach (FieldInfo f in typeof(AudioManager).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(audio, new AudioClip { name = f.Name });
		ViewManager views = managers.AddComponent<ViewManager>();
		managers.AddComponent<GameCenterManager>();
		managers.AddComponent<IAPManager>();
		managers.AddComponent<KPIManager>();
		managers.AddComponent<PushNotificationManager>();
		GameObject adsController = new GameObject("AdsController");
		managers.AddComponent<AdsManager>().adsController = adsController.AddComponent<AdsController>();
		// Deactivated after its behaviour is assigned, so when the scene is activated the
		// controller neither wakes nor enables until something turns it on.
		adsController.SetActive(false);

		game.mainBoard = new GameObject("mainBoard").transform;
		// The 3 by 1 solid ground centred at -4.5 spans -5 to -4, the bottom of the 10-unit world.
		game.bottomGround = Box("bottomGround", null, 0, -4.5f, 3, 1, false);
		game.bottomGround.tag = "Finish";
		// This 20-wide trigger lies wholly below the visible world, from y -7.5 to -6.5.
		Box("GroundControl", null, 0, -7, 20, 1, true).AddComponent<GroundControl>();
		game.finishedLine = Box("FinishedLine", null, 0, 3, 20, 0.1f, true);
		game.finishedLine.AddComponent<FinishedLine>();
		game.finishedLine.SetActive(false);
		// The tiger centred at -3.5 is 1 high, so its bottom is at -4, resting on the ground's top
		// edge.
		PetControl basePet = BoardPet(PetType.Tiger, game.mainBoard, -3.5f);
		basePet.showIdle = true;
		basePet.neverDestroy = true;
		game.curPet = BoardPet(PetType.Panda, game.mainBoard, 3.8f).gameObject;

		Transform canvas = Ui("Canvas", null, 0, 0).transform;
		// Scaling by 1/192 maps canvas pixels to world units: the 1920-pixel-high layout spans
		// 1920 / 192 = 10 units, the world height.
		canvas.localScale = Vector3.one * (1f / 192);

		GameObject play = Ui("PlayView", canvas, 0, 0);
		PlayView playView = play.AddComponent<PlayView>();
		data.scoreText = Label("txtScore", play.transform, 0, 750, "1");
		Button menu = AddButton("btnMenu", play.transform, -440, 880);
		BoxCollider2D menuCollider = menu.transform.parent.gameObject.AddComponent<BoxCollider2D>();
		// The trigger gives the menu frame a 120 by 100 area in canvas pixels.
		menuCollider.size = new Vector2(120, 100);
		menuCollider.isTrigger = true;
		menu.onClick.AddListener(playView.OnClickHomeButton);
		Ui("btnBackdrop", play.transform, 0, 0).AddComponent<Button>().onClick.AddListener(playView.OnClickHideButtonList);
		playView.buttonContainer = Ui("buttonContainer", play.transform, 0, 0).transform;
		string[] items = { "btnReplay", "btnSound", "btnRanking", "btnRemoveAds", "btnBack" };
		Button[] menuButtons = new Button[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			// Every menu item starts on the menu button at (-440, 880); its MovableObject target
			// is 130 pixels lower per slot, e.g. btnReplay 750 and btnBack 880 - 5 × 130 = 230.
			menuButtons[i] = AddButton(items[i], playView.buttonContainer, -440, 880);
			menuButtons[i].transform.parent.gameObject.AddComponent<MovableObject>().targetPosition = new Vector3(-440, 880 - 130 * (i + 1), 0);
		}
		// These handlers take the clicked Button, so they go through On; handlers without one,
		// like OnClickHomeButton above, use AddListener directly.
		On(menuButtons[0], playView.OnClickReplayButton);
		On(menuButtons[1], playView.OnClickSoundButton);
		playView.soundImage = Ui("imgSound", menuButtons[1].transform.parent, 0, 0).AddComponent<Image>();
		On(menuButtons[2], playView.OnClickRankingButton);
		On(menuButtons[3], playView.OnClickRemoveAdsButton);
		On(menuButtons[4], playView.OnClickBackButton);
		play.SetActive(false);
		// The play view starts hidden, and GameManager, not ViewManager, holds it.
		game.mainPlayUI = play;

		GameObject home = Ui("HomeView", canvas, 0, 0);
		HomeView homeView = home.AddComponent<HomeView>();
		On(AddButton("btnMoreGame", home.transform, -240, -500), homeView.OnClickMoreGameButton);
		Button sound = AddButton("btnSound", home.transform, -80, -500);
		On(sound, homeView.OnClickSoundButton);
		homeView.imgSoundStatus = Ui("imgSound", sound.transform.parent, 0, 0).AddComponent<Image>();
		On(AddButton("btnRanking", home.transform, 80, -500), homeView.OnClickRankingButton);
		Button removeAds = AddButton("btnRemoveAds", home.transform, 240, -500);
		On(removeAds, homeView.OnClickRemoveAdsButton);
		// The view keeps the frame, not the button, so hiding it hides the frame's image too.
		homeView.btnRemoveAds = removeAds.transform.parent.gameObject;
		Button restore = AddButton("btnRestore", home.transform, 0, -650);
		restore.onClick.AddListener(homeView.OnClickRestoreAdsButton);
		homeView.btnRestore = restore.transform.parent.gameObject;
		homeView.txtTapToPlay = Label("txtTapToPlay", home.transform, 0, -200, "TAP TO PLAY");

		GameObject over = Ui("GameOverView", canvas, 0, 0);
		GameOverView overView = over.AddComponent<GameOverView>();
		overView.txtScore = Label("txtGameOverScore", over.transform, 0, 200, "");
		overView.txtBest = Label("txtGameOverBest", over.transform, 0, 50, "");
		On(AddButton("btnReplay", over.transform, -120, -300), overView.OnClickReplayButton);
		On(AddButton("btnHome", over.transform, 120, -300), overView.OnClickHomeButton);
		over.SetActive(false);

		GameObject victory = Ui("VictoryView", canvas, 0, 0);
		VictoryView victoryView = victory.AddComponent<VictoryView>();
		victoryView.txtBestScore = Label("txtBestScore", victory.transform, 0, 100, "");
		On(AddButton("btnReplay", victory.transform, -120, -300), victoryView.OnClickReplayButton);
		On(AddButton("btnRanking", victory.transform, 120, -300), victoryView.OnClickRankingButton);
		victory.SetActive(false);

		GameObject ranking = Ui("RankingView", canvas, 0, 0);
		RankingView rankingView = ranking.AddComponent<RankingView>();
		rankingView.scrollView = Ui("scrollView", ranking.transform, 0, 0).AddComponent<LeaderBoardScrollView>();
		rankingView.scrollView.grid = Ui("grid", rankingView.scrollView.transform, 0, 600).transform;
		rankingView.scrollView.scrollBar = Ui("scrollBar", rankingView.scrollView.transform, 300, 0).transform;
		rankingView.scrollView.NoItemMessage = Label("NoItemMessage", rankingView.scrollView.transform, 0, 0, "No record").gameObject;
		rankingView.scrollView.NoItemMessage.SetActive(false);
		On(AddButton("btnBack", ranking.transform, -440, 880), rankingView.OnClickBackButton);
		ranking.SetActive(false);

		// ViewManager holds the home, game-over, high-score and ranking views.
		views.HomeView = home;
		views.GamoverView = over;
		views.NewHighScoreView = victory;
		views.RankingView = ranking;
		game.loadingUI = Label("loadingUI", canvas, 0, 0, "Loading...").gameObject;
		game.loadingUI.SetActive(false);
		// The dialog layer is sized to the full 1080 by 1920 canvas.
		Ui("DialogManager", canvas, 0, 0).AddComponent<DialogManager>().GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
	}

	static PetControl BoardPet(PetType type, Transform board, float y)
	{
		GameObject pet = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Pets/" + type), new Vector3(0, y, 0), Quaternion.identity);
		// Engine.Instantiate names the copy "Panda(Clone)" and so on; renaming restores the bare
		// type name.
		pet.name = type.ToString();
		pet.transform.parent = board;
		return pet.GetComponent<PetControl>();
	}

	static GameObject Box(string name, Transform parent, float x, float y, float width, float height, bool trigger)
	{
		GameObject box = new GameObject(name);
		box.transform.parent = parent;
		box.transform.localPosition = new Vector3(x, y, 0);
		BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(width, height);
		collider.isTrigger = trigger;
		return box;
	}

	static GameObject Ui(string name, Transform parent, float x, float y)
	{
		GameObject ui = new GameObject(name, typeof(RectTransform));
		ui.transform.parent = parent;
		// Local scale and position are set after the parent, so x and y are in the parent's units,
		// which are canvas pixels under the canvas.
		ui.transform.localScale = Vector3.one;
		ui.transform.localPosition = new Vector3(x, y, 0);
		return ui;
	}

	static Text Label(string name, Transform parent, float x, float y, string text)
	{
		Text label = Ui(name, parent, x, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	// A button sits under a frame (tag Button, Image) that bears the button's name.
	static Button AddButton(string name, Transform parent, float x, float y)
	{
		// Game.FindButton and Game.Screen rely on this shape to find and print buttons by their
		// frame's name.
		GameObject frame = Ui(name, parent, x, y);
		frame.tag = "Button";
		frame.AddComponent<Image>();
		return Ui("button", frame.transform, 0, 0).AddComponent<Button>();
	}

	static void On(Button button, Action<Button> handler)
	{
		button.onClick.AddListener(() => handler(button));
	}

	static Sprite Art(string name)
	{
		// The sprite carries only a name.
		return new Sprite { name = name };
	}
}
