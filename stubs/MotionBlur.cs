// Stand-in for the camera's motion blur image effect: it keeps its amount and whether it is on, and
// renders nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount;
}
