using UnityEngine;

/// <summary>
/// Level settings of the race scene.
/// </summary>
public class LevelsDevelopment : MonoBehaviour
{
	// The map point set and stable position that double bet mode uses.
	public int doubleBetModeLevelIndex;
}
