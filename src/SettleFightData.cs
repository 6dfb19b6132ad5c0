/// <summary>
/// A fight's result for the settlement: won (1) or lost (0), the seconds it took, the gold won and
/// the stars.
/// </summary>
public class SettleFightData
{
	public int isWin;
	public int UserTime;
	public int Gold;
	public int Star;
}
