using GameAnalyticsSDK;

/// <summary>
/// Hands the game's analytics events to GameAnalytics.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
	{
		GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03, score);
	}
}
