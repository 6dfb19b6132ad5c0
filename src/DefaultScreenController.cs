/// <summary>
/// A screen whose own class is not in this code: a page opens as a top-bar page (UITop), a popup
/// (GetPop, see DefaultPopupController) as a default popup that closes on its mask (UIBaseTips).
/// Subclasses keep their singleton and name their prefab.
/// </summary>
public class DefaultScreenController : IController
{
    private VoidDelegate mCloseCallBack;

    /// <summary>Runs once, when the screen opened next is closed.</summary>
    public void SetCloseCallBack(VoidDelegate callBack)
    {
        mCloseCallBack = callBack;
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        base.InitUI(GetPop() ? (UIBase)new UIBaseTips() : new UITop());
    }

    public void InitUi()
    {
        InitUI();
    }

    public override void DestroyUI()
    {
        bool inited = GetUIInited;
        base.DestroyUI();
        VoidDelegate callBack = mCloseCallBack;
        mCloseCallBack = null;
        if (inited && callBack != null)
        {
            callBack();
        }
    }
}
