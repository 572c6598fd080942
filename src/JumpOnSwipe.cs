using UnityEngine;

/// <summary>
/// An upward swipe jumps, like the HUD's jump button.
/// </summary>
public class JumpOnSwipe : MonoBehaviour
{
	// How far up, in pixels, the finger must travel.
	public float minSwipeDistance = 100f;

	private Vector3 swipeStart;
	private EventHandler handle;

	void Awake()
	{
		handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			swipeStart = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0) && Input.mousePosition.y - swipeStart.y > minSwipeDistance)
		{
			handle.onJumpBtnClick();
		}
	}
}
