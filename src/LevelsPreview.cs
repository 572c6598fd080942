/*
 * Runs the pre-race camera flyover and the countdown that hands control to the player. Awake logs
 * the level start, hides the HUD, loads the preview path and places the stable. Update then holds
 * the camera on the first point for three seconds, cuts through black to the second point and
 * glides it point by point to the last one. After the last point, or when skip is pressed, a chain
 * of Invoke delays fades to black, turns camera follow back on and starts a 3-2-1 coroutine. Its
 * Go step enables the player, starts every AI horse and rider, and opens the stable doors.
 */
using GameAnalyticsSDK;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This script plays the pre game preview before the start of the game
/// </summary>
public class LevelsPreview : MonoBehaviour
{
	public Transform PreviewPointsMainParent;
	Transform[] PreviewPointsParent;
	/// <summary>
	/// Camera path points. Entry 0 is the opening still shot, and the glide runs from entry 1 to
	/// the last.
	/// </summary>
	Transform[] PointGroup;

	Refrences refObj;
	Transform MainCamera;
	bool PlayPreview; //this is the flag to play the whole script
	bool PlayPreview2;//this is flag to play the last part of the script
	/// <summary>
	/// Lets the expired timer start the black cut a single time, even though Update keeps seeing a
	/// negative timer afterwards.
	/// </summary>
	bool justOnce;

	Vector3 TargetPosition;
	Quaternion TargetRotation;

	public Image BlackImage;
	public Button ButtonSkip;
	public GameObject survivalModePanel;

	public Text CountDownText;

	public GameObject DoubleRewardText;

	int index;

	public float[] cameraMovementSpeed = null;
	float timer;

	public StableDoors[] stableDoors;
	public Image[] AIPlayerDots;

	public Transform Stable;
	public Transform StablePositionsPerLevelParent;
	Transform[] StablePositionPerLevel;

	private int CurrentLevel;

	FadeInOut Obj;
	EventHandler handle;
	MovementEffect StatsWindows;

	LevelsDevelopment devObj;

	private GameObject[] AIRiders;
	void Awake()
	{
		if (!UserPrefs.isDoubleRewardPurchased) {
			DoubleRewardText.SetActive (false);
		}
		// The analytics level name is currentLevel plus one, so level 0 is reported as "1".
		string levelName = (UserPrefs.currentLevel+1).ToString ();
		SingeltonBase<GAManager>.Instance.LogProgressionEvent (GAProgressionStatus.Start, "WildWest", "WildWest", levelName, 0);
		Variables.GamePlayPostImage = false;

		handle = GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ();
		StatsWindows = handle.transform.FindChild("TopLeft").FindChild("Stats").GetComponentInParent<MovementEffect>();

		Obj = gameObject.GetComponent<FadeInOut>();

		CountDownText.text = string.Empty;
		timer = 3;
		index = 0;
		refObj = gameObject.GetComponent<Refrences>();
		devObj = gameObject.GetComponent<LevelsDevelopment>();
		refObj.HideHud(0,false);
		PlayPreview2 = justOnce = false;
		MainCamera = Camera.main.transform;
		// refObj and MainCamera must be assigned before this point, and PreviewPerLevel must fill
		// PointGroup before PointGroup[index] is read a few lines down.
		PreviewPointsParent = refObj.GetPath(PreviewPointsMainParent, PreviewPointsParent);

		PreviewPerLevel();

		StablePositionPerLevel = refObj.GetPath(StablePositionsPerLevelParent, StablePositionPerLevel);
		StablerPosition ();

		// Camera follow stays off during the flyover; PreviewToPlaySwitch turns it back on.
		Camera.main.GetComponent<SmoothFollow>().enabled = false;
		Invoke("PlayPreviewFunction",0.5f);
		TargetPosition = PointGroup[index].position;
		TargetRotation = PointGroup[index].rotation;

		MainCamera.position = TargetPosition;
		BlackImage.CrossFadeAlpha(0f,0.01f,true);

		CurrentLevel = UserPrefs.currentLevel;
	}

	void Start()
	{	
		EnablePlayer(false);
		if (UserPrefs.isMusic)
			SingeltonBase<SoundManager>.Instance.UnMuteMusic ();

	}

	void Update ()
	{
		if(PlayPreview)
		{
			timer -= Time.deltaTime;

			if(timer > 0)
			{
				MainCamera.position = TargetPosition;
				MainCamera.rotation = TargetRotation;
			}
			if (timer < 0) 
			{
				if (!justOnce) {
					justOnce = true;
					// Fades to black over 0.5 s and calls part 2 just as the screen is fully dark,
					// so the jump to point 1 happens out of sight. Index 1 matches the point that
					// part 2 places the camera on.
					BlackImage.CrossFadeAlpha (1, 0.5f, true);
					Invoke ("BlackScreenFadeOutPreviewPart2", 0.5f);
					index = 1;
				}
			}

			if(PlayPreview2)
			{
				// MoveTowards advances at 2 units per second. Slerp closes a fraction of the
				// remaining rotation each frame, so the turn slows as it nears the target.
				MainCamera.position =  Vector3.MoveTowards(MainCamera.position , TargetPosition , Time.deltaTime * 2);
				MainCamera.rotation =  Quaternion.Slerp(MainCamera.rotation,TargetRotation, Time.deltaTime * 2);

				// A point counts as reached within 0.5 units. Part 2 puts the camera on point 1,
				// so this check normally passes on the first frame and the target moves on to
				// point 2.
				if(Vector3.Distance(MainCamera.position , PointGroup[index].position) < 0.5f)
				{
					index++;

					if(index == PointGroup.Length) //switch to play Mode
					{
						PlayPreview = PlayPreview2 = false;
						// Steps back to the last valid point so the target assignment below stays
						// in range: with 5 points, index goes from 5 back to 4.
						index -= 1;
						ButtonSkip.interactable = false;
						ButtonSkip.GetComponent<Image>().enabled = false;
						Invoke("SwitchToPlay",1f);
					}

					TargetPosition = PointGroup[index].position;
					TargetRotation = PointGroup[index].rotation;
				}
			}
		}
	}

	void BlackScreenFadeOutPreviewPart2()
	{
		MainCamera.position = PointGroup[1].position;
		MainCamera.rotation = PointGroup[1].rotation;
		PlayPreview2 = true;
		BlackImage.CrossFadeAlpha(0f,0.3f,true);
	}

	/// <summary>
	/// Timing from here: fade out at 0 s, PreviewToPlaySwitch at 0.5 s, countdown start at 1 s,
	/// then "3" at 2 s, "2" at 3 s, "1" at 4 s and "Go" at 5 s.
	/// </summary>
	void SwitchToPlay()
	{
		BlackImage.CrossFadeAlpha(1,0.4f,true);
		survivalModePanel.SetActive (false);

		Invoke("PreviewToPlaySwitch",0.5f);
	}

	void PlayPreviewFunction()
	{
		PlayPreview = true;
		Invoke ("BeagleSound", 0.5f);
	}

	void BeagleSound(){
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BEAGLESOUND);
	}

	/// <summary>
	/// Start passes false, so the player's input scripts stay off until StartRace passes true.
	/// Passing true also starts the run animation and the run effect.
	/// </summary>
	void EnablePlayer(bool value)
	{
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().enabled = value;
		GameObject.FindWithTag("Player").GetComponent<JumpOnSwipe>().enabled = value;

		if (value) {
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerAnimation.RunAnimation();//Just show run anim don't code regarding speed
			GameObject.FindWithTag("Player").GetComponent<PlayerEffectsController>().playRunEffect();
		}
	}

	void PreviewToPlaySwitch()
	{
		BlackImage.CrossFadeAlpha(0,0.5f,true);
		Camera.main.GetComponent<SmoothFollow>().enabled = true;
		Invoke("ReadySteadyGo",0.5f);
		// Records the current sideways tilt as the player's accelerometer reference, taken when
		// the camera goes back to following.
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().accelerometerRefrenceVal = Input.acceleration.x;
	}

	void ReadySteadyGo()
	{
		StartCoroutine(CountDownToRace());
	}

	IEnumerator CountDownToRace()
	{
		yield return new WaitForSeconds (1.0f);
		BlackImage.gameObject.SetActive (false);
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.THREE);
		CountDownText.text = "3";
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");

		yield return new WaitForSeconds (1);
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.TWO);
		CountDownText.text="2";

		yield return new WaitForSeconds (1);
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.ONE);
		CountDownText.text = "1";

		yield return new WaitForSeconds (1);
		refObj.HideHud(1, true);
		Obj.CrossFade(handle.Text,handle.Images,1f,1f);
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.GOSOUND);
		CountDownText.text="Go";
		//below delay countdown Text for Animation
		StartRace();
		// The Go text stays for half a second, then StatsWindows.bToa is set and the text is
		// cleared.
		yield return new WaitForSeconds (0.5f);
		StatsWindows.bToa = true;
		CountDownText.text = string.Empty;
	}

	void StartRace()
	{
		if (UserPrefs.isSound)
			SingeltonBase<SoundManager>.Instance.UnMuteSound ();
		EnablePlayer (true);
		RunAIHorses ();
		EnableAIMapDots ();
		RunAIRiders ();
		StableDoorOpeneing ();
		if (UserPrefs.currentLevel == 1) {
			handle.SpeedUpPopUp.SetActive (true);
			Invoke ("HideSpeedUpPopup", 5);
		}
		// On the first level the tutorial's popup pauses the race 5 s after the start.
		if (UserPrefs.currentLevel == 0) {
			handle.ShowSpeedUpPopUp ();
		}
	}

	void HideSpeedUpPopup()
	{
		handle.SpeedUpPopUp.SetActive (false);
	}

	void RunAIRiders()
	{
		AIRiders = GameObject.FindGameObjectsWithTag ("AIRiders");
		for (int i = 0; i < AIRiders.Length; i++) {
			AIRiders [i].GetComponent<Animator> ().SetBool ("Run", true);
			AIRiders [i].GetComponent<Animator> ().SetFloat ("RunParameter", 1);
		}
	}

	void RunAIHorses()
	{
		if(refObj.AIHorses.Length > 0)
		{
			for(int i=0;i<refObj.AIHorses.Length;i++)
			{
				refObj.AIHorses[i].GetComponent<AIHorse>().Run = true;
				refObj.AIHorses[i].GetComponent<Animator>().SetBool("Run",true);
			}
		}
	}

	/// <summary>
	/// Places each AI horse at the start of its HorsePath at height 0, offset 2 units along this
	/// object's forward axis. It goes backward when the player's local yaw is at most 50 degrees
	/// and forward when the yaw is between 100 and 250; any other yaw leaves the horses where they
	/// are.
	/// </summary>
	void AssignPositionToAIHorses()
	{
		if (refObj.AIHorses.Length > 0) {
			for (int i = 0; i < refObj.AIHorses.Length; i++) {
				if ((refObj.Player.transform.localEulerAngles.y >= -50f) && (refObj.Player.transform.localEulerAngles.y <= 50)) {
					refObj.AIHorses [i].transform.localPosition = new Vector3 (refObj.AIHorses [i].GetComponent<AIHorse> ().HorsePath [0].localPosition.x, 0f, refObj.AIHorses [i].GetComponent<AIHorse> ().HorsePath [0].localPosition.z) - (transform.forward * 2f);
				} else if ((refObj.Player.transform.localEulerAngles.y >= 100f) && (refObj.Player.transform.localEulerAngles.y <= 250f)) {
					refObj.AIHorses [i].transform.localPosition = new Vector3 (refObj.AIHorses [i].GetComponent<AIHorse> ().HorsePath [0].localPosition.x, 0f, refObj.AIHorses [i].GetComponent<AIHorse> ().HorsePath [0].localPosition.z) + (transform.forward * 2f);
				}
			}
		}
	}

	/// <summary>
	/// Cuts the flyover and goes straight to the fade into play. The button is hidden so it cannot
	/// be pressed twice, and a flyover not yet started is called off.
	/// </summary>
	public void SkipButton()
	{
		CancelInvoke ("PlayPreviewFunction");
		PlayPreview = false;
		ButtonSkip.interactable = false;
		ButtonSkip.GetComponent<Image>().enabled = false;
		SwitchToPlay();
	}

	void StableDoorOpeneing()
	{
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.DOOROPENING);
		for (int i = 0; i < stableDoors.Length; i++) {
			stableDoors [i].openDoor = true;
		}

	}

	/// <summary>
	/// Champions mode uses the stable spot for the current level, survival mode always uses spot
	/// 24, and double-bet mode uses the spot chosen by LevelsDevelopment. Any other mode leaves the
	/// stable where it is.
	/// </summary>
	void StablerPosition()//Placing stable
	{
		if (Variables.currentModeType == Variables.ModeType.ChampionsMode) {
			Stable.position = StablePositionPerLevel [UserPrefs.currentLevel].position;
			Stable.rotation = StablePositionPerLevel [UserPrefs.currentLevel].rotation;

		} else if (Variables.currentModeType == Variables.ModeType.SurvivalMode) {
			
			Stable.position = StablePositionPerLevel [24].position;
			Stable.rotation = StablePositionPerLevel [24].rotation;

		} else if (Variables.currentModeType == Variables.ModeType.DoubleBetMode) {
			Stable.position = StablePositionPerLevel [devObj.doubleBetModeLevelIndex].position;
			Stable.rotation = StablePositionPerLevel [devObj.doubleBetModeLevelIndex].rotation;
		}

	}

	/// <summary>
	/// Always reads the path from the first preview parent, whatever the level, and starts the
	/// camera on its point 0.
	/// </summary>
	void PreviewPerLevel()
	{
		PointGroup=refObj.GetPath(PreviewPointsParent[0], PointGroup);
		MainCamera.position = PointGroup[0].position;
		MainCamera.rotation = PointGroup[0].rotation;
	}
	void EnableAIMapDots()
	{
		for (int i = 0; i < AIPlayerDots.Length; i++) {
			AIPlayerDots [i].enabled = true;
		}
	}
}
