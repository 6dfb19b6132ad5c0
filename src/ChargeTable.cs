using System.Collections.Generic;

/// <summary>
/// ConfigManager.ChargeConfigClass: the paid packs, config/charge.txt; column suit marks the suit
/// gift bags.
/// </summary>
public class ChargeTable : ConfigTable<ChargeData>
{
    public ChargeTable() : base("charge")
    {
    }

    public ChargeData GetChargeData(int id)
    {
        return Get(id);
    }

    public List<int> GetSuitGiftbagId()
    {
        List<int> ids = new List<int>();
        foreach (string[] cells in mCells)
        {
            if (Cell(cells, "suit") == "1")
            {
                ids.Add(int.Parse(cells[0]));
            }
        }
        return ids;
    }
}
