/*
 * The static fields hold the defaults and the current values. Save writes each field under its own
 * name, and bools are stored as 1 or 0. Load reads each field back, falling back to its current
 * value, so a key that was never saved leaves the field unchanged.
 */
using UnityEngine;

/// <summary>
/// The player's choices and purchases, saved and loaded through PlayerPrefs.
/// </summary>
public class UserPrefs
{
	public static int currentLevel;
	/// <summary>
	/// playerID indexes isHorseBought and PlayerSkills' five-entry arrays, so its range is 0 to 4.
	/// </summary>
	public static int playerID;
	/// <summary>
	/// SmoothFollow subtracts 1 from this to index its eight-entry arrays, so its range is 1 to 8.
	/// </summary>
	public static int currentCameraControl = 1;
	public static int Item1Speed = 5;
	public static int Item1Stamina = 5;
	public static bool isSound = true;
	public static bool isMusic = true;
	// Purchases start unbought.
	public static bool isSpeedBoosterPurcahsed;
	public static bool isDoubleRewardPurchased;
	public static bool isIgnoreAds;
	// Horse 0 comes bought.
	public static bool[] isHorseBought = { true, false, false, false, false };

	public static void Save()
	{
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetInt("playerID", playerID);
		PlayerPrefs.SetInt("currentCameraControl", currentCameraControl);
		PlayerPrefs.SetInt("Item1Speed", Item1Speed);
		PlayerPrefs.SetInt("Item1Stamina", Item1Stamina);
		SetBool("isSound", isSound);
		SetBool("isMusic", isMusic);
		SetBool("isSpeedBoosterPurcahsed", isSpeedBoosterPurcahsed);
		SetBool("isDoubleRewardPurchased", isDoubleRewardPurchased);
		SetBool("isIgnoreAds", isIgnoreAds);
		for (int i = 0; i < isHorseBought.Length; i++)
		{
			SetBool("isHorseBought" + i, isHorseBought[i]);
		}
		// This writes the values set above to storage.
		PlayerPrefs.Save();
	}

	public static void Load()
	{
		// On a first run no keys exist, so every field keeps its default.
		currentLevel = PlayerPrefs.GetInt("currentLevel", currentLevel);
		playerID = PlayerPrefs.GetInt("playerID", playerID);
		currentCameraControl = PlayerPrefs.GetInt("currentCameraControl", currentCameraControl);
		Item1Speed = PlayerPrefs.GetInt("Item1Speed", Item1Speed);
		Item1Stamina = PlayerPrefs.GetInt("Item1Stamina", Item1Stamina);
		isSound = GetBool("isSound", isSound);
		isMusic = GetBool("isMusic", isMusic);
		isSpeedBoosterPurcahsed = GetBool("isSpeedBoosterPurcahsed", isSpeedBoosterPurcahsed);
		isDoubleRewardPurchased = GetBool("isDoubleRewardPurchased", isDoubleRewardPurchased);
		isIgnoreAds = GetBool("isIgnoreAds", isIgnoreAds);
		for (int i = 0; i < isHorseBought.Length; i++)
		{
			// The keys run from isHorseBought0 to isHorseBought4.
			isHorseBought[i] = GetBool("isHorseBought" + i, isHorseBought[i]);
		}
	}

	static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	static bool GetBool(string key, bool defaultValue)
	{
		// Only a stored 1 reads as true; a stored 2, for example, reads as false.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}
}
