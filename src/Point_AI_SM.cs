/// <summary>
/// The modes an AIAgent runs in; each mode has its *Action method.
/// </summary>
public enum Point_AI_SM
{
	NONE,
	IDLE,
	FIND_ENEMY,
	FEINT_ATTACK,
	RUN_AWAY,
	FOLLOW_ROLE,
}
