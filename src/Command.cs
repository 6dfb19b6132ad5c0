/// <summary>
/// Integer command and state codes shared by role controllers and AI: CMD_None (-1) means no
/// command, movement codes are in the 100s, attack and hit-reaction codes are in the 300s, and
/// death is 500.
/// </summary>
public class Command
{
    public const int CMD_None = -1;

    public const int CMD_Move = 100;
    public const int CMD_StopMove = 101;
    public const int CMD_Stop = 102;
    public const int CMD_Attack1 = 300;
    public const int CMD_Attack2 = 301;
    public const int CMD_Attack3 = 302;
    public const int CMD_Attack4 = 308;
    public const int CMD_Attack = 303;
    public const int CMD_BeAttack = 304;
    public const int CMD_BeAttackBack = 305;
    public const int CMD_BeAttackFly = 306;
    public const int CMD_StandUp = 307;
    public const int CMD_Skill = 400;
    public const int CMD_Die = 500;
}
