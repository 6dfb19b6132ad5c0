/// <summary>
/// Three fixed speed constants: walk, attack and SpeedDan.
/// </summary>
public class FightSpeed
{
    public const float SpeedWalk = 12;
    public const float SpeedAttack = 12;
    public const float SpeedDan = 13;
}
