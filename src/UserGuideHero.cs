/// <summary>
/// A hero of a tutorial fight; in a cell "npcid,formation,level".
/// </summary>
public class UserGuideHero
{
    public int npcid;
    public int formation;
    public int level;
}
