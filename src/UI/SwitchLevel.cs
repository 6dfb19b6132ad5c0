using UnityEngine;

/// <summary>
/// Changes the scene: the open screens close, the scene loads, and the scripts of the old scene stop;
/// entering "Main" opens the main city hub.
/// </summary>
public class SwitchLevel
{
    public static void LoadLevel(string scene)
    {
        UIManager.CloseAll();
        Application.LoadLevel(scene);
        SceneScriptManager.OnLevelLoaded();
        if (scene == "Main")
        {
            MainCityController.getInstance().InitUI();
        }
    }
}
