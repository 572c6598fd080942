/*
 * Eliminates the last racer of each lap in survival mode, using crossings of this trigger. The
 * first crossing of a lap increments refObj.Lap and lowers the shown racer count, and each
 * crossing raises position. An AI arrival either destroys that horse, when it is the lap's last
 * finisher, or fails the level, when the player has not yet crossed and would be left last.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalMode : MonoBehaviour 
{

	Refrences refObj;
	int position;
	bool justOnce;
	GameOverManager GameOverObj;
	FadeInOut obj;
	bool PlayerEntered;

	GameObject manager;
	EventHandler handle;

	public GameObject numOfPlayersPanel;
	Text numOfPlayers;

	private void Awake()
	{
		// Outside survival mode the panel is hidden and the component disabled, and the enabled
		// checks below then keep triggers from acting.
		if(Variables.currentModeType != Variables.ModeType.SurvivalMode)
		{
			numOfPlayersPanel.SetActive(false);
			enabled = false;
		}
	}

	void Start () 
	{
		if (enabled) {
			PlayerEntered = false;
			justOnce = false;
			manager = GameObject.FindWithTag ("Manager");
			refObj = manager.GetComponent<Refrences> ();
			position = 0;
			GameOverObj = manager.GetComponent<GameOverManager> ();
			obj = manager.GetComponent<FadeInOut> ();
			handle = GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ();
			if (numOfPlayersPanel == null) {
				numOfPlayersPanel = GameObject.Find ("NumberofPlayersPanel");
			}
			if (numOfPlayersPanel != null) {
				numOfPlayers = numOfPlayersPanel.transform.GetChild (0).GetComponent<Text> ();
			}
			Invoke ("setNumOfPlayer", 0.1f);
		}
	}

	void Update () 
	{
	}

	void setNumOfPlayer()
	{
		int numOfPlayer;
		// systemMemorySize is in megabytes, so devices under 1300 MB show a starting count of 5
		// racers and others show 6.
		if (SystemInfo.systemMemorySize < 1300) {//1 GB
			numOfPlayer = 5;
		} else {
			numOfPlayer = 6;
		}
		if (numOfPlayers != null)
		numOfPlayers.text = numOfPlayer.ToString ();
	}

	void OnTriggerEnter(Collider collide)
	{
		if (enabled) {
			// The lap is counted and the shown rider count drops only on the lap's first crossing by
			// any rider.
			if (!justOnce && (collide.CompareTag ("AIHorses") || collide.CompareTag ("Player"))) {
				justOnce = true;
				refObj.Lap++;
				if (numOfPlayers != null) {
					int players = int.Parse (numOfPlayers.text);
					players--;
					numOfPlayers.text = players.ToString ();
				}
			}
			if (collide.CompareTag ("AIHorses")) {
				position++;
				AIEliminator (collide);
			}
			if (collide.CompareTag ("Player")) {
				position++;
				PlayerEntered = true;
			}
		}
	}

	void AIEliminator(Collider collide)
	{
		// The field shrinks by one each lap: the last arrival is the 6th in lap 2, the 5th in lap
		// 3, and so on down to the 3rd in lap 5.
		if( ( position == 6 && refObj.Lap == 2) ||
		    (position == 5 && refObj.Lap == 3) ||
		    (position == 4 && refObj.Lap == 4) ||
		    (position == 3 && refObj.Lap == 5))
		{
			collide.GetComponent<AIHorseMap>().bar.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = false;//Turn off the dot representing the player
			Destroy(collide.gameObject);
			// The lap ends with its last arrival, so the next crossing starts the next lap.
			position = 0;
			justOnce = false;
			PlayerEntered = false;
		}
		else
		{
			if (!PlayerEntered) {
				PlayerElimintor (collide);	
			}
		}
	}

	void PlayerElimintor(Collider collide)
	{
		// One short of the AI cut-off: in lap 2, if an AI horse makes the 5th arrival before the
		// player has crossed, the player can only come 6th, so the level fails.
		if( (position == 5 && refObj.Lap == 2) ||
		    (position == 4 && refObj.Lap == 3) ||
		    (position == 3 && refObj.Lap == 4) ||
		    (position == 2 && refObj.Lap == 5))
		{
			GameOverObj.LevelFail();
			UserPrefs.isDoubleRewardPurchased = false;
			UserPrefs.Save ();
			refObj.HideHud (0, false);
			obj.CrossFade(handle.Text,handle.Images,0f,0.5f);
			handle.PushButton.enabled = false;
			handle.EasyButton.enabled = false;

		}
	}
}
