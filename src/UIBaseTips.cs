/*
 * Shows a tip view that closes itself when its "mask" child is clicked. Subclasses such as
 * UIHeroTips can override OnClickClose to change what the click does.
 */
using UnityEngine;

/// <summary>
/// 默认提示界面（带关闭按钮）
/// </summary>
public class UIBaseTips : UIBase
{
    //界面上的元素
    GameObject m_btn_close;

    public UIBaseTips()
    {

    }

    public override void OnInit()
    {
        base.OnInit();
        m_btn_close = transform.FindChild("mask").gameObject;
        UIEventListener.Get(m_btn_close).onClick = OnClickClose;
        InitUI();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void InitUI()
    {

    }

    /// <summary>
    /// The view closes through UIManager using its own UIPath.
    /// </summary>
    protected virtual void OnClickClose(GameObject go)
    {
        UIManager.CloseUI(UIPath);
    }

    public override void Destroy()
    {
        UIEventListener.Get(m_btn_close).onClick = null;
        m_btn_close = null;
        base.Destroy();
    }
}
