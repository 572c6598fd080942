/// <summary>
/// Values that the game's scenes share.
/// </summary>
public class Variables
{
	public enum ModeType
	{
		StoryMode,
		SurvivalMode,
		DoubleBetMode,
		ChampionsMode
	}

	public static ModeType currentModeType = ModeType.StoryMode;

	// Seconds that the speed booster lasts.
	public const float BOOST_TIMER = 10f;

	public static bool GamePlayPostImage;
}
