/*
 * Shows and drives a hero detail panel: portrait, quality frame and stars, level bar, HP and
 * attack with a next-level preview, combat-power digits, weapon and equipment slots with gems, and
 * the level-up controls. OnInit runs Init, which caches child nodes and then has SelectType pick
 * the hero, either the single hero held by HeroInfoController or a hero from the ordered formation
 * list. SetInfo is the one redraw path; it fans out to SetHeroEquip and SetHeroInfo and is re-run
 * after level-ups, arrow browsing, equipment events and UIFresh with 2. Level-ups spend the main
 * role's currency, show an effect whose timing is set by CSharpEnumerator callbacks, then
 * CheckLevelGift walks each level gained for reward tags.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIHeroinfo : UITop
{
    private UISprite mTitle;
    /// <summary>
    /// Root under which Init finds the level label, stat labels, cost labels, both upgrade buttons,
    /// the max-level hint and the level-up effect.
    /// </summary>
    private Transform mRupgrade;//右
    private Transform mLupgrafe;//左
    private Transform mCupgrafe;//中
    private UILabel mName;
    private UILabel mInfoText;
    private AsynTexture mModelPic;
    private UISprite mNaturalPic;
    private UILabel mRlv;
    private UILabel mHp;
    private UILabel mAttack;
    private UILabel mNextHp;
    private UILabel mNextAttack;
    private UISprite mLevelBar;
    private UILabel mGold;
    private UILabel mDianond;
    private GameObject mUpgradeBtn;
    private GameObject mSupperUpgradeBtn;
    private GameObject mLevelUpEffect;
    private GameObject mHintLevel;

    private GameObject mWeaponItem;
    private GameObject mEquipmentItem;
    private GameObject mAddCard;
    private GameObject mAddEquipment;
    private AsynTexture mWeaponPic;
    private AsynTexture mEquipmentPic;
    private GameObject mWeaponLevel;
    private GameObject mEquipmentLevel;
    private Transform mWeaponDiamond;
    private Transform mEquipmentDiamond;
    /// <summary>
    /// Six star objects, index 0 to 5 for stars/1 to stars/6; SetInfo turns on the first "quality"
    /// of them.
    /// </summary>
    private List<GameObject> mStars;
    private GameObject mUpgradeOn;
    private GameObject mUpgradeOff;
    private GameObject mCreamOn;
    private GameObject mCreamOff;
    private GameObject mLeftArrow;
    private GameObject mRightArrow;
    /// <summary>
    /// Read from the hero config in SetHeroInfo; UpgradeBtn only levels up while the hero's level
    /// is below it.
    /// </summary>
    private int mLevelMax;
    private int mCurrentLevel;
    //列表
    private List<NpcObject> mHeroList;
    /// <summary>
    /// Position in mHeroList and its length, only filled for entry type 2; the arrow handlers wrap
    /// index within 0 to count - 1.
    /// </summary>
    private int index;
    private int count;
    //当前英雄数据
    private NpcObject mHeroData;
    //升级模型
    private bool isLevelUp;


    /// <summary>
    /// Set by SetHeroEquip; decides whether clicking a slot opens the item's detail or the picker
    /// for an unequipped item.
    /// </summary>
    private bool hasWeapon;
    private bool hasEquip;

    /// <summary>
    /// Items currently on the shown hero, null when the slot is empty; the slot click handlers pass
    /// them to the detail view.
    /// </summary>
    private ItemObject mPreWeapon;
    private ItemObject mPreEquipment;
    /// <summary>
    /// True after Init until the first upgrade button click, which opens the MaxUpgradeController
    /// dialog instead of levelling directly.
    /// </summary>
    private bool mIsShow;

    public override void OnInit()
    {
        base.OnInit();
        Init();

    }
    /// <summary>
    /// args must be a boxed int or the cast throws; 2 redraws the current hero before base
    /// handling, other values only reach the base class.
    /// </summary>
    public override void UIFresh(object args)
    {
        int type = (int)args;
        if (type == 2)
        {
            SetInfo(mHeroData);
        }
        base.UIFresh(args);
    }

    /// <summary>
    /// Every path is a fixed hierarchy name; if a node is missing, FindChild returns null and the
    /// chained .gameObject or GetComponent throws.
    /// </summary>
    void Init()
    {
        mRupgrade = transform.FindChild("content/CC/content/cardinfo/upgrade");
        mLupgrafe = transform.FindChild("content/CC/herocard");
        mCupgrafe = transform.FindChild("content/CC/content");

        mModelPic = mLupgrafe.FindChild("pic").GetComponent<AsynTexture>();
        mNaturalPic = mLupgrafe.FindChild("tag/nature").GetComponent<UISprite>();

        mName = mLupgrafe.FindChild("name").GetComponent<UILabel>();

        mLevelUpEffect = mRupgrade.FindChild("levelup").gameObject;
        mInfoText = mRupgrade.FindChild("info").GetComponent<UILabel>();

        mRlv = mRupgrade.FindChild("level/num").GetComponent<UILabel>();
        mHp = mRupgrade.FindChild("prop/hp/num").GetComponent<UILabel>();
        mAttack = mRupgrade.FindChild("prop/attack/num").GetComponent<UILabel>();
        mNextHp = mRupgrade.FindChild("prop/hp/num2").GetComponent<UILabel>();
        mNextAttack = mRupgrade.FindChild("prop/attack/num2").GetComponent<UILabel>();
        mUpgradeBtn = mRupgrade.FindChild("btn").gameObject;
        mSupperUpgradeBtn = mRupgrade.FindChild("btn2").gameObject;
        mHintLevel = mRupgrade.FindChild("hint").gameObject;

        mWeaponItem = mCupgrafe.FindChild("card").gameObject;
        mEquipmentItem = mCupgrafe.FindChild("equipment").gameObject;
        mWeaponLevel = mWeaponItem.transform.FindChild("level").gameObject;
        mAddCard = mWeaponItem.transform.FindChild("addpic").gameObject;
        mWeaponPic = mWeaponItem.transform.FindChild("pic").GetComponent<AsynTexture>();

        mWeaponDiamond = mWeaponItem.transform.FindChild("diamonds");
        mAddEquipment = mEquipmentItem.transform.FindChild("addpic").gameObject;
        mEquipmentPic = mEquipmentItem.transform.FindChild("pic").GetComponent<AsynTexture>();
        mEquipmentDiamond = mEquipmentItem.transform.FindChild("diamonds");
        mEquipmentLevel = mEquipmentItem.transform.FindChild("level").gameObject;
        mLevelBar = mRupgrade.FindChild("level/power/bar").GetComponent<UISprite>();
        mGold = mRupgrade.FindChild("cost/coin/num").GetComponent<UILabel>();
        mDianond = mRupgrade.FindChild("cost/demo/num").GetComponent<UILabel>();


        mStars = new List<GameObject>();
        mStars.Add(mLupgrafe.FindChild("stars/1").gameObject);
        mStars.Add(mLupgrafe.FindChild("stars/2").gameObject);
        mStars.Add(mLupgrafe.FindChild("stars/3").gameObject);
        mStars.Add(mLupgrafe.FindChild("stars/4").gameObject);
        mStars.Add(mLupgrafe.FindChild("stars/5").gameObject);
        mStars.Add(mLupgrafe.FindChild("stars/6").gameObject);



        mUpgradeOn = transform.FindChild("content/LB/content/tab/1/on").gameObject;
        mUpgradeOff = transform.FindChild("content/LB/content/tab/1/off").gameObject;
        mCreamOn = transform.FindChild("content/LB/content/tab/2/on").gameObject;
        mCreamOff = transform.FindChild("content/LB/content/tab/2/off").gameObject;
        mLeftArrow = transform.FindChild("content/LC/arrow").gameObject;
        mRightArrow = transform.FindChild("content/RC/arrow").gameObject;
        // Starts on tab 1: its "on" sprite shows and tab 2 shows its "off" sprite.
        mUpgradeOn.SetActive(true);
        mUpgradeOff.SetActive(false);
        mCreamOn.SetActive(false);
        mCreamOff.SetActive(true);

        mRupgrade.gameObject.SetActive(true);
        mLupgrafe.gameObject.SetActive(true);
        mCupgrafe.gameObject.SetActive(true);

        //设置内容
        SelectType(HeroInfoController.getInstance().GetInType());
        mIsShow = true;
        RisEventListener();
    }
    public void PlayBuySuccessedSound()
    {
        // Does nothing if content/CC has no AudioSource, and plays after a 0.2 second delay.
        AudioSource source = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (source != null)
        {
            if (IHelp.GetSound() == 1)
            {//1是开启，0是关闭
                source.PlayDelayed(0.2f);

            }
        }
    }
    void SelectType(int type)
    {

        // Type 1 shows one hero taken from HeroInfoController; the arrows are hidden because no
        // list is built to browse.
        if (type == 1)
        {
            HerobackData herodata = HeroInfoController.getInstance().getHerodata();
            mHeroData = (NpcObject)HeroInfoController.getInstance().GetData();
            SetInfo(mHeroData);
            mLeftArrow.gameObject.SetActive(false);
            mRightArrow.gameObject.SetActive(false);
        }
        else if (type == 2)
        {
            //类型2强化场景过来的
            List<NpcObject> mFormationList = ServiceManager.ServiceScene.GetMainRole().GetFormationNpc();
            // One formation hero means nothing to browse, so the arrows are hidden.
            if (mFormationList.Count == 1)
            {
                mLeftArrow.gameObject.SetActive(false);
                mRightArrow.gameObject.SetActive(false);
            }
            else
            {
                mLeftArrow.gameObject.SetActive(true);
                mRightArrow.gameObject.SetActive(true);
            }
            mHeroList = new List<NpcObject>();
            //调整英雄排序
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < mFormationList.Count; j++)
                {
                    if (mFormationList[j].isFormation == i + 1)
                    {
                        mHeroList.Add(mFormationList[j]);
                        break;
                    }
                }
            }

            count = mHeroList.Count;
            //uimainmenu当前选中的index
            index = MainCityController.getInstance().GetIndex();
            // Reuses the main menu's selected index when it is in range, otherwise falls back to
            // 0; e.g. index 2 with only two heroes gives 0.
            if (index < mHeroList.Count)
            {
                mHeroData = mHeroList[index];
            }
            else
            {
                index = 0;
                mHeroData = mHeroList[0];
            }


            SetInfo(mHeroData);
        }
    }
    void SetInfo(NpcObject data)
    {
        // When UIRoot is null nothing is touched, which also covers delayed callbacks such as
        // LevelUpFresh.
        if (UIRoot == null)
        {
            return;
        }
        // Static hero data is keyed by npcId, while equipment lookups in SetHeroEquip use the
        // instance id.
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
        // A natural value of 0 hides the whole tag node; any other value picks its sprite.
        if (herodata.natural != 0)
        {
            mNaturalPic.transform.parent.gameObject.SetActive(true);
            mNaturalPic.spriteName = LHelp.GetNatualSpriteName(herodata.natural);
        }
        else
        {
            mNaturalPic.transform.parent.gameObject.SetActive(false);
        }
        // The old texture is cleared before the new icon is set, since the same widget is reused
        // when browsing heroes.
        mModelPic.ClearData();
        mModelPic.SetData(herodata.modelicon, Vector3.one);
        mName.text = herodata.name;
        Transform topbottom = mLupgrafe.transform.FindChild("bg");
        topbottom.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(herodata.quality);
        topbottom.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(herodata.quality);
        topbottom.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(herodata.quality);
        topbottom.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(herodata.quality);
        topbottom.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(herodata.quality);
        int qua = herodata.quality;
        // Stars follow quality: quality 4 shows stars 0 to 3 and hides 4 and 5; any quality of 6
        // or more shows all six.
        for (int j = 0; j < 6; j++)
        {
            if (qua > j)
            {
                mStars[j].gameObject.SetActive(true);
            }
            else
            {
                mStars[j].gameObject.SetActive(false);
            }
        }
        SetHeroEquip(data);
        SetHeroInfo(data);
    }

    void SetHeroEquip(NpcObject data)
    {
        // Looks up the weapon worn by this hero instance through data.id.
        mPreWeapon = ServiceManager.ServiceScene.GetMainRole().GetWeaponByEquitHeroId(data.id);
        //武器
        if (mPreWeapon != null)
        {
            mWeaponPic.gameObject.SetActive(true);
            mWeaponLevel.SetActive(true);
            ItemsData itemData = ConfigManager.Instance.ItemsConfigClass.GetItemData(mPreWeapon.itemid);
            mWeaponPic.ClearData();
            mWeaponPic.SetData(itemData.icon, Vector3.one);
            mAddCard.gameObject.SetActive(false);
            hasWeapon = true;
            // addlevel is shown plus one, so addlevel 2 displays "3".
            mWeaponLevel.transform.FindChild("num").GetComponent<UILabel>().text = (mPreWeapon.addlevel + 1) + string.Empty;
            List<ItemObject> equipments = ServiceManager.ServiceScene.GetMainRole().GetDiamonodsByEquipmentId(mPreWeapon.id);
            for (int i = 0; i < 3; i++)
            {
                UISprite sp = mWeaponDiamond.FindChild(i.ToString() + "/pic").GetComponent<UISprite>();
                if (equipments.Count > i)
                {
                    ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(equipments[i].itemid);
                    sp.spriteName = LHelp.GetGemSpriteName(itemdata.subtype);
                }
                else
                {
                    sp.gameObject.SetActive(false);
                }
            }
            // Each of the three gem slots is shown with its gem sprite when a gem exists at that
            // index and hidden otherwise; e.g. one gem shows slot 0 and hides slots 1 and 2.
            List<ItemObject> eqipments = ServiceManager.ServiceScene.GetMainRole().GetDiamonodsByEquipmentId(mPreWeapon.id);
            for (int i = 0; i < 3; i++)
            {
                if (i < eqipments.Count)
                {
                    ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(eqipments[i].itemid);
                    mWeaponDiamond.FindChild(i.ToString() + "/pic").gameObject.SetActive(true);
                    mWeaponDiamond.FindChild(i.ToString() + "/pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(itemdata.subtype);
                }
                else
                {
                    mWeaponDiamond.FindChild(i.ToString() + "/pic").gameObject.SetActive(false);
                }

            }

            // Frame and backing sprites follow the weapon's item quality.
            mWeaponItem.transform.FindChild("bg/kuang").GetComponent<UISprite>().spriteName = LHelp.GetFrameSpriteNameByQuality(itemData.quality);
            mWeaponItem.transform.FindChild("bg/back").GetComponent<UISprite>().spriteName = LHelp.GetFrameBackSpriteNameByQuality(itemData.quality);

        }
        else
        {
            // An empty slot shows the add picture, hides the level and all gems, and resets the
            // frame to quality 1 so the last item's frame does not linger.
            hasWeapon = false;
            mWeaponLevel.SetActive(false);
            mWeaponPic.gameObject.SetActive(false);
            mAddCard.gameObject.SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                mWeaponDiamond.FindChild(i.ToString() + "/pic").gameObject.SetActive(false);
            }

            mWeaponItem.transform.FindChild("bg/kuang").GetComponent<UISprite>().spriteName = LHelp.GetFrameSpriteNameByQuality(1);
            mWeaponItem.transform.FindChild("bg/back").GetComponent<UISprite>().spriteName = LHelp.GetFrameBackSpriteNameByQuality(1);
        }
        //装备
        mPreEquipment = ServiceManager.ServiceScene.GetMainRole().GetEquipmentByEquitHeroId(data.id);
        if (mPreEquipment != null)
        {
            hasEquip = true;
            mEquipmentPic.gameObject.SetActive(true);
            mEquipmentLevel.SetActive(true);
            ItemsData itemData = ConfigManager.Instance.ItemsConfigClass.GetItemData(mPreEquipment.itemid);
            mEquipmentPic.ClearData();
            mEquipmentPic.SetData(itemData.icon, Vector3.one);
            mAddEquipment.gameObject.SetActive(false);

            mEquipmentLevel.transform.FindChild("num").GetComponent<UILabel>().text = (mPreEquipment.addlevel + 1) + string.Empty;
            List<ItemObject> equipments = ServiceManager.ServiceScene.GetMainRole().GetDiamonodsByEquipmentId(mPreEquipment.id);
            for (int i = 0; i < 3; i++)
            {
                if (i < equipments.Count)
                {
                    ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(equipments[i].itemid);
                    mEquipmentDiamond.FindChild(i.ToString() + "/pic").gameObject.SetActive(true);
                    mEquipmentDiamond.FindChild(i.ToString() + "/pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(itemdata.subtype);
                }
                else
                {
                    mEquipmentDiamond.FindChild(i.ToString() + "/pic").gameObject.SetActive(false);
                }
            }
            mEquipmentItem.transform.FindChild("bg/kuang").GetComponent<UISprite>().spriteName = LHelp.GetFrameSpriteNameByQuality(itemData.quality);
            mEquipmentItem.transform.FindChild("bg/back").GetComponent<UISprite>().spriteName = LHelp.GetFrameBackSpriteNameByQuality(itemData.quality);
        }
        else
        {
            hasEquip = false;
            mEquipmentLevel.SetActive(false);
            mEquipmentPic.gameObject.SetActive(false);
            mAddEquipment.gameObject.SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                mEquipmentDiamond.FindChild(i.ToString() + "/pic").gameObject.SetActive(false);
            }
            mEquipmentItem.transform.FindChild("bg/kuang").GetComponent<UISprite>().spriteName = LHelp.GetFrameSpriteNameByQuality(1);
            mEquipmentItem.transform.FindChild("bg/back").GetComponent<UISprite>().spriteName = LHelp.GetFrameBackSpriteNameByQuality(1);
        }

    }


    /// <summary>
    /// HP and attack come from the main role; the next-level preview adds the config per-level
    /// increments. SetHeroInfo also stores mCurrentLevel and mLevelMax for the upgrade checks.
    /// </summary>
    void SetHeroInfo(NpcObject data)
    {
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
        int level = data.level;
        mCurrentLevel = data.level;
        mLevelMax = herodata.levelmax;
        int currentHp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(data);
        int currentAttack = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(data);
        int NextHp = currentHp + herodata.hp_inc;
        int NextAttack = currentAttack + herodata.attack_inc;
        float percent = (float)level / (float)mLevelMax;

        string levelstr = TextItemManager.getInstance().GetText("levelformal1");
        levelstr = TextItemManager.getInstance().GetText("levelformal2");
        // The text is formatted with the current level and the maximum level as its two arguments.
        mRlv.text = string.Format(levelstr, level, mLevelMax);
        mHp.text = string.Empty + currentHp;
        mAttack.text = string.Empty + currentAttack;
        mNextHp.text = string.Empty + NextHp;
        mNextAttack.text = string.Empty + NextAttack;
        // The bar's full width is 243 scaled by level over max; e.g. level 30 of 60 gives 121
        // (121.5 truncated).
        mLevelBar.width = (int)((float)(243.0f) * percent);
        mInfoText.text = herodata.desc;

        Transform num = mLupgrafe.FindChild("power/num");
        // Sprites are ordered from child "5" down to child "0" before being handed to
        // SetFightPowerNum.
        UISprite[] powersprite = new UISprite[6];
        powersprite[0] = num.FindChild("5").GetComponent<UISprite>();
        powersprite[1] = num.FindChild("4").GetComponent<UISprite>();
        powersprite[2] = num.FindChild("3").GetComponent<UISprite>();
        powersprite[3] = num.FindChild("2").GetComponent<UISprite>();
        powersprite[4] = num.FindChild("1").GetComponent<UISprite>();
        powersprite[5] = num.FindChild("0").GetComponent<UISprite>();
        //随着战斗力变化位置变化
        int power = LHelp.GetHeroPower(currentAttack, currentHp);
        // Shifts the digit row 17 units left for each unused digit place; e.g. power 1234 has 4
        // digits, space is 2, x becomes -34. x is reset to 0 first, so shifts do not add up over
        // redraws.
        int space = powersprite.Length - power.ToString().Length;
        Vector3 pos = num.localPosition;
        pos.x = 0.0f;
        pos.x = pos.x - space * 17;
        num.localPosition = pos;
        LHelp.SetFightPowerNum("gj", LabelHelp.ParseNum(power), powersprite);
        // Below the cap, the cost row for the current level fills the labels: its coin goes to
        // mGold and its gold to mDianond. At the cap, the hint replaces the buttons, the costs and
        // the next-level preview.
        if (level < mLevelMax)
        {
            UpGradeData costData = ConfigManager.Instance.GameConfigClass.GetHeroUpdateCost(1, level);
            mGold.text = string.Empty + costData.coin;
            mDianond.text = string.Empty + costData.gold;
            mUpgradeBtn.SetActive(true);
            mSupperUpgradeBtn.SetActive(true);
            mRupgrade.FindChild("cost").gameObject.SetActive(true);
            mHintLevel.SetActive(false);

            mNextHp.gameObject.SetActive(true);
            mNextAttack.gameObject.SetActive(true);
            mRupgrade.FindChild("prop/hp/arrow").gameObject.SetActive(true);
            mRupgrade.FindChild("prop/attack/arrow").gameObject.SetActive(true);

        }
        else
        {
            mHintLevel.SetActive(true);
            mUpgradeBtn.SetActive(false);
            mSupperUpgradeBtn.SetActive(false);
            mRupgrade.FindChild("cost").gameObject.SetActive(false);
            mNextHp.gameObject.SetActive(false);
            mNextAttack.gameObject.SetActive(false);
            mRupgrade.FindChild("prop/hp/arrow").gameObject.SetActive(false);
            mRupgrade.FindChild("prop/attack/arrow").gameObject.SetActive(false);
        }
    }

    private void RisEventListener()
    {
        // Assigning onClick replaces any earlier handler rather than adding one.
        UIEventListener.Get(mUpgradeBtn).onClick = UpgradeBtn;
        UIEventListener.Get(mSupperUpgradeBtn).onClick = HeroSuperLevelUpEvent;
        UIEventListener.Get(mLeftArrow).onClick = ClickLeftArrow;
        UIEventListener.Get(mRightArrow).onClick = ClickRightArrow;
        UIEventListener.Get(mWeaponItem).onClick = ClickWeaponItem;
        UIEventListener.Get(mEquipmentItem).onClick = ClickEquipItem;

        // Equip and unload events both go to the object overload of SetHeroEquip, which redraws
        // the panel; a change event opens the picker through ChangeHeroEquip.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquip", SetHeroEquip);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquipUnLoad", SetHeroEquip);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquipChange", ChangeHeroEquip);
    }

    private void RemoveListener()
    {
        // Removal must name the same method groups that RisEventListener registered.
        UIEventListener.Get(mUpgradeBtn).onClick = null;
        UIEventListener.Get(mLeftArrow).onClick = null;
        UIEventListener.Get(mRightArrow).onClick = null;
        UIEventListener.Get(mWeaponItem).onClick = null;
        UIEventListener.Get(mEquipmentItem).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquip", SetHeroEquip);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquipUnLoad", SetHeroEquip);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquipChange", ChangeHeroEquip);
    }

    /// <summary>
    /// With a weapon on, opens its detail view in type 1. Otherwise counts weapons with equipheroid
    /// 0, meaning worn by no hero, and opens the weapon picker only if at least one exists; if none
    /// exists, shows a hint.
    /// </summary>
    void ClickWeaponItem(GameObject go)
    {
        if (hasWeapon == true)
        {
            EquitmentDetailController.getInstance().SetType(1);
            EquitmentDetailController.getInstance().SetData(mPreWeapon);
            EquitmentDetailController.getInstance().InitUi();
        }
        else
        {

            List<ItemObject> allWeaponList = ServiceManager.ServiceScene.GetMainRole().GetWeapons();
            int count = 0;
            for (int j = 0; j < allWeaponList.Count; j++)
            {
                if (allWeaponList[j].equipheroid == 0)
                {
                    count++;
                }
            }
            if (count > 0)
            {
                EquipmentPanelController.getInstance().SetEquipmentData(1, mHeroData);
                EquipmentPanelController.getInstance().InitUI();
            }
            else
            {
                string str = TextItemManager.getInstance().GetText("team_hint_lack_weapon");
                MsgHintController.getInstance().Hint(str);
                Debug.Log(" have no more waepon");
            }

        }
    }
    /// <summary>
    /// Same flow as the weapon slot, for equipment; the picker is opened with type 2.
    /// </summary>
    void ClickEquipItem(GameObject go)
    {

        if (hasEquip == true)
        {
            EquitmentDetailController.getInstance().SetType(1);
            EquitmentDetailController.getInstance().SetData(mPreEquipment);
            EquitmentDetailController.getInstance().InitUi();
        }
        else
        {

            List<ItemObject> allEquipment = ServiceManager.ServiceScene.GetMainRole().GetEquipment();
            int count = 0;
            for (int j = 0; j < allEquipment.Count; j++)
            {
                if (allEquipment[j].equipheroid == 0)
                {
                    count++;
                }
            }
            //有可选的装备
            if (count > 0)
            {
                EquipmentPanelController.getInstance().SetEquipmentData(2, mHeroData);
                EquipmentPanelController.getInstance().InitUI();
            }
            else
            {
                string str = TextItemManager.getInstance().GetText("team_hint_lack_equip");
                MsgHintController.getInstance().Hint(str);
            }
        }
    }

    /// <summary>
    /// args is a boxed int: 1 for weapons, 2 for equipment. Other values still query the role, and
    /// on a shortfall they show an empty hint string.
    /// </summary>
    void ChangeHeroEquip(object args)
    {
        int type = (int)args;

        List<ItemObject> data = ServiceManager.ServiceScene.GetMainRole().GetEquipsByType(type);//获取对应类型的装备
        int count = 0;
        for (int j = 0; j < data.Count; j++)
        {
            if (data[j].equipheroid == 0)
            {
                count++;
            }
        }
        //有可选的装备
        if (count > 0)
        {
            EquipmentPanelController.getInstance().SetEquipmentData(type, mHeroData);
            EquipmentPanelController.getInstance().InitUI();
        }
        else
        {
            string str = string.Empty;
            if (type == 1)
            {
                str = TextItemManager.getInstance().GetText("team_hint_lack_weapon");
            }
            else if (type == 2)
            {
                str = TextItemManager.getInstance().GetText("team_hint_lack_equip");
            }
            MsgHintController.getInstance().Hint(str);
            Debug.Log(" have no more waepon");
        }

    }

    /// <summary>
    /// Dispatcher overload. It broadcasts Event_UIReFresh with 1, then redraws the whole panel for
    /// the current hero, not only the slots.
    /// </summary>
    void SetHeroEquip(object data)
    {
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
        SetInfo(mHeroData);
    }

    /// <summary>
    /// Callback given to MaxUpgradeController. It records the old level before levelling, so
    /// CheckLevelGift covers every level the super upgrade grants. The effect is refreshed after
    /// 0.35 seconds through LevelUpFresh.
    /// </summary>
    void SuperUpGrade()
    {
        if (isLevelUp == true)
        {
            return;
        }
        if (PaySuperCost())
        {
            int heroOldLevel = mHeroData.level;
            ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(mHeroData);
            mLevelUpEffect.SetActive(true);
            CSharpEnumerator.Instance.YieldReturn(0.35f, LevelUpFresh);
            HeroInfoController.getInstance().PlayBuySuccessedSound();
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
            CheckLevelGift(heroOldLevel, mHeroData.level);
        }
    }


    /// <summary>
    /// Opens the MaxUpgradeController dialog for this hero, with SuperUpGrade as the callback to
    /// run.
    /// </summary>
    void HeroSuperLevelUpEvent(GameObject go)
    {
        string str = TextItemManager.getInstance().GetText("cost_hint_formation1");
        int cost = 499;
        str = string.Format(str, cost);
        MaxUpgradeController.getInstance().SetNpcdata(1, mHeroData, SuperUpGrade);
        MaxUpgradeController.getInstance().InitUI();
    }

    void LevelUpCancel()
    {

    }
    /// <summary>
    /// Compares the fixed cost 499 with GetGold; e.g. gold 600 is charged down to 101 and returns
    /// true. Gold 300 returns false and opens the diamond shop after 0.1 seconds.
    /// </summary>
    bool PaySuperCost()
    {
        int cost = 499;
        int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();

        if (cost <= gold)
        {
            ServiceManager.ServiceScene.GetMainRole().AddGold(-cost);
            return true;
        }
        else
        {
            CSharpEnumerator.Instance.YieldReturn(0.1f, ShowDiamondHint);
            return false;
        }

    }

    /// <summary>
    /// Message box whose confirm goes to the coin shop; Cancel does nothing.
    /// </summary>
    void ShowMoneyHint()
    {
        string str = TextItemManager.getInstance().GetText("notenoughgold");
        MsgBoxController.getInstance().SetContent(str, GoCoinShop, Cancel);
        MsgBoxController.getInstance().InitUI();
    }

    void ShowDiamondHint()
    {
        GoDeamonShop();
    }

    /// <summary>
    /// Charge type 1 opens NotDiamondshop with type 2, charge type 2 opens the gold shop, and any
    /// other value does nothing.
    /// </summary>
    void GoCoinShop()
    {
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
    /// <summary>
    /// Charge type 1 opens NotDiamondshop with type 1, charge type 2 opens the diamond shop, and
    /// any other value does nothing.
    /// </summary>
    void GoDeamonShop()
    {
        if (GameConfig.GetChargeType() == 1)
        {
            NotDiamondshopController.getInstance().SetType(1);
            NotDiamondshopController.getInstance().InitUI();
        }
        else if (GameConfig.GetChargeType() == 2)
        {
            DiamondShopController.getInstance().InitUi();
        }
    }
    void Cancel()
    {

    }

    void UpgradeBtn(GameObject go)
    {
        // The first click after Init only opens the upgrade dialog and clears mIsShow; later
        // clicks take the single-level path below.
        if (mIsShow)
        {
            MaxUpgradeController.getInstance().SetNpcdata(1, mHeroData, SuperUpGrade);
            MaxUpgradeController.getInstance().InitUI();
            mIsShow = false;
        }
        else
        {
            if (isLevelUp)
            {
                return;
            }
            if (mHeroData.level < mLevelMax)
            {
                if (CheckUpgradCost() == true)
                {
                    // Set before levelling so repeat clicks are blocked; HideLevelEffect clears it
                    // about 1.3 seconds later (0.35 plus 0.95).
                    isLevelUp = true;
                    int heroOldLevel = mHeroData.level;
                    ServiceManager.ServiceScene.GetMainRole().SetHeroLevelUp(mHeroData);
                    mLevelUpEffect.SetActive(true);
                    CSharpEnumerator.Instance.YieldReturn(0.35f, LevelUpFresh);
                    HeroInfoController.getInstance().PlayBuySuccessedSound();
                    IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
                    CheckLevelGift(heroOldLevel, mHeroData.level);
                }
            }
        }

    }

    /// <summary>
    /// Walks every gained level from oldlevel + 1 to newlevel inclusive; if the level did not
    /// change, the loop does not run. Each level's cost row can carry a tag: "0" or a missing row
    /// means no reward. Any other tag must be "type-value" with two integers, or the split or
    /// int.Parse throws.
    /// </summary>
    void CheckLevelGift(int oldlevel, int newlevel)
    {
        for (int i = (oldlevel + 1); i <= newlevel; i++)
        {
            #region
            UpGradeData costData = ConfigManager.Instance.GameConfigClass.GetHeroUpdateCost(1, i);
            Debug.Log("length  :" + i);
            if (costData == null)
            {
                continue;
            }
            string tag = costData.tag;
            if (tag == "0")
            {
                continue;
            }
            else
            {
                string[] ss = tag.Split('-');
                // E.g. tag "1-50" reached at level 10 gives type 1 and value 50.
                int type = int.Parse(ss[0]);
                int value = int.Parse(ss[1]);
                if (type == 1)
                {
                    Debug.Log("have " + newlevel + "tag :" + costData.tag + "level " + i);
                    // A type-1 reward opens only for levels above the stored award level, then
                    // records that level, so each type-1 reward fires once per role.
                    if (i > ServiceManager.ServiceScene.GetMainRole().GetHeroAwardLevel())
                    {
                        UpGradeRewardController.getInstance().SetOpentype(1, i, value);
                        UpGradeRewardController.getInstance().InitUI();
                        ServiceManager.ServiceScene.GetMainRole().UpdateHeroAwardLevel(i);
                    }

                }
                else if (type == 2)
                {
                    Debug.Log("have " + newlevel + "tag :" + costData.tag);
                    // Type-2 rewards open only when GetChargeUpdate returns 1, and no level is
                    // recorded for them.
                    if (GameConfig.GetChargeUpdate() == 1)
                    {
                        UpGradeRewardController.getInstance().SetOpentype(2, i, value);
                        UpGradeRewardController.getInstance().InitUI();
                    }
                }
                else
                {
                    Debug.Log("have no tag :" + costData.tag);
                }
            }
            #endregion
        }

    }

    void HideLevelEffect()
    {
        // Only acts while the effect object is still referenced; it clears the level-up lock and
        // hides the effect.
        if (mLevelUpEffect != null)
        {
            isLevelUp = false;
            mLevelUpEffect.gameObject.SetActive(false);
        }
    }

    void LevelUpFresh()
    {
        // Skipped when UIRoot is null. Otherwise it schedules HideLevelEffect in 0.95 seconds and
        // redraws with the new level.
        if (UIRoot != null)
        {
            CSharpEnumerator.Instance.YieldReturn(0.95f, HideLevelEffect);
            SetInfo(mHeroData);
        }
    }


    bool CheckUpgradCost()
    {
        int coin = ServiceManager.ServiceScene.GetMainRole().GetCoin();
        int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
        int level = mHeroData.level;
        // Uses the cost row for the hero's current level, the same row SetHeroInfo displays.
        UpGradeData cost = ConfigManager.Instance.GameConfigClass.GetHeroUpdateCost(1, level);
        int costCoin = cost.coin;
        int costGold = cost.gold;
        Debug.Log(costGold);

        // Both currencies must suffice before either is deducted.
        if (costCoin <= coin && costGold <= gold)
        {
            ServiceManager.ServiceScene.GetMainRole().AddCoin(-costCoin);
            ServiceManager.ServiceScene.GetMainRole().AddGold(-costGold);
            return true;
        }
        else
        {//这里应该打开购买入口 

            // A gold shortfall takes priority over coin; e.g. a cost of 100 coin and 5 gold
            // against 50 coin and 10 gold opens the coin shop.
            if (costGold > gold)
            {
                GoDeamonShop();
            }
            else
            {
                GoCoinShop();
            }
            return false;
        }
    }


    void ClickLeftArrow(GameObject go)
    {
        // With a single hero, shows a hint instead of moving.
        if (count == 1)
        {
            string str = TextItemManager.getInstance().GetText("herogrownup_hint_hero_lack");
            MsgHintController.getInstance().Hint(str);

            return;
        }
        // Wraps to the end: with count 3, index 0 becomes 2.
        if (index == 0)
        {
            index = count - 1;
        }
        else
        {
            index--;
        }
        mHeroData = mHeroList[index];
        SetInfo(mHeroData);
    }
    void ClickRightArrow(GameObject go)
    {
        if (count == 1)
        {
            string str = TextItemManager.getInstance().GetText("herogrownup_hint_hero_lack");
            MsgHintController.getInstance().Hint(str);
            return;
        }
        // Wraps to the start: with count 3, index 2 becomes 0.
        if (index == count - 1)
        {
            index = 0;
        }
        else
        {
            index++;
        }
        mHeroData = mHeroList[index];
        SetInfo(mHeroData);
    }
    public override void Destroy()
    {
        // Listeners are removed first because RemoveListener dereferences the button fields nulled
        // below.
        RemoveListener();
        mRupgrade = null;
        mLupgrafe = null;
        mCupgrafe = null;

        mName = null;
        mInfoText = null;
        mRlv = null;
        mHp = null;
        mAttack = null;
        mNextHp = null;
        mNextAttack = null;
        mUpgradeBtn = null;
        mAddCard = null;
        mAddEquipment = null;
        mLevelBar = null;
        mGold = null;
        mDianond = null;
        mStars.Clear();
        mStars = null;
        mUpgradeOn = null;
        mUpgradeOff = null;
        mCreamOn = null;
        mCreamOff = null;
        mLeftArrow = null;
        mRightArrow = null;
        base.Destroy();
    }

}
