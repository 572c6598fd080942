using UnityEngine;

/// <summary>
/// Shows the end-of-level panels.
/// </summary>
public class GameOverManager : MonoBehaviour
{
	public GameObject levelFailedPanel;

	public void LevelFail()
	{
		levelFailedPanel.SetActive(true);
	}
}
