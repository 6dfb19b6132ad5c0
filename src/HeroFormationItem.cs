/*
 * Drives one main-hero formation slot bound to an NpcObject. It shows the hero's quality frame and
 * icon when filled, or the "add" placeholder when empty. Creation and teardown follow the same
 * pattern as the other slot types: Position and root are set, Init runs SetData(null), and then
 * the click handler is wired. On an empty slot, a click opens the card list only when the main
 * role still has heroes outside the formation. Otherwise it shows the "team_hint_lack_hero" text
 * as a hint.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroFormationItem : FormationItem
{

    public static HeroFormationItem CreatItem(int _position, GameObject _root)
    {
        HeroFormationItem item = new HeroFormationItem();
        item.Position = _position;
        item.root = _root;
        item.Init();
        return item;
    }

    public override void SetData(object _data)
    {
        // For null, the base resets both frames to quality 1. Filled slots are restyled below from
        // the hero config found by npcId.
        base.SetData(_data);
        if (data != null)
        {
            NpcObject npc = data as NpcObject;
            int npcid = npc.npcId;
            HeroData cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcid);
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
        // Clicks are ignored while IsShow is set.
        if (IsShow) return;

        if (data != null)
        {
            TeamFormationController.getInstance().DispatchEvent("ChangeHeroData", Position);
        }
        else
        {
            // An empty list means every hero is already placed, so there is nothing to offer. In
            // that case the hint text is shown instead of "ShowCard".
            List<NpcObject> list = ServiceManager.ServiceScene.GetMainRole().GetUnFormationNpc();
            if (list.Count>0)
            {
                TeamFormationController.getInstance().DispatchEvent("ShowCard", Position);
            }
            else
            {
                var str = TextItemManager.getInstance().GetText("team_hint_lack_hero");
                MsgHintController.getInstance().Hint(str);
                Debug.LogError("当前主将不足");
            }
        }
    }


    public override void OnDestroy()
    {
        // Has to run before base.OnDestroy clears root, since RemoveListener reaches the listener
        // through root.
        RemoveListener();
        base.OnDestroy();
    }
}
