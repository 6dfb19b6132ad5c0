using System.Collections.Generic;

/// <summary>
/// ConfigManager.MoneyConfigClass: the gold shop's entries, config/money.txt.
/// </summary>
public class MoneyTable : ConfigTable<MoneyData>
{
    public MoneyTable() : base("money")
    {
    }

    public List<int> GetAllGoldShopId()
    {
        return GetIds();
    }

    public MoneyData GetMoneyData(int id)
    {
        return Get(id);
    }
}
