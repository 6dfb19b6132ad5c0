/// <summary>
/// Buff kinds as IFightModel reads them: 0 stops the unit, 1 (SPEED_ADD) adds speed, attack, crit and
/// dodge.
/// </summary>
public class IBuffType
{
	public const int SPEED_ADD = 1;
}
