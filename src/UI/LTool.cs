using UnityEngine;

public class LTool
{
    /// <summary>The change of hp from one hit: 0 on a miss (miss in percent), else minus attack over defence, at least 1.</summary>
    public static int GetHurt(int attack, int defence, int miss)
    {
        if (Random.Range(0, 100) < miss)
        {
            return 0;
        }
        return -Mathf.Max(1, attack - defence);
    }

    public static float Lerp(float from, float to, float t)
    {
        return from + (to - from) * Mathf.Clamp(t, 0f, 1f);
    }
}
