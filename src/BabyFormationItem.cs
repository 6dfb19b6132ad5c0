/*
 * Drives one formation slot that holds an NpcObject. It shows that hero's quality frame and icon,
 * or an "add" placeholder when the slot is empty, and it forwards clicks to the team formation
 * controller. CreatItem sets Position and root before Init, because base Init finds its child
 * widgets under root. Base Init then calls the virtual SetData(null), so this override starts the
 * slot in its empty state. After that, Init wires the click handler. OnDestroy unhooks the handler
 * before the base clears root.
 */
using UnityEngine;

public class BabyFormationItem : FormationItem {

    public static BabyFormationItem CreatItem(int _position, GameObject _root)
    {
        BabyFormationItem item = new BabyFormationItem();
        item.Position = _position;
        item.root = _root;
        item.Init();
        return item;
    }

    public override void SetData(object _data)
    {
        // The base stores the value and, when it is null, resets both frames to their quality-1
        // sprites. This override then restyles the frames from the hero's configured quality.
        base.SetData(_data);
        if (data != null)
        {
            NpcObject npc = data as NpcObject;
            int npcid = npc.npcId;
            HeroData cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcid);
            Debug.LogError("set baby item id :"+npcid);
            mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(cfg.quality);
            mFrameBack.spriteName = LHelp.GetFrameBackSpriteNameByQuality(cfg.quality);
            mIcon.ClearData();
            mIcon.SetData(cfg.icon,Vector3.one);
            addpic.SetActive(false);
            mIcon.gameObject.SetActive(true);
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
        // While IsShow is true, clicks on the slot do nothing.
        if (IsShow)
            return;

        // Both branches pass this slot's Position, so the controller knows which slot was clicked.
        // An occupied slot asks to change its hero, and an empty slot asks for the card list.
        if (data != null)
        {
            TeamFormationController.getInstance().DispatchEvent("ChangeHeroData", Position);
        }
        else
        {
            TeamFormationController.getInstance().DispatchEvent("ShowCard", Position);
        }
    }


    public override void OnDestroy()
    {
        // Runs before base.OnDestroy, which nulls root, because RemoveListener looks up the
        // listener through root.
        RemoveListener();

        base.OnDestroy();
    }
}
