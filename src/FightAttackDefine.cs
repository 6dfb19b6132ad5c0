/// <summary>
/// Fixed combat tuning numbers: four normal-attack multipliers, a crit variance range and a bonus
/// value.
/// </summary>
public class FightAttackDefine
{
    //普通攻击
    public const float Attack1 = 0.9f;
    public const float Attack2 = 1f;
    public const float Attack3 = 1.2f;
    public const float Attack4 = 1.5f;

    //暴击最小浮动
    public const float AttackPerMin = -0.05f;
    //暴击最大浮动
    public const float AttackPerMax = 0.05f;

    //雷系技能暴击伤害增加
    public const float BoomPer = 20;

}
