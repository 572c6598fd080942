using UnityEngine;

/// <summary>
/// Plays the player's particle effects.
/// </summary>
public class PlayerEffectsController : MonoBehaviour
{
	public void playRunEffect()
	{
		transform.FindChild("RunningEffect").GetComponent<ParticleSystem>().Play();
	}
}
