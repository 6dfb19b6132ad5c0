/// <summary>
/// ConfigManager.NpcConfigClass: enemies and bosses, config/npc.txt.
/// </summary>
public class NpcTable : ConfigTable<NpcData>
{
    public NpcTable() : base("npc")
    {
    }

    public NpcData GetNpcData(int id)
    {
        return Get(id);
    }
}
