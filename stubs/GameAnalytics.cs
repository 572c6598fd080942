// Stand-in for the GameAnalytics SDK: a progression event is recorded and printed, and sent nowhere.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	}

	public static class GameAnalytics
	{
		public static readonly List<string> events = new List<string>();

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
		{
			string e = string.Join(":", progressionStatus, progression01, progression02, progression03, score);
			events.Add(e);
			Console.WriteLine("analytics " + e);
		}
	}
}
