/*
 * Drives the main city screen. InitUI looks up every button and label under the view's transform
 * and fills currency, name, VIP, power and icon from the main role. It then hooks client events
 * and click handlers, most of which open another controller's UI. A three-slot hero carousel turns
 * the scene pivot "Scene/center" in 120-degree steps: index holds the front slot, and isChange
 * blocks further input until Resume runs after the turn. MainCityMono, set up by ShowLevel, keeps
 * a level label above each hero. Destroy undoes these registrations: it unregisters the mono,
 * removes every listener and clears the online timer callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIMainCity:UIBase
{

    GameObject mBackPack;
    GameObject mShop;
    GameObject mAdjustments;
    GameObject mSignin;
    GameObject mGoldShop;
    GameObject mDiamondShop;
    GameObject mVip;
    GameObject mTasks;
    GameObject mOnline;
    UILabel mOnlineLabel;
    GameObject mBtnFight;
    GameObject mFormation;
    GameObject mLottery;
    GameObject mCompose;
    GameObject mNoviceBack;
    GameObject mGrownup;
    GameObject mSuitGift;

    GameObject mGameLabel;
    GameObject mHeroHint;
    UILabel mCoinLabel;
    UILabel mGoldLabel;
    UILabel mUserNameLabel;
    UISprite mVipSprite;
    UILabel mUserFightLabel;
    AsynTexture mUserIcon;
    UISprite mUserIconBg;
    ParticleSystem mClickPs;
    MainCityMono mMainCityMono;


    public UIMainCity()
    {
    }
    public override void OnInit()
    {
        base.OnInit();

        InitUI();
    }
    void InitUI()
    {
        // These paths are fixed relative to the view root. If a prefab child is renamed or moved,
        // FindChild finds nothing and the .gameObject or GetComponent call after it throws, so the
        // prefab and these strings must change together.
        mBackPack = transform.FindChild("content/LB/content/items01/pic").gameObject;
        mShop = transform.FindChild("content/LC/content/items03/pic").gameObject;
        mAdjustments = transform.FindChild("content/RT/content/items02/setup").gameObject;
        mSignin = transform.FindChild("content/RC/content/items01/pic").gameObject;
        mBtnFight = transform.FindChild("content/RB/content/items02").gameObject;
        mGoldShop = transform.FindChild("content/CT/content/golditems/addsz").gameObject;
        mDiamondShop = transform.FindChild("content/CT/content/diamondsitems/addsz").gameObject;
        mVip = transform.FindChild("content/LC/content/items01/pic").gameObject;
        mTasks = transform.FindChild("content/RC/content/items03/pic").gameObject;
        mOnline = transform.FindChild("content/RC/content/items04/pic").gameObject;
        mOnlineLabel = transform.FindChild("content/RC/content/items04/Label").GetComponent<UILabel>();
        mFormation = transform.FindChild("content/LB/content/items02/pic").gameObject;
        mUserNameLabel = transform.FindChild("content/LT/content/hero/heroname/label").GetComponent<UILabel>();
        mVipSprite = transform.FindChild("content/LT/content/hero/heroname/vipnum").GetComponent<UISprite>();
        mUserFightLabel = transform.FindChild("content/LT/content/hero/herofighting/label").GetComponent<UILabel>();
        mUserIcon = transform.FindChild("content/LT/content/hero/rolepic").GetComponent<AsynTexture>();
        mUserIconBg = transform.FindChild("content/LT/content/hero/kuangpic").GetComponent<UISprite>();
        mCoinLabel = transform.FindChild("content/CT/content/golditems/txt").GetComponent<UILabel>();
        mGoldLabel = transform.FindChild("content/CT/content/diamondsitems/txt").GetComponent<UILabel>();
        mLottery = transform.FindChild("content/LC/content/items02/pic").gameObject;
        mCompose = transform.FindChild("content/LB/content/items03/pic").gameObject;
        mGrownup = transform.FindChild("content/LB/content/items06/pic").gameObject;
        mNoviceBack = transform.FindChild("content/LB/content/items07/pic").gameObject;
        mSuitGift = transform.FindChild("content/LB/content/items08/pic").gameObject;
        mGameLabel = transform.FindChild("content/LB/content/items05/pic").gameObject;
        mHeroClickLeft = transform.FindChild("content/CC/content/2").gameObject;
        mHeroClickCenter = transform.FindChild("content/CC/content/0").gameObject;
        mHeroClickRight = transform.FindChild("content/CC/content/1").gameObject;
        mHeroHint = transform.FindChild("content/CC/content/hint").gameObject;
        // The lightning particle under the fight button is played on each fight click before the
        // fight UI opens.
        mClickPs = transform.FindChild("content/RB/content/items02/Effect/dian ji/shandian").GetComponent<ParticleSystem>();

        // The carousel hint stays hidden until a tap or a finished turn lands on a slot whose role
        // name contains "left".
        mHeroHint.SetActive(false);
        int coin = ServiceManager.ServiceScene.GetMainRole().GetCoin();
        mCoinLabel.text = IHelp.GetNumFormat(coin);
        int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
        mGoldLabel.text = IHelp.GetNumFormat(gold);

        NpcObject mainHeroNpc = ServiceManager.ServiceScene.GetMainRole().GetMainHeroNpc();
        // When the role has no main hero yet, a default one is built and added before the hero
        // data is read. It has fight and formation flags of 1, level 1 and the fixed npcId shown.
        // It is added both to the role and through ServiceManager, and it becomes the main hero
        // used below.
        if (mainHeroNpc == null)
        {
            NpcObject tNpc = new NpcObject();
            tNpc.id = ServiceManager.ServiceScene.GetRandomNpcId();
            tNpc.isFight = 1;
            tNpc.isFormation = 1;
            tNpc.npcId = 3000015;
            tNpc.level = 1;
            tNpc.isBaby = 0;
            ServiceManager.ServiceScene.GetMainRole().AddNpcs(tNpc);
            ServiceManager.InsertNpcInfo(tNpc);
            mainHeroNpc = tNpc;

        }
        Debug.LogError(mainHeroNpc);
        // Name and frame come from the hero config row for the main hero's npcId. The frame sprite
        // name is chosen from that row's quality.
        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mainHeroNpc.npcId);
        mUserNameLabel.text = data.name;
        mUserIconBg.spriteName = LHelp.GetFrameSpriteNameByQuality(data.quality);
        // The sprite name is "v0" followed by the VIP number, so VIP 3 gives "v03" and VIP 12
        // gives "v012".
        mVipSprite.spriteName = "v0" + ServiceManager.ServiceScene.GetMainRole().GetVip();
        mUserFightLabel.text = ServiceManager.ServiceScene.GetMainRole().GetUserPower() + string.Empty;
        string path = ServiceManager.ServiceScene.GetMainRole().GetIconPath();
        mUserIcon.SetData(path, Vector3.one);
        // Listeners are hooked only after every field above is assigned, because the handlers
        // write to those labels and objects.
        RisEventListener();

        bool isPve = FightManager.GetInstance().GetPve();
        // When the screen is reached with the PVE flag set, the carbon UI is reopened and the flag
        // is cleared, so this happens once per return.
        if (isPve)
        {
            CarbonController.getInstance().InitUI();
            FightManager.GetInstance().SetPve(false);
        }
        ShowOnlineAward();

        bool isfirstLoad = MainCityController.isfirstToMain;
        // The static first-visit flag is cleared before the gift shop opens, so the gift shop pops
        // up only on the first entry when the suit charge switch is 1.
        if (isfirstLoad)
        {
            MainCityController.isfirstToMain = false;
            if (GameConfig.GetChargeSuit() == 1)
            {
                GiftShoppingController.getInstance().SetGiftShopTab(1024);
                GiftShoppingController.getInstance().InitUI();
            }
        }
        // The suit gift entry (its parent object) is hidden when all four charge switches are 0.
        // OnClickSuitGift applies the same test in reverse.
        if (GameConfig.GetChargeNewUser() == 0 && GameConfig.GetChargeLucky() == 0 && GameConfig.GetChargeSuperSkill() == 0 && GameConfig.GetChargeSuit() == 0)
        {
            mSuitGift.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the current remaining time once, then registers OnlineTimerCallBack so the controller
    /// can refresh the label. Destroy passes null to the controller again.
    /// </summary>
    private void ShowOnlineAward()
    {
        int time = OnlineAwardController.getInstance().GetTime();
        string timeStr = IHelp.GetTimeFormal(time);
        mOnlineLabel.text = timeStr;
        OnlineAwardController.getInstance().SetTimerCallBack(OnlineTimerCallBack);
    }

    private void OnlineTimerCallBack()
    {
        int time = OnlineAwardController.getInstance().GetTime();
        string timeStr = IHelp.GetTimeFormal(time);
        mOnlineLabel.text = timeStr;
    }


    /// <summary>
    /// Runs on "Event_OccChange". It re-reads the main hero and reloads icon, name and frame from
    /// its config row. ClearData runs before SetData so the previous texture is dropped first.
    /// </summary>
    private void OnOccChange(object obj)
    {
        NpcObject mainHeroNpc = ServiceManager.ServiceScene.GetMainRole().GetMainHeroNpc();
        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mainHeroNpc.npcId);
        string path = data.icon;
        mUserIcon.ClearData();
        mUserIcon.SetData(path, Vector3.one);
        mUserNameLabel.text = data.name;
        mUserIconBg.spriteName = LHelp.GetFrameSpriteNameByQuality(data.quality);
    }
    /// <summary>
    /// The power is turned into a string by appending string.Empty.
    /// </summary>
    private void OnPowerChange(object obj)
    {
        mUserFightLabel.text = ServiceManager.ServiceScene.GetMainRole().GetUserPower() + string.Empty;
    }
    private void OnVipChange(object obj)
    {
        mVipSprite.spriteName = "v0" + ServiceManager.ServiceScene.GetMainRole().GetVip();
    }
    /// <summary>
    /// Adds an NPC through ServiceManager for every hero id in the hero config, one call per id.
    /// </summary>
    private void GetVipPower(GameObject go)
    {
        List<int> list = ConfigManager.Instance.HeroConfigClass.GetAllHeroId();
        for (int i = 0; i < list.Count; i++)
        {
            ServiceManager.AddNPC(list[i]);
        }     
    }
    /// <summary>
    /// Each client event added here must be removed in RemoveListener with the same name string and
    /// the same handler.
    /// </summary>
    void RisEventListener()
    {
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PowerChange", OnPowerChange);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_OccChange", OnOccChange);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_VipChange", OnVipChange);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_MainPropertyChange", GetMoney);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_MainCityRoleLoadOver", SetTarget);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_QuitGame", OnQuitGame);

        UIEventListener.Get(mBtnFight).onClick = OnClickFight;
        UIEventListener.Get(mBackPack).onClick = OnClickKanpsack;
        UIEventListener.Get(mShop).onClick = OnClickShop;
        UIEventListener.Get(mAdjustments).onClick = OnClickAdjustmetns;
        UIEventListener.Get(mSignin).onClick = OnClickSignin;
        UIEventListener.Get(mGoldShop).onClick = OnClickGoldShop;
        UIEventListener.Get(mDiamondShop).onClick = OnClickDiamondShop;
        UIEventListener.Get(mVip).onClick = OnClickVip;
        UIEventListener.Get(mTasks).onClick = OnClickTasks;
        UIEventListener.Get(mOnline).onClick = OnClickOnline;
        UIEventListener.Get(mFormation).onClick = OnClickFormation;
        UIEventListener.Get(mLottery).onClick = OnClickLottery;
        UIEventListener.Get(mCompose).onClick = OnClickCompose;
        UIEventListener.Get(mGrownup).onClick = OnClickGrownUp;

        UIEventListener.Get(mHeroClickLeft).onClick = ClickLeft;
        UIEventListener.Get(mHeroClickCenter).onClick = ClickCenter;
        UIEventListener.Get(mHeroClickRight).onClick = ClickRight;
        // The center hotspot carries both handlers: a tap goes to ClickCenter, and a press and
        // release go to OnPressCenter for swipe detection.
        UIEventListener.Get(mHeroClickCenter).onPress = OnPressCenter;
        UIEventListener.Get(mHeroHint).onClick = OnClickHint;
        UIEventListener.Get(mNoviceBack).onClick = OnClickNovicePack;
        UIEventListener.Get(mSuitGift).onClick = OnClickSuitGift;
        UIEventListener.Get(mGameLabel).onClick = OnClickFightLabel;
    }
    void RemoveListener()
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PowerChange", OnPowerChange);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_VipChange", OnVipChange);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_OccChange", OnOccChange);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainPropertyChange", GetMoney);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainCityRoleLoadOver", SetTarget);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_QuitGame", OnQuitGame);

        UIEventListener.Get(mBtnFight).onClick = null;
        UIEventListener.Get(mBackPack.gameObject).onClick = null;
        UIEventListener.Get(mShop.gameObject).onClick = null;
        UIEventListener.Get(mAdjustments.gameObject).onClick = null;
        UIEventListener.Get(mSignin).onClick = null;
        UIEventListener.Get(mGoldShop).onClick = null;
        UIEventListener.Get(mDiamondShop).onClick = null;
        UIEventListener.Get(mVip).onClick = null;
        UIEventListener.Get(mTasks).onClick = null;
        UIEventListener.Get(mOnline).onClick = null;
        UIEventListener.Get(mFormation).onClick = null;
        UIEventListener.Get(mLottery).onClick = null;
        UIEventListener.Get(mCompose).onClick = null;
        UIEventListener.Get(mGrownup).onClick = null;
        UIEventListener.Get(mHeroClickLeft).onClick = null;
        UIEventListener.Get(mHeroClickCenter).onClick = null;
        UIEventListener.Get(mHeroClickRight).onClick = null;
        UIEventListener.Get(mHeroClickCenter).onPress = null;
        UIEventListener.Get(mHeroHint).onClick = null;
        UIEventListener.Get(mNoviceBack).onClick = null;
        UIEventListener.Get(mSuitGift).onClick = null;
        UIEventListener.Get(mGameLabel).onClick = null;
    }
    /// <summary>
    /// When the super charge switch is 1, quitting opens the end novice package UI instead of
    /// calling the SDK exit.
    /// </summary>
    private void OnQuitGame(object obj)
    {
        if (GameConfig.GetChargeSuper() == 1)
        {
            EndNovicePackageController.getInstance().InitUI();
        }
        else
        {
            CSharpRoot.Instance.SdkExit();
        }
    }
    /// <summary>
    /// Runs on "Event_MainPropertyChange" and rewrites both currency labels from the main role.
    /// </summary>
    private void GetMoney(object ary)
    {
        //显示两种货币
        int coin = ServiceManager.ServiceScene.GetMainRole().GetCoin();
        mCoinLabel.text = IHelp.GetNumFormat(coin);
        int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
        mGoldLabel.text = IHelp.GetNumFormat(gold);
    }
    /// <summary>
    /// The particle plays at once, and the carbon UI opens after a 0.2 second delay through
    /// SceneScriptManager.DelayCall.
    /// </summary>
    void OnClickFight(GameObject go)
    {
        mClickPs.Play();
        SceneScriptManager.DelayCall(0.2f, DelayOpenFight);
    }

    void DelayOpenFight()
    {
        // The delayed call does nothing if the view's transform is gone by the time it runs.
        if (transform == null)
        {
            return;
        }
        CarbonController.getInstance().InitUI();
    }
    //打开背包
    void OnClickKanpsack(GameObject go)
    {
        BackpackController.getInstance().InitUi();
    }
    //打开商店
    void OnClickShop(GameObject go)
    {
        // Setflay(1) is set before InitUI. OnClickHint opens the same shop with Setflay(2).
        ShopController.getInstance().Setflay(1);
        ShopController.getInstance().InitUI();
    }
    //打开设置
    void OnClickAdjustmetns(GameObject go)
    {
        AdjustmentsController.getInstance().InitUi();
    }
    //签到
    void OnClickSignin(GameObject go)
    {
        SigninController.getInstance().InitUI();
    }
    //金币商城
    void OnClickGoldShop(GameObject go)
    {
        GoldShopController.getInstance().InitUi();
    }
    //钻石商城
    void OnClickDiamondShop(GameObject go)
    {
        DiamondShopController.getInstance().InitUi();
    }
    //VIP
    void OnClickVip(GameObject go)
    {
        VipController.getInstance().InitUI();
    }
    //日常任务
    void OnClickTasks(GameObject go)
    {
        TasksController.getInstance().InitUi();
    }
    //在线奖励
    void OnClickOnline(GameObject go)
    {
        // A time of 0 or less opens the online award UI. Otherwise a charge offer may open, but
        // only when the coin-online switch is not 0. Charge type 1 opens NotDiamondshop with type
        // 2, type 2 opens the gold shop, and any other type does nothing.
        int time = OnlineAwardController.getInstance().GetTime();
        if (time <= 0)
        {
            OnlineAwardController.getInstance().InitUI();
        }
        else
        {
            if (GameConfig.GetChargeCoinOnline() == 0)
            {
                return;
            }
            if (GameConfig.GetChargeType() == 1)
            {
                NotDiamondshopController.getInstance().SetType(2);
                NotDiamondshopController.getInstance().InitUI();
            }
            else if (GameConfig.GetChargeType() == 2)
            {
                GoldShopController.getInstance().InitUi();
            }
        }
    }
    //布阵
    void OnClickFormation(GameObject go)
    {
        TeamFormationController.getInstance().InitUI();
    }
    //抽奖
    void OnClickLottery(GameObject go)
    {
        LotteryController.getInstance().InitUI();
    }
    //合成
    void OnClickCompose(GameObject go)
    {
        ComposeController.getInstance().InitUI();
    }
    //转职
    void OnClickGrownUp(GameObject go)
    {
        // SetGetInType(2) is set before InitUI opens the hero info UI.
        HeroInfoController.getInstance().SetGetInType(2);
        HeroInfoController.getInstance().InitUI();
    }
    //新手礼包
    void OnClickNovicePack(GameObject go)
    {
        NovicePackageController.getInstance().InitUI();
    }
    //套餐礼包
    void OnClickSuitGift(GameObject go)
    {
        // The first id from the gift shop config picks the tab, so that list must hold at least
        // one id. If every switch is off, the entry hides itself instead.
        if (GameConfig.GetChargeNewUser() == 1 || GameConfig.GetChargeLucky() == 1 || GameConfig.GetChargeSuperSkill() == 1 || GameConfig.GetChargeSuit() == 1)
        {
            List<int> list = ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId();
            GiftShoppingController.getInstance().SetGiftShopTab(list[0]);
            GiftShoppingController.getInstance().InitUI();
        }
        else
        {
            mSuitGift.transform.parent.gameObject.SetActive(false);
        }
    }

    void OnClickFightLabel(GameObject go)
    {
    }
    /// <summary>
    /// Handler for "Event_MainCityRoleLoadOver". It puts the carousel back at slot 0 and resets the
    /// pivot rotation to identity, so the ±120 arithmetic in GetHeroClick starts from a known
    /// angle. It then takes the hero objects from MainCityController.
    /// </summary>
    public void SetTarget(object go)
    {
        index = 0;
        mTarget = GameObjectTool.Find("Scene/center");
        mTarget.transform.localRotation = Quaternion.identity;
        mRoles = MainCityController.getInstance().GetHeros();
        mHeroHint.gameObject.SetActive(false);
    }

    /// <summary>
    /// Steps one slot down, wrapping 0 to 2; from index 0 the target is 2, and from index 1 it is
    /// 0. isChange is set before GetHeroClick, so repeat taps are ignored until the lock is
    /// released.
    /// </summary>
    void ClickLeft(GameObject go)
    {
        if (isChange)
        {
            return;
        }
        isChange = true;
        int temp = index;
        if (temp == 0)
        {
            temp = 2;
        }
        else
        {
            temp--;
        }
        GetHeroClick(temp);
    }
    /// <summary>
    /// Steps one slot up, wrapping 2 to 0; from index 2 the target is 0.
    /// </summary>
    void ClickRight(GameObject go)
    {
        if (isChange)
        {
            return;
        }
        isChange = true;
        int temp = index;
        if (temp == 2)
        {
            temp = 0;
        }
        else
        {
            temp++;
        }
        GetHeroClick(temp);
    }
    /// <summary>
    /// Targets the current slot, so GetHeroClick takes its no-turn branch: it plays a pose or shows
    /// the hint.
    /// </summary>
    void ClickCenter(GameObject go)
    {
        if (isChange)
        {
            return;
        }
        isChange = true;
        GetHeroClick(index);
    }

    /// <summary>
    /// Collects the labels Level1, Level2 and Level3 in that order, so label i pairs with heros[i].
    /// The MainCityMono is created and registered only on the first call, and later calls just
    /// re-run Init with new lists.
    /// </summary>
    public void ShowLevel(List<Transform> heros)
    {
        if (mMainCityMono == null)
        {
            mMainCityMono = new MainCityMono();
            mMainCityMono.ClassName = "MainCityMono";
            SceneScriptManager.Reg(mMainCityMono);
        }
        List<Transform> labels = new List<Transform>();
        for (int i = 1; i < 4; i++)
        {
            Transform t = transform.FindChild("content/CC/content/Level" + i);
            labels.Add(t);
        }
        mMainCityMono.Init(labels, heros);
        
    }

    /// <summary>
    /// Swipe detection compares the screen positions at press and release. A press at x 500
    /// released at x 350 gives delta.x 150, which is over 100, so it acts as ClickRight. A release
    /// at x 650 gives -150 and acts as ClickLeft. Movements of 100 pixels or less do nothing.
    /// </summary>
    void OnPressCenter(GameObject go, bool flag)
    {
        if (flag)
        {
            mDragStart = Input.mousePosition;
        }
        else
        {
            mDragOver = Input.mousePosition;
            Vector3 delta = mDragStart - mDragOver;
            if (delta.x > 100)
            {
                ClickRight(null);
            }
            else if (delta.x < -100)
            { 
                ClickLeft(null);
            }
        }
    }
    /// <summary>
    /// If the role has NPCs outside the formation, the formation UI opens; otherwise the shop opens
    /// with Setflay(2).
    /// </summary>
    void OnClickHint(GameObject go)
    {
        int count = ServiceManager.ServiceScene.GetMainRole().GetUnFormationNpc().Count;
        if (count > 0)
        {
            OnClickFormation(null);
        }
        else
        { 
            ShopController.getInstance().Setflay(2);
            ShopController.getInstance().InitUI();
        }
    }

    /// <summary>
    /// Either turns the pivot toward slot pos or, when pos is already the front slot, acts on that
    /// slot at once. Every early return clears isChange, because the click handlers set it.
    /// </summary>
    void GetHeroClick(int pos)
    {
        int temp=pos;
        // Before the role-load event has set the roles and the pivot there is nothing to turn, and
        // the lock is released so that later taps still work.
        if (mRoles == null || mTarget == null)
        {
            isChange = false;
            return;
        }
        mHeroHint.SetActive(false);
        // If the slot's role name contains "left", the hint is shown; otherwise the role's
        // TeamRolePose plays, unless it is already posing.
        if (temp == index)
        {
            if (!mRoles[temp].name.Contains("left"))
            {
                TeamRolePose t = mRoles[temp].GetComponent<TeamRolePose>();
                if (!t.GetPlayPosing())
                {
                    t.PlayPose();
                }
            } 
            else
            {
                mHeroHint.SetActive(true);
            }

            isChange = false;
            return;
        }
        // Moving one slot up is +120 degrees on y and one slot down is -120, with wraps counted
        // the same way. So 0→1, 1→2 and 2→0 add 120, and 0→2, 2→1 and 1→0 subtract 120. Each
        // target is taken from the pivot's current angle.
        if (index == 0)
        {
            if (temp == 1)
            {
                mTargetRotation = mTarget.transform.localRotation.eulerAngles;
                mTargetRotation.y += 120;
            }
            else if (temp == 2)
            {
                mTargetRotation = mTarget.transform.localRotation.eulerAngles;
                mTargetRotation.y -= 120;

            }
        }
        else if (index == 1)
        {
            if (temp == 0)
            {
                mTargetRotation = mTarget.transform.localRotation.eulerAngles;
                mTargetRotation.y -= 120;
            }
            else if (temp == 2)
            {
                mTargetRotation = mTarget.transform.localRotation.eulerAngles;
                mTargetRotation.y += 120;
            }
        }
        else if (index == 2)
        {
            if (temp == 0)
            {
                mTargetRotation = mTarget.transform.localRotation.eulerAngles;
                mTargetRotation.y += 120;
            }
            else if (temp == 1)
            {
                mTargetRotation = mTarget.transform.localRotation.eulerAngles;
                mTargetRotation.y -= 120;
            }
        }

        // The center hotspot's sound component is enabled during the turn, and Resume disables it
        // again.
        mHeroClickCenter.GetComponent<UIPlaySound>().enabled = true;
        // The turn is a linear 1-second iTween rotation of the pivot.
        iTween.RotateTo(mTarget, iTween.Hash("rotation", mTargetRotation, "time", 1f, "easetype", "linear"));

        // index and the controller's index move to the new slot as the turn starts. Resume is
        // handed to CSharpEnumerator with 1.2 seconds, longer than the 1-second tween, and the
        // lock stays set until Resume runs.
        index = temp;
        MainCityController.getInstance().SetIndex(index);
        CSharpEnumerator.Instance.YieldReturn(1.2f, Resume);
    }
    /// <summary>
    /// Releases the lock and turns the sound off, then does what a center tap does on the new front
    /// slot: it plays a pose or shows the hint.
    /// </summary>
    void Resume()
    { 
        if(transform == null || mRoles.Count == 0)
        {
            return;
        }
        isChange = false;
        mHeroClickCenter.GetComponent<UIPlaySound>().enabled = false;
        if (!mRoles[index].name.Contains("left"))
        {
            TeamRolePose t = mRoles[index].GetComponent<TeamRolePose>();
            if (!t.GetPlayPosing())
            {
                t.PlayPose();
            }
        } 
        else
        {
            mHeroHint.SetActive(true);
        }
    }
    GameObject mHeroClickLeft;
    GameObject mHeroClickCenter;
    GameObject mHeroClickRight;
    GameObject mTarget;
    /// <summary>
    /// Keyed by carousel slot 0 to 2, the same values index takes. Filled by SetTarget.
    /// </summary>
    Dictionary<int,GameObject> mRoles;
    Vector3 mTargetRotation;
    /// <summary>
    /// The slot currently facing front, from 0 to 2.
    /// </summary>
    int index;
    /// <summary>
    /// Input lock held while a turn or a tap is being handled.
    /// </summary>
    bool isChange;
    Vector3 mDragStart;
    Vector3 mDragOver;
    float speed = 1f;
    float mForward = 1f;

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Destroy()
    {
        // The mono is unregistered before listeners are removed. RemoveListener still reads the
        // button fields, so it must run before they are nulled.
        if (mMainCityMono != null)
        {
            SceneScriptManager.UnReg(mMainCityMono);
            mMainCityMono = null;
        }
        RemoveListener();
        mBackPack = null;
        mShop = null;
        mAdjustments = null;
        mSignin = null;
        mGoldShop = null;
        mDiamondShop = null;
        mVip = null;
        mTasks = null;
        mBtnFight = null;
        mFormation = null;
        mLottery = null;
        mCompose = null;
        mCoinLabel = null;
        mGoldLabel = null;
        mUserNameLabel = null;
        mVipSprite = null;
        mUserFightLabel= null;
        mUserIcon = null;
        mSuitGift = null;
        // Clears the online timer callback so the controller no longer calls OnlineTimerCallBack
        // after this view is gone.
        OnlineAwardController.getInstance().SetTimerCallBack(null);

        base.Destroy();
    }
}

/// <summary>
/// Per-update helper that keeps a level label above each listed hero. It does nothing until Init
/// has supplied the label and hero lists.
/// </summary>
public class MainCityMono : IMonoBase{
 List<Transform> mLabels;
 List<Transform> mHeros;
    bool mInited;
    public MainCityMono()
	{ }

 /// <summary>
 /// Every label starts hidden. Update shows a label only once its hero maps to an NPC the main role
 /// owns.
 /// </summary>
 public void Init(List<Transform> labels, List<Transform> heros)
 {
     for (int i = 0; i < labels.Count; i++)
     { 
         labels[i].gameObject.SetActive(false);
     } 
     mLabels = labels;
     mHeros = heros;
     mInited = true;
 }
    public override void Update()
    {
        base.Update();
        if (!mInited)
        {
            return;
        }
        // Hero i drives label i, so the two lists are used in parallel. Null heroes and names
        // containing "left" are skipped.
        for (int i = 0; i < mHeros.Count; i++)
        {
            if (mHeros[i] == null)
            {
                continue;
            }
            if (mHeros[i].name.Contains("left"))
            {
                continue;
            }
            // Every other hero object's name must be an integer NPC id, because int.Parse throws
            // on anything else.
            int npcId = int.Parse(mHeros[i].name);
            NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(npcId);
            if (npc != null)
            {
                if (!mLabels[i].gameObject.activeSelf)
                {
                    mLabels[i].gameObject.SetActive(true);
                }
                if (mHeros[i] == null)
                {
                        continue;
                }
                    // The label is moved to the screen position that IHelp.Pos3Dto2D returns for a
                    // point 1.6 units above the hero.
                    mLabels[i].position = IHelp.Pos3Dto2D(mHeros[i].position + new Vector3(0, 1.6f, 0));
                    string str = "Lv." + npc.level;
                    // At level 60 or above, the "max" child is shown and "bg" and "Label" are
                    // hidden. Below 60 it is the reverse. The "Lv." text is written in both cases.
                    if (npc.level >= 60)
                    {
                        mLabels[i].FindChild("bg").gameObject.SetActive(false);
                        mLabels[i].FindChild("max").gameObject.SetActive(true);
                        mLabels[i].FindChild("Label").gameObject.SetActive(false);
                    }
                    else
                    {
                        mLabels[i].FindChild("max").gameObject.SetActive(false);
                        mLabels[i].FindChild("bg").gameObject.SetActive(true);
                        mLabels[i].FindChild("Label").gameObject.SetActive(true);
                    }
                    mLabels[i].FindChild("Label").GetComponent<UILabel>().text = str;
               
            }
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
