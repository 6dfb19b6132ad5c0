using System.Collections.Generic;

/// <summary>
/// A tutorial fight (config/firstfight.txt): its heroes, baby, stage section, stories in order
/// and the equipment id it shows.
/// </summary>
public class FirstFightData
{
    public List<UserGuideHero> mHeros;
    public int babyid;
    public int index;
    public List<int> storys;
    public string item;
}
