/*
 * Drives the game's scenes headlessly. Each test calls Start, directly or through StartRace, to
 * reset shared settings and build a scene. It then advances the scene in 0.02 s frames with Run or
 * RunUntil and delivers button and animation messages with Send. Finally it asserts on objects
 * found by name, on game state and on the sounds printed to the captured console. PlayerPrefs,
 * UserPrefs, Time and the loaded scene all live in statics, so the assembly attribute below runs
 * the tests one at a time.
 */
using System;
using System.IO;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene through the example's builders and drives it as a player would.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects what the game prints once Start redirects the console here, and Count reads sound
	/// names out of it. xUnit makes a new instance for each test, so counts from earlier tests
	/// never leak in.
	/// </summary>
	private StringWriter output = new StringWriter();

	/// <summary>
	/// Runs before the first test touches the class and sends PlayerPrefs to a new temporary
	/// folder, so a run neither reads nor overwrites the user's saved file. It has to come before
	/// any PlayerPrefs call, because PlayerPrefs reads its file once and then keeps the values in
	/// memory.
	/// </summary>
	static GameTests()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid()));
	}

	/// <summary>
	/// The time scale is put back to 1 because the pause and tutorial tests leave it at 0. The
	/// camera angle and stamina item are fixed so that results do not depend on which test ran
	/// before.
	/// </summary>
	void Start(string scene, Variables.ModeType mode, int level)
	{
		Console.SetOut(output);
		Time.timeScale = 1;
		UserPrefs.currentCameraControl = 1;
		UserPrefs.Item1Stamina = 5;
		Scenes.Start(scene, mode, level);
	}

	void StartRace(Variables.ModeType mode, int level)
	{
		Start("race", mode, level);
		RunUntil(() => Find<Text>("CountDownText").text == "Go");
	}

	static void Run(float seconds)
	{
		SceneManager.Run(seconds);
	}

	static void RunUntil(Func<bool> done)
	{
		// Checks the condition before each single 0.02 s frame, for at most 3000 frames (60 s of
		// frames). The final assert turns a condition that never held into a failure rather than a
		// hang.
		for (int i = 0; i < 3000 && !done(); i++)
		{
			SceneManager.Run(0.02f);
		}
		Assert.True(done());
	}

	static void Send(string message)
	{
		// The bool that SendToAll returns is dropped, so a message that no active script handles
		// passes without error.
		SceneManager.SendToAll(message);
	}

	static T Find<T>(string name)
	{
		// GameObject.Find skips inactive objects, so a hidden panel reads as null here, and the
		// tests rely on this to check what is on screen.
		GameObject go = GameObject.Find(name);
		return go == null ? default(T) : go.GetComponent<T>();
	}

	static EventHandler Hud
	{
		get { return Find<EventHandler>("Hud"); }
	}

	static PlayerController Player
	{
		get { return Find<PlayerController>("Player"); }
	}

	int Count(string sound)
	{
		// Splitting on "sound NAME" plus a newline gives one more piece than there are matches.
		// For example, output "sound A\nsound A\n" splits into three pieces, so Count("A") is 2.
		return output.ToString().Split("sound " + sound + "\n").Length - 1;
	}

	[Fact]
	public void ChoiceScreenShowsTheSavedHorse()
	{
		// playerID is a saved preference that outlives this test, so the test sets it back to 0 at
		// its end.
		PlayerPrefs.SetInt("playerID", 2);
		Start("choice", Variables.ModeType.StoryMode, 0);
		Vector3 viewPoint = GameObject.Find("ViewPoint2").transform.position;
		float distance = Vector3.Distance(Camera.main.transform.position, viewPoint);
		Run(2.1f);
		// Within 2.1 s the camera must have covered more than half its starting distance to the
		// chosen horse's viewpoint.
		Assert.True(Vector3.Distance(Camera.main.transform.position, viewPoint) < distance / 2);
		Assert.Equal("HorseName2", Find<Image>("PlayerName").sprite.name);
		Assert.NotNull(GameObject.Find("BuyPanel"));
		Assert.Null(GameObject.Find("UpgradePanel"));
		Assert.Equal(7, UserPrefs.Item1Speed);
		Assert.Equal(1, Count("NEIGHSOUND"));
		Run(8);
		// A second neigh must have played by 10.1 s.
		Assert.Equal(2, Count("NEIGHSOUND"));
		PlayerPrefs.SetInt("playerID", 0);
	}

	[Fact]
	public void LoadingScreenBeginsTheRaceOnceLoaded()
	{
		Start("loading", Variables.ModeType.StoryMode, 3);
		Assert.True(Find<Image>("Ad").enabled);
		Assert.Equal(1f, Find<Text>("LoadingPanel").canvasRenderer.GetAlpha());
		Assert.False(SingeltonBase<SoundManager>.Instance.runSource.isPlaying);
		// The begin button must be absent after one second and present after two, by which time
		// the loading panel is gone.
		Run(1);
		Assert.Null(GameObject.Find("BeginButton"));
		Run(1);
		Assert.NotNull(GameObject.Find("BeginButton"));
		Assert.Null(GameObject.Find("LoadingPanel"));
		Assert.Equal(Scenes.LoadingScene, Application.loadedLevel);
		// Clicking begin must switch the state to gameplay at once, but the race scene is only
		// expected after a further 0.1 s of frames.
		Send("onBeginBtnClick");
		Assert.Equal(GameManager.GameState.GAMEPLAY, SingeltonBase<GameManager>.Instance.currentGameState);
		Run(0.1f);
		Assert.Equal(Scenes.RaceScene, Application.loadedLevel);
	}

	[Fact]
	public void PreviewHoldsTheFirstPointThenFliesOverIntoPlay()
	{
		Start("race", Variables.ModeType.StoryMode, 3);
		Assert.Contains("Start:WildWest:WildWest:4:0", GameAnalytics.events);
		Assert.Null(GameObject.Find("DoubleRewardText"));
		Assert.Equal(0f, Find<CanvasGroup>("Hud").alpha);
		Run(3.4f);
		// At 3.4 s the camera still sits at the first preview point, and following is still off.
		Assert.Equal(GameObject.Find("PreviewPoint0").transform.position.z, Camera.main.transform.position.z);
		Assert.False(Camera.main.GetComponent<SmoothFollow>().enabled);
		Run(1.5f);
		// A precision of 1 compares both values rounded to one decimal place, so x must land
		// between roughly 11.95 and 12.05.
		Assert.Equal(12f, Camera.main.transform.position.x, 1);
		// The follow camera taking over ends the preview, and by then the black fade image must be
		// fully transparent.
		RunUntil(() => Camera.main.GetComponent<SmoothFollow>().enabled);
		Assert.Equal(0f, Find<Image>("BlackImage").canvasRenderer.GetAlpha());
	}

	[Fact]
	public void SkipButtonCutsTheFlyoverShort()
	{
		Start("race", Variables.ModeType.StoryMode, 3);
		Run(1);
		Send("SkipButton");
		// The skip button must stop being interactable as soon as it is pressed.
		Assert.False(Find<Button>("SkipButton").interactable);
		Run(0.6f);
		Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);

		// Skipped before the flyover starts, the flyover does not start later and hold the camera.
		Start("race", Variables.ModeType.StoryMode, 3);
		Send("SkipButton");
		Run(2);
		Assert.True(Vector3.Distance(GameObject.Find("PreviewPoint0").transform.position, Camera.main.transform.position) > 5);
	}

	[Fact]
	public void CountdownStartsTheRace()
	{
		Start("race", Variables.ModeType.StoryMode, 1);
		// After the countdown shows 3, each further second must step the text down by one.
		RunUntil(() => Find<Text>("CountDownText").text == "3");
		Run(1);
		Assert.Equal("2", Find<Text>("CountDownText").text);
		Run(1);
		Assert.Equal("1", Find<Text>("CountDownText").text);
		// The player stays disabled until Go.
		Assert.False(Player.enabled);
		Run(1);
		Assert.Equal("Go", Find<Text>("CountDownText").text);
		// (?s) lets the dot cross line ends, so the five sounds only need to appear in this order
		// somewhere in the output.
		Assert.Matches("(?s)THREE.*TWO.*ONE.*GOSOUND.*DOOROPENING", output.ToString());
		Assert.Equal(1f, Find<CanvasGroup>("Hud").alpha);
		Assert.True(Player.enabled && Find<JumpOnSwipe>("Player").enabled);
		Assert.True(Find<ParticleSystem>("RunningEffect").isPlaying);
		Assert.True(Find<AIHorse>("AIHorse3").Run);
		Assert.True(Find<Animator>("Rider3").GetBool("Run"));
		Assert.True(Find<Image>("Handle").enabled);
		Assert.True(Find<StableDoors>("StableDoor2").openDoor);
		Assert.NotNull(GameObject.Find("SpeedUpPopUp"));
		Run(5.1f);
		Assert.Null(GameObject.Find("SpeedUpPopUp"));
		Assert.Equal(0f, Vector3.Distance(Find<MovementEffect>("Stats").a, GameObject.Find("Stats").transform.localPosition));
	}

	[Fact]
	public void RivalWalksThenRunsItsPathAndIsDestroyed()
	{
		Start("race", Variables.ModeType.StoryMode, 3);
		Transform horse = GameObject.Find("AIHorse1").transform;
		Run(0.1f);
		// At 0.1 s the rival is still walking near its start, at z -0.7 to one decimal place.
		Assert.Equal(-0.7f, horse.position.z, 1);
		RunUntil(() => Find<AIHorse>("AIHorse1").Run);
		Run(8);
		// After eight seconds of running, its speed must lie between 7 and 8.
		Assert.InRange(Find<AIHorse>("AIHorse1").MoveSpeed, 7f, 8f);
		// The tree hurdle at z 30 stands in this rival's lane.
		Assert.True(horse.position.z > 31);
		// Animation events are delivered as plain messages to every script.
		Send("playRunEffect");
		Assert.True(horse.FindChild("RunningEffect").GetComponent<ParticleSystem>().isPlaying);
		Send("DestroyHorse");
		Run(4.9f);
		// DestroyHorse must remove the rival between 4.9 and 5.1 s after the message.
		Assert.NotNull(GameObject.Find("AIHorse1"));
		Run(0.2f);
		Assert.Null(GameObject.Find("AIHorse1"));
	}

	[Fact]
	public void RivalMapBarFollowsItsDistanceAlongTheMap()
	{
		StartRace(Variables.ModeType.StoryMode, 3);
		Transform horse = GameObject.Find("AIHorse2").transform;
		Scrollbar bar = Find<Scrollbar>("RivalBar1");
		Run(5);
		// The bar reads the rival's distance from the origin over 300, compared to three decimals;
		// a rival at z 90, for example, reads 0.3.
		Assert.Equal(Vector3.Distance(horse.position, new Vector3(0, 0, 0)) / 300, bar.value, 3);
		// A second trigger just beyond the first must not advance the map point again.
		BoxCollider overlap = new GameObject("MapTriggerAgain").AddComponent<BoxCollider>();
		overlap.gameObject.tag = "MapTriggers";
		overlap.isTrigger = true;
		overlap.size = new Vector3(20, 4, 1);
		overlap.transform.position = new Vector3(0, 0, 76);
		RunUntil(() => horse.position.z > 90);
		// A reading within 0.01 of z/300 shows that the extra trigger added no extra advance.
		Assert.InRange(bar.value, horse.position.z / 300 - 0.01f, horse.position.z / 300 + 0.01f);
	}

	[Fact]
	public void LoadingOverlayFadesOutAndHudFadesIn()
	{
		Start("race", Variables.ModeType.StoryMode, 3);
		Assert.Equal(1f, Find<Text>("LoadingText").canvasRenderer.GetAlpha());
		Run(1.2f);
		// After 1.2 s the loading image is gone while the stats text is still transparent; the
		// text must be fully shown by Go.
		Assert.Null(GameObject.Find("LoadingImage"));
		Assert.Equal(0f, Find<Text>("StatsText").canvasRenderer.GetAlpha());
		Assert.Null(GameObject.Find("SpeedBoosterButton"));
		RunUntil(() => Find<Text>("CountDownText").text == "Go");
		Assert.Equal(1f, Find<Text>("StatsText").canvasRenderer.GetAlpha());
	}

	[Fact]
	public void FastAndSlowRunTradeStaminaForSpeed()
	{
		StartRace(Variables.ModeType.StoryMode, 3);
		Send("onFastRunBtnDown");
		Run(6);
		// Six seconds of fast run must drain stamina, push speed above 11, fill the speed bar past
		// three quarters and turn motion blur on.
		Assert.True(Hud.staminaBar.fillAmount < 1 && Player.translateSpeed > 11 && Hud.speedBar.fillAmount > 0.75f);
		Assert.True(Hud.motionBlur.enabled && Hud.motionBlur.blurAmount > 0);
		Send("onSlowRunBtnDown");
		// Pressing slow while fast is held must be refused.
		Assert.False(Hud.isSlowBtnPressed);
		Send("onFastRunBtnUp");
		Run(3);
		// Three seconds after fast is released, speed must have settled between 10 and 11.
		Assert.InRange(Player.translateSpeed, 10f, 11f);
		Send("onSlowRunBtnDown");
		float stamina = Hud.staminaBar.fillAmount;
		Run(3);
		// Slow run refills stamina at 0.01 a second, so 3 s adds 0.03.
		Assert.Equal(stamina + 0.03f, Hud.staminaBar.fillAmount, 3);
		Assert.True(Player.translateSpeed < 9);
		Send("onFastRunBtnDown");
		Assert.False(Hud.isFastBtnPressed);
		Hud.staminaBar.fillAmount = 0.5f;
		Send("IncreaseStamina");
		// IncreaseStamina must add 0.2, so 0.5 becomes 0.7.
		Assert.Equal(0.7f, Hud.staminaBar.fillAmount, 3);
	}

	[Theory]
	[InlineData(Variables.ModeType.StoryMode, 0.016f)]
	[InlineData(Variables.ModeType.DoubleBetMode, 0.008f)]
	public void FastRunDrainsStaminaByMode(Variables.ModeType mode, float drainPerSecond)
	{
		StartRace(mode, 3);
		Send("onFastRunBtnDown");
		Run(5);
		// Story mode drains 0.016 a second, leaving 0.92 after 5 s; double bet halves the drain,
		// leaving 0.96.
		Assert.Equal(1 - 5 * drainPerSecond, Hud.staminaBar.fillAmount, 3);
	}

	[Fact]
	public void SpeedBoosterRunsOutAndIsUsedUp()
	{
		UserPrefs.isSpeedBoosterPurcahsed = true;
		StartRace(Variables.ModeType.StoryMode, 3);
		Send("onSpeedBoosterBtnClick");
		Run(2);
		Assert.Equal("8", Find<Text>("BoosterTimer").text);
		Run(5);
		Assert.True(Hud.speedBar.fillAmount > 0.9f);
		// While the booster runs, stamina stays full.
		Assert.Equal(1f, Hud.staminaBar.fillAmount);
		Run(3.1f);
		Assert.Null(GameObject.Find("SpeedBoosterButton"));
		Assert.False(UserPrefs.isSpeedBoosterPurcahsed);
		// GetInt defaults to 1 here, so the check passes only if 0 was actually stored, not if the
		// key is missing.
		Assert.Equal(0, PlayerPrefs.GetInt("isSpeedBoosterPurcahsed", 1));
	}

	[Fact]
	public void PauseFreezesTheRaceAndResumeRestartsIt()
	{
		StartRace(Variables.ModeType.StoryMode, 3);
		Send("OnPauseClick");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, Find<Text>("StatsText").canvasRenderer.GetAlpha());
		Assert.Equal(GameManager.GameState.PAUSEMENU, SingeltonBase<GameManager>.Instance.currentGameState);
		Assert.Equal(1, Count("BUTTONCLICKSOUND"));
		// Pausing must play one click sound and ask for one ad.
		Assert.Equal(1, SingeltonBase<AdsManager>.Instance.adsAsked);
		Assert.True(SingeltonBase<SoundManager>.Instance.musicSource.mute);
		float z = Player.transform.position.z;
		// With the time scale at 0, SceneManager's deltaTime is 0 and its scaled clock stops, so
		// no fixed step runs and the player's z stays where it was.
		Run(1);
		Assert.Equal(z, Player.transform.position.z);
		Send("resumeOnEscape");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, Find<Text>("StatsText").canvasRenderer.GetAlpha());
		Assert.False(SingeltonBase<SoundManager>.Instance.musicSource.mute || SingeltonBase<SoundManager>.Instance.soundSource.mute);
		Send("pauseOnEscape");
		// Escape must be able to pause the game again after a resume.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void CameraButtonCyclesTheAnglesAndWraps()
	{
		StartRace(Variables.ModeType.StoryMode, 3);
		// Starting from angle 8, one click must wrap to 1 and the next must give 2.
		UserPrefs.currentCameraControl = 8;
		Send("OnCameraBtnClick");
		Assert.Equal(1, UserPrefs.currentCameraControl);
		Send("OnCameraBtnClick");
		Assert.Equal(2, UserPrefs.currentCameraControl);
		Assert.Equal(2, Count("BUTTONCLICKSOUND"));
		// With the player disabled it stands still, letting the camera settle for angle 2 at 8
		// behind and 4 up.
		Player.enabled = false;
		Run(3);
		Assert.Equal(Player.transform.position.z - 8, Camera.main.transform.position.z, 1);
		Assert.Equal(4f, Camera.main.transform.position.y, 1);
	}

	[Fact]
	public void JumpRaisesTheColliderForAWhile()
	{
		Start("race", Variables.ModeType.StoryMode, 3);
		// A swipe before the player is enabled must leave the collider where it is.
		Scenes.Swipe();
		Assert.Equal(0.58f, Player.playerCollider.center.y);
		RunUntil(() => Player.enabled);
		Send("onJumpBtnClick");
		Assert.True(Player.playerAnimation.GetCurrentAnimationState("Jump"));
		// A jump lifts the collider centre from 0.58 to 1.56 and switches gravity off until it
		// lands 1.24 s later.
		Assert.Equal(1.56f, Player.playerCollider.center.y);
		Assert.False(Player.playerRigidbody.useGravity);
		Run(1.24f);
		Assert.Equal(0.58f, Player.playerCollider.center.y);
		Assert.True(Player.playerRigidbody.useGravity);
		// A swipe during play must trigger the same jump.
		Scenes.Swipe();
		Assert.Equal(1.56f, Player.playerCollider.center.y);
	}

	[Fact]
	public void FirstLevelTutorialPausesUntilTheFirstPush()
	{
		Start("race", Variables.ModeType.StoryMode, 0);
		Run(0.1f);
		// On level 0 the tutorial prompts stay hidden during the countdown.
		Assert.Null(GameObject.Find("PushButton"));
		Assert.Null(GameObject.Find("EasyButton"));
		RunUntil(() => Find<Text>("CountDownText").text == "Go");
		Run(5.1f);
		// 5.1 s after Go the game freezes at time scale 0 and shows the push prompt.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("SpeedUpPopUp"));
		Assert.NotNull(GameObject.Find("PushButton"));
		Send("onFastRunBtnDown");
		// Pressing fast run must resume time and count as held.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Hud.isFastBtnPressed);
		Run(3.1f);
		// Three seconds later the easy and slow-down prompts must appear, and after 3 s of slow
		// run the stamina prompt must appear too.
		Assert.NotNull(GameObject.Find("EasyButton"));
		Assert.NotNull(GameObject.Find("SpeedDown"));
		Send("onFastRunBtnUp");
		Send("onSlowRunBtnDown");
		Assert.True(Hud.isSlowBtnPressed);
		Run(3);
		Assert.NotNull(GameObject.Find("StaminaSpeed"));
	}

	[Fact]
	public void SurvivalCountsLapsAndEliminatesTheLastArrival()
	{
		Start("race", Variables.ModeType.StoryMode, 3);
		// A story race is used first, to check that the rider-count panel does not appear outside
		// survival.
		Assert.Null(GameObject.Find("NumberofPlayersPanel"));
		StartRace(Variables.ModeType.SurvivalMode, 5);
		Text riders = Find<Text>("RidersCount");
		// The player and five rivals make six riders; the count must drop to 5 as lap 2 begins.
		Assert.Equal("6", riders.text);
		RunUntil(() => riders.text == "5");
		Assert.Equal(2, Find<Refrences>("Manager").Lap);
		RunUntil(() => GameObject.FindGameObjectsWithTag("AIHorses").Length == 4);
		// Exactly as many map dots as remaining rivals must stay enabled.
		Assert.Equal(4, Array.FindAll(Find<LevelsPreview>("Manager").AIPlayerDots, dot => dot.enabled).Length);
		Assert.Null(GameObject.Find("LevelFailedPanel"));

		// Coming round to the same gate, the riders start the next lap there and its last arrival is
		// out.
		Player.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, 47);
		foreach (GameObject rival in GameObject.FindGameObjectsWithTag("AIHorses"))
		{
			rival.transform.position = new Vector3(rival.transform.position.x, rival.transform.position.y, 45);
		}
		RunUntil(() => Player.transform.position.z > 60);
		Assert.Equal(3, Find<Refrences>("Manager").Lap);
		Assert.Equal("4", riders.text);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("AIHorses").Length);
	}

	[Fact]
	public void SurvivalFailsAPlayerWhoMustFinishLast()
	{
		UserPrefs.isDoubleRewardPurchased = true;
		StartRace(Variables.ModeType.SurvivalMode, 5);
		// Disabled, the player never moves, so it is always the last to arrive.
		Player.enabled = false;
		Text riders = Find<Text>("RidersCount");
		RunUntil(() => riders.text == "5");
		Assert.Equal(2, Find<Refrences>("Manager").Lap);
		RunUntil(() => GameObject.Find("LevelFailedPanel") != null);
		// On failure all five rivals remain, the purchased double reward is cleared in memory and
		// in saved preferences, and the HUD is hidden.
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("AIHorses").Length);
		Assert.False(UserPrefs.isDoubleRewardPurchased);
		Assert.Equal(0, PlayerPrefs.GetInt("isDoubleRewardPurchased", 1));
		Assert.Equal(0f, Find<CanvasGroup>("Hud").alpha);
	}

	[Theory]
	[InlineData(Variables.ModeType.StoryMode, 1, 1, 5f, 5.5f)]
	[InlineData(Variables.ModeType.StoryMode, 21, 1, 11f, 13f)]
	[InlineData(Variables.ModeType.StoryMode, 24, 1, 10f, 10f)]
	[InlineData(Variables.ModeType.SurvivalMode, 5, 3, 9f, 11f)]
	[InlineData(Variables.ModeType.DoubleBetMode, 5, 1, 12f, 13.5f)]
	public void RivalSpeedRangesByModeLevelAndLap(Variables.ModeType mode, int level, int lap, float min, float max)
	{
		Start("race", mode, level);
		Run(0.1f);
		// Lap is set only after 0.1 s of frames, so the scene has already started.
		Find<Refrences>("Manager").Lap = lap;
		AIHorse horse = Find<AIHorse>("AIHorse1");
		for (int i = 0; i < 20; i++)
		{
			horse.SwitchSpeed();
			// Each of the 20 SwitchSpeed calls must land in the row's range; the level 24 row,
			// whose min equals max, expects a fixed 10.
			Assert.InRange(horse.MoveSpeed, min, max);
		}
	}
}
