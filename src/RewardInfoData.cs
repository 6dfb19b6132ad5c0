/// <summary>
/// A VIP tier (config/vip.txt): its privileges text and pay id.
/// </summary>
public class RewardInfoData
{
    public string desc;
    public string payid;
}
