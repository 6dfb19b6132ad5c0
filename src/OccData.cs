/// <summary>
/// A partner class (config/occ.txt) with its skill.
/// </summary>
public class OccData
{
    public int id;
    public string name;
    public string icon;
    public string modelicon;
    public int quality;
    public int skillId;
}
