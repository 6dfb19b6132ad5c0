/// <summary>
/// The player's save as the game reaches it: ServiceScene holds the loaded player (set by
/// DBVersionManager.OpenLocalDB); the grants below go to the player and are written at once.
/// </summary>
public static class ServiceManager
{
    public static ServiceScene ServiceScene;

    public static void AddCoin(int num)
    {
        ServiceScene.GetMainRole().AddCoin(num);
    }

    /// <summary>Adds diamonds (called gold in the code).</summary>
    public static void AddGold(int num)
    {
        ServiceScene.GetMainRole().AddGold(num);
    }

    public static void AddItem(int itemId, int num)
    {
        ServiceScene.GetMainRole().AddItem(itemId, num);
    }

    /// <summary>Gives a new hero of this hero id at level 1, out of the formation.</summary>
    public static void AddNPC(int npcId)
    {
        NpcObject npc = new NpcObject();
        npc.id = ServiceScene.GetRandomNpcId();
        npc.npcId = npcId;
        npc.level = 1;
        ServiceScene.GetMainRole().AddNpcs(npc);
        InsertNpcInfo(npc);
    }

    public static void AddOcc(int occ)
    {
        ServiceScene.GetMainRole().AddOcc(occ);
    }

    /// <summary>Writes the npc's row; the role's own list is changed by RoleObject.AddNpcs.</summary>
    public static void InsertNpcInfo(NpcObject npc)
    {
        ServiceScene.GetMainRole().SaveNpc(npc);
    }

    /// <summary>Tasks have no table yet: a won stage updates nothing more than UpdateMission does.</summary>
    public static void CheckMissionTask(int type, int chapter, int section)
    {
    }
}
