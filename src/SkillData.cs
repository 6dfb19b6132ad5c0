using System.Collections.Generic;

/// <summary>
/// A skill (config/skill.txt). type picks the behaviour (0-3); frame maps each hit to its time in
/// seconds.
/// </summary>
public class SkillData
{
    public string name;
    public string desc;
    public string icon;
    public int type;
    public string shaketype;
    public string effect;
    public string buffmodel;
    public string sound;
    public string skillsound;
    public Dictionary<int, float> frame;
    public float cd;
    public int mp;
}
