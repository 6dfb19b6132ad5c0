/// <summary>
/// ConfigManager.VipConfigClass: the rewards by "tier-day", config/vipreward.txt, and the tiers
/// with their price, config/vip.txt.
/// </summary>
public class VipTable : ConfigTable<VipData>
{
    private readonly ConfigTable<RewardInfoData> mTiers = new ConfigTable<RewardInfoData>("vip");

    public VipTable() : base("vipreward")
    {
    }

    public VipData GetVipData(string key)
    {
        return Get(key);
    }

    public RewardInfoData GetRewardInfoData(int tier)
    {
        return mTiers.Get(tier);
    }

    /// <summary>The price of a tier; 0 for a tier not on sale (VIP 0).</summary>
    public int GetVipUpCostMonwy(int tier)
    {
        string cost = mTiers.Cell(tier, "cost");
        return cost == null ? 0 : int.Parse(cost);
    }
}
