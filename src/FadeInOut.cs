/*
 * Fades each given text and image toward one alpha over one shared duration.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cross-fades groups of texts and images.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public void CrossFade(Text[] texts, Image[] images, float alpha, float duration)
	{
		for (int i = 0; i < texts.Length; i++)
		{
			// Passing true runs the fade on unscaled time, so a zero timeScale does not stall it.
			texts[i].CrossFadeAlpha(alpha, duration, true);
		}
		for (int i = 0; i < images.Length; i++)
		{
			images[i].CrossFadeAlpha(alpha, duration, true);
		}
	}
}
