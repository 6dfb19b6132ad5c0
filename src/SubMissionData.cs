using System.Collections.Generic;

/// <summary>
/// A stage (config/submission.txt, keyed "chapter-section"). enemy lists the waves as
/// "wave;npcId_point,npcId_point|..."; starDic gives the seconds allowed for each star count.
/// </summary>
public class SubMissionData
{
    public string name;
    public string map;
    public int sceneType;
    public int rolecreate;
    public string enemy;
    public int story;
    public int show_award;
    public int fight_time;
    public Dictionary<int, int> starDic;
    public int drop_gold;
}
