/// <summary>
/// ConfigManager.FirstFightConfigClass: the two tutorial fights, config/firstfight.txt.
/// </summary>
public class FirstFightTable : ConfigTable<FirstFightData>
{
    public FirstFightTable() : base("firstfight")
    {
    }

    public FirstFightData GetData(int id)
    {
        return Get(id);
    }
}
