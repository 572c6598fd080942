using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles the loading of the game and spawning all the objects
/// </summary>
public class Loading : MonoBehaviour
{
	Image[] Images;
	Text[] Text;
	FadeInOut obj;
	public Image AdsImage;
	public GameObject loadingPanel;
	public GameObject beginBtn;
	AsyncOperation loadingOperation;

	public AsyncOperation LoadingOperation {
		get {
			return loadingOperation;
		}
		set {
			loadingOperation = value;
		}
	}

	/// <summary>
	/// Handliing the fade in effect at the start of the game.
	/// </summary>
	void Awake()
	{
		// The fade only runs in the scenes at build index 1 and 2.
		if(Application.loadedLevel == 1 || Application.loadedLevel == 2)
		{
			Images = GetComponentsInChildren<Image>();
			Text = GetComponentsInChildren<Text>();

			obj=GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
			obj.CrossFade(Text,Images, 0, 0);
			obj.CrossFade(Text,Images,1f,0.01f);
		}
		if (UserPrefs.isIgnoreAds) {
			AdsImage.enabled = false;
		} else {
			AdsImage.enabled = true;
		}
		beginBtn.SetActive (false);

		SingeltonBase<SoundManager>.Instance.stopRunSound ();
		SingeltonBase<SoundManager>.Instance.stopWalkSound ();
		SingeltonBase<SoundManager>.Instance.stopFastRunSound ();

		// Loads the next scene in the background; the begin button lets it activate.
		LoadingOperation = Application.LoadLevelAsync (Application.loadedLevel + 1);
		LoadingOperation.allowSceneActivation = false;
	}

	void Update ()
	{
		// Unity holds progress at 0.9 while allowSceneActivation is false. At 0.9 the scene is
		// loaded and waits for the begin button.
		if (loadingOperation != null && loadingOperation.progress >= 0.9f) {
			beginBtn.SetActive (true);
			loadingPanel.SetActive (false);
		}
	}

	public void onBeginBtnClick(){
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
		// The begin button is shown only after loadingOperation is set, so it is not null here.
		loadingOperation.allowSceneActivation = true;
	}
}
