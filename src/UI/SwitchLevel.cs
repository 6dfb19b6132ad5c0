using UnityEngine;

/// <summary>
/// Changes the scene: a fight left behind is unloaded, the open screens close, the scene loads, the
/// scripts of the old scene stop, a stage map starts its fight, and entering "Main" opens the main
/// city hub.
/// </summary>
public class SwitchLevel
{
    public static void LoadLevel(string scene)
    {
        if (FightManager.GetInstance().ResLoaded())
        {
            FightManager.GetInstance().UnLoad();
        }
        UIManager.CloseAll();
        Application.LoadLevel(scene);
        SceneScriptManager.OnLevelLoaded();
        // A stage map: the fight loads what the stage needs, then builds itself once that is in.
        if (GameObject.Find("FightContainer") != null)
        {
            IClientEventManager.ClientDispatcher.AddEventListener("Event_FightPreLoadComplete", OnFightPreLoadComplete);
            FightManager.GetInstance().PreLoadRes();
        }
        // The hub opens at the end of the frame, as the scene's own start would in Unity, so the
        // caller's changes to the save in the same frame show in it.
        if (scene == "Main")
        {
            SceneScriptManager.DelayCall(0f, MainCityController.getInstance().InitUI);
        }
    }

    private static void OnFightPreLoadComplete(object args)
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_FightPreLoadComplete", OnFightPreLoadComplete);
        // The guide's two fights (chapter 0, at guide steps 0 and 1) run the guide's script instead.
        bool guide = FightManager.GetInstance().GetChapter() == 0;
        int step = UserGuideController.getInstance().GetStep();
        if (guide && step == 0)
        {
            FightManager.GetInstance().FirstFightInit();
        }
        else if (guide && step == 1)
        {
            FightManager.GetInstance().SecondFightInit();
        }
        else
        {
            FightManager.GetInstance().Init();
        }
    }
}
