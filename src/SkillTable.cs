/// <summary>
/// ConfigManager.SkillConfigClass: config/skill.txt.
/// </summary>
public class SkillTable : ConfigTable<SkillData>
{
    /// <summary>
    /// Passes the table name "skill" to the ConfigTable base.
    /// </summary>
    public SkillTable() : base("skill")
    {
    }

    /// <summary>
    /// Looks a skill up by its integer id.
    /// </summary>
    public SkillData GetSkillData(int id)
    {
        return Get(id);
    }
}
