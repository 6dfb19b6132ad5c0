/*
 * Fills one VIP tier page of the shop from config data and handles buying that tier. The static
 * factory stores the tier number and the root object, then Init finds child widgets by path and
 * calls Reuse. Reuse sets the level sprites and the price or maxed-out text. It also fills the
 * hero preview with its stars and power digits, and seven reward slots keyed "tier-slot". Clicking
 * a slot opens a detail panel, the buy button starts a payment, and a pay callback that matches
 * this tier's pay id raises the player's VIP level and fires refresh events.
 */
using UnityEngine;


public class DetailShopVip
{
    GameObject root;
    /// <summary>
    /// VIP tier number this page shows. It is used in sprite names ("v0" + data) and as the prefix
    /// of config keys, e.g. tier 3 slot 1 is "3-1".
    /// </summary>
    int data;

    UISprite mVipLv;
    UISprite mVipLv2;
    Transform mTcom;
    Transform mBecome;
    UILabel mBecomelabel;
    UISprite mBecomeSprite;
    /// <summary>
    /// Player's VIP level, read in Reuse. Confirm uses it as the start of the range of newly
    /// reached levels.
    /// </summary>
    int mcurrentlv;
    UISprite mNextlvpic;
    UISprite mNextlv;
    int mnextlv;
    AsynTexture mIconmodel;
    UILabel mRmbbg;
    UISprite mBtnFont1;
    UISprite mBtnFont2;
    Transform mBtnRmbPic;
    UISprite mBtnRmb1;
    UISprite mBtnRmb2;
    UISprite mBtnRmb3;
    UILabel mInfo;
    Transform mStar6;
    Transform mStar5;
    Transform mStar4;
    Transform mStar3;
    AsynTexture mRewardicon;
    UISprite mFrame;
    UISprite mFramebg;
    UILabel mRewardnum;
    /// <summary>
    /// Upgrade cost for this tier, assigned only when the player is below VIP 4. Otherwise it keeps
    /// its earlier value, which is zero on first use, and ChangeBtnFontPos still formats it.
    /// </summary>
    int mrmb;
    string reward;
    VipData vipdata;
    RewardInfoData rewardinfodata;
    ItemsData itemdata;

    GameObject mShopBtn;
    /// <summary>
    /// Five power digit sprites. Index 0 maps to child "num/4" and index 4 to "num/0", so the array
    /// runs opposite to the child names.
    /// </summary>
    UISprite[] mNum;
    AsynTexture t;
    GameObject mVipEffect;
    /// <summary>
    /// Config key "tier-slot" that an OpenTitle handler sets right before Title reads it.
    /// </summary>
    string mTemp;
    Transform mEffect;
    int mSortOrder;


    /// <summary>
    /// root and data must be set before Init, because Init and Reuse both read them.
    /// </summary>
    public static DetailShopVip CreateDetailShopVip(int _data,GameObject _root)
    {
        var temp = new DetailShopVip();
        temp.root=_root;
        temp.data = _data;
        temp.Init();
        return temp;
    }

    public void Init()
    {
        // Every widget is found by a fixed child path under root, so renaming or moving a child in
        // the prefab breaks Init.
        mTcom = root.transform.FindChild("tcom");
        mBecome = root.transform.FindChild("become");
        mBecomelabel = mBecome.transform.FindChild("Label").GetComponent<UILabel>();
        mBecomeSprite = mBecome.transform.FindChild("num").GetComponent<UISprite>();
        mVipLv = root.transform.FindChild("sbg/num").GetComponent<UISprite>();
        mVipLv2 = root.transform.FindChild("info/t/vipnum").GetComponent<UISprite>();
        mNextlvpic = root.transform.FindChild("tcom/nextnum/vip").GetComponent<UISprite>();
        mNextlv = root.transform.FindChild("tcom/nextnum/num").GetComponent<UISprite>();
        mRmbbg = root.transform.FindChild("tcom/table").GetComponent<UILabel>();
        mBtnRmbPic = root.transform.FindChild("tcom/btn/btn/tu");
        mBtnRmb1 = root.transform.FindChild("tcom/btn/btn/num1").GetComponent<UISprite>();
        mBtnRmb2 = root.transform.FindChild("tcom/btn/btn/num2").GetComponent<UISprite>();
        mBtnRmb3 = root.transform.FindChild("tcom/btn/btn/num3").GetComponent<UISprite>();
        mInfo = root.transform.FindChild("info/t/info").GetComponent<UILabel>();
        mIconmodel = root.transform.FindChild("reward/icon/icon").GetComponent<AsynTexture>();
        mShopBtn = root.transform.FindChild("tcom/btn/btn").gameObject;
        mVipEffect = root.transform.FindChild("Effect 1").gameObject;


        mStar6 = root.transform.FindChild("reward/panel/stars6");
        mStar5 = root.transform.FindChild("reward/panel/stars5");
        mStar4 = root.transform.FindChild("reward/panel/stars4");
        mStar3 = root.transform.FindChild("reward/panel/stars3");
        mNum = new UISprite[5];
        mNum[0] = root.transform.FindChild("reward/panel/num/4").GetComponent<UISprite>();
        mNum[1] = root.transform.FindChild("reward/panel/num/3").GetComponent<UISprite>();
        mNum[2] = root.transform.FindChild("reward/panel/num/2").GetComponent<UISprite>();
        mNum[3] = root.transform.FindChild("reward/panel/num/1").GetComponent<UISprite>();
        mNum[4] = root.transform.FindChild("reward/panel/num/0").GetComponent<UISprite>();

        // Same "Effect 1" child as mVipEffect. Reuse toggles it through one field or the other
        // depending on the branch.
        mEffect = root.transform.FindChild("Effect 1");

        mBtnRmbPic.gameObject.SetActive(false);
        // Reuse does all data binding, so it can be called again to refresh the page without
        // finding the widgets again. Listeners are added only once, below.
        Reuse();

        RiseventListener();
    }

    public void Reuse()
    {
        mSortOrder = VipController.getInstance().GetSortOeder();

        string str = TextItemManager.getInstance().GetText("diamondshoplabel2");
        mBecomelabel.text = str;
        mBecomeSprite.spriteName = "v0" + data;
        mVipLv.spriteName = "v0" + data;
        mVipLv2.spriteName = "v0" + data;
        mcurrentlv = ServiceManager.ServiceScene.GetMainRole().GetVip();
        // At VIP 4 or above the buy button, next-level sprites and effect are hidden and a fixed
        // label replaces the price, whatever tier this page shows.
        if (mcurrentlv >= 4)
        {
            mShopBtn.SetActive(false);
            mNextlvpic.gameObject.SetActive(false);
            mNextlv.gameObject.SetActive(false);
            mVipEffect.SetActive(false);
            mTcom.gameObject.SetActive(true);
            mBecome.gameObject.SetActive(false);
            mRmbbg.spacingX = 1;
            mRmbbg.fontSize = 25;
            mRmbbg.color = new Color(255, 255, 0, 255);
            mRmbbg.transform.localPosition = new Vector3(290, 165, 0);
            string str2 = TextItemManager.getInstance().GetText("viplabel2");
            mRmbbg.text = str2;
        }
        else
        {
            // If the player has already reached this tier, the "become" badge replaces the price
            // block. For example, a player at VIP 2 gets the badge on the tier 1 page, but the
            // price block and effect on the tier 3 page.
            if (mcurrentlv>=data)
            {
                mTcom.gameObject.SetActive(false);
                mEffect.gameObject.SetActive(false);
                mBecome.gameObject.SetActive(true);
            }
            else
            {
                mTcom.gameObject.SetActive(true);
                mEffect.gameObject.SetActive(true);
                mBecome.gameObject.SetActive(false);
            }
  
            mnextlv = mcurrentlv + 1;

            // The shown price is this page's tier cost, formatted into the diamondshoplabel1 text.
            var temp = ConfigManager.Instance.VipConfigClass.GetVipUpCostMonwy(data);
            var tempmcur = ConfigManager.Instance.VipConfigClass.GetVipUpCostMonwy(mcurrentlv);
            mrmb = temp;

            string str1 = TextItemManager.getInstance().GetText("diamondshoplabel1");
            mRmbbg.text = string.Format(str1, mrmb);


            mNextlv.spriteName = "v0" +data;
        }

        // Runs in both branches, so in the VIP 4+ branch it works from whatever mrmb already
        // holds.
        ChangeBtnFontPos(null);

        rewardinfodata = ConfigManager.Instance.VipConfigClass.GetRewardInfoData(data);

        // Config descriptions store line breaks as a backslash followed by n. Replace turns these
        // into real newlines for the label.
        mInfo.text = rewardinfodata.desc.Replace("\\n", "\n");
      
        // Slot 8 of a tier holds the hero reward. Its item1 is used as a hero id, which feeds the
        // preview icon, the star row (from quality) and the power digits.
        string str22 = data + "-" + 8;
        vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(str22);
        var vipheroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(vipdata.item1);
        mIconmodel.SetData(vipheroData.modelicon, Vector3.one);
        int quality = vipheroData.quality;
        ShowStar(quality);
        int FightPowerNum = LHelp.GetHeroPower(vipheroData.attack,vipheroData.hp);
        // "gj" is the sprite name prefix each power digit is appended to.
        SetText("gj", LabelHelp.ParseNum(FightPowerNum));

        
        // Slots 1 to 7 are item rewards, each with its widgets under info/d/<i>. After the loop,
        // vipdata, mRewardicon, mFrame, mFramebg and mRewardnum hold slot 7's values.
        for (int i = 1; i < 8;i++ )
        {
            reward = data + "-" + i;
            vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(reward);
            mRewardicon = root.transform.FindChild("info/d/" + i+"/icon").GetComponent<AsynTexture>();
            mFrame = root.transform.FindChild("info/d/" + i + "/kuang").GetComponent<UISprite>();
            mFramebg = root.transform.FindChild("info/d/" + i + "/kuangbg").GetComponent<UISprite>();
            // item1 of 1 or 2 gets a fixed icon with quality-3 frames. 4000007 is looked up in the
            // occ config. Any other value is treated as an id in the items config.
            if (vipdata.item1==1)
            {
                string st = "force/icons/item/gold";
                mRewardicon.SetData(st, Vector3.one);
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);
            }
            else if (vipdata.item1 == 2)
            {
                string st = "force/icons/item/coin";
                mRewardicon.SetData(st, Vector3.one);
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);
            }
            else if (vipdata.item1 == 4000007)
            {
                var occ = ConfigManager.Instance.OccConfigClass.GetOccData(vipdata.item1);
                mRewardicon.SetData(occ.icon, Vector3.one);
                int quality1 = occ.quality;
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(quality1);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(quality1);
            }
            else
            {
                itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(vipdata.item1);
                mRewardicon.SetData(itemdata.icon, Vector3.one);
                int quality1 = itemdata.quality;
                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(quality1);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(quality1);
            }

            mRewardnum = root.transform.FindChild("info/d/" + i + "/num").GetComponent<UILabel>();
            // The amount shown is the slot's num from config.
            mRewardnum.text = vipdata.num + "";

        }

    }

    /// <summary>
    /// Names and positions the price digit sprites on the buy button by the number of characters in
    /// mrmb's decimal text. Four or more characters match no branch, so nothing changes.
    /// </summary>
    void ChangeBtnFontPos(object go)
    {
        if (mrmb.ToString().Length==1)
        {
            mBtnRmbPic.localPosition = new Vector3(-35, 0, 0);
            mBtnRmb1.transform.localPosition = new Vector3(-10, 0, 0);
            mBtnRmb1.gameObject.SetActive(false);
            mBtnRmb2.gameObject.SetActive(false);
            mBtnRmb3.gameObject.SetActive(false);
            mBtnRmb1.spriteName = "v0" + mrmb;
        }
        else if (mrmb.ToString().Length == 2)
        {
            mBtnRmbPic.localPosition = new Vector3(-45, 0, 0);
            mBtnRmb1.transform.localPosition = new Vector3(-25, 0, 0);
            mBtnRmb2.transform.localPosition = new Vector3(-5, 0, 0);
            mBtnRmb1.gameObject.SetActive(false);
            mBtnRmb2.gameObject.SetActive(false);
            mBtnRmb3.gameObject.SetActive(false);
            // Example: mrmb 68 gives a = 6 and b = 8, so the sprites are "v06" and "v08".
            int a = mrmb / 10;
            int b = mrmb % 10;
            mBtnRmb1.spriteName = "v0" + a;
            mBtnRmb2.spriteName = "v0" + b;
        }
        else if (mrmb.ToString().Length == 3)
        {
            mBtnRmb1.gameObject.SetActive(false);
            mBtnRmb2.gameObject.SetActive(false);
            mBtnRmb3.gameObject.SetActive(false);
            // Example: mrmb 328 gives a = 3, b = (328 - 300) / 10 = 2, and c = 8.
            int a = mrmb / 100;
            int b = (mrmb - a * 100) / 10;
            int c = mrmb % 10;
            mBtnRmb1.spriteName = "v0" + a;
            mBtnRmb2.spriteName = "v0" + b;
            mBtnRmb3.spriteName = "v0" + c;
        }

    }

    /// <summary>
    /// Scans from index 4 down and hides each slot whose digit parses to zero, stopping at the
    /// first nonzero digit. Every slot still active then gets sprite head + digit. For example,
    /// nums "5","2","1","0","0" hides slots 4 and 3 and shows gj5, gj2 and gj1. num.nums needs at
    /// least five numeric strings, or the indexing or int.Parse throws.
    /// </summary>
    public void SetText(string head,NumHelp num)
    {
        for (int i = 4; i >= 0;i-- )
        {
            if (int.Parse(num.nums[i]) == 0)
            {
                mNum[i].gameObject.SetActive(false);
            }
            else
            {
                break;
            }
        }
        for (int i = 0; i <= 4;i++ )
        {
            if (mNum[i].gameObject.activeSelf)
            {
                mNum[i].spriteName = head + num.nums[i];
            }
        }
    }

    /// <summary>
    /// Shows only the star row matching the quality. A value outside 3 to 6 leaves all four rows as
    /// they were.
    /// </summary>
    void ShowStar(int starnum)
    {
        switch (starnum)
        {
            case 3:
                mStar3.gameObject.SetActive(true);
                mStar4.gameObject.SetActive(false);
                mStar5.gameObject.SetActive(false);
                mStar6.gameObject.SetActive(false);
                break;
            case 4:
                mStar3.gameObject.SetActive(false);
                mStar4.gameObject.SetActive(true);
                mStar5.gameObject.SetActive(false);
                mStar6.gameObject.SetActive(false);
                break;
            case 5:
                mStar3.gameObject.SetActive(false);
                mStar4.gameObject.SetActive(false);
                mStar5.gameObject.SetActive(true);
                mStar6.gameObject.SetActive(false);
                break;
            case 6:
                mStar3.gameObject.SetActive(false);
                mStar4.gameObject.SetActive(false);
                mStar5.gameObject.SetActive(false);
                mStar6.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Each reward icon gets its own handler, so the slot number reaches Title through mTemp. The
    /// pay callback is a global listener that stays registered until RemoveListener runs from
    /// Destory.
    /// </summary>
    void RiseventListener()
    {
        UIEventListener.Get(mShopBtn).onClick = ShopVipBtn;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 1 + "/icon").gameObject).onClick = OpenTitle1;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 2 + "/icon").gameObject).onClick = OpenTitle2;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 3 + "/icon").gameObject).onClick = OpenTitle3;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 4 + "/icon").gameObject).onClick = OpenTitle4;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 5 + "/icon").gameObject).onClick = OpenTitle5;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 6 + "/icon").gameObject).onClick = OpenTitle6;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 7 + "/icon").gameObject).onClick = OpenTitle7;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }
    void RemoveListener()
    {
        UIEventListener.Get(mShopBtn).onClick = null;
        UIEventListener.Get(mRewardicon.gameObject).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void OpenTitle1(GameObject go)
    {
        mTemp = data + "-" + 1;
        Title();
    }
    void OpenTitle2(GameObject go)
    {
        mTemp = data + "-" + 2;
        Title();
    }
    void OpenTitle3(GameObject go)
    {
        mTemp = data + "-" + 3;
        Title();
    }
    void OpenTitle4(GameObject go)
    {
        mTemp = data + "-" + 4;
        Title();
    }
    void OpenTitle5(GameObject go)
    {
        mTemp = data + "-" + 5;
        Title();
    }
    void OpenTitle6(GameObject go)
    {
        mTemp = data + "-" + 6;
        Title();
    }
    void OpenTitle7(GameObject go)
    {
        mTemp = data + "-" + 7;
        Title();
    }
    /// <summary>
    /// Opens a detail panel for the slot in mTemp. Ids 1 and 2 pass the amount with types 3 and 2.
    /// 4000007 passes the id with type 4. Other ids go to the equipment panel when the item type is
    /// 2, and to the prop panel with type 1 otherwise. SetType and SetData run before InitUi.
    /// </summary>
    void Title()
    {
        VipData vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(mTemp);
        if (vipdata.item1 == 1)
        {
            PropDetailController.getInstance().SetType(3);
            PropDetailController.getInstance().SetData(vipdata.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (vipdata.item1 == 2)
        {
            PropDetailController.getInstance().SetType(2);
            PropDetailController.getInstance().SetData(vipdata.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (vipdata.item1 == 4000007)
        {
            PropDetailController.getInstance().SetType(4);
            PropDetailController.getInstance().SetData(vipdata.item1);
            PropDetailController.getInstance().InitUi();
        }
        else
        {
            itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(vipdata.item1);
            if (itemdata.type == 2)
            {
                EquitmentDetailController.getInstance().SetType(4);
                EquitmentDetailController.getInstance().SetData(itemdata.id);
                EquitmentDetailController.getInstance().InitUi();
            }
            else
            {
                PropDetailController.getInstance().SetType(1);
                PropDetailController.getInstance().SetData(itemdata.id);
                PropDetailController.getInstance().InitUi();
            }
            
        }
    }

    /// <summary>
    /// Every page instance receives every pay callback, so comparing pay ids picks the page whose
    /// reward was bought. The payload must be a string, or the cast throws.
    /// </summary>
    void OnPayCallBack(object obj)
    {
            string result = (string)obj;
            if (result == rewardinfodata.payid)
            {
                Confirm();
            }
    }

    /// <summary>
    /// This only starts the payment. The level change waits for Confirm, which runs when the
    /// matching callback arrives.
    /// </summary>
    void ShopVipBtn(GameObject go)
    {
         RENBENEXGame.Pay(rewardinfodata.payid);
    }
    /// <summary>
    /// Sets the player's VIP to this tier, reads it back, and sends the slot-8 reward id of each
    /// level above the old one to VipController. For example, going from old level 1 to level 3
    /// sends the ids from "2-8" and "3-8"; the old level itself is skipped. It then dispatches the
    /// hero panel event with the tier and a UI refresh with code 12.
    /// </summary>
    void Confirm()
    {
        ServiceManager.ServiceScene.GetMainRole().SetVip(data);

        int chargelv = ServiceManager.ServiceScene.GetMainRole().GetVip();
        for (int i = mcurrentlv; i <= chargelv;i++)
        {
            if (i!=mcurrentlv)
            {

                string str22 = i + "-" + 8;
                vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(str22);
                VipController.getInstance().Setliatid(vipdata.item1);
               
            }
        }

        IClientEventManager.ClientDispatcher.DispatchEvent("Event_ShowGetHeroPanel", data);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 12);

    }
    void Cancel()
    {
    }

    /// <summary>
    /// Removes the listeners and drops the widget and config references. The instance is not meant
    /// to be used afterwards.
    /// </summary>
    public void Destory()
    {
        RemoveListener();

        root = null;

        mVipLv  =null;
        mVipLv2  =null;
        mNextlvpic  =null;
        mNextlv  =null;
        mIconmodel  =null;
        mRmbbg  =null;
        mBtnRmb1  =null;
        mBtnRmb2  =null;
        mInfo  =null;

        mStar6  =null;
        mStar5  =null;
        mStar4  =null;
        mStar3  =null;
        mRewardicon  =null;
        mFrame  =null;
        mFramebg  =null;
        mRewardnum  =null;
        vipdata  =null;
        rewardinfodata  =null;
        itemdata  =null;
        mShopBtn  =null;
        mNum  =null;
        t = null;

        mVipEffect = null;
    }
}
