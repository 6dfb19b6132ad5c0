/// <summary>
/// A VIP reward (config/vipreward.txt, keyed "tier-day"): days 1-7 as SignData, day 8 the tier's
/// hero in item1.
/// </summary>
public class VipData
{
    public int item1;
    public int num;
}
