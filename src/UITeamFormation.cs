/*
 * Drives a team-formation screen with five slots: slots 1 to 3 hold hero NPCs, slot 4 a baby NPC
 * and slot 5 a partner occupation id, each wrapped in a FormationItem kept in mTeamPos. Selecting
 * a slot through ChangeSelcet fills the left card and the right info panel via SetCardItemData and
 * SetWeaponData. A change button or an empty icon slides the panels away with ShowBtmContent and
 * builds one of five card lists chosen by ContentPage. Events such as SetHeroPosition or
 * Event_SetHeroEquip write the choice back, discard the cached list and slide back with
 * HideBtmContent. The isFormation flag, position and preItem are the state every handler reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// OnInit builds everything through Init, and Destroy unregisters the listeners added by
/// RisEventListener before the base teardown runs.
/// </summary>
public class UITeamFormation : UITop
{
	private Transform mFormationItemTran;
	private UIScrollBar mScrollBar;
	private Transform mHeroTran;
	private Transform mPartnerTrans;
	private Transform mBabyTrans;
	private Transform mWeaponTrans;
	private Transform mEquitmentTrans;
	private GameObject mHeroItem;
	private GameObject mPartnerItem;
	private GameObject mBabyItem;
	private GameObject mWeaponItem;
	private GameObject mEquitmentItem;
	/// <summary>
	/// Maps slot numbers 1 to 5 to their FormationItem. InitTeamFormation fills it once with
	/// exactly those keys, so a lookup with any other slot number throws KeyNotFoundException.
	/// </summary>
	public Dictionary<int, FormationItem> mTeamPos;
	/// <summary>
	/// Slot currently acted on. SetSelect can move it to a slot being browsed while preItem still
	/// points at the slot last shown.
	/// </summary>
	private int position;
	/// <summary>
	/// Slot last shown by ChangeSelcet. HideBtmContent falls back to it when the browsed slot ends
	/// up with no data.
	/// </summary>
	private int lastPosition;
	/// <summary>
	/// FormationItem whose data the card and info panels show. ChangeSelcet switches IsShow off on
	/// the old item before replacing it.
	/// </summary>
	private FormationItem preItem;
	private Transform mLightitem;
	private Transform mLeftContent;
	private Transform mRightContent;
	private Transform mBtmContent;
	/// <summary>
	/// True while the formation panels are in view and false while a bottom card list is shown.
	/// UIFresh and OnClickClose branch on it.
	/// </summary>
	private bool isFormation;
	private List<HeroCardItem> mHeroCardList;
	private List<PartnerCardItem> mPartnerCardList;
	private List<BabyCardItem> mBabyCardList;
	private List<WeaponCardItem> mWeaponCardList;
	private List<EquipCardItem> mEquipCardList;
	private bool mPartnerInited;
	private bool mHeroInited;
	private bool mBabyInited;
	private bool mWeaponInited;
	private bool mEquipmentInited;
	/// <summary>
	/// Index last passed to ContentPage: 0 hero, 1 baby, 2 partner, 3 weapon, 4 equipment. It is -1
	/// before any list has been opened. UIFresh reads it to rebuild only the weapon or equipment
	/// list that is on screen.
	/// </summary>
	private int mContentPage;
	private Transform mCardItem;
	private Transform mCardIconItem;
	private Transform mCardIconItem2;
	private GameObject mCardChangeBtn;
	private GameObject mCardUnLoadBtn;
	private GameObject mCardLevelHint;
	private UILabel mCardName;
	private Transform mCardPower;
	private Transform mCardStarTrans;
	private Transform mCardBG;
	private AsynTexture mCardModePic;
	private Transform mPowerNum;
	/// <summary>
	/// Holds six digit sprites for the power number. Index 0 is the child named "5" and index 5 is
	/// the child named "0".
	/// </summary>
	private UISprite[] mPowerNums;
	private Transform mCardItem2;
	private GameObject mCardChangeBtn2;
	private UILabel mCardName2;
	private Transform mCardStarTrans2;
	private AsynTexture mCardModePic2;
	private Transform HeroInfoPanel;
	private UILabel mHeroName;
	private UILabel mHeroInfoText;
	private UILabel mHeroOriLevel;
	private UILabel mHeroOriAttack;
	private UILabel mHeroOriHp;
	private UILabel mHeroOriPower;
	private UILabel mHeroNextAttack;
	private UILabel mHeroNextHp;
	private UILabel mHeroNextPower;
	private GameObject mLevelUpEffect;
	private UISprite mLevelPower;
	private GameObject mBabyHint;
	public GameObject mCost;
	private GameObject mHeroLevelUpBtn;
	private GameObject mHeroLevelUpSuperBtn;
	private UILabel mGoleCost;
	private UILabel mDemoCost;
	private Transform WeaponInfoPanel;
	private UILabel mWeaponOriLevel;
	private UILabel mWeaponOriAttack;
	private UILabel mWeaponOriPower;
	private UILabel mWeaponNextLevel;
	private UILabel mWeaponNextAttack;
	private UILabel mWeaponNextPower;
	private GameObject mWeaponLevelUpBtn;
	private GameObject mWeaponInSetBtn;
	private GameObject mWeaponStrengthBtn;
	private GameObject mWeaponChangeBtn;
	private Transform PartnerInfoPanel;
	private UILabel mPartnerSkillName;
	private UILabel mPartnerSkillInfo;
	private AsynTexture mPartnerSkillIcon;
	/// <summary>
	/// Starts true in Init. The first HeroLevelUpEvent click opens the max-upgrade dialog and
	/// clears it, so later clicks do plain level ups.
	/// </summary>
	private bool mIsShow;
	private ItemObject mPreWeapon;
	private ItemObject mPreEquipment;
	/// <summary>
	/// Records whether SetWeaponData found a weapon or equipment for the shown hero. The icon click
	/// handlers use these flags to choose between the detail view and the pick list.
	/// </summary>
	private bool haveWeapon;
	private bool haveEquit;
	/// <summary>
	/// Set while a level-up effect plays, so repeat clicks are ignored. HideLevelEffect clears it
	/// about 1.2 s later: 0.9 s until LevelUpFresh plus 0.3 s until the hide.
	/// </summary>
	private bool isLevelUp;
	/// <summary>
	/// Local x and y targets that slide the left and right panels off screen and drop the bottom
	/// list below the screen. ShowBtmContent and HideBtmContent tween between these values and
	/// zero.
	/// </summary>
	private float mLeftPositionX1 = -800f;
	private float mRightPositionX1 = 700f;
	private float mBtmtPositionY1 = -650f;

	public UITeamFormation():base()
	{
		return;
	}

	public override void OnInit()
	{
		// Base setup runs before Init looks up the child transforms.
		base.OnInit();
		this.Init();
		return;
	}

	private void Init()
	{
		// Every child is found by path. If a node is renamed in the prefab, FindChild returns null
		// and the next dereference fails. The transforms are cached before InitTeamFormation runs,
		// because its ChangeSelcet call uses mLightitem and the card fields.
		this.mLeftContent = this.transform.FindChild("content/LC/leftcontent");
		this.mRightContent = this.transform.FindChild("content/RC/rightcibtetb");
		this.mBtmContent = this.transform.FindChild("content/CC/content");
		this.mCardItem = this.mLeftContent.FindChild("heroitem");
		this.mFormationItemTran = this.mLeftContent.FindChild("heros");
		this.mLightitem = this.mFormationItemTran.FindChild("light");
		this.mCardChangeBtn = this.mCardItem.FindChild("btn").gameObject;
		this.mCardUnLoadBtn = this.mCardItem.FindChild("btn2").gameObject;
		this.mCardName = (this.mCardItem.FindChild("name").GetComponent("UILabel") as UILabel);
		this.mCardIconItem = this.mCardItem.FindChild("weapon");
		this.mCardIconItem2 = this.mCardItem.FindChild("equitment");
		this.mCardBG = this.mCardItem.FindChild("bg");
		this.mCardStarTrans = this.mCardItem.FindChild("stars");
		this.mCardPower = this.mCardItem.FindChild("power");
		this.mCardModePic = (this.mCardItem.FindChild("pic").GetComponent("AsynTexture") as AsynTexture);
		this.mPowerNum = this.mCardPower.FindChild("num");
		// SetCardItemData shifts mPowerNum left when a number has fewer than six digits, so the
		// unused leading sprites fall outside the visible row.
		this.mPowerNums = new UISprite[6];
		this.mPowerNums[0] = (this.mPowerNum.FindChild("5").GetComponent("UISprite") as UISprite);
		this.mPowerNums[1] = (this.mPowerNum.FindChild("4").GetComponent("UISprite") as UISprite);
		this.mPowerNums[2] = (this.mPowerNum.FindChild("3").GetComponent("UISprite") as UISprite);
		this.mPowerNums[3] = (this.mPowerNum.FindChild("2").GetComponent("UISprite") as UISprite);
		this.mPowerNums[4] = (this.mPowerNum.FindChild("1").GetComponent("UISprite") as UISprite);
		this.mPowerNums[5] = (this.mPowerNum.FindChild("0").GetComponent("UISprite") as UISprite);
		this.mCardItem2 = this.mLeftContent.FindChild("occitem");
		this.mCardChangeBtn2 = this.mCardItem2.FindChild("btn").gameObject;
		this.mCardName2 = (this.mCardItem2.FindChild("name").GetComponent("UILabel") as UILabel);
		this.mCardStarTrans2 = this.mCardItem2.FindChild("stars");
		this.mCardModePic2 = (this.mCardItem2.FindChild("pic").GetComponent("AsynTexture") as AsynTexture);
		this.HeroInfoPanel = this.mRightContent.transform.FindChild("heroInfo");
		this.WeaponInfoPanel = this.mRightContent.transform.FindChild("weaponInfo");
		this.PartnerInfoPanel = this.mRightContent.transform.FindChild("partnerInfo");
		this.mScrollBar = (this.mBtmContent.FindChild("scroll/scrollbar").GetComponent("UIScrollBar") as UIScrollBar);
		this.mHeroTran = this.mBtmContent.FindChild("scroll/scrollview/herolist");
		this.mPartnerTrans = this.mBtmContent.FindChild("scroll/scrollview/parnterlist");
		// Sorting order is applied to the scroll view panel, which is the parent of every list
		// root cached below.
		base.SetSortOrder(this.mHeroTran.parent.GetComponent<UIPanel>());
		this.mBabyTrans = this.mBtmContent.FindChild("scroll/scrollview/fatherlist");
		this.mWeaponTrans = this.mBtmContent.FindChild("scroll/scrollview/weaponlist");
		this.mEquitmentTrans = this.mBtmContent.FindChild("scroll/scrollview/equipmentlist");
		this.mCardLevelHint = this.HeroInfoPanel.FindChild("hint").gameObject;
		this.mHeroInfoText = (this.HeroInfoPanel.FindChild("info").GetComponent("UILabel") as UILabel);
		this.mLevelUpEffect = this.HeroInfoPanel.FindChild("effect").gameObject;
		this.mHeroOriLevel = (this.HeroInfoPanel.FindChild("level/num").GetComponent("UILabel") as UILabel);
		this.mHeroOriAttack = (this.HeroInfoPanel.FindChild("prop/attack/num").GetComponent("UILabel") as UILabel);
		this.mHeroNextAttack = (this.HeroInfoPanel.FindChild("prop/attack/num2").GetComponent("UILabel") as UILabel);
		this.mHeroOriHp = (this.HeroInfoPanel.FindChild("prop/hp/num").GetComponent("UILabel") as UILabel);
		this.mHeroNextHp = (this.HeroInfoPanel.FindChild("prop/hp/num2").GetComponent("UILabel") as UILabel);
		this.mHeroOriPower = (this.HeroInfoPanel.FindChild("prop/power/num").GetComponent("UILabel") as UILabel);
		this.mHeroNextPower = (this.HeroInfoPanel.FindChild("prop/power/num2").GetComponent("UILabel") as UILabel);
		this.mLevelPower = (this.HeroInfoPanel.FindChild("level/power/bar").GetComponent("UISprite") as UISprite);
		this.mBabyHint = this.HeroInfoPanel.FindChild("babyhint").gameObject;
		this.mHeroLevelUpBtn = this.HeroInfoPanel.FindChild("btn").gameObject;
		this.mHeroLevelUpSuperBtn = this.HeroInfoPanel.FindChild("btn2").gameObject;
		this.mCost = this.HeroInfoPanel.FindChild("cost").gameObject;
		this.mGoleCost = (this.HeroInfoPanel.FindChild("cost/money/num").GetComponent("UILabel") as UILabel);
		this.mDemoCost = (this.HeroInfoPanel.FindChild("cost/demo/num").GetComponent("UILabel") as UILabel);
		this.mPartnerSkillName = (this.PartnerInfoPanel.FindChild("prop/skill/name").GetComponent("UILabel") as UILabel);
		this.mPartnerSkillInfo = (this.PartnerInfoPanel.FindChild("prop/skill/desc").GetComponent("UILabel") as UILabel);
		this.mPartnerSkillIcon = (this.PartnerInfoPanel.FindChild("prop/skill/pic").GetComponent("AsynTexture") as AsynTexture);
		this.mHeroItem = this.mHeroTran.FindChild("item").gameObject;
		this.mPartnerItem = this.mPartnerTrans.FindChild("item").gameObject;
		this.mBabyItem = this.mBabyTrans.FindChild("item").gameObject;
		this.mEquitmentItem = this.mEquitmentTrans.FindChild("item").gameObject;
		this.mWeaponItem = this.mWeaponTrans.FindChild("item").gameObject;
		// With mIsShow true, the first level-up click opens the max-upgrade dialog instead of
		// levelling up directly.
		this.mIsShow = true;
		this.mTeamPos = new Dictionary<int, FormationItem>();
		this.mHeroCardList = new List<HeroCardItem>();
		this.mPartnerCardList = new List<PartnerCardItem>();
		this.mBabyCardList = new List<BabyCardItem>();
		this.mWeaponCardList = new List<WeaponCardItem>();
		this.mEquipCardList = new List<EquipCardItem>();
		// The screen starts on slot 1 with no list page open. InitTeamFormation may move the
		// selection to the first occupied hero slot.
		this.position = 1;
		this.lastPosition = 1;
		this.mContentPage = -1;
		// Runs before the listeners are attached, so they only ever see a fully filled mTeamPos.
		this.InitTeamFormation();
		this.RisEventListener();
		// The main city model is unloaded while this screen is open. OnClickClose calls ShowModel
		// when the screen finally closes.
		MainCityController.getInstance().UnLoad();
		return;
	}

	/// <summary>
	/// args is an int code; any other type makes the cast throw. Code 1 rebuilds the hero list
	/// while a list is shown, or redraws the card otherwise. Code 2 rebuilds the weapon or
	/// equipment list matching mContentPage and then redraws the card. Code 12 rebuilds the baby
	/// list only while a list is shown. Other codes only reach the base call.
	/// </summary>
	public override void UIFresh(object args)
	{
		int num = (int)args;
		if (num == 1)
		{
			if (!this.isFormation)
			{
				// The flag is reset before the cards are destroyed. Without the reset,
				// InitHeroCardList would call GetShowItem on the emptied list instead of creating
				// fresh cards.
				this.mHeroInited = false;
				for (int i = 0; i < this.mHeroCardList.Count; i++)
				{
					this.mHeroCardList[i].OnDestroy();
					this.mHeroCardList[i] = null;
				}
				this.mHeroCardList.Clear();
				this.InitHeroCardList();
			}
			else
			{
				this.SetCardItemData(this.preItem);
			}
		}
		else if (num == 2)
		{
			if (!this.isFormation)
			{
				if (this.mContentPage == 3)
				{
					this.mWeaponInited = false;
					for (int j = 0; j < this.mWeaponCardList.Count; j++)
					{
						this.mWeaponCardList[j].OnDestroy();
						this.mWeaponCardList[j] = null;
					}
					this.mWeaponCardList.Clear();
					this.InitWeaponList();
				}
				if (this.mContentPage == 4)
				{
					this.mEquipmentInited = false;
					for (int k = 0; k < this.mEquipCardList.Count; k++)
					{
						this.mEquipCardList[k].OnDestroy();
						this.mEquipCardList[k] = null;
					}
					this.mEquipCardList.Clear();
					this.InitEquipmentList();
				}
			}
			// The card is redrawn in both states so the weapon and equipment icons match the
			// current items.
			this.SetCardItemData(this.preItem);
		}
		else if (num == 12)
		{
			if (!this.isFormation)
			{
				this.mBabyInited = false;
				for (int l = 0; l < this.mBabyCardList.Count; l++)
				{
					this.mBabyCardList[l].OnDestroy();
					this.mBabyCardList[l] = null;
				}
				this.mBabyCardList.Clear();
				this.InitFatherList();
			}
		}
		base.UIFresh(args);
		return;
	}

	/// <summary>
	/// Builds the five slot items from the main role's data, then selects the first occupied hero
	/// slot. Each FormationItem is bound to the child whose name is its slot number, e.g. "2" for
	/// slot 2.
	/// </summary>
	private void InitTeamFormation()
	{
		List<NpcObject> formationNpc = ServiceManager.ServiceScene.GetMainRole().GetFormationNpc();
		// For each of slots 1 to 3, every formation NPC is scanned. An NPC whose isFormation
		// equals the slot creates and fills the item; if several match, the last one is kept. A
		// slot with no match still gets an empty item, so keys 1 to 3 always exist.
		for (int i = 1; i < 4; i++)
		{
			HeroFormationItem heroFormationItem = null;
			List<NpcObject>.Enumerator enumerator = formationNpc.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					NpcObject current = enumerator.Current;
					if (current.isFormation == i)
					{
						heroFormationItem = HeroFormationItem.CreatItem(i, this.mFormationItemTran.FindChild(string.Concat(i, string.Empty)).gameObject);
						heroFormationItem.SetData(current);
					}
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
			if (heroFormationItem == null)
			{
				heroFormationItem = HeroFormationItem.CreatItem(i, this.mFormationItemTran.FindChild(string.Concat(i, string.Empty)).gameObject);
			}
			this.mTeamPos.Add(i, heroFormationItem);
		}
		// Slot 4 gets whatever GetFormationBabyNpc returns, passed to SetData unchanged.
		NpcObject formationBabyNpc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
		BabyFormationItem babyFormationItem = BabyFormationItem.CreatItem(4, this.mFormationItemTran.FindChild(string.Concat(4, string.Empty)).gameObject);
		babyFormationItem.SetData(formationBabyNpc);
		this.mTeamPos.Add(4, babyFormationItem);
		// Slot 5 stores an occupation id, an int rather than an NpcObject. This is why
		// SetCardItemData and ClicCardItem handle it separately.
		int occ = ServiceManager.ServiceScene.GetMainRole().GetOcc();
		ParnterFormationItem parnterFormationItem = ParnterFormationItem.CreatItem(5, this.mFormationItemTran.FindChild(string.Concat(5, string.Empty)).gameObject);
		parnterFormationItem.SetData(occ);
		this.mTeamPos.Add(5, parnterFormationItem);
		// Slot 1 is marked shown before the search so ChangeSelcet has a preItem to switch off. If
		// slots 1 to 3 are all empty, the selection stays on slot 1 and no card data is drawn.
		this.position = 1;
		this.preItem = this.mTeamPos[1];
		this.preItem.IsShow = true;
		this.isFormation = true;
		UnityEngine.Debug.LogError(" team pos init : " + this.mTeamPos.Count);
		for (int j = 1; j < 4; j++)
		{
			if (this.mTeamPos[j].data != null)
			{
				this.ChangeSelcet(j);
				break;
			}
		}
		return;
	}

	/// <summary>
	/// Switches the shown slot: hides the old item's marker, redraws the panels, records
	/// lastPosition and shares the item with TeamFormationController. The light marker steps 130
	/// units down per slot, so slot 3 puts it at y = -130 * 2 = -260. Slots 1 to 4 need NpcObject
	/// data here, because SetCardItemData reads npcId from it.
	/// </summary>
	private void ChangeSelcet(object args)
	{
		this.position = (int)args;
		this.preItem.IsShow = false;
		this.preItem = this.mTeamPos[this.position];
		this.preItem.IsShow = true;
		this.SetCardItemData(this.preItem);
		this.lastPosition = this.position;
		this.mLightitem.transform.localPosition = new Vector3(-382f, (float)(-130 * (this.position - 1)), 0f);
		TeamFormationController.getInstance().SetPreItem(this.preItem);
		return;
	}

	/// <summary>
	/// Handles the controller's ShowCard event. It targets a slot for browsing without redrawing
	/// the card, so lastPosition keeps the slot that is still shown.
	/// </summary>
	private void SetSelect(object args)
	{
		this.position = (int)args;
		FormationItem item = this.mTeamPos[this.position];
		UnityEngine.Debug.LogError("select pos :" + this.position);
		TeamFormationController.getInstance().SetPreItem(item);
		this.ShowContent();
		return;
	}

	/// <summary>
	/// Handles SetHeroPosition with an ArrayList of [slot, data]. The data is an NpcObject for
	/// slots 1 to 4 or an occupation id for slot 5. The new data is stored and the slot shown. The
	/// cached list of that kind is destroyed so the next browse rebuilds it without the item just
	/// placed. Any other slot number only slides the list away.
	/// </summary>
	public void SetPosHero(object args)
	{
		ArrayList arrayLists = new ArrayList();
		arrayLists = (ArrayList)args;
		int item = (int)arrayLists[0];
		if (item >= 1 && item <= 4)
		{
			NpcObject button = (NpcObject)arrayLists[1];
			this.mTeamPos[item].SetData(button);
			UnityEngine.Debug.LogError(" data 1 :" + button.npcId);
			this.ChangeSelcet(item);
			// Hero cards are discarded for any hero slot. The baby list is discarded only for slot
			// 4.
			if (item >= 1 && item <= 3)
			{
				this.mHeroInited = false;
				for (int i = 0; i < this.mHeroCardList.Count; i++)
				{
					this.mHeroCardList[i].OnDestroy();
					this.mHeroCardList[i] = null;
				}
				this.mHeroCardList.Clear();
			}
			if (item == 4)
			{
				this.mBabyInited = false;
				for (int j = 0; j < this.mBabyCardList.Count; j++)
				{
					this.mBabyCardList[j].OnDestroy();
					this.mBabyCardList[j] = null;
				}
				this.mBabyCardList.Clear();
			}
		}
		else if (item == 5)
		{
			// The partner list is cleared before SetData stores the new occupation, and
			// ChangeSelcet then draws it.
			int num = (int)arrayLists[1];
			FormationItem formationItem = this.mTeamPos[item];
			this.mPartnerInited = false;
			for (int k = 0; k < this.mPartnerCardList.Count; k++)
			{
				this.mPartnerCardList[k].OnDestroy();
				this.mPartnerCardList[k] = null;
			}
			this.mPartnerCardList.Clear();
			formationItem.SetData(num);
			this.ChangeSelcet(item);
		}
		// Runs on every path, so the bottom list always closes after a placement event.
		this.HideBtmContent();
		UnityEngine.Debug.LogError("dispatch");
		return;
	}

	/// <summary>
	/// Redraws the left card and right info panel from the item's data. Slots 1 to 4 cast data to
	/// NpcObject and look up HeroData by npcId. Slot 5 casts data to an int occupation id. Both
	/// equipment icons start hidden and are shown again only for hero slots 1 to 3.
	/// </summary>
	public void SetCardItemData(FormationItem item)
	{
		this.mCardIconItem.gameObject.SetActive(false);
		this.mCardIconItem2.gameObject.SetActive(false);
		if (item.Position >= 1 && item.Position <= 4)
		{
			int npcId = (item.data as NpcObject).npcId;
			this.HeroInfoPanel.gameObject.SetActive(true);
			this.PartnerInfoPanel.gameObject.SetActive(false);
			this.mCardItem.gameObject.SetActive(true);
			this.mCardItem2.gameObject.SetActive(false);
			HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcId);
			// A natural value of 0 hides the nature tag. Any other value picks the tag's sprite
			// through LHelp.
			if (heroData.natural == 0)
			{
				this.mCardItem.FindChild("tag").gameObject.SetActive(false);
			}
			else
			{
				this.mCardItem.FindChild("tag").gameObject.SetActive(true);
				(this.mCardItem.FindChild("tag/nature").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetNatualSpriteName(heroData.natural);
			}
			this.mCardModePic.ClearData();
			this.mCardModePic.SetData(heroData.modelicon, Vector3.one);
			(this.mCardBG.FindChild("top/l").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetQualityTopSpriteName(heroData.quality);
			(this.mCardBG.FindChild("top/r").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetQualityTopSpriteName(heroData.quality);
			(this.mCardBG.FindChild("btm/l").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetQualityBtmSpriteName(heroData.quality);
			(this.mCardBG.FindChild("btm/r").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetQualityBtmSpriteName(heroData.quality);
			(this.mCardBG.FindChild("centre").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetQualityCentreSpriteName(heroData.quality);
			this.mCardName.text = heroData.name;
			// Stars 1 to 6 are lit up to the quality value. Quality 3 shows stars 1, 2 and 3 and
			// hides 4, 5 and 6.
			int num = heroData.quality;
			for (int i = 1; i <= 6; i++)
			{
				if (num < i)
				{
					this.mCardStarTrans.FindChild(i.ToString()).gameObject.SetActive(false);
				}
				else
				{
					this.mCardStarTrans.FindChild(i.ToString()).gameObject.SetActive(true);
				}
			}
			NpcObject npcObject = item.data as NpcObject;
			int heroAttack = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(npcObject);
			int heroHp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(npcObject);
			// Next-level values add the config increments to the current values. For example,
			// attack 120 with attack_inc 15 shows 135 beside the current 120.
			int attackInc = heroAttack + heroData.attack_inc;
			int hpInc = heroHp + heroData.hp_inc;
			this.mHeroInfoText.text = heroData.desc;
			this.mHeroOriLevel.text = string.Format(TextItemManager.getInstance().GetText("levelformal2"), npcObject.level, heroData.levelmax);
			UILabel mHeroOriAttack = this.mHeroOriAttack;
			int num1 = heroAttack;
			mHeroOriAttack.text = string.Concat(num1, string.Empty);
			UILabel str = this.mHeroNextAttack;
			num1 = attackInc;
			str.text = string.Concat(num1, string.Empty);
			UILabel mHeroOriHp = this.mHeroOriHp;
			num1 = heroHp;
			mHeroOriHp.text = string.Concat(num1, string.Empty);
			UILabel mHeroNextHp = this.mHeroNextHp;
			num1 = hpInc;
			mHeroNextHp.text = string.Concat(num1, string.Empty);
			// Power digits are right-aligned by moving the digit row 17 units left per unused
			// slot. Power 1234 has 4 digits, 6 - 4 = 2 unused slots, so x = -34. Current and next
			// power both come from LHelp.GetHeroPower.
			int heroPower = LHelp.GetHeroPower(heroAttack, heroHp);
			int length = (int)this.mPowerNums.Length - heroPower.ToString().Length;
			Vector3 vector3 = this.mPowerNum.localPosition;
			vector3.x = 0f;
			vector3.x = vector3.x - (float)(length * 17);
			this.mPowerNum.localPosition = vector3;
			LHelp.SetFightPowerNum("gj", LabelHelp.ParseNum(heroPower), this.mPowerNums);
			int num2 = LHelp.GetHeroPower(attackInc, hpInc);
			this.mHeroOriPower.text = string.Concat(heroPower, string.Empty);
			this.mHeroNextPower.text = string.Concat(num2, string.Empty);
			// Level bar width is 273 scaled by level over levelmax, then truncated to int. Level
			// 10 of 40 gives 273 * 0.25 = 68.25, drawn 68 wide.
			float single = (float)npcObject.level / (float)heroData.levelmax;
			this.mLevelPower.width = (int)(273f * single);
			// Slot 4 shows only current stats together with the baby hint. The level row, cost,
			// arrows and level-up buttons are hidden.
			if (item.Position == 4)
			{
				this.mCost.SetActive(false);
				this.mHeroLevelUpBtn.gameObject.SetActive(false);
				this.mHeroLevelUpSuperBtn.gameObject.SetActive(false);
				this.mCardLevelHint.SetActive(false);
				this.HeroInfoPanel.FindChild("prop/hp/arrow").gameObject.SetActive(false);
				this.HeroInfoPanel.FindChild("prop/attack/arrow").gameObject.SetActive(false);
				this.mHeroNextAttack.gameObject.SetActive(false);
				this.mHeroNextHp.gameObject.SetActive(false);
				this.HeroInfoPanel.FindChild("level").gameObject.SetActive(false);
				this.mHeroOriLevel.gameObject.SetActive(false);
				this.mLevelPower.transform.parent.gameObject.SetActive(false);
				this.mBabyHint.gameObject.SetActive(true);
			}
			else
			{
				this.HeroInfoPanel.FindChild("level").gameObject.SetActive(true);
				this.mHeroOriLevel.gameObject.SetActive(true);
				this.mLevelPower.transform.parent.gameObject.SetActive(true);
				this.mBabyHint.gameObject.SetActive(false);
				this.mCardIconItem.gameObject.SetActive(true);
				this.mCardIconItem2.gameObject.SetActive(true);
				this.mCardUnLoadBtn.gameObject.SetActive(true);
				// Below levelmax, the cost and next-level values for the current level are shown.
				// At levelmax, the max-level hint replaces them and the arrows and buttons are
				// hidden.
				if (npcObject.level < heroData.levelmax)
				{
					this.mHeroLevelUpSuperBtn.gameObject.SetActive(true);
					this.mHeroLevelUpBtn.gameObject.SetActive(true);
					this.mCardLevelHint.SetActive(false);
					this.mCost.SetActive(true);
					// Costs come from the config row for the current level with first argument 1.
					// This is the same lookup PayCost charges against, so the shown price matches
					// the charge.
					UpGradeData updateCost = ConfigManager.Instance.GameConfigClass.GetHeroUpdateCost(1, npcObject.level);
					UILabel uILabel = this.mGoleCost;
					num1 = updateCost.coin;
					uILabel.text = string.Concat(num1, string.Empty);
					UILabel str1 = this.mDemoCost;
					num1 = updateCost.gold;
					str1.text = string.Concat(num1, string.Empty);
					this.mHeroNextAttack.gameObject.SetActive(true);
					this.mHeroNextHp.gameObject.SetActive(true);
					this.HeroInfoPanel.FindChild("prop/hp/arrow").gameObject.SetActive(true);
					this.HeroInfoPanel.FindChild("prop/attack/arrow").gameObject.SetActive(true);
				}
				else
				{
					this.mHeroLevelUpSuperBtn.gameObject.SetActive(false);
					this.mHeroLevelUpBtn.gameObject.SetActive(false);
					this.mCost.SetActive(false);
					this.mCardLevelHint.SetActive(true);
					this.HeroInfoPanel.FindChild("prop/hp/arrow").gameObject.SetActive(false);
					this.HeroInfoPanel.FindChild("prop/attack/arrow").gameObject.SetActive(false);
					this.mHeroNextAttack.gameObject.SetActive(false);
					this.mHeroNextHp.gameObject.SetActive(false);
				}
				// Equipment icons are looked up by the NPC's id field, not by its npcId.
				this.SetWeaponData(npcObject.id);
			}
		}
		else if (item.Position == 5)
		{
			this.HeroInfoPanel.gameObject.SetActive(false);
			this.PartnerInfoPanel.gameObject.SetActive(true);
			// Slot 5 data is an occupation id. A missing OccData is logged before its fields are
			// read.
			int data = (int)item.data;
			OccData occData = ConfigManager.Instance.OccConfigClass.GetOccData(data);
			if (occData == null)
			{
				UnityEngine.Debug.LogError(string.Concat(data, " is null"));
			}
			this.mCardItem.gameObject.SetActive(false);
			this.mCardItem2.gameObject.SetActive(true);
			this.mCardName2.text = occData.name;
			int num3 = occData.quality;
			// Uses the same star rule as the hero card, driven by the occupation's quality.
			for (int j = 1; j <= 6; j++)
			{
				if (num3 < j)
				{
					this.mCardStarTrans2.FindChild(j.ToString()).gameObject.SetActive(false);
				}
				else
				{
					this.mCardStarTrans2.FindChild(j.ToString()).gameObject.SetActive(true);
				}
			}
			this.mCardModePic2.ClearData();
			this.mCardModePic2.SetData(occData.modelicon, Vector3.one);
			// Skill name, description and icon come from the occupation's skillId.
			int num4 = occData.skillId;
			SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(num4);
			this.mPartnerSkillName.text = skillData.name;
			this.mPartnerSkillInfo.text = skillData.desc;
			this.mPartnerSkillIcon.SetData(skillData.icon, Vector3.one);
		}
		return;
	}

	/// <summary>
	/// Fills the two icons on the hero card from the main role's items equipped on hero equiheroid,
	/// and records haveWeapon and haveEquit. For 0 or a negative id nothing changes, so both flags
	/// keep their last values.
	/// </summary>
	public void SetWeaponData(int equiheroid)
	{
		if (equiheroid > 0)
		{
			this.mPreWeapon = ServiceManager.ServiceScene.GetMainRole().GetWeaponByEquitHeroId(equiheroid);
			this.mPreEquipment = ServiceManager.ServiceScene.GetMainRole().GetEquipmentByEquitHeroId(equiheroid);
			if (this.mPreWeapon != null)
			{
				this.haveWeapon = true;
				UnityEngine.Debug.LogError(" mPreWeapon :" + this.mPreWeapon.itemid);
				ItemsData itemData = ConfigManager.Instance.ItemsConfigClass.GetItemData(this.mPreWeapon.itemid);
				this.mCardIconItem.FindChild("pic").gameObject.SetActive(true);
				(this.mCardIconItem.FindChild("pic").GetComponent("AsynTexture") as AsynTexture).ClearData();
				(this.mCardIconItem.FindChild("pic").GetComponent("AsynTexture") as AsynTexture).SetData(itemData.icon, Vector3.one);
				this.mCardIconItem.FindChild("addpic").gameObject.SetActive(false);
				this.mCardIconItem.FindChild("level").gameObject.SetActive(true);
				(this.mCardIconItem.FindChild("level/num").GetComponent("UILabel") as UILabel).text = string.Concat(string.Empty, this.mPreWeapon.addlevel + 1);
				(this.mCardIconItem.FindChild("bg").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameSpriteNameByQuality(itemData.quality);
				(this.mCardIconItem.FindChild("back").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameBackSpriteNameByQuality(itemData.quality);
			}
			else
			{
				this.haveWeapon = false;
				// An empty weapon slot shows the add picture inside the quality 1 frame.
				this.mCardIconItem.FindChild("addpic").gameObject.SetActive(true);
				this.mCardIconItem.FindChild("pic").gameObject.SetActive(false);
				this.mCardIconItem.FindChild("level").gameObject.SetActive(false);
				(this.mCardIconItem.FindChild("bg").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameSpriteNameByQuality(1);
				(this.mCardIconItem.FindChild("back").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameBackSpriteNameByQuality(1);
			}
			if (this.mPreEquipment != null)
			{
				this.haveEquit = true;
				UnityEngine.Debug.LogError(" mPreEquipment :" + this.mPreEquipment.itemid);
				ItemsData itemsDatum = ConfigManager.Instance.ItemsConfigClass.GetItemData(this.mPreEquipment.itemid);
				this.mCardIconItem2.FindChild("pic").gameObject.SetActive(true);
				(this.mCardIconItem2.FindChild("pic").GetComponent("AsynTexture") as AsynTexture).ClearData();
				(this.mCardIconItem2.FindChild("pic").GetComponent("AsynTexture") as AsynTexture).SetData(itemsDatum.icon, Vector3.one);
				this.mCardIconItem2.FindChild("addpic").gameObject.SetActive(false);
				this.mCardIconItem2.FindChild("level").gameObject.SetActive(true);
				(this.mCardIconItem2.FindChild("level/num").GetComponent("UILabel") as UILabel).text = string.Concat(string.Empty, this.mPreEquipment.addlevel + 1);
				(this.mCardIconItem2.FindChild("bg").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameSpriteNameByQuality(itemsDatum.quality);
				(this.mCardIconItem2.FindChild("back").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameBackSpriteNameByQuality(itemsDatum.quality);
			}
			else
			{
				// An empty equipment slot is drawn the same way as an empty weapon slot: add
				// picture and quality 1 frame.
				this.haveEquit = false;
				this.mCardIconItem2.FindChild("addpic").gameObject.SetActive(true);
				this.mCardIconItem2.FindChild("pic").gameObject.SetActive(false);
				this.mCardIconItem2.FindChild("level").gameObject.SetActive(false);
				(this.mCardIconItem2.FindChild("bg").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameSpriteNameByQuality(1);
				(this.mCardIconItem2.FindChild("back").GetComponent("UISprite") as UISprite).spriteName = LHelp.GetFrameBackSpriteNameByQuality(1);
			}
		}
		return;
	}

	/// <summary>
	/// An empty weapon icon opens the weapon list, provided free weapons exist. A filled icon opens
	/// the detail view for mPreWeapon with type 1.
	/// </summary>
	private void CardWeaponClickEvent(GameObject go)
	{
		if (!this.haveWeapon)
		{
			this.ShowWeaponCard(1);
		}
		else
		{
			EquitmentDetailController.getInstance().SetType(1);
			EquitmentDetailController.getInstance().SetData(this.mPreWeapon);
			EquitmentDetailController.getInstance().InitUi();
		}
		return;
	}

	/// <summary>
	/// Also registered for Event_SetHeroEquipChange, together with ShowEquipCard. Argument 1
	/// selects this handler and 2 selects the equipment one. Weapons with equipheroid 0 count as
	/// free. If none are free a hint is shown; otherwise the list slides in on page 3.
	/// </summary>
	private void ShowWeaponCard(object go)
	{
		if ((int)go != 1)
		{
			return;
		}
		List<ItemObject> weapons = ServiceManager.ServiceScene.GetMainRole().GetWeapons();
		int num = 0;
		for (int i = 0; i < weapons.Count; i++)
		{
			if (weapons[i].equipheroid == 0)
			{
				num++;
			}
		}
		if (num <= 0)
		{
			string str = TextItemManager.getInstance().GetText("team_hint_lack_weapon");
			MsgHintController.getInstance().Hint(str);
			UnityEngine.Debug.Log(" have no more waepon");
		}
		else
		{
			this.ShowBtmContent();
			this.ContentPage(3);
		}
		return;
	}

	/// <summary>
	/// Mirrors CardWeaponClickEvent for the equipment icon, using mPreEquipment and argument 2.
	/// </summary>
	private void CardEquitmentClickEvent(GameObject go)
	{
		if (!this.haveEquit)
		{
			this.ShowEquipCard(2);
		}
		else
		{
			EquitmentDetailController.getInstance().SetType(1);
			EquitmentDetailController.getInstance().SetData(this.mPreEquipment);
			EquitmentDetailController.getInstance().InitUi();
		}
		return;
	}

	/// <summary>
	/// Counts equipment with equipheroid 0. None gives the lack-of-equipment hint; otherwise the
	/// list slides in on page 4.
	/// </summary>
	private void ShowEquipCard(object go)
	{
		if ((int)go != 2)
		{
			return;
		}
		List<ItemObject> equipment = ServiceManager.ServiceScene.GetMainRole().GetEquipment();
		int num = 0;
		for (int i = 0; i < equipment.Count; i++)
		{
			if (equipment[i].equipheroid == 0)
			{
				num++;
			}
		}
		if (num <= 0)
		{
			string str = TextItemManager.getInstance().GetText("team_hint_lack_equip");
			MsgHintController.getInstance().Hint(str);
		}
		else
		{
			this.ShowBtmContent();
			this.ContentPage(4);
		}
		return;
	}

	/// <summary>
	/// Counts what can replace the current slot. Hero slots use NPCs not in the formation, slot 4
	/// uses all configured babies, and slot 5 uses owned occupations minus the current one, so 3
	/// owned gives 2. A positive count opens the matching list through ShowContent. Zero only logs,
	/// with a hint shown for hero and partner slots.
	/// </summary>
	private void CardChangeClickEvent(GameObject go)
	{
		int num = 0;
		if (this.position >= 1 && this.position <= 3)
		{
			num = ServiceManager.ServiceScene.GetMainRole().GetUnFormationNpc().Count;
			if (num == 0)
			{
				string str = TextItemManager.getInstance().GetText("team_hint_lack_hero");
				MsgHintController.getInstance().Hint(str);
			}
		}
		else if (this.position == 4)
		{
			num = ConfigManager.Instance.HeroConfigClass.GetBabysData().Count;
		}
		else if (this.position == 5)
		{
			num = ServiceManager.ServiceScene.GetMainRole().GetOccs().Count - 1;
			UnityEngine.Debug.LogError(string.Concat("occ length :", num));
			if (num == 0)
			{
				string str1 = TextItemManager.getInstance().GetText("team_hint_lack_occ");
				MsgHintController.getInstance().Hint(str1);
			}
		}
		if (num <= 0)
		{
			UnityEngine.Debug.LogError(" 没有东西 提示要去购买");
		}
		else
		{
			this.ShowContent();
		}
		return;
	}

	/// <summary>
	/// Takes the shown NPC out of the formation. Slot 1 is refused with a hint. Slots 2 and 3
	/// discard the hero list and slot 4 the baby list, so the removed NPC appears in the next
	/// browse. The item's data is then cleared and the first hero slot still holding data is shown.
	/// </summary>
	private void CardUnLoadClickEvent(GameObject go)
	{
		UnityEngine.Debug.LogError(string.Concat("position:", this.position));
		if (this.position >= 1 && this.position <= 3)
		{
			if (this.position == 1)
			{
				string str = TextItemManager.getInstance().GetText("team_hint_hero_unload");
				MsgHintController.getInstance().Hint(str);
				return;
			}
			NpcObject data = (NpcObject)this.preItem.data;
			ServiceManager.ServiceScene.GetMainRole().SetHeroFormationOff(data);
			this.mHeroInited = false;
			for (int i = 0; i < this.mHeroCardList.Count; i++)
			{
				UnityEngine.Debug.LogError(string.Concat(" clear list :", i));
				this.mHeroCardList[i].OnDestroy();
				this.mHeroCardList[i] = null;
			}
			this.mHeroCardList.Clear();
		}
		if (this.position == 4)
		{
			NpcObject npcObject = (NpcObject)this.preItem.data;
			ServiceManager.ServiceScene.GetMainRole().SetHeroFormationOff(npcObject);
			this.mBabyInited = false;
			for (int j = 0; j < this.mBabyCardList.Count; j++)
			{
				this.mBabyCardList[j].OnDestroy();
				this.mBabyCardList[j] = null;
			}
			this.mBabyCardList.Clear();
		}
		// Must come after SetHeroFormationOff, which still uses the NpcObject read from
		// preItem.data.
		this.preItem.SetData(null);
		for (int k = 1; k < 4; k++)
		{
			if (this.mTeamPos[k].data != null)
			{
				this.ChangeSelcet(k);
				break;
			}
		}
		return;
	}

	/// <summary>
	/// Slides the list in and picks the page from position: hero slots use page 0, slot 4 page 1
	/// and slot 5 page 2.
	/// </summary>
	private void ShowContent()
	{
		this.ShowBtmContent();
		if (this.position >= 1 && this.position <= 3)
		{
			this.ContentPage(0);
		}
		else if (this.position == 4)
		{
			this.ContentPage(1);
		}
		else if (this.position == 5)
		{
			this.ContentPage(2);
		}
		return;
	}

	/// <summary>
	/// The side panels leave together over 0.5 s. The list starts rising to y 0 only after a 0.6 s
	/// delay, after the side panels have finished moving.
	/// </summary>
	private void ShowBtmContent()
	{
		this.isFormation = false;
		iTween.MoveTo(this.mLeftContent.gameObject, iTween.Hash(new object[] { "x", this.mLeftPositionX1, "time", 0.5f, "islocal", true }));
		iTween.MoveTo(this.mRightContent.gameObject, iTween.Hash(new object[] { "x", this.mRightPositionX1, "time", 0.5f, "islocal", true }));
		iTween.MoveTo(this.mBtmContent.gameObject, iTween.Hash(new object[] { "y", 0, "time", 0.5f, "delay", 0.6f, "islocal", true }));
		return;
	}

	/// <summary>
	/// Reverses ShowBtmContent: the list drops to mBtmtPositionY1 in 0.3 s, and the side panels
	/// return after a 0.4 s delay. If the controller's item has no data, position falls back to
	/// lastPosition so later handlers act on the slot still shown. The scroll bar is reset 0.8 s
	/// later.
	/// </summary>
	private void HideBtmContent()
	{
		FormationItem formationItem = TeamFormationController.getInstance().GetPreItem();
		if (formationItem.data == null)
		{
			this.position = this.lastPosition;
		}
		this.isFormation = true;
		iTween.MoveTo(this.mLeftContent.gameObject, iTween.Hash(new object[] { "x", 0, "time", 0.5f, "delay", 0.4f, "islocal", true }));
		iTween.MoveTo(this.mRightContent.gameObject, iTween.Hash(new object[] { "x", 0, "time", 0.5f, "delay", 0.4f, "islocal", true }));
		iTween.MoveTo(this.mBtmContent.gameObject, iTween.Hash(new object[] { "y", this.mBtmtPositionY1, "time", 0.3f, "islocal", true }));
		// Restores the formation title sprite and width that ContentPage changed.
		this.mTitleLabel.spriteName = "title04";
		this.mTitleLabel.width = 90;
		CSharpEnumerator.Instance.YieldReturn(0.8f, new VoidDelegate(this.ResumScroll));
		return;
	}

	private void ResumScroll()
	{
		// Guards the delayed call in case the scroll bar has been destroyed in the meantime.
		if (this.mScrollBar != null)
		{
			this.mScrollBar.value = 0f;
		}
		return;
	}

	/// <summary>
	/// While a list is shown, close only returns to the formation view and re-shares preItem with
	/// the controller. Only a close from the formation view restores the main city model and closes
	/// the screen.
	/// </summary>
	protected override void OnClickClose(GameObject go)
	{
		if (!this.isFormation)
		{
			this.HideBtmContent();
			TeamFormationController.getInstance().SetPreItem(this.preItem);
		}
		else
		{
			MainCityController.getInstance().ShowModel();
			base.OnClickClose(go);
		}
		return;
	}

	/// <summary>
	/// Shows only the list root for index and builds or reuses its cards: 0 heroes, 1 babies, 2
	/// partners, 3 weapons, 4 equipment. Any other index changes only the title width and
	/// mContentPage.
	/// </summary>
	private void ContentPage(int index)
	{
		this.mTitleLabel.width = 184;
		if (index == 0)
		{
			if (!this.mHeroTran.gameObject.activeSelf)
			{
				this.mHeroTran.gameObject.SetActive(true);
			}
			if (this.mPartnerTrans.gameObject.activeSelf)
			{
				this.mPartnerTrans.gameObject.SetActive(false);
			}
			if (this.mBabyTrans.gameObject.activeSelf)
			{
				this.mBabyTrans.gameObject.SetActive(false);
			}
			if (this.mWeaponTrans.gameObject.activeSelf)
			{
				this.mWeaponTrans.gameObject.SetActive(false);
			}
			if (this.mEquitmentTrans.gameObject.activeSelf)
			{
				this.mEquitmentTrans.gameObject.SetActive(false);
			}
			// Slot 1 gets its own title sprite for the hero list.
			if (this.position == 1)
			{
				this.mTitleLabel.spriteName = "title07";
			}
			else
			{
				this.mTitleLabel.spriteName = "title05";
			}
			this.InitHeroCardList();
		}
		else if (index == 1)
		{
			UnityEngine.Debug.LogError("in baby");
			if (this.mHeroTran.gameObject.activeSelf)
			{
				this.mHeroTran.gameObject.SetActive(false);
			}
			if (this.mPartnerTrans.gameObject.activeSelf)
			{
				this.mPartnerTrans.gameObject.SetActive(false);
			}
			if (!this.mBabyTrans.gameObject.activeSelf)
			{
				this.mBabyTrans.gameObject.SetActive(true);
			}
			if (this.mWeaponTrans.gameObject.activeSelf)
			{
				this.mWeaponTrans.gameObject.SetActive(false);
			}
			if (this.mEquitmentTrans.gameObject.activeSelf)
			{
				this.mEquitmentTrans.gameObject.SetActive(false);
			}
			this.mTitleLabel.spriteName = "title06";
			this.InitFatherList();
		}
		else if (index == 2)
		{
			if (this.mHeroTran.gameObject.activeSelf)
			{
				this.mHeroTran.gameObject.SetActive(false);
			}
			if (!this.mPartnerTrans.gameObject.activeSelf)
			{
				this.mPartnerTrans.gameObject.SetActive(true);
			}
			if (this.mBabyTrans.gameObject.activeSelf)
			{
				this.mBabyTrans.gameObject.SetActive(false);
			}
			if (this.mWeaponTrans.gameObject.activeSelf)
			{
				this.mWeaponTrans.gameObject.SetActive(false);
			}
			if (this.mEquitmentTrans.gameObject.activeSelf)
			{
				this.mEquitmentTrans.gameObject.SetActive(false);
			}
			this.mTitleLabel.spriteName = "title06";
			this.InitPanterList();
		}
		else if (index == 3)
		{
			if (this.mHeroTran.gameObject.activeSelf)
			{
				this.mHeroTran.gameObject.SetActive(false);
			}
			if (this.mPartnerTrans.gameObject.activeSelf)
			{
				this.mPartnerTrans.gameObject.SetActive(false);
			}
			if (this.mBabyTrans.gameObject.activeSelf)
			{
				this.mBabyTrans.gameObject.SetActive(false);
			}
			if (!this.mWeaponTrans.gameObject.activeSelf)
			{
				this.mWeaponTrans.gameObject.SetActive(true);
			}
			if (this.mEquitmentTrans.gameObject.activeSelf)
			{
				this.mEquitmentTrans.gameObject.SetActive(false);
			}
			this.mTitleLabel.spriteName = "title14";
			this.InitWeaponList();
		}
		else if (index == 4)
		{
			if (this.mHeroTran.gameObject.activeSelf)
			{
				this.mHeroTran.gameObject.SetActive(false);
			}
			if (this.mPartnerTrans.gameObject.activeSelf)
			{
				this.mPartnerTrans.gameObject.SetActive(false);
			}
			if (this.mBabyTrans.gameObject.activeSelf)
			{
				this.mBabyTrans.gameObject.SetActive(false);
			}
			if (this.mWeaponTrans.gameObject.activeSelf)
			{
				this.mWeaponTrans.gameObject.SetActive(false);
			}
			if (!this.mEquitmentTrans.gameObject.activeSelf)
			{
				this.mEquitmentTrans.gameObject.SetActive(true);
			}
			this.mTitleLabel.spriteName = "title14";
			this.InitEquipmentList();
		}
		// Stored after the page is built, so UIFresh code 2 knows which list is on screen.
		this.mContentPage = index;
		return;
	}

	/// <summary>
	/// The first call creates one card per NPC not in the formation, ordered by
	/// LHelp.mFastHeroCountSort. Later calls only call GetShowItem on the cached cards, until a
	/// caller resets mHeroInited and clears the list.
	/// </summary>
	private void InitHeroCardList()
	{
		if (this.mHeroInited)
		{
			for (int i = 0; i < this.mHeroCardList.Count; i++)
			{
				this.mHeroCardList[i].GetShowItem();
			}
		}
		else
		{
			this.mHeroInited = true;
			List<NpcObject> unFormationNpc = ServiceManager.ServiceScene.GetMainRole().GetUnFormationNpc();
			unFormationNpc = LHelp.mFastHeroCountSort(unFormationNpc);
			UnityEngine.Debug.LogError(" itemlist" + unFormationNpc.Count);
			for (int j = 0; j < unFormationNpc.Count; j++)
			{
				// Cards sit 320 units apart along x, so card j is placed at 320 * j.
				float single = 320f;
				HeroCardItem heroCardItem = null;
				DragItemData dragItemDatum = new DragItemData();
				dragItemDatum.position = new Vector3(single * (float)j, 0f, 0f);
				dragItemDatum.scale = Vector3.one;
				dragItemDatum.parent = this.mHeroTran;
				dragItemDatum.root = this.mHeroItem;
				dragItemDatum.index = j;
				heroCardItem = HeroCardItem.CreatItem(unFormationNpc[j], dragItemDatum);
				this.mHeroCardList.Add(heroCardItem);
			}
			// The btm marker is placed on the last card. Four cards put it at 3 * 320 = 960, and
			// an empty list clamps it to 0.
			int count = unFormationNpc.Count - 1;
			if (count < 0)
			{
				count = 0;
			}
			this.mHeroTran.FindChild("btm").localPosition = new Vector3((float)(count * 320), 0f, 0f);
		}
		return;
	}

	/// <summary>
	/// Builds partner cards for every owned occupation except the current one. num counts only
	/// placed cards so positions stay contiguous. Owned [2, 5, 7] with current 5 puts 2 at 0 and 7
	/// at 320, and the btm marker at 320.
	/// </summary>
	private void InitPanterList()
	{
		if (this.mPartnerInited)
		{
			for (int i = 0; i < this.mPartnerCardList.Count; i++)
			{
				this.mPartnerCardList[i].GetShowItem();
			}
		}
		else
		{
			this.mPartnerInited = true;
			int occ = ServiceManager.ServiceScene.GetMainRole().GetOcc();
			List<int> occs = ServiceManager.ServiceScene.GetMainRole().GetOccs();
			int num = 0;
			for (int j = 0; j < occs.Count; j++)
			{
				if (occ != occs[j])
				{
					float single = 320f;
					PartnerCardItem partnerCardItem = null;
					DragItemData dragItemDatum = new DragItemData();
					dragItemDatum.position = new Vector3(single * (float)num, 0f, 0f);
					dragItemDatum.scale = Vector3.one;
					dragItemDatum.parent = this.mPartnerTrans;
					dragItemDatum.root = this.mPartnerItem;
					dragItemDatum.index = num;
					partnerCardItem = PartnerCardItem.CreatItem(occs[j], dragItemDatum);
					this.mPartnerCardList.Add(partnerCardItem);
					num++;
				}
			}
			int num1 = num - 1;
			if (num1 < 0)
			{
				num1 = 0;
			}
			this.mPartnerTrans.FindChild("btm").localPosition = new Vector3((float)(num1 * 320), 0f, 0f);
		}
		return;
	}

	/// <summary>
	/// Baby cards come from the baby shop config, one per configured entry, rather than from the
	/// main role's NPCs.
	/// </summary>
	private void InitFatherList()
	{
		if (this.mBabyInited)
		{
			for (int i = 0; i < this.mBabyCardList.Count; i++)
			{
				this.mBabyCardList[i].GetShowItem();
			}
		}
		else
		{
			this.mBabyInited = true;
			List<BabyShopData> allBaby = ConfigManager.Instance.BabyShopConfigClass.GetAllBaby();
			for (int j = 0; j < allBaby.Count; j++)
			{
				float single = 320f;
				BabyCardItem babyCardItem = null;
				DragItemData dragItemDatum = new DragItemData();
				dragItemDatum.position = new Vector3(single * (float)j, 0f, 0f);
				dragItemDatum.scale = Vector3.one;
				dragItemDatum.parent = this.mBabyTrans;
				dragItemDatum.root = this.mBabyItem;
				dragItemDatum.index = j;
				babyCardItem = BabyCardItem.CreatItem(allBaby[j], dragItemDatum);
				this.mBabyCardList.Add(babyCardItem);
			}
			int count = allBaby.Count - 1;
			if (count < 0)
			{
				count = 0;
			}
			this.mBabyTrans.FindChild("btm").localPosition = new Vector3((float)(count * 320), 0f, 0f);
		}
		return;
	}

	/// <summary>
	/// The first click while mIsShow is true opens the max-upgrade dialog with SuperLevelUp as
	/// callback. Later clicks level up once, provided no effect is playing, the slot is a hero slot
	/// and PayCost succeeds. The old level is read before SetHeroLevelUp so CheckLevelGift gets the
	/// range of levels gained. LevelUpFresh redraws the card 0.9 s later.
	/// </summary>
	private void HeroLevelUpEvent(GameObject go)
	{
		if (this.mIsShow)
		{
			NpcObject data = (NpcObject)this.preItem.data;
			MaxUpgradeController.getInstance().SetNpcdata(1, data, new VoidDelegate(this.SuperLevelUp));
			MaxUpgradeController.getInstance().InitUI();
			this.mIsShow = false;
		}
		else if (!this.isLevelUp && this.position >= 1 && this.position <= 3 && this.PayCost())
		{
			this.isLevelUp = true;
			NpcObject npcObject = (NpcObject)this.preItem.data;
			int level = npcObject.level;
			ServiceManager.ServiceScene.GetMainRole().SetHeroLevelUp(npcObject);
			this.mLevelUpEffect.gameObject.SetActive(true);
			CSharpEnumerator.Instance.YieldReturn(0.9f, new VoidDelegate(this.LevelUpFresh));
			this.CheckLevelGift(level, npcObject.level);
		}
		return;
	}

	/// <summary>
	/// Shows a confirm box filled with the config's coin and gold costs for the current level.
	/// Accepting runs SuperLevelUp; cancelling runs LevelUpCancel, which does nothing.
	/// </summary>
	private void HeroSuperLevelUpEvent(GameObject go)
	{
		if (!this.isLevelUp && this.position >= 1 && this.position <= 3)
		{
			string text = TextItemManager.getInstance().GetText("cost_hint_formation");
			NpcObject data = (NpcObject)this.preItem.data;
			int num = ConfigManager.Instance.GameConfigClass.GeSuperLevelUpCostCoin(1, data.level, 10);
			int num1 = ConfigManager.Instance.GameConfigClass.GeSuperLevelUpCostGold(1, data.level, 10);
			text = string.Format(text, num, num1);
			MsgBoxController.getInstance().SetContent(text, new VoidDelegate(this.SuperLevelUp), new VoidDelegate(this.LevelUpCancel));
			MsgBoxController.getInstance().InitUI();
		}
		return;
	}

	/// <summary>
	/// Bound to the second level-up button. Opens the max-upgrade dialog for the shown hero with
	/// SuperLevelUp as callback.
	/// </summary>
	private void HeroSuperLevelUpMaxEvent(GameObject go)
	{
		if (!this.isLevelUp && this.position >= 1 && this.position <= 3)
		{
			string text = TextItemManager.getInstance().GetText("cost_hint_formation1");
			NpcObject data = (NpcObject)this.preItem.data;
			MaxUpgradeController.getInstance().SetNpcdata(1, data, new VoidDelegate(this.SuperLevelUp));
			MaxUpgradeController.getInstance().InitUI();
		}
		return;
	}

	/// <summary>
	/// Runs as a dialog callback. It charges through PaySuperCost, applies SetHeroSuperLevelUp,
	/// then follows the same effect, refresh and reward steps as a single level up.
	/// </summary>
	private void SuperLevelUp()
	{
		if (this.PaySuperCost())
		{
			this.isLevelUp = true;
			NpcObject npcObject = (NpcObject)this.preItem.data;
			int level = npcObject.level;
			ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(npcObject);
			this.mLevelUpEffect.gameObject.SetActive(true);
			CSharpEnumerator.Instance.YieldReturn(0.9f, new VoidDelegate(this.LevelUpFresh));
			this.CheckLevelGift(level, npcObject.level);
		}
		return;
	}

	/// <summary>
	/// Checks each level gained, oldlevel + 1 through newlevel, for a tag in its upgrade config. A
	/// tag of "0" means none. Otherwise the tag is two integers joined by '-'. Type 1 opens a
	/// reward only above GetHeroAwardLevel and then raises that level, so each reward is shown
	/// once. Type 2 opens only when GetChargeUpdate returns 1. Example: levelling from 4 to 6 with
	/// tag "1-3" at level 5 calls SetOpentype(1, 5, 3).
	/// </summary>
	private void CheckLevelGift(int oldlevel, int newlevel)
	{
		for (int i = oldlevel + 1; i <= newlevel; i++)
		{
			UpGradeData heroUpdateCost = ConfigManager.Instance.GameConfigClass.GetHeroUpdateCost(1, i);
			if (heroUpdateCost != null)
			{
				string str = heroUpdateCost.tag;
				if (!(str == "0"))
				{
					string[] strArrays = str.Split(new char[] { '-' });
					int num = int.Parse(strArrays[0]);
					int num1 = int.Parse(strArrays[1]);
					if (num == 1)
					{
						if (i > ServiceManager.ServiceScene.GetMainRole().GetHeroAwardLevel())
						{
							UpGradeRewardController.getInstance().SetOpentype(1, i, num1);
							UpGradeRewardController.getInstance().InitUI();
							ServiceManager.ServiceScene.GetMainRole().UpdateHeroAwardLevel(i);
						}
					}
					else if (num != 2)
					{
						UnityEngine.Debug.Log(string.Concat("have no tag :", heroUpdateCost.tag));
					}
					else if (GameConfig.GetChargeUpdate() == 1)
					{
						UpGradeRewardController.getInstance().SetOpentype(2, i, num1);
						UpGradeRewardController.getInstance().InitUI();
					}
				}
			}
		}
		return;
	}

	private void LevelUpCancel()
	{
		return;
	}

	/// <summary>
	/// Charges the upgrade cost for the hero's current level only if both coin and gold suffice,
	/// then deducts both. On failure the gold check picks the hint: enough gold means coin was
	/// short and opens the coin shop, otherwise the diamond shop opens. Example: a cost of 100 coin
	/// and 0 gold with 50 coin owned goes to the coin shop.
	/// </summary>
	private bool PayCost()
	{
		bool flag;
		NpcObject data = (NpcObject)this.preItem.data;
		UpGradeData heroUpdateCost = ConfigManager.Instance.GameConfigClass.GetHeroUpdateCost(1, data.level);
		int coin = ServiceManager.ServiceScene.GetMainRole().GetCoin();
		int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
		UnityEngine.Debug.LogError("cost  coin:" + heroUpdateCost.coin);
		UnityEngine.Debug.LogError("cost  gold:" + gold);
		if (heroUpdateCost.coin > coin || heroUpdateCost.gold > gold)
		{
			if (heroUpdateCost.gold <= gold)
			{
				this.ShowMoneyHint();
			}
			else
			{
				this.ShowDiamondHint();
			}
			flag = false;
		}
		else
		{
			ServiceManager.ServiceScene.GetMainRole().AddCoin(-heroUpdateCost.coin);
			ServiceManager.ServiceScene.GetMainRole().AddGold(-heroUpdateCost.gold);
			flag = true;
		}
		return flag;
	}

	private void ShowMoneyHint()
	{
		this.GoCoinShop();
		return;
	}

	private void ShowDiamondHint()
	{
		this.GoDeamonShop();
		return;
	}

	/// <summary>
	/// Charges a fixed 499 gold, whatever the hero's level. If gold is short, the diamond shop
	/// opens 0.1 s later and false is returned without any deduction.
	/// </summary>
	private bool PaySuperCost()
	{
		NpcObject data = (NpcObject)this.preItem.data;
		int costSuperUpgrade = 499;
		int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
		if (costSuperUpgrade > gold)
		{
			CSharpEnumerator.Instance.YieldReturn(0.1f, new VoidDelegate(this.ShowDiamondHint));
			return false;
		}
		ServiceManager.ServiceScene.GetMainRole().AddGold(-costSuperUpgrade);
		return true;
	}

	/// <summary>
	/// Charge type 1 opens the shared shop with type 2, and charge type 2 opens the gold shop. Any
	/// other type opens nothing.
	/// </summary>
	private void GoCoinShop()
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
		return;
	}

	/// <summary>
	/// Same charge-type switch as GoCoinShop, but it opens the shared shop with type 1 or the
	/// diamond shop.
	/// </summary>
	private void GoDeamonShop()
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
		return;
	}

	private void Cancel()
	{
		return;
	}

	/// <summary>
	/// Hero and baby slots open the hero detail view with type 3. Slot 5 opens the partner detail
	/// view with the occupation id.
	/// </summary>
	private void ClicCardItem(GameObject go)
	{
		if (this.position >= 1 && this.position <= 3)
		{
			HeroDetailController.getInstance().SetType(3);
			HeroDetailController.getInstance().SetData(this.preItem.data);
			HeroDetailController.getInstance().InitUi();
		}
		else if (this.position == 4)
		{
			HeroDetailController.getInstance().SetType(3);
			HeroDetailController.getInstance().SetData(this.preItem.data);
			HeroDetailController.getInstance().InitUi();
		}
		else if (this.position == 5)
		{
			PartnerDetailController.getInstance().SetData(this.preItem.data);
			PartnerDetailController.getInstance().InitUi();
		}
		return;
	}

	private void HideLevelEffect()
	{
		// isLevelUp is cleared only when the effect object still exists.
		if (this.mLevelUpEffect != null)
		{
			this.isLevelUp = false;
			this.mLevelUpEffect.gameObject.SetActive(false);
		}
		return;
	}

	private void LevelUpFresh()
	{
		// Runs after a delay, so it skips the work if the screen's transform is already destroyed.
		// Otherwise it schedules the effect hide and redraws the card with the new level.
		if (this.transform != null)
		{
			CSharpEnumerator.Instance.YieldReturn(0.3f, new VoidDelegate(this.HideLevelEffect));
			this.SetCardItemData(this.preItem);
		}
		return;
	}

	/// <summary>
	/// Lists weapons whose equipheroid is 0 or less, in the order produced by GemInList, with the
	/// same 320 spacing. num keeps placed cards contiguous when equipped weapons are skipped.
	/// </summary>
	private void InitWeaponList()
	{
		if (this.mWeaponInited)
		{
			for (int i = 0; i < this.mWeaponCardList.Count; i++)
			{
				this.mWeaponCardList[i].GetShowItem();
			}
		}
		else
		{
			this.mWeaponInited = true;
			List<ItemObject> itemObjects = new List<ItemObject>();
			itemObjects = this.GemInList(itemObjects, ServiceManager.ServiceScene.GetMainRole().GetWeapons());
			int num = 0;
			for (int j = 0; j < itemObjects.Count; j++)
			{
				if (itemObjects[j].equipheroid <= 0)
				{
					float single = 320f;
					WeaponCardItem weaponCardItem = null;
					DragItemData dragItemDatum = new DragItemData();
					dragItemDatum.position = new Vector3(single * (float)num, 0f, 0f);
					dragItemDatum.scale = Vector3.one;
					dragItemDatum.parent = this.mWeaponTrans;
					dragItemDatum.root = this.mWeaponItem;
					dragItemDatum.index = num;
					weaponCardItem = WeaponCardItem.CreatItem(itemObjects[j], dragItemDatum);
					this.mWeaponCardList.Add(weaponCardItem);
					num++;
				}
			}
			int num1 = num - 1;
			if (num1 < 0)
			{
				num1 = 0;
			}
			this.mWeaponTrans.FindChild("btm").localPosition = new Vector3((float)(num1 * 320), 0f, 0f);
		}
		return;
	}

	/// <summary>
	/// Builds the equipment list the same way as InitWeaponList: only unequipped items, contiguous
	/// positions, and the btm marker on the last card.
	/// </summary>
	private void InitEquipmentList()
	{
		if (this.mEquipmentInited)
		{
			for (int i = 0; i < this.mEquipCardList.Count; i++)
			{
				this.mEquipCardList[i].GetShowItem();
			}
		}
		else
		{
			this.mEquipmentInited = true;
			List<ItemObject> itemObjects = new List<ItemObject>();
			itemObjects = this.GemInList(itemObjects, ServiceManager.ServiceScene.GetMainRole().GetEquipment());
			int num = 0;
			for (int j = 0; j < itemObjects.Count; j++)
			{
				if (itemObjects[j].equipheroid <= 0)
				{
					float single = 320f;
					EquipCardItem equipCardItem = null;
					DragItemData dragItemDatum = new DragItemData();
					dragItemDatum.position = new Vector3(single * (float)num, 0f, 0f);
					dragItemDatum.scale = Vector3.one;
					dragItemDatum.parent = this.mEquitmentTrans;
					dragItemDatum.root = this.mEquitmentItem;
					dragItemDatum.index = num;
					equipCardItem = EquipCardItem.CreatItem(itemObjects[j], dragItemDatum);
					this.mEquipCardList.Add(equipCardItem);
					num++;
				}
			}
			int num1 = num - 1;
			if (num1 < 0)
			{
				num1 = 0;
			}
			this.mEquitmentTrans.FindChild("btm").localPosition = new Vector3((float)(num1 * 320), 0f, 0f);
		}
		return;
	}

	/// <summary>
	/// Appends the list sorted by LHelp.mFastEquipCountSort to addlist in reverse order, so the
	/// last sorted item comes first. addlist is changed in place and then returned.
	/// </summary>
	private List<ItemObject> GemInList(List<ItemObject> addlist, List<ItemObject> countlist)
	{
		List<ItemObject> itemObjects = LHelp.mFastEquipCountSort(countlist);
		for (int i = itemObjects.Count - 1; i >= 0; i--)
		{
			addlist.Add(itemObjects[i]);
		}
		return addlist;
	}

	/// <summary>
	/// SetWeapon and SetEquipment both listen to the same equip and unload events; argument 1 or 2
	/// picks which one acts. It redraws the card, discards the weapon list so it rebuilds without
	/// the changed item, and slides back.
	/// </summary>
	private void SetWeapon(object args)
	{
		if ((int)args != 1)
		{
			return;
		}
		this.SetCardItemData(this.preItem);
		this.mWeaponInited = false;
		for (int i = 0; i < this.mWeaponCardList.Count; i++)
		{
			this.mWeaponCardList[i].OnDestroy();
			this.mWeaponCardList[i] = null;
		}
		this.mWeaponCardList.Clear();
		this.HideBtmContent();
		return;
	}

	/// <summary>
	/// The equipment counterpart of SetWeapon. It acts only on argument 2 and discards the
	/// equipment list.
	/// </summary>
	private void SetEquipment(object args)
	{
		if ((int)args != 2)
		{
			return;
		}
		this.SetCardItemData(this.preItem);
		this.mEquipmentInited = false;
		for (int i = 0; i < this.mEquipCardList.Count; i++)
		{
			this.mEquipCardList[i].OnDestroy();
			this.mEquipCardList[i] = null;
		}
		this.mEquipCardList.Clear();
		this.HideBtmContent();
		return;
	}

	/// <summary>
	/// Hooks three TeamFormationController events and six dispatcher listeners, where each event
	/// name gets both a weapon and an equipment handler. It also sets nine click handlers; both
	/// change buttons share CardChangeClickEvent.
	/// </summary>
	private void RisEventListener()
	{
		TeamFormationController.getInstance().AddEventListener("ChangeHeroData", new ObjectDelegate(this.ChangeSelcet));
		TeamFormationController.getInstance().AddEventListener("SetHeroPosition", new ObjectDelegate(this.SetPosHero));
		TeamFormationController.getInstance().AddEventListener("ShowCard", new ObjectDelegate(this.SetSelect));
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquip", new ObjectDelegate(this.SetWeapon));
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquip", new ObjectDelegate(this.SetEquipment));
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquipUnLoad", new ObjectDelegate(this.SetWeapon));
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquipUnLoad", new ObjectDelegate(this.SetEquipment));
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquipChange", new ObjectDelegate(this.ShowWeaponCard));
		IClientEventManager.ClientDispatcher.AddEventListener("Event_SetHeroEquipChange", new ObjectDelegate(this.ShowEquipCard));
		UIEventListener.Get(this.mCardChangeBtn).onClick = new UIEventListener.VoidDelegate(this.CardChangeClickEvent);
		UIEventListener.Get(this.mCardChangeBtn2).onClick = new UIEventListener.VoidDelegate(this.CardChangeClickEvent);
		UIEventListener.Get(this.mCardUnLoadBtn).onClick = new UIEventListener.VoidDelegate(this.CardUnLoadClickEvent);
		UIEventListener.Get(this.mHeroLevelUpBtn).onClick = new UIEventListener.VoidDelegate(this.HeroLevelUpEvent);
		UIEventListener.Get(this.mHeroLevelUpSuperBtn).onClick = new UIEventListener.VoidDelegate(this.HeroSuperLevelUpMaxEvent);
		UIEventListener.Get(this.mCardIconItem.gameObject).onClick = new UIEventListener.VoidDelegate(this.CardWeaponClickEvent);
		UIEventListener.Get(this.mCardIconItem2.gameObject).onClick = new UIEventListener.VoidDelegate(this.CardEquitmentClickEvent);
		UIEventListener.Get(this.mCardItem.gameObject).onClick = new UIEventListener.VoidDelegate(this.ClicCardItem);
		UIEventListener.Get(this.mCardItem2.gameObject).onClick = new UIEventListener.VoidDelegate(this.ClicCardItem);
		return;
	}

	/// <summary>
	/// Mirrors every registration made in RisEventListener and clears each click handler.
	/// </summary>
	private void RemoveListener()
	{
		TeamFormationController.getInstance().RemoveEventListener("ChangeHeroData", new ObjectDelegate(this.ChangeSelcet));
		TeamFormationController.getInstance().RemoveEventListener("SetHeroPosition", new ObjectDelegate(this.SetPosHero));
		TeamFormationController.getInstance().RemoveEventListener("ShowCard", new ObjectDelegate(this.SetSelect));
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquipUnLoad", new ObjectDelegate(this.SetWeapon));
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquipUnLoad", new ObjectDelegate(this.SetEquipment));
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquipChange", new ObjectDelegate(this.ShowWeaponCard));
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquipChange", new ObjectDelegate(this.ShowEquipCard));
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquip", new ObjectDelegate(this.SetWeapon));
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_SetHeroEquip", new ObjectDelegate(this.SetEquipment));
		UIEventListener.Get(this.mCardChangeBtn).onClick = null;
		UIEventListener.Get(this.mCardChangeBtn2).onClick = null;
		UIEventListener.Get(this.mCardUnLoadBtn).onClick = null;
		UIEventListener.Get(this.mHeroLevelUpBtn).onClick = null;
		UIEventListener.Get(this.mHeroLevelUpSuperBtn).onClick = null;
		UIEventListener.Get(this.mCardIconItem.gameObject).onClick = null;
		UIEventListener.Get(this.mCardIconItem2.gameObject).onClick = null;
		UIEventListener.Get(this.mCardItem.gameObject).onClick = null;
		UIEventListener.Get(this.mCardItem2.gameObject).onClick = null;
		return;
	}

	public override void Destroy()
	{
		// Listeners are removed before the base teardown runs.
		this.RemoveListener();
		base.Destroy();
		return;
	}
}
