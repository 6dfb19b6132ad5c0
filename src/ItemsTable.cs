/// <summary>
/// ConfigManager.ItemsConfigClass: config/items.txt. Equipment rows (type 2) are EquitmentData,
/// the others PropData.
/// </summary>
public class ItemsTable : ConfigTable<ItemsData>
{
    public ItemsTable() : base("items")
    {
    }

    public ItemsData GetItemData(int id)
    {
        return Get(id);
    }

    public EquitmentData GetEquitmentData(int id)
    {
        return Get(id) as EquitmentData;
    }

    protected override ItemsData NewRow(string[] cells)
    {
        return Cell(cells, "type") == "2" ? new EquitmentData() : new PropData();
    }
}
