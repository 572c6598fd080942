/*
 * Builds each scene by hand from new objects, adding the components and setting the fields their
 * scripts read, and drives input for the command loop. Start pairs the three scene numbers with
 * their builder methods, stores the mode and level in the shared statics, then loads one scene.
 * Every builder creates objects through Make and the small helpers below it, and tags them so
 * scripts can find them by tag. Each builder also refills the shared bars list that Program.Screen
 * prints. Swipe moves the mouse and advances time through SceneManager.Run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes from plain objects, with the fields that the editor would set.
/// Sprites are blank placeholders. The race runs on a straight track along z.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These numbers are the keys passed to Register and LoadScene.
	/// </summary>
	public const int ChoiceScene = 1, LoadingScene = 2, RaceScene = 3;

	// The bars whose fill the screen shows.
	public static List<Image> bars = new List<Image>();

	/// <summary>
	/// Stores the mode and level as the menu would, then loads the named scene.
	/// </summary>
	public static void Start(string scene, Variables.ModeType mode, int level)
	{
		// Each number is paired with its builder before LoadScene, at the end of Start, uses one.
		SceneManager.Register(ChoiceScene, Choice);
		SceneManager.Register(LoadingScene, Loading);
		SceneManager.Register(RaceScene, Race);
		// These are set before the load because Race reads currentModeType while it builds.
		Variables.currentModeType = mode;
		UserPrefs.currentLevel = level;
		// Any name but "choice" or "loading", a misspelling too, loads the race.
		SceneManager.LoadScene(scene == "choice" ? ChoiceScene : scene == "loading" ? LoadingScene : RaceScene);
	}

	/// <summary>
	/// Drags the mouse upward as a finger would.
	/// </summary>
	public static void Swipe()
	{
		// The press is at y 100 and the release at y 400, a 300-pixel rise over JumpOnSwipe's
		// default minimum of 100, so the swipe jumps. Each position is held for a 0.1 s run so the
		// press and the move are each seen on their own frames.
		Input.mousePosition = new Vector3(200, 100, 0);
		Input.mouseButton = true;
		SceneManager.Run(0.1f);
		Input.mousePosition = new Vector3(200, 400, 0);
		SceneManager.Run(0.1f);
		Input.mouseButton = false;
		// The short run after letting go lets the release be seen.
		SceneManager.Run(0.04f);
	}

	/// <summary>
	/// The position is local to the parent, so a child's coordinates add to its parent's. Most
	/// parents here sit at the origin, but a rider sits 1 unit above its horse.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Creates a new object at its parent's origin that holds the one component of type T, and
	/// returns that component.
	/// </summary>
	static T Widget<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent, 0, 0, 0).AddComponent<T>();
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Widget<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A popup starts inactive and shows only once something activates it.
	/// </summary>
	static GameObject Popup(string name, GameObject parent, string text)
	{
		GameObject popup = Label(name, parent, text).gameObject;
		popup.SetActive(false);
		return popup;
	}

	/// <summary>
	/// The "MainCamera" tag is what Camera.main looks up, so Program.Screen reads this camera's
	/// position. Each builder makes exactly one.
	/// </summary>
	static Camera MainCamera()
	{
		return Make("Main Camera", null, 0, 0, 0, "MainCamera").AddComponent<Camera>();
	}

	static void Choice()
	{
		// Cleared so that the screen line shows no bars outside the race.
		bars.Clear();
		MainCamera();
		GameObject points = Make("HorseViewPoints", null, 0, 0, 0);
		for (int i = 0; i < 5; i++)
		{
			// ViewPoint i sits at (4i, 2, -6); for example, ViewPoint3 is at (12, 2, -6).
			Make("ViewPoint" + i, points, 4 * i, 2, -6);
		}
		GameObject screen = Make("ChoiceScreen", null, 0, 0, 0);
		PlayerChoiceHandler choice = screen.AddComponent<PlayerChoiceHandler>();
		choice.buyController = screen.AddComponent<PlayerBuyController>();
		screen.AddComponent<PlayerSkills>();
		choice.buyController.buyPanel = Label("BuyPanel", screen, "Buy").gameObject;
		choice.buyController.upgradePanel = Label("UpgradePanel", screen, "Upgrade").gameObject;
		choice.PlayerNameImage = Widget<Image>("PlayerName", screen);
		// There are five sprites, one per playerID, matching the five entries of PlayerSkills'
		// arrays.
		choice.PlayerNamesTexture = new Sprite[5];
		for (int i = 0; i < 5; i++)
		{
			choice.PlayerNamesTexture[i] = new Sprite();
			choice.PlayerNamesTexture[i].name = "HorseName" + i;
		}
	}

	static void Loading()
	{
		bars.Clear();
		MainCamera();
		Make("Referrer", null, 0, 0, 0, "Referrer").AddComponent<FadeInOut>();
		GameObject screen = Make("LoadingScreen", null, 0, 0, 0);
		Loading loading = screen.AddComponent<Loading>();
		loading.AdsImage = Widget<Image>("Ad", screen);
		loading.loadingPanel = Label("LoadingPanel", screen, "Loading...").gameObject;
		loading.beginBtn = Label("BeginButton", screen, "Begin").gameObject;
	}

	static void Race()
	{
		// Read once here, it decides whether the survival panel shows.
		bool survival = Variables.currentModeType == Variables.ModeType.SurvivalMode;
		GameObject manager = Make("Manager", null, 0, 0, 0, "Manager");
		Refrences refs = manager.AddComponent<Refrences>();
		manager.AddComponent<LevelsDevelopment>();
		manager.AddComponent<FadeInOut>();
		GameOverManager gameOver = manager.AddComponent<GameOverManager>();
		LevelsPreview preview = manager.AddComponent<LevelsPreview>();

		// The HUD
		GameObject hud = Make("Hud", null, 0, 0, 0, "Hud");
		// Refrences.HideHud changes this CanvasGroup.
		hud.AddComponent<CanvasGroup>();
		EventHandler handle = hud.AddComponent<EventHandler>();
		handle.LoadingImage = Widget<Image>("LoadingImage", hud).gameObject;
		Label("LoadingText", handle.LoadingImage, "Loading");
		handle.staminaBar = Widget<Image>("StaminaBarFill", hud);
		handle.speedBar = Widget<Image>("SpeedBarFill", hud);
		// The stamina bar is added first, so Screen prints its fill before the speed bar's.
		bars.Clear();
		bars.Add(handle.staminaBar);
		bars.Add(handle.speedBar);
		handle.speedBoostBtn = Widget<Button>("SpeedBoosterButton", hud).gameObject;
		handle.speedBoostBtn.AddComponent<Image>();
		Label("BoosterTimer", handle.speedBoostBtn, "Boost");
		handle.PushButton = Widget<Image>("PushButton", hud);
		handle.PushButton.gameObject.AddComponent<Animator>();
		handle.EasyButton = Widget<Image>("EasyButton", hud);
		handle.SpeedUpPopUp = Popup("SpeedUpPopUp", hud, "Push to speed up");
		handle.SpeedDown = Popup("SpeedDown", hud, "Hold easy to slow down");
		handle.StaminaSpeed = Popup("StaminaSpeed", hud, "Slow running refills stamina");
		MovementEffect stats = Widget<MovementEffect>("Stats", Make("TopLeft", hud, 0, 0, 0));
		// The window's a stays at zero, so once bToa is set it slides 300 units to TopLeft's
		// origin, taking 0.75 s at the default speed of 400 per second.
		stats.b = new Vector3(-300, 0, 0);
		Label("StatsText", stats.gameObject, "Stats");
		preview.AIPlayerDots = new Image[5];
		for (int i = 0; i < 5; i++)
		{
			// These five are the only scrollbars under the HUD, so Refrences.GetAIHorseScrollBar
			// hands them out in the order made here.
			GameObject bar = Widget<Scrollbar>("RivalBar" + i, hud).gameObject;
			preview.AIPlayerDots[i] = Widget<Image>("Handle", Make("SlidingArea", bar, 0, 0, 0));
			// Disabled and given no sprite, so the handles stay out of Screen's list of images.
			preview.AIPlayerDots[i].enabled = false;
		}
		GameObject riders = Make("NumberofPlayersPanel", hud, 0, 0, 0);
		// Its empty text keeps it off the screen line. The survival gates below all point to this
		// panel.
		Label("RidersCount", riders, "");
		gameOver.levelFailedPanel = Popup("LevelFailedPanel", hud, "Level Failed");

		// The preview's screen, points and stable
		GameObject screen = Make("PreviewScreen", null, 0, 0, 0);
		preview.BlackImage = Widget<Image>("BlackImage", screen);
		preview.ButtonSkip = Widget<Button>("SkipButton", screen);
		preview.ButtonSkip.gameObject.AddComponent<Image>();
		preview.survivalModePanel = Label("SurvivalModePanel", screen, "Survival: the last rider of each lap is out").gameObject;
		preview.survivalModePanel.SetActive(survival);
		preview.CountDownText = Label("CountDownText", screen, "");
		preview.CountDownText.gameObject.AddComponent<Animator>();
		preview.DoubleRewardText = Label("DoubleRewardText", screen, "Double reward").gameObject;
		preview.PreviewPointsMainParent = Make("PreviewPoints", null, 0, 0, 0).transform;
		GameObject group = Make("PreviewGroup0", preview.PreviewPointsMainParent.gameObject, 0, 0, 0);
		// There is one preview group with three points: one behind and above the start, and two
		// beside the track at x 12.
		Make("PreviewPoint0", group, 0, 6, -20);
		Make("PreviewPoint1", group, 12, 4, 10);
		Make("PreviewPoint2", group, 12, 4, 14);
		GameObject stable = Make("Stable", null, 0, 0, 0);
		preview.Stable = stable.transform;
		preview.stableDoors = new StableDoors[6];
		for (int i = 0; i < 6; i++)
		{
			// Each stall's door hangs on the stall's left edge, in front of its horse.
			BoxCollider door = Make("StableDoor" + i, stable, 2 * i - 6, 0, 0.5f).AddComponent<BoxCollider>();
			door.center = new Vector3(1, 1, 0);
			door.size = new Vector3(2, 2, 0.2f);
			preview.stableDoors[i] = door.gameObject.AddComponent<StableDoors>();
		}
		preview.StablePositionsPerLevelParent = Make("StablePositions", null, 0, 0, 0).transform;
		// The 25 stable positions and the 25 map point sets all sit at the origin, so every level
		// index gives the same layout.
		for (int i = 0; i < 25; i++)
		{
			Make("StablePosition" + i, preview.StablePositionsPerLevelParent.gameObject, 0, 0, 0);
		}

		// The track: map points every 75 units with a map trigger at each but the first, and the
		// survival gates every 50 units
		refs.MapPointsParent = new Transform[25];
		for (int i = 0; i < 25; i++)
		{
			refs.MapPointsParent[i] = Make("MapPoints" + i, null, 0, 0, 0).transform;
			// Each set holds points at z 0, 75, 150, 225 and 300, and Refrences.GetPath returns
			// them in that order.
			for (int z = 0; z <= 300; z += 75)
			{
				Make("MapPoint" + z, refs.MapPointsParent[i].gameObject, 0, 0, z);
			}
		}
		for (int z = 75; z <= 300; z += 75)
		{
			Gateway("MapTrigger" + z, z, "MapTriggers");
		}
		for (int lap = 2; lap <= 5; lap++)
		{
			// Laps 2 to 5 give gates at z 50, 100, 150 and 200; the one at 150 shares its place
			// with MapTrigger150.
			Gateway("SurvivalGate" + lap, 50 * (lap - 1), "Untagged").AddComponent<SurvivalMode>().numOfPlayersPanel = riders;
		}
		// The box spans x -3.75 to -2.25 and y 0 to 0.8. That is rival 1's lane at x -3, while the
		// player at x -5 passes beside it.
		BoxCollider tree = Make("TreeHurdle", null, -3, 0, 30, "TreeHurdles").AddComponent<BoxCollider>();
		tree.center = new Vector3(0, 0.4f, 0);
		tree.size = new Vector3(1.5f, 0.8f, 0.5f);

		// The player in stall 0 and the rivals in stalls 1 to 5, each rival on its own path
		GameObject player = Horse("Player", -5, "Player");
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.translateSpeed = 10;
		controller.playerAnimation = player.AddComponent<PlayerAnimation>();
		controller.playerRigidbody = player.GetComponent<Rigidbody>();
		controller.playerCollider = player.GetComponent<BoxCollider>();
		// This replaces Horse's body box: the player now spans y -0.02 to 1.18 instead of 0 to 2.
		controller.playerCollider.center = new Vector3(0, 0.58f, 0);
		controller.playerCollider.size = new Vector3(1, 1.2f, 2);
		player.AddComponent<PlayerEffectsController>();
		player.AddComponent<JumpOnSwipe>();
		refs.Player = player;
		refs.AIHorses = new GameObject[5];
		for (int i = 1; i <= 5; i++)
		{
			// Rival i starts at x = 2i - 5, that is -3, -1, 1, 3 and 5, filling stalls 1 to 5. Its
			// waypoints share that x, so its path is a straight lane from z 20 to 2000.
			GameObject horse = Horse("AIHorse" + i, 2 * i - 5, "AIHorses");
			AIHorse ai = horse.AddComponent<AIHorse>();
			ai.MoveSpeed = 10;
			ai.PathName = "Path" + i;
			ai.RiderLink = Make("Rider" + i, horse, 0, 1, 0, "AIRiders").transform;
			ai.RiderLink.gameObject.AddComponent<Animator>();
			horse.AddComponent<AIHorseMap>();
			GameObject path = Make(ai.PathName, null, 0, 0, 0);
			Make("Waypoint0", path, 2 * i - 5, 0, 20);
			Make("Waypoint1", path, 2 * i - 5, 0, 2000);
			refs.AIHorses[i - 1] = horse;
		}

		// Made last, once the player exists to be followed. With the default camera control of 1,
		// SmoothFollow keeps 6 units behind and 3 above.
		Camera camera = MainCamera();
		camera.gameObject.AddComponent<MotionBlur>();
		camera.gameObject.AddComponent<SmoothFollow>().target = player.transform;
	}

	static GameObject Gateway(string name, float z, string tag)
	{
		// The box spans x -10 to 10, covering every lane from -5 to 5. As a trigger it gets enter
		// messages and never blocks a body.
		BoxCollider trigger = Make(name, null, 0, 0, z, tag).AddComponent<BoxCollider>();
		trigger.size = new Vector3(20, 4, 1);
		trigger.isTrigger = true;
		return trigger.gameObject;
	}

	static GameObject Horse(string name, float x, string tag)
	{
		// Every horse starts at z -1, and its body box spans y 0 to 2 and z -2 to 0.
		// PlayerEffectsController finds the particle child by its name, "RunningEffect".
		GameObject horse = Make(name, null, x, 0, -1, tag);
		horse.AddComponent<Animator>();
		horse.AddComponent<Rigidbody>();
		BoxCollider body = horse.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(1, 2, 2);
		Widget<ParticleSystem>("RunningEffect", horse);
		return horse;
	}
}
