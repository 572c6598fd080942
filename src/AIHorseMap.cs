/*
 * Shows an AI horse's progress on a UI scrollbar. Start picks the map point group for the current
 * mode, sums the lengths between consecutive points, and fetches the bar from the manager. Each
 * frame Update writes the bar as the value stored at the last trigger plus a distance fraction,
 * and MapTriggers entries advance the target point.
 */
using UnityEngine;
using UnityEngine.UI;

public class AIHorseMap : MonoBehaviour{


	/***********Private Variables**************/
	
	//Transform
	private Transform[] PointGroup;
	
	private Refrences refObj;
	
	//float
	private float totalDistance;
	private float barLastValue;
	
	//int
	private int index;
	
	//bool
	private bool timerVariable;
	
	//LevelsDevelopment
	private LevelsDevelopment devObj;
	
	//float
	private float cal;
	
	
	/*****************Public Variables*****************/
	
	//Scrollbar
	[HideInInspector]
	public Scrollbar bar;
	
	/* *****************************
	/* Start Method
	/* *****************************/
	void Start () {
		
		refObj  = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
		devObj = GameObject.FindWithTag("Manager").GetComponent<LevelsDevelopment>();		
		/* *****************************
		/* According to the mode and
		/* Level set the path points
		/* *****************************/
		if (Variables.currentModeType == Variables.ModeType.StoryMode)
		{
			//Get the Path Points
			PointGroup = refObj.GetPath(refObj.MapPointsParent[UserPrefs.currentLevel] , PointGroup);
		}		
		else if (Variables.currentModeType == Variables.ModeType.SurvivalMode)
		{
			// Survival mode always uses map point group 24, whatever the level.
			PointGroup = refObj.GetPath(refObj.MapPointsParent[24] , PointGroup);
		}
		
		else if (Variables.currentModeType == Variables.ModeType.DoubleBetMode)
		{
			PointGroup = refObj.GetPath ( refObj.MapPointsParent [ devObj.doubleBetModeLevelIndex ] , PointGroup );
		}
		
		
		totalDistance = 0;
		index = 0;
		
		barLastValue = 0;
		
		CalculateDistance();
		
		bar = refObj.GetAIHorseScrollBar();
	}

	/* *****************************
	/* Update Method
	/* *****************************/
	void Update () {
	
	// The fraction is the distance to the current point over the whole path length; with a 200
	// unit path and 30 units to go it is 0.15.
	cal = Vector3.Distance(transform.position, PointGroup[index].position) / totalDistance;

	bar.value = barLastValue + cal;
		
	}

	/* *****************************
	/* CalculateDistance Method
	/* *****************************/
	void CalculateDistance()
	{
		for (int i = 1; i < PointGroup.Length; i++)
		{
			// Sums the lengths between neighbouring points; with fewer than two points the total
			// stays 0.
			totalDistance += Vector3.Distance(PointGroup[i-1].position, PointGroup[i].position);
		}
	}
	
	
	/*********/
	/* OnTrigger Event */
	/*********/
	void OnTriggerEnter(Collider collide)
	{
		if (collide.CompareTag("MapTriggers") && timerVariable == false)
		{
			barLastValue = bar.value;
			timerVariable = true;
			// timerVariable blocks further MapTriggers entries for 0.4 s, so one crossing advances
			// the index only once.
			Invoke("TimerVariableFalse", 0.4f);
			
			index += 1;
			
			if (index >= PointGroup.Length){
				// The index stays on the last point once the end is passed.
				index = index-1;
			}
		}
	}
	
	
	/*********/
	/* TimerVariableFalse() Method */
	/*********/
	void TimerVariableFalse()
	{
		timerVariable = false;
	}

}
