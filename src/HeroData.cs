/// <summary>
/// A hero or a baby (config/hero.txt); the stats grow by the _inc values a level.
/// </summary>
public class HeroData
{
    public int id;
    public string name;
    public int quality;
    public int natural;
    public string icon;
    public string modelicon;
    public string model;
    public int skillId;
    public string attacksound1;
    public string attacksound2;
    public string attacksound3;
    public string beattacksound;
    public int levelmax;
    public int hp;
    public int attack;
    public int hp_inc;
    public int attack_inc;
    public int crit;
    public int hurtmiss;
    public string desc;
}
