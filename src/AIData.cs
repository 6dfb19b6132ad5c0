using System.Collections.Generic;

/// <summary>
/// An enemy AI (config/ai.txt): each range is the [from, to) share of a roll of 100 that picks
/// the attack, 3rd attack or skill.
/// </summary>
public class AIData
{
    public List<int> AttackRange;
    public List<int> Attack3Range;
    public List<int> SkillRange;
    public float SkillCD;
    public float Attack3CD;
}
