using UnityEngine;

/// <summary>
/// Changes the scene: the open screens close, the scene loads, and the scripts of the old scene stop.
/// </summary>
public class SwitchLevel
{
    public static void LoadLevel(string scene)
    {
        UIManager.CloseAll();
        Application.LoadLevel(scene);
        SceneScriptManager.OnLevelLoaded();
    }
}
