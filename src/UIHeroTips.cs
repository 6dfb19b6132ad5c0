/*
 * Hero tip view that keeps the mask-click closing from UIBaseTips and adds no behaviour of its
 * own.
 */
using UnityEngine;

public class UIHeroTips : UIBaseTips
{
    public UIHeroTips()
    {

    }

    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void InitUI()
    {

    }

    public override void Destroy()
    {
        base.Destroy();
    }
}
