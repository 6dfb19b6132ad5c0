using System;
using Microsoft.Data.Sqlite;

/// <summary>
/// The loaded player: the role, and the instance ids handed out to new heroes and fighters.
/// </summary>
public class ServiceScene
{
    private readonly RoleObject mRole = new RoleObject();
    private int mLastNpcId;

    public ServiceScene()
    {
        using (SqliteCommand command = DBVersionManager.Command("SELECT IFNULL(MAX(id), 0) FROM npc"))
        {
            mLastNpcId = Convert.ToInt32(command.ExecuteScalar());
        }
    }

    public RoleObject GetMainRole()
    {
        return mRole;
    }

    /// <summary>A new instance id, above every saved hero's.</summary>
    public int GetRandomNpcId()
    {
        return ++mLastNpcId;
    }
}
