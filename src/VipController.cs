/*
 * A singleton controller for the VIP panel. It gives the IController base its anchor, pop flags
 * and prefab path, creates UIVip once in InitUI, and forwards effect display to that UI. It also
 * keeps a first-in, first-out queue of ids: Setliatid appends to the back and Getid takes from the
 * front.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipController : IController {

    public List<int> mListId;
    private int mid;

    public int VipPos;

    public int sortOeder;

    private UIVip mUI;

    private VipController() {
        
        mListId = new List<int>();
    }

    private static VipController _self = null;
    public static VipController getInstance() {
        if (_self == null) {
            _self = new VipController();
        }
        return _self;
    }

    public override int GetAnchor() {

        return 4;
    }

    public override bool GetPop() {
        return true;
    }
    public override int GetPopEffect() {

        return 0;
    }

    public override Vector3 GetOffset() {
        return Vector3.zero;
    }

    public override string GetUIPath() {

        return "force/ui/vipui/vipui";
    }

    public void InitUI() {
        // The guard keeps a second call from creating another UIVip.
        if (GetUIInited) {
            return;
        }
        mUI = new UIVip();
        base.InitUI(mUI);

    }
    public void Setliatid(int id) {
        mListId.Add(id);

    }
    public int Getid() {
        if (mListId.Count > 0) {
            mid = mListId[0];

            mListId.RemoveAt(0);

            return mid;
        }
        // With an empty queue, Getid returns the last id it handed out, or 0 if none has been
        // handed out yet.
        return mid;
    }
    public List<int> GetListid() {

        return mListId;
    }
    public void ShowVipEffect(AsynTexture texture, string name) {
        // Effects requested before InitUI has run are dropped.
        if (mUI != null) {
            mUI.ShowEffect(texture, name);
        }
    }
    public void SetSortOeder(int _num) {
        sortOeder = _num;
    }
    public int GetSortOeder() {
        return sortOeder;
    }

    public void SetVipPos(int _pos) {
       VipPos =_pos;
    }
    public int GetVipPos() {
        return VipPos;
    }

    public override void DestroyUI() {
        
        base.DestroyUI();
    }


}
