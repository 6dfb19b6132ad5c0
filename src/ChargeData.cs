/// <summary>
/// A paid pack (config/charge.txt): prices and the rewards as "type,id,num;...".
/// </summary>
public class ChargeData
{
    public float saleorig;
    public float sale;
    public string items;
}
