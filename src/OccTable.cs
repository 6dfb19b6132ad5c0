/// <summary>
/// ConfigManager.OccConfigClass: partner classes, config/occ.txt.
/// </summary>
public class OccTable : ConfigTable<OccData>
{
    public OccTable() : base("occ")
    {
    }

    public OccData GetOccData(int id)
    {
        return Get(id);
    }
}
