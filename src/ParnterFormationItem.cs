/*
 * Drives one partner formation slot whose data is a boxed int occupation id rather than an object.
 * An id above 0 shows that occupation's quality frame and icon. An id of 0 or less, or null, shows
 * the "add" placeholder. Init runs SetData(null) and then wires the click handler. On an empty
 * slot, a click opens the card list only when the main role has any occupations from GetOccs.
 * Otherwise it only logs.
 */
using UnityEngine;

public class ParnterFormationItem : FormationItem {

    public static ParnterFormationItem CreatItem(int _position,GameObject _root)
    {
        ParnterFormationItem item = new ParnterFormationItem();
        item.Position = _position;
        item.root = _root;
        item.Init();
        return item;
    }

    public override void SetData(object _data)
    {
        base.SetData(_data);
        if (data!=null)
        {
            // This is an unboxing cast, so data must hold a boxed int exactly. A boxed long, for
            // example, would throw InvalidCastException here and in ShowFormationInfo.
            int occid = (int)data;

            // An id of 0 counts as empty, so SetData(0) shows the placeholder just like
            // SetData(null).
            if (occid>0)
            {
                OccData cfg = ConfigManager.Instance.OccConfigClass.GetOccData(occid);
                Debug.LogError("set Occ item id :"+occid);
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(cfg.quality);
                mFrameBack.spriteName = LHelp.GetFrameBackSpriteNameByQuality(cfg.quality);
                mIcon.ClearData();
                mIcon.SetData(cfg.icon, Vector3.one);
                mIcon.gameObject.SetActive(true);
                addpic.SetActive(false);
            }
            else
            {
                mIcon.gameObject.SetActive(false);
                addpic.SetActive(true);
            }
        }
        else
        {
            mIcon.gameObject.SetActive(false);
            addpic.SetActive(true);
        }
    }


    public override void Init()
    {
        base.Init();
        RisEventListener();
    }


    private void RisEventListener()
    {
        UIEventListener.Get(root).onClick = ShowFormationInfo;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(root).onClick = null;
    }

    private void ShowFormationInfo(GameObject go)
    {
        if (IsShow)
            return;

        // The null check short-circuits before the unboxing cast. A slot holding 0 takes the same
        // "ShowCard" path as an empty one.
        if (data != null && (int)data > 0)
        {
            TeamFormationController.getInstance().DispatchEvent("ChangeHeroData", Position);
        }
        else
        {
            // The card list is dispatched only when the main role has at least one occupation.
            // With none, the click only writes a log entry.
            var list = ServiceManager.ServiceScene.GetMainRole().GetOccs();
            if (list.Count > 0)
            {
                TeamFormationController.getInstance().DispatchEvent("ShowCard", Position);
            }
            else
            {
                Debug.LogError("当前伙伴不足");
            }
        }
    }


    public override void OnDestroy()
    {
        // Unhooks the click before base.OnDestroy nulls root.
        RemoveListener();
        base.OnDestroy();
    }
}
