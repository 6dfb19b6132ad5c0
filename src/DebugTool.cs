/// <summary>
/// Sends a message to the Unity console through UnityEngine.Debug.Log.
/// </summary>
public class DebugTool
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }
}
