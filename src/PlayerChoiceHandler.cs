/*
 * Chooses a camera view point from the saved player ID and eases the main camera toward it each
 * frame. Awake gathers the view points before Start sets the index that Update reads.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerChoiceHandler : MonoBehaviour
{
	private Transform MainCamera;
	public PlayerBuyController buyController;
	public Image PlayerNameImage;
	public Sprite[] PlayerNamesTexture;

	private Transform[] HorseViewPoints;
	private Transform HorseViewPointsParent;
	private bool isSliding = false;
	private bool slideDoor = false;
	private Refrences refObj;
	private float lerp_factor = 2.0f;

	private void Awake()
	{
		GetHorseViewPoints();
		MainCamera = Camera.main.transform;
		// Calls by method name after 2 seconds, then every 8 seconds.
		InvokeRepeating("playNeighSound", 2, 8);
    }

    // Start is called before the first frame update
    void Start()
    {
		UserPrefs.Load();
		// Maps player IDs to view points in reverse, so playerID 1 gives index 3. The result must
		// be below the number of view points.
		Constants.HorseIndex = 4 - UserPrefs.playerID;
		buyController.setBuyPanel();
		buyController.setUpgradePanel();

		PlayerNameImage.sprite = PlayerNamesTexture[UserPrefs.playerID];

		gameObject.GetComponent<PlayerSkills>().Evolve();
	}

    // Update is called once per frame
    void Update()
    {
		// Each frame covers Time.deltaTime * 2 of the remaining gap, about 3% at 60 fps, so the
		// motion slows near the target.
		MainCamera.position = Vector3.Lerp(MainCamera.position,
			HorseViewPoints[Constants.HorseIndex].position,
			 Time.deltaTime * lerp_factor);

		MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation,
			HorseViewPoints[Constants.HorseIndex].rotation,
			 Time.deltaTime * lerp_factor);
	}


	public void GetHorseViewPoints()
	{
		HorseViewPointsParent = GameObject.Find("HorseViewPoints").transform;
	
		// Children are stored in hierarchy order, which decides the view each index selects.
		HorseViewPoints = new Transform[HorseViewPointsParent.childCount];

		for (int i = 0; i < HorseViewPoints.Length; i++)
		{
			HorseViewPoints[i] = HorseViewPointsParent.GetChild(i);
		}

	}


	void playNeighSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NEIGHSOUND);
	}

}
