/*
 * Drives a computer-run horse along a waypoint path using its Rigidbody and Animator. Awake caches
 * the running particle effect and sets walk state. Start fetches the manager's Refrences, body,
 * animator and path, enables movement and schedules SwitchSpeed to re-roll MoveSpeed from mode and
 * level or lap. FixedUpdate pushes the body forward each physics step and steers toward the
 * current waypoint only while running.
 */
using UnityEngine;

public class AIHorse : MonoBehaviour {

	/* ********************
	 * Public Variables
	 * ********************/
	
	//References
	[HideInInspector]
	public Animator anim;

	//float
	public float MoveSpeed;

	//string
	public string PathName;

	//Transform
	public Transform RiderLink;


	/* ********************
	 * Private Variables
	 * ********************/

	//Refrences
	private Refrences RefrencesObj;
	
	
	//int
	private int index;

	private int RandomNumber;
	
	//Vector3
	private Vector3 DifferenceResult;
	private Vector3 RandomPosition;
	
	//Quaternion
	private Quaternion LookTowardNextPoint;


	//Rigidbody
	private Rigidbody body;

	
	//bool
	[HideInInspector]
	public bool Walk = false;
	[HideInInspector]
	public bool Run = false;
	[HideInInspector]
	private bool Move = false;


	//Transform
	private Transform HorsePathParent;
	[HideInInspector]
	public Transform[] HorsePath;
	
	//float
	private float turnSpeed = 1f;
	
	//Particles
	private ParticleSystem runningEffect;
	
	//SkinnedMeshRender
	private SkinnedMeshRenderer skinMeshRender;


	/* ********************
	 * Main Code Methods
	 * ********************/
	
	/********/
	/* Awake */
	/********/
	void Awake(){
		
		/* ****************************** Getting Fancy References *********************************/
		runningEffect = transform.FindChild("RunningEffect").GetComponent<ParticleSystem>();
		runningEffect.Stop();
		
		Walk = true;
		
		/* ****************************** End *********************************/	
	}
	
	/*********/
	/* Start */
	/*********/
	void Start () {
		InitializeVariables();
		// The first re-roll happens 2 s after Start and then every 5 s; until then MoveSpeed keeps
		// its Inspector value.
		InvokeRepeating("SwitchSpeed", 2.0f, 5.0f);
	}

	/*********/
	/* FixedUpdate */
	/*********/
	void FixedUpdate () {
		
		// Move stays false until InitializeVariables has fetched body and anim, so no physics step
		// uses them before Start.
		if (Move) {
			
			Movement();
		
			// Steering runs only in the run state; a walking horse keeps going straight along its
			// current facing.
			if (Run) {
				Rotation();
			}
		}
		
		
		
	}
	
	
	/*********/
	/* Movement */
	/*********/
	void Movement()
	{
		
		if (Run)
		{
			anim.SetBool("Run", true);
			// Run takes priority over Walk; with MoveSpeed 10 and a 0.02 s step the body advances
			// 0.2 units, while walking uses a fixed 3 units per second.
			body.MovePosition(transform.position + transform.forward * MoveSpeed * Time.fixedDeltaTime);			
		}
		
		else if (Walk) 
		{
			anim.SetBool("Walk", true);
			body.MovePosition(transform.position + transform.forward * 3f * Time.fixedDeltaTime);
		}		
		
	}
	
		
	/*********/
	/* Rotation */
	/*********/
	void Rotation()
	{
		// Coming within 2 units of the current waypoint advances to the next one, wrapping to the
		// first after the last so the loop repeats.
		if (Vector3.Distance(transform.position, HorsePath[index].position) < 2f)
		{
			index++;
			if (index >= HorsePath.Length) 
			{
				index = 0;
			}
		}
		
		DifferenceResult = HorsePath[index].position - transform.position;
		LookTowardNextPoint = Quaternion.LookRotation(DifferenceResult);		
		// Zeroing x and z leaves only the y and w parts, so the target turns the horse around the
		// vertical axis.
		LookTowardNextPoint.x = 0;
		LookTowardNextPoint.z = 0;
		
		// Each step covers a fraction Time.fixedDeltaTime times turnSpeed of the way to the
		// target, e.g. 0.02 with a 0.02 s step and turnSpeed 1, giving a gradual turn.
		transform.rotation = Quaternion.Lerp(transform.rotation, LookTowardNextPoint, Time.fixedDeltaTime * turnSpeed);
	}

	
	/*********/
	/* InitializeVariables */
	/*********/
	void InitializeVariables()
	{
		
		RefrencesObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();

		body  = GetComponent<Rigidbody>();
		Move = true;
		anim = GetComponent<Animator>();
		
		HorsePathParent = GameObject.Find(PathName).transform;
		// Needs a scene object named PathName; the array GetPath returns becomes the waypoint list
		// Rotation walks through.
		HorsePath = RefrencesObj.GetPath(HorsePathParent, HorsePath);		
		
	}

	
	/* ******************** Events ********************/
	public void SwitchSpeed()
	{
		
		if (Variables.currentModeType == Variables.ModeType.StoryMode)
		{
			if (UserPrefs.currentLevel == 1) {
				MoveSpeed = Random.Range(5.0f, 5.5f);
			}
			
			// Level 1 is checked on its own, so this chain starts again at level 2; levels outside
			// 1 to 23 leave MoveSpeed unchanged.
			if (UserPrefs.currentLevel == 2 || UserPrefs.currentLevel == 3 || UserPrefs.currentLevel == 4) {
				MoveSpeed = Random.Range(7.0f, 8.0f);
			}
			
			else if (UserPrefs.currentLevel == 5 || UserPrefs.currentLevel == 6 || UserPrefs.currentLevel == 7 || UserPrefs.currentLevel == 8) {
				MoveSpeed = Random.Range(8.0f, 9.0f);
			}
			
			else if (UserPrefs.currentLevel == 10 || UserPrefs.currentLevel == 11 || UserPrefs.currentLevel == 12 || UserPrefs.currentLevel == 13 || UserPrefs.currentLevel == 14 || UserPrefs.currentLevel == 9) {
				MoveSpeed = Random.Range(9.0f, 11.0f);
			}
			
			else if (UserPrefs.currentLevel == 15 || UserPrefs.currentLevel == 16 || UserPrefs.currentLevel == 17 || UserPrefs.currentLevel == 18 || UserPrefs.currentLevel == 19) {
				MoveSpeed = Random.Range(9.5f, 12.0f);
			}
			
			else if (UserPrefs.currentLevel == 20 || UserPrefs.currentLevel == 21 || UserPrefs.currentLevel == 22 || UserPrefs.currentLevel == 23) {
				MoveSpeed = Random.Range(11.0f, 13.0f);
			}
			
		}
		else if (Variables.currentModeType == Variables.ModeType.SurvivalMode)
		{
			
			// Survival speed rises with the manager's lap count; laps other than 1 to 5 keep the
			// previous speed.
			if (RefrencesObj.Lap == 1)
			{
				MoveSpeed = Random.Range(7.0f, 8.0f);
			}
			else if (RefrencesObj.Lap == 2 ) 
			{
				MoveSpeed = Random.Range(8.0f, 10.0f);
			}			
			else if (RefrencesObj.Lap == 3 ) 
			{
				MoveSpeed = Random.Range(9.0f, 11.0f);
			}						
			else if (RefrencesObj.Lap == 4 ) 
			{
				MoveSpeed = Random.Range(10.0f, 12.0f);
			}									
			else if (RefrencesObj.Lap == 5 ) 
			{	
				MoveSpeed = Random.Range(11.0f, 12.0f);
			}												
		}
		else if (Variables.currentModeType == Variables.ModeType.DoubleBetMode)
		{
			MoveSpeed = Random.Range(12.0f, 13.5f);
		}
		
	}	
	
	public void playRunEffect()
	{
		runningEffect.Play();
	}
	
	public void playDustEffect()
	{
	}	
	
	
	public void DestroyHorse()
	{
		//destroy gameobject after 5 seconds
		Destroy(gameObject,5);
		
	}
	
	/********** Unity Event Hooks **********/
	void OnCollisionEnter(Collision collide)
	{	
	    if (collide.gameObject.CompareTag("TreeHurdles"))
		{	
	       // After the first contact with a TreeHurdles object, physics ignores collisions between
	       // these two colliders.
	       Physics.IgnoreCollision(GetComponent<Collider>(),collide.gameObject.GetComponent<Collider>());
		}
	}
		
}
