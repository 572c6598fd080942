using UnityEngine;

/// <summary>
/// The skills of each horse, by playerID.
/// </summary>
public class PlayerSkills : MonoBehaviour
{
	public int[] speed = { 5, 6, 7, 8, 9 };
	public int[] stamina = { 5, 6, 7, 8, 10 };

	/// <summary>
	/// Gives the selected horse's skills to the race.
	/// </summary>
	public void Evolve()
	{
		UserPrefs.Item1Speed = speed[UserPrefs.playerID];
		UserPrefs.Item1Stamina = stamina[UserPrefs.playerID];
	}
}
