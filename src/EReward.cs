/// <summary>
/// The reward codes of CarbonReward.type.
/// </summary>
public enum EReward
{
    GOLD = 1,
    COIN = 2,
    ITEM = 3,
    NPC = 4
}
