/// <summary>
/// A chapter (config/mission.txt).
/// </summary>
public class MissionData
{
    public string name;
}
