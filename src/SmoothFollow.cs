using UnityEngine;

/// <summary>
/// Eases the camera behind its target at the distance and height of the current camera angle.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	// Distance behind and height above the target for camera angles 1 to 8.
	public float[] distances = { 6f, 8f, 10f, 4f, 6f, 12f, 3f, 8f };
	public float[] heights = { 3f, 4f, 6f, 2f, 1.5f, 8f, 1f, 10f };
	public float damping = 5f;

	private float distance;
	private float height;

	void Awake()
	{
		SetCameraAngle();
	}

	void Update()
	{
		Vector3 wantedPosition = target.position + target.rotation * new Vector3(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * damping);
	}

	public void SetCameraAngle()
	{
		distance = distances[UserPrefs.currentCameraControl - 1];
		height = heights[UserPrefs.currentCameraControl - 1];
	}
}
