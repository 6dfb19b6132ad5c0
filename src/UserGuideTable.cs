using System.Collections.Generic;

/// <summary>
/// ConfigManager.UserGuideClasee: the guide entries, config/userguide.txt, keyed "step-index";
/// steps count from 0.
/// </summary>
public class UserGuideTable : ConfigTable<UserGuideStepData>
{
    public UserGuideTable() : base("userguide")
    {
    }

    public int GetTotalStepCount()
    {
        HashSet<string> steps = new HashSet<string>();
        foreach (string[] cells in mCells)
        {
            steps.Add(cells[0].Split('-')[0]);
        }
        return steps.Count;
    }

    public UserGuideStepData GetIndexData(int step, int index)
    {
        return Get(step + "-" + index);
    }
}
