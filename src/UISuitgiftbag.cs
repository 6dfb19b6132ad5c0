/*
 * Runs a carousel of suit gift bags and grants the centred bag's rewards after payment. Init
 * copies a template once per configured bag id, 500 apart under mGrid1, and lights the effects of
 * bag 0. LeftBtn and RightBtn, the latter also called when the controller's countdown reaches 0,
 * tween the grid by 500, reposition one bag 500 beside its neighbour on the incoming side, record
 * the newly centred index in mBtnPos and light only its effects. ShopBtn starts a payment, and
 * when the pay event returns that product id, Confirm grants the rewards of the charge entry
 * chosen by mBtnPos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class UISuitgiftbag : UIBase
{
    /// <summary>
    /// Index of the bag just after the centred one, wrapping over mGos; both buttons read and
    /// rewrite it, and it starts at 1 because bag 0 is centred first.
    /// </summary>
    private int centerID = 1;
    private Vector3[] gosPos = new Vector3[3] { new Vector3(0f, 0f, 0f) , new Vector3(300f, 0f, 0f) , new Vector3(600f, 0f, 0f) };

    private UIScrollView mScrollerView;
    private Transform mGrid1,mGrid2;
    private GameObject mSuitgiftbadli, mCloseBtn, mLBtn, mRBtn;
    /// <summary>
    /// mXPos is the local x target of mGrid1, changed by 500 per step.
    /// </summary>
    List<GameObject> mGos; private int mXPos;

    private int mTime = 3;
    private SuitgiftMono mSuitGiftMono;

    private GameObject mShopBtn;//商店按钮
    /// <summary>
    /// Index of the centred bag as set by the last step; Confirm reads it, and its initial 0
    /// matches SetEffect0 in Init.
    /// </summary>
    private int mBtnPos;

    ChargeData mChargeData;
    string mStr;
    string[] mArrs;
    List<CarbonReward> mGifts;
    CarbonReward mData;

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    private void Init()
    {
        mScrollerView = transform.FindChild("content/CC/content/scrollview").GetComponent<UIScrollView>();
        SetSortOrder(mScrollerView.panel);
        mGrid1 = mScrollerView.transform.FindChild("uigrid1");
        mGrid2 = mScrollerView.transform.FindChild("uigrid2");

        mSuitgiftbadli = mScrollerView.transform.FindChild("case").gameObject;
        mCloseBtn = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;

        mLBtn = transform.FindChild("content/CC/content/btn/Lbtn").gameObject;
        mRBtn = transform.FindChild("content/CC/content/btn/Rbtn").gameObject;
        mShopBtn = transform.FindChild("content/CC/content/btn/btn").gameObject;

        mGos = new List<GameObject>();
        mChargeData = new ChargeData();
        mGifts = new List<CarbonReward>();
        mData = new CarbonReward();
        // CreateSuit1 must run before SetEffect0, which finds effect nodes by the names the copies
        // are given.
        StartTime();
        InitMono();
        CreateSuit1();
        SetEffect0();
        RisEventListener();
    }

    public void InitMono()
    {
        mSuitGiftMono = new SuitgiftMono();
        mSuitGiftMono.ClassName = "SuitgiftMono";
        SceneScriptManager.Reg(mSuitGiftMono);
    }

    /// <summary>
    /// Turns on the three effect nodes under grid child 0 and off those under children 1 and 2;
    /// SetEffect1 and SetEffect2 do the same with 1 or 2 lit. Each path expects children named 0 to
    /// 2, each holding children 0 to 2 with an effect node.
    /// </summary>
    void SetEffect0()//0
    {
        for (int i = 0; i < 3; i++)
        {
            if (i != 0)
            {
                for (int a = 0; a < 3; a++)
                {
                    mGrid1.FindChild(i + "/"+a + "/effect").gameObject.SetActive(false);
                }
            }
            else
            {
                for (int a = 0; a < 3; a++)
                {
                    mGrid1.FindChild(i + "/"+ a + "/effect").gameObject.SetActive(true);
                }
            }
        }
    }

    void SetEffect1()//1
    {
        for (int i = 0; i < 3; i++)
        {
            if (i != 1)
            {
                for (int a = 0; a < 3; a++)
                {
                    mGrid1.FindChild(i + "/" + a + "/effect").gameObject.SetActive(false);
                }
            }
            else
            {
                for (int a = 0; a < 3; a++)
                {
                    mGrid1.FindChild(i + "/" + a + "/effect").gameObject.SetActive(true);
                }
            }
        }
    }

    void SetEffect2()//2
    {
        for (int i = 0; i < 3; i++)
        {
            if (i != 2)
            {
                for (int a = 0; a < 3; a++)
                {
                    mGrid1.FindChild(i + "/" + a + "/effect").gameObject.SetActive(false);
                }
            }
            else
            {
                for (int a = 0; a < 3; a++)
                {
                    mGrid1.FindChild(i + "/" + a + "/effect").gameObject.SetActive(true);
                }
            }
        }
    }




    /// <summary>
    /// Makes UpdataTime the controller's timer callback, so it runs on each Timer call that leaves
    /// the count at 0 or above.
    /// </summary>
    void StartTime()
    {
        int flag = SuitgiftbagController.getInstance().GetTime();
        SuitgiftbagController.getInstance().SetTimerCallBack(UpdataTime);
    }

    void UpdataTime()
    {
        int a = SuitgiftbagController.getInstance().GetTime();
        // At 0 the carousel steps right as if clicked and the count goes back to 3; with that
        // reset, an automatic step happens every third Timer call.
        if (a == 0)
        {
            RightBtn(null);
            SuitgiftbagController.getInstance().ReseTime();
        }
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mCloseBtn.gameObject).onClick = CloseBtn;
        UIEventListener.Get(mLBtn.gameObject).onClick = LeftBtn;
        UIEventListener.Get(mRBtn.gameObject).onClick = RightBtn;
        UIEventListener.Get(mShopBtn.gameObject).onClick = ShopBtn;
        // Pay results arrive as a product id through this event; RemoveListener removes the same
        // handler.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    private void RemoveListener()
    { 
        UIEventListener.Get(mCloseBtn.gameObject).onClick = null;
        UIEventListener.Get(mLBtn.gameObject).onClick = null;
        UIEventListener.Get(mRBtn.gameObject).onClick = null;
        UIEventListener.Get(mShopBtn.gameObject).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void CreateSuit1()
    {
       List<int> mList = ConfigManager.Instance.ChargeConfigClass.GetSuitGiftbagId();
        for (int i = 0; i < mList.Count; i++)
         {
             GameObject go = GameObjectTool.Instantiate(mSuitgiftbadli) as GameObject;
             go.SetActive(true);
             // Copies are named by index so the SetEffect paths can find them, and placed at i *
             // 500, e.g. 0, 500 and 1000 for three ids.
             go.name = i+string.Empty;
             Vector3 pos = new Vector3(i * 500, 0, 0);
             go.transform.parent = mGrid1;
             go.transform.localPosition = pos;
             go.transform.localScale = Vector3.one;
             SuitgiftBag aa = SuitgiftBag.CreateSuitgiftBag(mList[i],go);
             mGos.Add(go);
         }
    }

    void LeftBtn(GameObject go)
    {
        // The transform check makes clicks and timer calls do nothing once the view's object is
        // gone.
        if (transform != null)
        {
            // Each step restarts the countdown, so the automatic step waits a full cycle after a
            // click.
            SuitgiftbagController.getInstance().ReseTime();
            mXPos += 500;
            iTween.MoveTo(mGrid1.gameObject, iTween.Hash("x",mXPos, "time",1, "islocal", true));

            // centerID is the bag after the centred one; the bag before the centred one comes in
            // from the left and becomes the centre.
            int _rightID = centerID - 1;
            if (_rightID < 0) { _rightID = mGos.Count - 1; }
            int _leftID = _rightID - 1;
            if (_leftID < 0) { _leftID = mGos.Count - 1; }
            // With three bags at 0, 500 and 1000 and centerID 1, the first left click sets mXPos
            // to 500, moves bag 2 to -500 where it is centred, lights SetEffect2 and leaves
            // centerID at 0.
            mGos[_leftID].transform.localPosition = mGos[_rightID].transform.localPosition - new Vector3(500, 0, 0);
            centerID = _leftID;

            // Only indices 0 to 2 change mBtnPos and the effects; any other index leaves both as
            // they were.
            if (centerID == 0)
            {
                mBtnPos = 0;
                SetEffect0();
            }
            else if (centerID == 1)
            {
                mBtnPos = 1;
                SetEffect1();
            }
            else if (centerID == 2)
            {
                mBtnPos = 2;
                SetEffect2();
            }

            centerID += 1;
            if (centerID > mGos.Count - 1)
            {
                centerID = 0;
            }
        }
    }

    void RightBtn(GameObject go)
    {
        if (transform != null)
        {
            SuitgiftbagController.getInstance().ReseTime();
            mXPos -= 500;
            iTween.MoveTo(mGrid1.gameObject, iTween.Hash("x", mXPos, "time", 1, "islocal", true));

            // Here centerID is the bag coming in from the right: it is placed 500 right of the bag
            // before it, which changes nothing if it is already there, and becomes centred.
            int _leftID = centerID - 1;
            if (_leftID < 0) { _leftID = mGos.Count - 1; }
            int _rightID = centerID;
            if (_rightID > mGos.Count - 1) { _rightID = 0; }
            mGos[_rightID].transform.localPosition = mGos[_leftID].transform.localPosition + new Vector3(500, 0, 0);

            if (centerID == 0)
            {
                mBtnPos = 0;
                SetEffect0();
            }
            else if (centerID == 1)
            {
                mBtnPos = 1;
               SetEffect1();
            }
            else if (centerID == 2)
            {
                mBtnPos = 2;
                SetEffect2();
            }

            // For three bags this maps the centred index c to the next one: 1 gives 2, 2 gives 0,
            // 0 gives 1. From the start, one right click centres bag 1 and leaves centerID 2; the
            // third click moves bag 0 to 1500 and centres it at mXPos -1500.
            centerID -= 1;
            if (centerID == 1)
            {
                centerID = 0;
            }
            else if (centerID == 0)
            {
                centerID = mGos.Count - 1;
            }
            else if (centerID < 0)
            {
                centerID = mGos.Count - 2;
            }
        }
    }
    //充值
    private void OnPayCallBack(object obj)
    {
        // The payload is cast to string; only the product id that ShopBtn passes to Pay leads to
        // Confirm.
        string productid = (string)(obj);
        if (productid == "10023")
        {
            Confirm();
        }
    }

    void ShopBtn(GameObject go)
    {
        RENBENEXGame.Pay("10023");
    }

    /// <summary>
    /// mBtnPos 0, 1 and 2 select charge data 1024, 1025 and 1026, and any other value grants
    /// nothing. Each branch splits the items string on ';' into entries and each entry on ',' into
    /// type, id and num, e.g. "2,5,100" gives type 2, id 5, num 100.
    /// </summary>
    void Confirm()
    {
        if (mBtnPos == 0)
        {
            mChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1024);
            mStr = mChargeData.items;
            mArrs = mStr.Split(';');
            mGifts.Clear();
            // All entries are parsed before any is granted, so an entry int.Parse rejects, such as
            // an empty one after a trailing ';', or one with fewer than three fields throws before
            // anything is granted.
            foreach (string _Rewards in mArrs)
            {
                CarbonReward _reward = new CarbonReward();
                string[] vecInfo = _Rewards.Split(',');
                _reward.type = int.Parse(vecInfo[0]);
                _reward.id = int.Parse(vecInfo[1]);
                _reward.num = int.Parse(vecInfo[2]);
                mGifts.Add(_reward);
            }
            // mGifts holds one reward per split entry, so indexing it up to mArrs.Length stays in
            // range.
            for (int i = 0; i < mArrs.Length; i++)
            {
                mData = mGifts[i];
                // Types other than COIN, GOLD, ITEM and NPC grant nothing; coin and gold use only
                // num, NPC only id.
                if (mData.type == (int)EReward.COIN)
                {
                    ServiceManager.AddCoin(mData.num);
                }
                else if (mData.type == (int)EReward.GOLD)
                {
                    ServiceManager.AddGold(mData.num);
                }
                else if (mData.type == (int)EReward.ITEM)
                {
                    ServiceManager.AddItem(mData.id, mData.num);
                }
                else if (mData.type == (int)EReward.NPC)
                {
                    ServiceManager.AddNPC(mData.id);
                }
            }
        }
        else if (mBtnPos == 1)
        {
            mChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1025);
            mStr = mChargeData.items;
            mArrs = mStr.Split(';');
            mGifts.Clear();
            foreach (string _Rewards in mArrs)
            {
                CarbonReward _reward = new CarbonReward();
                string[] vecInfo = _Rewards.Split(',');
                _reward.type = int.Parse(vecInfo[0]);
                _reward.id = int.Parse(vecInfo[1]);
                _reward.num = int.Parse(vecInfo[2]);
                mGifts.Add(_reward);
            }
            for (int i = 0; i < mArrs.Length; i++)
            {
                mData = mGifts[i];
                if (mData.type == (int)EReward.COIN)
                {
                    ServiceManager.AddCoin(mData.num);
                }
                else if (mData.type == (int)EReward.GOLD)
                {
                    ServiceManager.AddGold(mData.num);
                }
                else if (mData.type == (int)EReward.ITEM)
                {
                    ServiceManager.AddItem(mData.id, mData.num);
                }
                else if (mData.type == (int)EReward.NPC)
                {
                    ServiceManager.AddNPC(mData.id);
                }
            }
        }
        else if (mBtnPos == 2)
        {
            mChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1026);
            mStr = mChargeData.items;
            mArrs = mStr.Split(';');
            mGifts.Clear();
            foreach (string _Rewards in mArrs)
            {
                CarbonReward _reward = new CarbonReward();
                string[] vecInfo = _Rewards.Split(',');
                _reward.type = int.Parse(vecInfo[0]);
                _reward.id = int.Parse(vecInfo[1]);
                _reward.num = int.Parse(vecInfo[2]);
                mGifts.Add(_reward);
            }
            for (int i = 0; i < mArrs.Length; i++)
            {
                mData = mGifts[i];
                if (mData.type == (int)EReward.COIN)
                {
                    ServiceManager.AddCoin(mData.num);
                }
                else if (mData.type == (int)EReward.GOLD)
                {
                    ServiceManager.AddGold(mData.num);
                }
                else if (mData.type == (int)EReward.ITEM)
                {
                    ServiceManager.AddItem(mData.id, mData.num);
                }
                else if (mData.type == (int)EReward.NPC)
                {
                    ServiceManager.AddNPC(mData.id);
                }
            }
        }
    }

    void CloseBtn(GameObject go)
    {
        UIManager.CloseUI(UIPath);
    }

    public override void Destroy()
    {
        // Listeners are removed before base.Destroy, and the mono is nulled after unregistering so
        // a repeat call skips it.
        RemoveListener();
        if (mSuitGiftMono != null)
        {
            SceneScriptManager.UnReg(mSuitGiftMono);
            mSuitGiftMono = null;
        }
        base.Destroy();
    }
}
