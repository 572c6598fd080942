// Stand-in for the ad network: it records and prints that an ad was asked for, and shows none.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public int adsAsked;

	public void DisplayAd()
	{
		AskForAd("pause");
	}

	public void ShowMopubAdOnLevelEnd()
	{
		AskForAd("level end");
	}

	private void AskForAd(string placement)
	{
		adsAsked++;
		Console.WriteLine("ad asked: " + placement);
	}
}
