using UnityEngine;

/// <summary>
/// Slides a window from b, its hidden position, to a, its shown one, once bToa is set.
/// </summary>
public class MovementEffect : MonoBehaviour
{
	[HideInInspector]
	public bool bToa;
	public Vector3 a;
	public Vector3 b;
	public float speed = 400f;

	void Awake()
	{
		transform.localPosition = b;
	}

	void Update()
	{
		if (bToa)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, a, Time.deltaTime * speed);
		}
	}
}
