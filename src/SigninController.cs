using UnityEngine;

/// <summary>
/// The daily sign-in popup: its screen is not in this code, so it opens as a popup that closes on
/// its mask, with one signin row a day of the week copied from the "item" template; the row of
/// today claims itself. ShowSignEffect plays each reward claimed with a hint, as on the VIP page.
/// </summary>
public class SigninController : IController
{
    private const int Days = 7;
    private const float RowHeight = 110f;

    private static SigninController _self = null;
    public static SigninController getInstance()
    {
        if (_self == null)
        {
            _self = new SigninController();
        }
        return _self;
    }
    private VipMono mVipMono;
    public override int GetAnchor()
    {
        return 4;
    }

    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        return 1;
    }

    public override string GetUIPath()
    {
        return "force/ui/signinui/signinui";
    }
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        UIBaseTips ui = new UIBaseTips();
        base.InitUI(ui);
        mVipMono = new VipMono();
        mVipMono.ClassName = "VipMono";
        SceneScriptManager.Reg(mVipMono);
        mVipMono.Init(ui.transform.FindChild("content/CC/content/Effect").GetComponent<ParticleSystem>());
        Transform grid = ui.transform.FindChild("content/CC/content/scrollview/uigrid");
        GameObject item = grid.FindChild("item").gameObject;
        for (int day = 1; day <= Days; day++)
        {
            GameObject go = GameObjectTool.Instantiate(item);
            go.SetActive(true);
            go.name = day.ToString();
            go.transform.parent = grid;
            go.transform.localPosition = new Vector3(0f, -RowHeight * (day - 1), 0f);
            go.transform.localScale = Vector3.one;
            signin.CreateSigin(day, go);
        }
    }

    public void ShowSignEffect(AsynTexture texture, string name)
    {
        if (mVipMono != null)
        {
            mVipMono.Add(texture, name);
        }
    }

    public override void DestroyUI()
    {
        SceneScriptManager.UnReg(mVipMono);
        mVipMono = null;
        base.DestroyUI();
    }
}
