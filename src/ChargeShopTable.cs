using System.Collections.Generic;

/// <summary>
/// ConfigManager.ChargeShopConfigClass: the gift shop tabs, config/chargeshop.txt.
/// </summary>
public class ChargeShopTable : ConfigTable<ChargeShopData>
{
    public ChargeShopTable() : base("chargeshop")
    {
    }

    /// <summary>A new list on each call: the screens clear theirs.</summary>
    public List<int> GetAllGiftShopId()
    {
        return GetIds();
    }

    public ChargeShopData GetChargeShopData(int id)
    {
        return Get(id);
    }
}
