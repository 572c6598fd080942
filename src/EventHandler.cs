/*
 * Runs the in-game HUD for the running player. Button handlers set speed flags on this class and
 * on PlayerController, and each frame Update drains or refills the stamina bar, ramps the camera
 * motion blur and, while allowed, eases the speed bar toward the player's speed divided by
 * fastBtnSpeed. Awake shows a loading overlay. Start then uses Invoke to schedule getPlayer, the
 * HUD capture and the removal of the overlay, so stamina rates and button speeds are only set 0.01
 * s after Start. SpeedBarFactorController opens one-second windows in which the speed bar may
 * move. On level 0 a timed popup chain pauses the game and brings the push and pull buttons back
 * step by step.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class EventHandler : MonoBehaviour
{	
	private GameObject player;
	
	private PlayerController playerController;

	[SerializeField]
	public GameObject LoadingImage;
	public Image staminaBar,speedBar;
	[HideInInspector]
	public bool canUsePushBtn = true;	// player use it to speed up
	[HideInInspector]
	public bool canUsePullBtn = true;	// Player use it to slow down
	
	private bool snapshotTaken;
	private int adsStatus = 0;
	
	private float speedDecreaseFactor = 0.04f;
	private float speedIncreaseFactor = 0.04f;
	
	private Refrences refrencesObj;
	
	[HideInInspector]
	public bool isFastBtnPressed,isSlowBtnPressed;
	
	private float originalSpeedBarFillAmount;
	
	/// <summary>
	/// Stamina fill lost per second while the fast button is held; set in getPlayer.
	/// </summary>
	private float staminaDecreaseFactor;
	private float staminaIncreaseFactor;
	/// <summary>
	/// Refill per second with no button held: 0.008 takes an empty bar to full in 125 s.
	/// </summary>
	private float normalStaminaIncreaseFactor = 0.008f;

	public float originalSpeed;
	public float fastBtnSpeed;
	public float slowBtnSpeed;

	/// <summary>
	/// Target fill that SpeedBarFactorController compares against: 1 with boost or fast, 0 while
	/// slow, 0.5 otherwise, as set by Update.
	/// </summary>
	[HideInInspector]
	public float speedBarFactor;
	
	/// <summary>
	/// Gates the speed bar Lerp in Update; SpeedBarFactorController holds it true only for 1 s at a
	/// time.
	/// </summary>
	public bool canIncreaseSpeedBar = false; 
	
	void Awake()
	{
		// Seconds of booster time, counted down in Update only after speedBoost is set.
		speedTimer = Variables.BOOST_TIMER;
		speedBoost = false;
		LoadingImages = LoadingImage.GetComponentsInChildren <Image>();
		LoadingText = LoadingImage.GetComponentsInChildren <Text>();
	
		obj = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
		obj.CrossFade(LoadingText,LoadingImages,0.0f,0.0f);
		obj.CrossFade(LoadingText,LoadingImages,1.0f,0.0f);

		LoadingImage.SetActive(true);
		canIncreaseSpeedBar = false;

		// The booster button reference is still read on the next line, so it must be assigned even
		// when hidden.
		if(!UserPrefs.isSpeedBoosterPurcahsed)
			speedBoostBtn.SetActive(false);

		speedBoostText = speedBoostBtn.GetComponentInChildren<Text>();
	}

	void Start ()
	{
		if(UserPrefs.currentLevel == 0)
		{
			PushButton.gameObject.SetActive(false);
			EasyButton.gameObject.SetActive(false);
		}
		// Time.timeScale is global and survives scene loads, so a scene entered from a pause would
		// otherwise start frozen.
		Time.timeScale = 1;
		if(UserPrefs.currentLevel==0)
		{
			canUsePullBtn = false;
			canUsePushBtn = false;
	 	}
		refrencesObj = FindObjectOfType<Refrences>();
		
		motionBlur = Camera.main.GetComponent<MotionBlur>();
		
		motionBlur.blurAmount = 0;
		motionBlur.enabled = false;	

		player = GameObject.FindWithTag("Player");
		playerController = player.GetComponent<PlayerController>();

		Invoke("getPlayer",0.01f);
		Invoke("DisbaleAfterSec",0.5f);

		Invoke("AllHudData",0.1f);
	}
	
	private void AllHudData()
	{
		// Images and Text stay null until this runs 0.1 s after Start, yet the pause, resume and
		// popup paths fade them.
		Images = GetComponentsInChildren <Image>();
		Text = GetComponentsInChildren <Text>();
		obj.CrossFade(Text,Images,0.0f,0.0f);
	}
	
	private void getPlayer()
	{
		player = GameObject.FindWithTag("Player");
		playerController = player.GetComponent<PlayerController>();
		originalSpeed = playerController.translateSpeed;

		originalSpeedBarFillAmount = UserPrefs.Item1Speed/11f;

		if(Variables.currentModeType == Variables.ModeType.DoubleBetMode)
		{
			// Double bet drains a full bar in 125 s of holding fast, and a zero increase factor
			// means the slow button never refills stamina.
			staminaDecreaseFactor = 0.007999999f;
			staminaIncreaseFactor = 0.0f;
		}
		else
		{
			// Example: Item1Stamina 4 gives 0.02 per second, so 50 s to empty; a zero stamina stat
			// makes the float division infinite.
			staminaDecreaseFactor = (0.08f/UserPrefs.Item1Stamina);
			staminaIncreaseFactor = UserPrefs.Item1Stamina/100;
			staminaIncreaseFactor = 0.02f;
		}

		
		// Example: originalSpeed 8 gives fast 12 and slow 4, so at normal speed the bar sits at
		// 8/12 ≈ 0.67.
		fastBtnSpeed = originalSpeed + 4;	
		slowBtnSpeed = originalSpeed - 4;

		staminaBar.fillAmount = 1;
		speedBar.fillAmount = playerController.translateSpeed/fastBtnSpeed;
		
		routine = StartCoroutine(SpeedBarFactorController(2f));

	}
	
	void Update()
	{
		// The countdown text rounds to whole seconds, so 3.4 shows "3".
		if(speedBoost)
		{
			speedTimer -= Time.deltaTime;

			speedBoostText.text = Mathf.Round(speedTimer).ToString();

			// When time runs out the purchase flag is cleared and saved, so the booster is used up
			// and its button hidden.
			if(speedTimer < 0)
			{
				isSpeedBoostActive = false;
				UserPrefs.isSpeedBoosterPurcahsed = false;
				UserPrefs.Save();
				speedBoost = false;
				speedBoostBtn.SetActive(false);
			}
		}


		// Branches are checked in priority order. Fast with an empty bar falls through to the idle
		// branch unless slow is held, and that branch clears isFastBtnPressed, so a held fast
		// button stops counting until it is pressed again.
		if(isSpeedBoostActive)
		{
			if(motionBlur.blurAmount < 0.2f)
			{
				// At 0.3 per second, blur goes from 0 to past 0.2 in about 0.67 s, then stops
				// rising.
				motionBlur.blurAmount +=Time.deltaTime * 0.3f;
			}
			
			speedBarFactor = 1f;
		}
		else if(isFastBtnPressed && staminaBar.fillAmount>0)
		{
			if(motionBlur.blurAmount < 0.2f)
			{
				motionBlur.blurAmount +=Time.deltaTime * 0.3f;
			}
			
			// Image.fillAmount clamps to 0..1, so the bar never goes negative or overfills.
			staminaBar.fillAmount -= Time.deltaTime*staminaDecreaseFactor;
			
			speedBarFactor = 1f;
		}
		else if(isSlowBtnPressed)
		{
			// Outside double bet, 0.02 × 0.5 refills 0.01 per second, so empty to full takes 100 s.
			staminaBar.fillAmount +=Time.deltaTime* staminaIncreaseFactor * 0.5f;		
			
			speedBarFactor = 0.0f;
		}
		else
		{
			isSlowBtnPressed = false;

			isFastBtnPressed = false;
			
			staminaBar.fillAmount +=Time.deltaTime*normalStaminaIncreaseFactor;
			
			speedBarFactor = 0.5f;
		}

		if(canIncreaseSpeedBar)
		{
			// Lerp by deltaTime closes about 1/60 of the remaining gap per frame at 60 fps, so the
			// bar approaches its target gradually.
			speedBar.fillAmount = Mathf.Lerp(speedBar.fillAmount , playerController.translateSpeed/fastBtnSpeed,Time.deltaTime*1f);	
		}
	}
	
	/// <summary>
	/// Waits, opens a 1 s window for the speed bar Lerp, then reschedules itself while the bar is
	/// off target. Each button press starts another chain, so several can run at once, and routine
	/// keeps only the latest.
	/// </summary>
	public IEnumerator SpeedBarFactorController(float seconds)
	{ 
		yield return new WaitForSeconds(seconds);
		
		canIncreaseSpeedBar = true;

		yield return new WaitForSeconds(1f);
		
		canIncreaseSpeedBar = false;

		// If the bar was destroyed, it is found again by the object name "SpeedBarFill".
		if(speedBar == null)
		{
			speedBar = GameObject.Find("SpeedBarFill").GetComponent<Image>();
		}
		
		if(isSpeedBoostActive)
		{
			if(speedBar.fillAmount != speedBarFactor)
			{
				routine = StartCoroutine(SpeedBarFactorController(2f));
			}
		}
		else if(isFastBtnPressed)
		{
			if(speedBar.fillAmount != speedBarFactor)
			{
				routine = StartCoroutine(SpeedBarFactorController(2f));
			}
		}
		else if(isSlowBtnPressed)
		{
			if(speedBar.fillAmount != speedBarFactor)
			{
				routine = StartCoroutine(SpeedBarFactorController(2f));
			}
		}
		else
		{
			// Idle accepts any fill from 0.4 to 0.6; for example, 0.67 schedules another window 2
			// s later.
			if(speedBar.fillAmount < 0.4f || speedBar.fillAmount > 0.6f)
			{
				routine = StartCoroutine(SpeedBarFactorController(2f));
			}
		}
	
		yield return null;
	}
	
	private void DisbaleAfterSec()
	{
		obj.CrossFade(LoadingText,LoadingImages,0.0f,0.5f);
		// The 0.6 s Destroy delay lets the 0.5 s fade finish first.
		Destroy(LoadingImage,0.6f);
	}

	/// <summary>
	/// speed 2 advances time to 1 in about 0.5 s, and the final assignment snaps alpha to exactly 1
	/// because the last loop value is below it.
	/// </summary>
	IEnumerator FadeIn(CanvasGroup panel)
	{
		float startAlpha = 0.0f;
		float endAlpha = 1.0f;
		float duration  = 0.5f;
		float speed = 1.0f/duration;
		float time = 0;
		while(time < 1)
		{
			panel.alpha = Mathf.Lerp(startAlpha,endAlpha,time);
			yield return new WaitForFixedUpdate();
			time += Time.deltaTime*speed;
		}

		panel.alpha = 1.0f;
	}
	
	IEnumerator FadeOut(CanvasGroup panel)
	{
		float startAlpha = 1.0f;
		float endAlpha = 0.0f;
		float duration  = 0.5f;
		float speed = 1.0f/duration;
		float time = 0;
		while(time < 1)
		{
			panel.alpha = Mathf.Lerp(startAlpha,endAlpha,time);
			yield return new WaitForFixedUpdate();
			time += Time.deltaTime*speed;
		}

		panel.alpha = 0.0f;
	}
	
	public void OnPauseClick()
	{
		obj.CrossFade(Text,Images,0.0f,0.5f);
		// With timeScale 0, deltaTime and Invoke timers stop, so stamina and the booster countdown
		// freeze during the pause.
		Time.timeScale = 0f;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
		SingeltonBase<AdsManager>.Instance.DisplayAd();
	}
	
	public void pauseOnEscape()
	{
		obj.CrossFade(Text,Images,0.0f,0.5f);
		Time.timeScale = 0f;
	}
	
	public void resumeOnEscape()
	{
		obj.CrossFade(Text,Images,1.0f,0.3f);
		Time.timeScale = 1f;
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteSound();
		}
		if(UserPrefs.isMusic)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
	}
	
	public void OnCameraBtnClick()
	{
		int indexCamera = UserPrefs.currentCameraControl+1;
		
		// Cycles the camera through 1 to 8: after 8 comes 1, and any stored value outside the
		// range also resets to 1.
		if(indexCamera > 8 || indexCamera < 1)
		{
			indexCamera = 1;
		}
		
		UserPrefs.currentCameraControl = indexCamera;
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		
		Camera.main.GetComponent<SmoothFollow>().SetCameraAngle();
		
	}

	public void onJumpBtnClick()
	{
		playerController.playerAnimation.JumpAnimation();

		playerController.playerRigidbody.useGravity = false;
		// Gravity is off and the collider center is raised for the 1.2 s jump, until adjustCenter
		// puts it back at 0.58.
		playerController.playerCollider.center = new Vector3 ( playerController.playerCollider.center.x , 1.56f , playerController.playerCollider.center.z);

		Invoke("adjustCenter",1.2f);
	}

	private void adjustCenter()
	{
		playerController.playerRigidbody.useGravity = true;
		playerController.playerCollider.center = new Vector3 ( playerController.playerCollider.center.x , 0.58f , playerController.playerCollider.center.z);
	}

	public void onFastRunBtnDown()
	{
		// On the first level, the first fast press resumes the game paused by PopUpWait, lets the
		// push button work and starts the hints Invoke1, Invoke2 and Invoke3, 3 s apart.
		if(UserPrefs.currentLevel == 0 && !once)
		{
			once = true;
			Time.timeScale = 1;
			canUsePushBtn = true;
			obj.CrossFade(Text,Images,1.0f,0.3f);
			Invoke("Invoke1",3);
			SingeltonBase<SoundManager>.Instance.playRunSound();
			playerController.isTutorialRunning = false;
		}

		// A fast press is ignored while the SlowRun animation plays; onSlowRunBtnDown mirrors this
		// with FastRun.
		if(canUsePushBtn && playerController.playerAnimation.GetCurrentAnimationState("SlowRun") == false)
		{
			routine = StartCoroutine(SpeedBarFactorController(2f));
			
			motionBlur.enabled = true;
			isFastBtnPressed = true;

			// Fast only lifts the speed up to originalSpeed; slow, below, only drops it down to
			// that value.
			if(playerController.translateSpeed < originalSpeed )
				playerController.translateSpeed = originalSpeed;
		}
	}
	
	public void onFastRunBtnUp()
	{
		// Release always starts a new chain and clears blur, even if the press was ignored.
		routine = StartCoroutine(SpeedBarFactorController(2f));
		
		motionBlur.enabled = false;
		motionBlur.blurAmount = 0.0f;		
				
		isFastBtnPressed = false;
		
		playerController.onFastRunBtnUp();
	}

	public void onSlowRunBtnUp()
	{
		routine = StartCoroutine(SpeedBarFactorController(2f));
		
		motionBlur.enabled = false;
		motionBlur.blurAmount = 0.0f;		
		
		isSlowBtnPressed = false;
		
		playerController.onSlowRunBtnUp();
	}

	public void onSlowRunBtnDown()
	{
		if(canUsePullBtn && playerController.playerAnimation.GetCurrentAnimationState("FastRun") == false)
		{
			routine = StartCoroutine(SpeedBarFactorController(2f));
		
			motionBlur.enabled = false;
			motionBlur.blurAmount = 0.0f;		
			
			isSlowBtnPressed = true;
			
			playerController.onSlowBtnRunDown();
			
			if(playerController.translateSpeed > originalSpeed )
				playerController.translateSpeed = originalSpeed;
		}
	}

	[HideInInspector]
	public bool isSpeedBoostActive;
	
	private bool speedBoost;
	
	private float speedTimer = 0.0f;
	
	public GameObject speedBoostBtn;

	private Text speedBoostText;

	Coroutine routine;

	bool once;
	/// <summary>
	/// Starts the booster only once. Its button is made non-interactive, and Update counts its time
	/// down.
	/// </summary>
	public void onSpeedBoosterBtnClick()
	{
		if(!isSpeedBoostActive)
		{
			routine = StartCoroutine(SpeedBarFactorController(2f));
			isSpeedBoostActive = true;
			speedBoost = true;
			speedBoostBtn.GetComponent<Button>().interactable = false;
		}
	}
	
	public void stopCoroutine()
	{
		// Stops every coroutine on this object, including all speed bar chains, but no pending
		// Invoke timers.
		StopAllCoroutines();
	}
	
	[HideInInspector]
	public Image []Images;

	[HideInInspector]
	public Text []Text;

	
	private void ShowAd()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
	}
	
	private FadeInOut obj;

	Image []LoadingImages;
	Text []LoadingText;

	public GameObject SpeedUpPopUp;

	public GameObject SpeedDown,StaminaSpeed;

	public Image PushButton,EasyButton;

	public MotionBlur motionBlur;

	public void ShowSpeedUpPopUp ()
	{
		// Invoke uses scaled time, so this 5 s wait stalls while the game is paused.
		Invoke ("PopUpWait",5.0f);	
	}

	private void PopUpWait()
	{
		obj.CrossFade(Text,Images,0.0f,0.3f);

		// Frozen here until the first fast press on level 0 sets timeScale back to 1.
		Time.timeScale = 0f;

		SingeltonBase<SoundManager>.Instance.stopRunSound();
		playerController.isTutorialRunning = true;
		PushButton.GetComponent<Animator> ().SetBool ("Anim",true);

		PushButton.gameObject.SetActive (true);
		SpeedUpPopUp.SetActive(true);
	}

	private void Invoke1()
	{
		EasyButton.gameObject.SetActive(true);
		canUsePullBtn = true;
		SpeedUpPopUp.SetActive(false);
		SpeedDown.SetActive(true);
		Invoke("Invoke2",3.0f);
	}

	private void Invoke2()
	{
		SpeedDown.SetActive(false);
		StaminaSpeed.SetActive(true);
		Invoke("Invoke3",3.0f);
	}

	private void Invoke3()
	{
		StaminaSpeed.SetActive(false);
	}

	public void IncreaseStamina()
	{
		// The fill clamps at 1, so 0.9 plus 0.2 gives 1, not 1.1.
		staminaBar.fillAmount += 0.2f;
	}
}
