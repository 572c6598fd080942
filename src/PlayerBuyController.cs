using UnityEngine;

/// <summary>
/// Offers the selected horse for sale, or for upgrade once it is bought.
/// </summary>
public class PlayerBuyController : MonoBehaviour
{
	public GameObject buyPanel;
	public GameObject upgradePanel;

	public void setBuyPanel()
	{
		buyPanel.SetActive(!UserPrefs.isHorseBought[UserPrefs.playerID]);
	}

	public void setUpgradePanel()
	{
		upgradePanel.SetActive(UserPrefs.isHorseBought[UserPrefs.playerID]);
	}
}
