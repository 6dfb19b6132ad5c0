/// <summary>
/// An enemy or a boss (config/npc.txt). speed is a hundredth of a unit a frame; h, s and v tint
/// the model; ai is a row of config/ai.txt.
/// </summary>
public class NpcData
{
    public string name;
    public string icon;
    public string model;
    public float scale;
    public int isBoss;
    public int skillId;
    public string attacksound1;
    public string attacksound2;
    public string attacksound3;
    public string beattacksound;
    public float attackDistance;
    public int hp;
    public int attack;
    public int def;
    public int crit;
    public int hurtmiss;
    public int speed;
    public float h;
    public float s;
    public float v;
    public int boomtime;
    public float attackcd;
    public int ai;
}
