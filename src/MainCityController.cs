using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main city hub: opens UIMainCity and stands the formation heroes (slots 1-3) on the stage
/// around "Scene/center", slot 1 in front and the others a third of a turn apart. A hero's model is
/// named by its npc's instance id, which MainCityMono looks the level up by; an empty slot holds an
/// empty object named "left" and its slot.
/// </summary>
public class MainCityController : IController
{
    /// <summary>True until the hub has been entered once.</summary>
    public static bool isfirstToMain = true;

    private const float StageRadius = 2f;
    private static MainCityController _self = null;
    private UIMainCity mUIMainCity;
    private readonly Dictionary<int, GameObject> mHeros = new Dictionary<int, GameObject>();
    private int mIndex;

    private MainCityController()
    {
    }

    public static MainCityController getInstance()
    {
        if (_self == null)
        {
            _self = new MainCityController();
        }
        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
    }

    public override string GetUIPath()
    {
        return "force/ui/maincityui/maincityui";
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        mUIMainCity = new UIMainCity();
        base.InitUI(mUIMainCity);
        ShowModel();
    }

    /// <summary>The three stage slots, 0 in front at first.</summary>
    public Dictionary<int, GameObject> GetHeros()
    {
        return mHeros;
    }

    /// <summary>The slot turned to the front.</summary>
    public void SetIndex(int index)
    {
        mIndex = index;
    }

    public int GetIndex()
    {
        return mIndex;
    }

    /// <summary>Takes the heroes off the stage.</summary>
    public void UnLoad()
    {
        foreach (GameObject go in mHeros.Values)
        {
            GameObjectTool.Destroy(go);
        }
        mHeros.Clear();
    }

    /// <summary>
    /// Stands the formation heroes on the stage again; the stage turns back to slot 0, and the hub
    /// hears of it through "Event_MainCityRoleLoadOver".
    /// </summary>
    public void ShowModel()
    {
        if (!GetUIInited)
        {
            return;
        }
        UnLoad();
        GameObject center = GameObjectTool.Find("Scene/center");
        center.transform.localRotation = Quaternion.identity;
        List<NpcObject> npcs = ServiceManager.ServiceScene.GetMainRole().GetFormationNpc();
        List<Transform> heros = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            NpcObject npc = npcs.Find(n => n.isFormation == i + 1);
            GameObject go;
            if (npc != null)
            {
                HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(npc.npcId);
                go = GameObjectTool.Instantiate(IResManager.Instance.GetRes(data.model, ComTool.GetABNameByPath(data.model)));
                go.name = npc.id + "";
                go.AddComponent<TeamRolePose>();
            }
            else
            {
                go = new GameObject("left" + i);
            }
            // Turning the stage by +120 degrees i times brings slot i to the front.
            Quaternion place = Quaternion.Euler(0, -120 * i, 0);
            go.transform.parent = center.transform;
            go.transform.localPosition = place * new Vector3(0, 0, -StageRadius);
            go.transform.localRotation = place * Quaternion.Euler(0, 180, 0);
            mHeros[i] = go;
            heros.Add(go.transform);
        }
        mIndex = 0;
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_MainCityRoleLoadOver", null);
        mUIMainCity.ShowLevel(heros);
    }
}
