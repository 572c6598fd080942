using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds what the scene's scripts share: the lap, the map points, the rival horses and the player.
/// </summary>
public class Refrences : MonoBehaviour
{
	[HideInInspector]
	public int Lap = 1;
	public Transform[] MapPointsParent;
	public GameObject[] AIHorses;
	public GameObject Player;

	private int scrollBarIndex;

	/// <summary>
	/// Returns the parent's children in sibling order.
	/// </summary>
	public Transform[] GetPath(Transform parent, Transform[] path)
	{
		path = new Transform[parent.childCount];
		for (int i = 0; i < path.Length; i++)
		{
			path[i] = parent.GetChild(i);
		}
		return path;
	}

	/// <summary>
	/// Each call gives the next of the HUD's rival bars.
	/// </summary>
	public Scrollbar GetAIHorseScrollBar()
	{
		Scrollbar[] bars = GameObject.FindWithTag("Hud").GetComponentsInChildren<Scrollbar>();
		return bars[scrollBarIndex++];
	}

	public void HideHud(float alpha, bool show)
	{
		CanvasGroup hud = GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>();
		hud.alpha = alpha;
		hud.interactable = show;
		hud.blocksRaycasts = show;
	}
}
