using UnityEngine;

/// <summary>
/// A stable door that swings open about its hinge once openDoor is set.
/// </summary>
public class StableDoors : MonoBehaviour
{
	[HideInInspector]
	public bool openDoor;
	// Degrees that the door turns about the vertical axis to open.
	public float openAngle = -90f;

	private Quaternion openRotation;

	void Awake()
	{
		openRotation = transform.localRotation * Quaternion.Euler(0, openAngle, 0);
	}

	void Update()
	{
		if (openDoor)
		{
			transform.localRotation = Quaternion.Lerp(transform.localRotation, openRotation, Time.deltaTime * 2f);
		}
	}
}
