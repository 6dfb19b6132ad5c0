using UnityEngine;

/// <summary>
/// Game-wide switches (pause, fight over, sound and effect settings), the cameras, and number and
/// time formats for the screens.
/// </summary>
public class IHelp
{
    private static bool mGamePause = false;
    private static bool mFightOver = false;
    private static int mSound = 1;
    private static int mEffect = 3;

    public static bool GetGamePause()
    {
        return mGamePause;
    }

    public static void SetGamePause(bool pause)
    {
        mGamePause = pause;
    }

    public static bool GetFightOver()
    {
        return mFightOver;
    }

    public static void SetFightOver(bool over)
    {
        mFightOver = over;
    }

    /// <summary>Takes the sound (1 on, 0 off) and effect level (3 all effects) saved by the settings screen.</summary>
    public static void SetSettings()
    {
        mSound = PlayerPrefs.GetInt("Sound", 1);
        mEffect = PlayerPrefs.GetInt("Effect", 3);
    }

    public static int GetSound()
    {
        return mSound;
    }

    public static int GetEffect()
    {
        return mEffect;
    }

    public static Camera GetMainCamera()
    {
        GameObject go = GameObject.Find("Main Camera");
        return go == null ? null : go.GetComponent<Camera>();
    }

    public static Camera GetUICamera()
    {
        GameObject go = GameObject.Find("UI Root/Camera");
        return go == null ? null : go.GetComponent<Camera>();
    }

    /// <summary>The point of the UI (centred on the screen) over a point of the world.</summary>
    public static Vector3 Pos3Dto2D(Vector3 position)
    {
        Vector3 screen = GetMainCamera().WorldToScreenPoint(position);
        return new Vector3(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f, 0f);
    }

    /// <summary>Seconds as minutes and seconds, "mm:ss".</summary>
    public static string GetTimeFormal(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    public static string GetFloatDot(float value, int dots)
    {
        return value.ToString("F" + dots, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Large amounts in units of ten thousand ("W").</summary>
    public static string GetNumFormat(int num)
    {
        return num >= 100000 ? num / 10000 + "W" : num.ToString();
    }
}
