/// <summary>
/// Effect quality levels as IHelp.GetEffect gives them (the settings' value): weapon trails show at
/// the two higher levels, and level 3 (FIRE) shows every effect.
/// </summary>
public enum Effect
{
	ICE = 2,
	FIRE = 3,
}
