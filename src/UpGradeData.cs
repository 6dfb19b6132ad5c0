/// <summary>
/// The cost of a level (config/upgrade.txt, keyed "kind-level", kind 1 hero, 2 equipment) and its
/// gift tag, "0" or "type-value".
/// </summary>
public class UpGradeData
{
    public int coin;
    public int gold;
    public string tag;
}
