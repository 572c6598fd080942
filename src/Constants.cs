/// <summary>
/// Values that the choice screen shares.
/// </summary>
public class Constants
{
	// The horse view point that the choice screen's camera eases to.
	public static int HorseIndex;
}
