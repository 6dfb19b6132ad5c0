using UnityEngine;

/// <summary>
/// The daily sign-in popup: one signin row a day of the week, copied from the "item" template;
/// the row of today claims itself. Each reward claimed plays the effect with a hint, as on the
/// VIP page. Closes on its mask.
/// </summary>
public class UISignin : UIBaseTips
{
    private const int Days = 7;
    private const float RowHeight = 110f;

    private Transform mGrid;
    private GameObject mItem;
    private VipMono mVipMono;

    public override void OnInit()
    {
        mGrid = transform.FindChild("content/CC/content/scrollview/uigrid");
        mItem = mGrid.FindChild("item").gameObject;
        mVipMono = new VipMono();
        mVipMono.ClassName = "VipMono";
        SceneScriptManager.Reg(mVipMono);
        mVipMono.Init(transform.FindChild("content/CC/content/Effect").GetComponent<ParticleSystem>());
        base.OnInit();
        for (int day = 1; day <= Days; day++)
        {
            GameObject go = GameObjectTool.Instantiate(mItem);
            go.SetActive(true);
            go.name = day.ToString();
            go.transform.parent = mGrid;
            go.transform.localPosition = new Vector3(0f, -RowHeight * (day - 1), 0f);
            go.transform.localScale = Vector3.one;
            signin.CreateSigin(day, go);
        }
    }

    public void ShowEffect(AsynTexture texture, string name)
    {
        mVipMono.Add(texture, name);
    }

    public override void Destroy()
    {
        SceneScriptManager.UnReg(mVipMono);
        mVipMono = null;
        base.Destroy();
    }
}
