/// <summary>
/// Holds one hero selection entry as plain public fields: two ids, two integer state fields and an
/// icon string.
/// </summary>
public class FightHeroSelect
{
    public int id;
    public int heroId;
    public int isFight;
    public int isDie;
    public string icon;
}
