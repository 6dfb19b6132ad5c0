/// <summary>
/// A gift shop tab (config/chargeshop.txt); Ipurchnum limits the purchases, 0 for none.
/// </summary>
public class ChargeShopData
{
    public int id;
    public string name;
    public int chargetype;
    public int Ipurchnum;
    public string payid;
}
