/*
 * Drives the equipment detail window, which has two tabs. The upgrade tab shows level, stats and
 * next-step cost and runs single or max-level upgrades; the inlay tab shows the three gem slots of
 * the item and lets the player add or remove gems. Init caches child nodes by path, reads the item
 * from EquipmentInfoController, fills both tabs and wires clicks, so every other method relies on
 * it having run. Upgrades charge the main role, play an effect, then timed callbacks redraw the
 * upgrade tab and clear the isLevelUp lock. Gem choice comes back through the Event_ChooseGem
 * event, and Destroy detaches the listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIEquipmentinfo  : UITop {



	/// <summary>
	/// Root of the card area; name, icon, gem icons, stars and the quality frame are all looked up
	/// under it.
	/// </summary>
	private Transform mLkuang;
	private UILabel mName;
	/// <summary>
	/// Six star objects at indices 0 to 5, added by Init in order; ShowStars reads them by index.
	/// </summary>
	private List<GameObject> mStars;
	private AsynTexture mIcon;
	private Transform mGemTrans;


	private Transform mRupgrade;
	private GameObject mUpgradeBtn;
	private GameObject mSuperUpgradeBtn;
	private GameObject mHintLevel;
	private UILabel mInfoText;
	private GameObject mLevelUpEffect;
	private UILabel mLvLabel;
	private UILabel mRLv;
	private UISprite mLevelBar;
	private Transform mAttack;
	private Transform mHp;
	private UILabel mGlod;
	private UILabel mDiamond;

	private Transform mRInlay;
	private Transform mGemPanel;
	private int mPos;
	private Transform mChooseBtn1;
	private Transform mChooseBtn2;
	private Transform mChooseBtn3;
	private Transform mIconTrans;
	private Transform mBtnTrans;
	private GameObject mInlaybtn1;
	private GameObject mInlaybtn2;
	private GameObject mInlaybtn3;


	private GameObject mUpgradeOn;
	private GameObject mUpgradeOff;
	private GameObject mInlayOn;
	private GameObject mInlayOff;

	/// <summary>
	/// Read from EquipmentInfoController in Init. Its itemdata is the item every handler acts on,
	/// and its tab picks the opening tab.
	/// </summary>
	private EquipmentbackData data;

	/// <summary>
	/// Same object as data.itemdata; passed to the max-upgrade dialog.
	/// </summary>
	private ItemObject itemdata;

	/// <summary>
	/// Cached from po.levelmax by SetUpgradeInfo. The upgrade handlers compare addlevel + 1 against
	/// it, so SetUpgradeInfo must run before any upgrade click.
	/// </summary>
	private int mLevelMax;

	/// <summary>
	/// Lock set when an upgrade starts and cleared by HideLevelEffect about 1.3 s later (0.35 +
	/// 0.95). While it is true, the upgrade handlers return at once.
	/// </summary>
	private bool isLevelUp = false;

	private bool Inited = false;
	/// <summary>
	/// True after Init, so the first click on the upgrade button opens the max-upgrade dialog and
	/// later clicks do single-level upgrades.
	/// </summary>
	private bool mIsShow = true;
	public override void OnInit() {
		base.OnInit();
		Init();
	}

	/// <summary>
	/// Gems currently set in the item, in slot order; refreshed by SetInlayInfo and indexed by
	/// RemoveBtn.
	/// </summary>
	private List<ItemObject> mEquipDiamonds;

	private void Init() {


		// Paths must match the prefab hierarchy; FindChild returns null on a mismatch, and the
		// chained call on the next line would then throw.
		mLkuang = transform.FindChild("content/CC/content/equipment");
		mName   = mLkuang.FindChild("name").GetComponent<UILabel>();
		mIcon   = mLkuang.FindChild("pic").GetComponent<AsynTexture>();
		mGemTrans = mLkuang.FindChild("diamonds");

		mStars  = new List<GameObject>();
		mStars.Add(mLkuang.FindChild("stars/1").gameObject);
		mStars.Add(mLkuang.FindChild("stars/2").gameObject);
		mStars.Add(mLkuang.FindChild("stars/3").gameObject);
		mStars.Add(mLkuang.FindChild("stars/4").gameObject);
		mStars.Add(mLkuang.FindChild("stars/5").gameObject);
		mStars.Add(mLkuang.FindChild("stars/6").gameObject);


		mRupgrade = transform.FindChild("content/CC/content/upgrade");
		mLevelUpEffect = mRupgrade.FindChild("levelup").gameObject;
		mUpgradeBtn = mRupgrade.FindChild("btn").gameObject;
		mSuperUpgradeBtn = mRupgrade.FindChild("btn2").gameObject;
		mHintLevel = mRupgrade.FindChild("hint").gameObject;
		mInfoText = mRupgrade.FindChild("info").GetComponent<UILabel>();
		mLevelBar = mRupgrade.FindChild("level/power/bar").GetComponent<UISprite>();
		mRLv = mRupgrade.FindChild("level/num").GetComponent<UILabel>();
		mAttack = mRupgrade.FindChild("attack");
		mHp  = mRupgrade.FindChild("hp");
		mGlod = mRupgrade.FindChild("cost/coin/num").GetComponent<UILabel>();
		mDiamond = mRupgrade.FindChild("cost/demo/num").GetComponent<UILabel>();

		mRInlay = transform.FindChild("content/CC/content/inlay");
		mGemPanel = mRInlay.FindChild("gems");
		mChooseBtn1 = mRInlay.FindChild("icon/0/btn");
		mChooseBtn2 = mRInlay.FindChild("icon/1/btn");
		mChooseBtn3 = mRInlay.FindChild("icon/2/btn");
		mIconTrans = mRInlay.FindChild("icon");

		// Each remove button is named after its slot ("0", "1", "2"), and RemoveBtn parses that
		// name back into an index.
		mInlaybtn1 = mGemPanel.FindChild("0/0").gameObject;
		mInlaybtn2 = mGemPanel.FindChild("1/1").gameObject;
		mInlaybtn3 = mGemPanel.FindChild("2/2").gameObject;


		mUpgradeOn = transform.FindChild("content/LB/content/tab/1/on").gameObject;
		mUpgradeOff = transform.FindChild("content/LB/content/tab/1/off").gameObject;
		mInlayOn   = transform.FindChild("content/LB/content/tab/2/on").gameObject;
		mInlayOff  = transform.FindChild("content/LB/content/tab/2/off").gameObject;



		// Defaults to the upgrade tab; ChangePanel below replaces this with data.tab.
		mRupgrade.gameObject.SetActive(true);
		mRInlay.gameObject.SetActive(false);

		mUpgradeOn.SetActive(true);
		mUpgradeOff.SetActive(false);
		mInlayOn.SetActive(false);
		mInlayOff.SetActive(true);

		// EquipmentInfoController must already hold the item before this window opens.
		data =  EquipmentInfoController.getInstance().getEquipmentdata();
		itemdata = data.itemdata;

		mIsShow = true;

		// Both tabs are filled here, so switching tabs later needs no reload; listeners and the
		// card gem icons follow.
		ChangePanel(data.tab);
		SetUpgradeInfo();
		SetInlayInfo();
		RisEventListener();
		SetCardGem();
	}

	/// <summary>
	/// Shows a gem icon on each of the three card slots that holds a gem, in list order, and hides
	/// the rest. For example, two gems leave slot 2 hidden. The sprite comes from the gem's config
	/// subtype.
	/// </summary>
	private void SetCardGem() {
		List<ItemObject> diamonds = ServiceManager.ServiceScene.GetMainRole().GetDiamonodsByEquipmentId(data.itemdata.id);
		for (int i = 0; i < 3; i++) {
			if (i < diamonds.Count) {
				ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(diamonds[i].itemid);
				mGemTrans.FindChild(i.ToString()+"/pic").gameObject.SetActive(true);
				mGemTrans.FindChild(i.ToString()+"/pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(item.subtype);
			}else {
				mGemTrans.FindChild(i.ToString()+"/pic").gameObject.SetActive(false);
			}
		}
	}

	private void SetUpgradeInfo() {
		// Returns early once the window's UIRoot is gone, so timed callbacks that arrive after
		// closing do nothing.
		if(UIRoot == null) {
			return;
		}
		EquitmentData po = (EquitmentData) ConfigManager.Instance.ItemsConfigClass.GetItemData(data.itemdata.itemid);
		mName.text = po.name;
		int quality = po.quality;

		// addlevel is zero-based, so the displayed level is one higher.
		int addLevel = data.itemdata.addlevel + 1;
		mLevelMax = po.levelmax;
		string levelformal = TextItemManager.getInstance().GetText("levelformal2");
		mRLv.text = string.Format(levelformal, addLevel, mLevelMax);
		// Worked example: shown level 5 of 10 gives 0.5 and a bar width of 141 out of the full
		// 282.
		float progress =  (float)addLevel / po.levelmax;
		mLevelBar.width = (int) (progress * 282);
		Transform mBgBg = mLkuang.transform.FindChild("bg");
		mBgBg.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(po.quality);
		mBgBg.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(po.quality);
		mBgBg.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(po.quality);
		mBgBg.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(po.quality);
		mBgBg.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(po.quality);
		Inited =true;
		mInfoText.text = po.desc;

		// The quality value doubles as the star count.
		ShowStars(quality);
		mIcon.ClearData();
		mIcon.SetData(po.cardmode,Vector3.one);

		// Subtype 1 shows the attack row and subtype 2 the hp row; any other subtype leaves both
		// rows as they were.
		if(po.subtype == 1) {
			mAttack.gameObject.SetActive(true);
			mHp.gameObject.SetActive(false);
			// The stat is base + (shown level - 1) × increment. With base 100, increment 20 and
			// shown level 3 this gives 140, and the preview beside the arrow shows 160.
			int atk = po.baseprops[0].PropValue + (addLevel-1)*  po.inc_props[0].PropValue;
			mAttack.FindChild("num").GetComponent<UILabel>().text =string.Empty + atk;
			if( addLevel < mLevelMax ) {
				mAttack.FindChild("num2").gameObject.SetActive(true);
				mAttack.FindChild("num2").GetComponent<UILabel>().text = string.Empty + (  atk + po.inc_props[0].PropValue);
				mAttack.FindChild("arrow").gameObject.SetActive(true);
			}else{
				mAttack.FindChild("num2").gameObject.SetActive(false);
				mAttack.FindChild("arrow").gameObject.SetActive(false);
			}
			
		} else if(po.subtype == 2) {
			mAttack.gameObject.SetActive(false);
			mHp.gameObject.SetActive(true);

			int hp = po.baseprops[0].PropValue + (addLevel-1)*  po.inc_props[0].PropValue;
			mHp.transform.FindChild("num").GetComponent<UILabel>().text = string.Empty + hp;
			if( addLevel < mLevelMax ) {
				mHp.FindChild("arrow").gameObject.SetActive(true);
				mHp.FindChild("num2").gameObject.SetActive(true);
				mHp.FindChild("num2").GetComponent<UILabel>().text = string.Empty + (  hp + po.inc_props[0].PropValue);
			}else {
				mHp.FindChild("num2").gameObject.SetActive(false);
				mHp.FindChild("arrow").gameObject.SetActive(false);
			}
		} 
		
		// Cost row 2 indexed by the shown level is the price of the next step. cost.coin goes to
		// the coin label and cost.gold to the diamond label, the same pair CheckUpgradCost
		// charges. At the cap, the cost row and both buttons hide and the hint shows.
		if(addLevel < mLevelMax) {
			UpGradeData cost = ConfigManager.Instance.GameConfigClass. GetHeroUpdateCost(2, addLevel);

			mGlod.text 	 = string.Empty + cost.coin;
			mDiamond.text =  string.Empty + cost.gold;
			mUpgradeBtn.SetActive(true);
			mSuperUpgradeBtn.SetActive(true);
			mHintLevel.SetActive(false);
			mRupgrade.FindChild("cost").gameObject.SetActive(true);
		}else {
			mRupgrade.FindChild("cost").gameObject.SetActive(false);
			mUpgradeBtn.SetActive(false);
			mSuperUpgradeBtn.SetActive(false);
			mHintLevel.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the first starsnum stars. Zero hides all six, and any value above 6 shows all six.
	/// </summary>
	private void ShowStars(int starsnum) {
		for ( int i =0; i < 6; i++) {
			if(i < starsnum) {
				mStars[i].gameObject.SetActive(true);
			}else {
				mStars[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// A flag of 1 opens the upgrade tab and 2 opens the inlay tab, each swapping the on/off tab
	/// images; other values change nothing.
	/// </summary>
	private void ChangePanel(int flag) {
		switch(flag) {
			case 1:
				mRupgrade.gameObject.SetActive(true);
				mRInlay.gameObject.SetActive(false);
				
				mUpgradeOn.SetActive(true);
				mUpgradeOff.SetActive(false);
				mInlayOn.SetActive(false);
				mInlayOff.SetActive(true);
				break;
			case 2:
				mRupgrade.gameObject.SetActive(false);
				mRInlay.gameObject.SetActive(true);
				
				mUpgradeOn.SetActive(false);
				mUpgradeOff.SetActive(true);
				mInlayOn.SetActive(true);
				mInlayOff.SetActive(false);
				break;
		}
	}

	private void RisEventListener() {
		// Clicks are bound to the off image of each tab, which is the one shown for the inactive
		// tab.
		UIEventListener.Get(mUpgradeOff).onClick = OpenUpgrade;
		UIEventListener.Get(mInlayOff).onClick = OpenInlay;
		// This dispatcher subscription outlives the object unless RemoveListener takes it off.
		IClientEventManager.ClientDispatcher.AddEventListener("Event_ChooseGem", SelectGemEvent);
		UIEventListener.Get(mChooseBtn1.gameObject).onClick = Choosebtn;
		UIEventListener.Get(mChooseBtn2.gameObject).onClick = Choosebtn;
		UIEventListener.Get(mChooseBtn3.gameObject).onClick = Choosebtn;
		UIEventListener.Get(mUpgradeBtn).onClick = LevelUpBtn;
		UIEventListener.Get(mSuperUpgradeBtn).onClick = SuperLevelBtn;

	}

	/// <summary>
	/// Also clears the remove-gem handlers that SetInlayInfo binds to the slot buttons.
	/// </summary>
	private void RemoveListener() {
		UIEventListener.Get(mUpgradeOff).onClick = null;
		UIEventListener.Get(mInlayOff).onClick = null;
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_ChooseGem", SelectGemEvent);
		UIEventListener.Get(mChooseBtn1.gameObject).onClick = null;
		UIEventListener.Get(mChooseBtn2.gameObject).onClick = null;
		UIEventListener.Get(mChooseBtn3.gameObject).onClick = null;
		UIEventListener.Get(mInlaybtn1).onClick = null;
		UIEventListener.Get(mInlaybtn2).onClick = null;
		UIEventListener.Get(mInlaybtn3).onClick = null;
		UIEventListener.Get(mUpgradeBtn).onClick = null;
		UIEventListener.Get(mSuperUpgradeBtn).onClick = null;
	
	}

	private void LevelUpBtn(GameObject go) {
		if(mIsShow) {
			mIsShow = false;
			Debug.Log(itemdata.itemid);
			// Type 2 is the same category index used for equipment in the cost lookups;
			// SuperLevelMax runs if the dialog confirms.
			MaxUpgradeController.getInstance().SetItemdata(2, itemdata, SuperLevelMax);
			MaxUpgradeController.getInstance().InitUI();

		}else {
			if(isLevelUp) {
				return;
			}
			ItemObject item = data.itemdata;
			// addlevel is zero-based and the shown level is addlevel + 1, so this refuses further
			// levels once the shown level reaches levelmax. SetUpgradeInfo hides the buttons
			// at that point.
			if(item.addlevel + 1 < mLevelMax) {
				if(CheckUpgradCost()) {
					// Locks further clicks until HideLevelEffect clears the flag.
					isLevelUp = true;
					int oldlevel = item.addlevel;
					ServiceManager.ServiceScene.GetMainRole().SetEquipLevelUp(item);
					mLevelUpEffect.SetActive(true);
					// After 0.35 s LevelUpFresh redraws the tab and schedules HideLevelEffect.
					CSharpEnumerator.Instance.YieldReturn(0.35f, LevelUpFresh);

					// Broadcasts Event_UIReFresh with arguments 2 and 1 so other listening views
					// redraw.
					IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 2);
					IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);

					// oldlevel is taken before SetEquipLevelUp, so CheckLevelGift covers the
					// levels from there to the addlevel read after the call.
					CheckLevelGift(oldlevel, item.addlevel);
				}else {
					UnityEngine.Debug.LogError("have no enough money");
				}
			}else {
				UnityEngine.Debug.LogError("have enough money level");
			}
		}
	}

	 /// <summary>
	 /// Opens the max-upgrade dialog directly, with SuperLevelMax as its confirm callback.
	 /// </summary>
	 private void SuperLevelBtn(GameObject go) {
		MaxUpgradeController.getInstance().SetItemdata(2, itemdata, SuperLevelMax);
		MaxUpgradeController.getInstance().InitUI();
	}

	/// <summary>
	/// Callback from the max-upgrade dialog. It raises the item by mLevelMax - addlevel - 1 levels to
	/// the shown level levelmax in one step, for example addlevel 3 with levelmax 10 gives 6 levels.
	/// </summary>
	private void SuperLevelMax() {
		if(isLevelUp) {
			return;
		}
		ItemObject item = data.itemdata;
		Debug.LogError(item.addlevel);
		if(item.addlevel + 1 < mLevelMax) {
			int levelnum= mLevelMax - item.addlevel - 1;
			Debug.LogError(levelnum);
			// CheckSuperUpgradCost deducts its price in gold on success, or opens the diamond shop
			// and returns false.
			if(CheckSuperUpgradCost(levelnum)) {
				isLevelUp = true;
				int oldlevel = item.addlevel;
				ServiceManager.ServiceScene.GetMainRole().SetSuperEquipLevelUp(item, levelnum);
				mLevelUpEffect.SetActive(true);
				CSharpEnumerator.Instance.YieldReturn(0.35f, LevelUpFresh);
				
				IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
				IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 2);
				
				CheckLevelGift(oldlevel, item.addlevel);
			}else {
				UnityEngine.Debug.LogError("have no enough money");
			}
		}else {
			UnityEngine.Debug.LogError("have enough money level");
		}
	}

	/// <summary>
	/// Raises the item by a fixed 10 levels at the CheckSuperUpgradCost price, with the same lock
	/// and refresh steps as SuperLevelMax but no gift check. Its cap test compares addlevel itself
	/// with mLevelMax.
	/// </summary>
	private void SuperLevelUp() {
		if(isLevelUp) {
			return;
		}
		ItemObject item = data.itemdata;
		if(item.addlevel < mLevelMax) {
			if(CheckSuperUpgradCost(10)) {
				isLevelUp = true;
				ServiceManager.ServiceScene.GetMainRole().SetSuperEquipLevelUp(item, 10);
				mLevelUpEffect.SetActive(true);
				CSharpEnumerator.Instance.YieldReturn(0.35f, LevelUpFresh);
					
				IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
				IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 2);
			}else {
				UnityEngine.Debug.LogError("have no enough money");
			}
		}else {
			UnityEngine.Debug.LogError("have enough money level");
		}
	}

	/// <summary>
	/// Walks each level from oldlevel + 1 to newlevel and reads the tag of its cost row. "0" means
	/// no reward; otherwise the tag has the form "type-num", so "1-50" gives type 1 and num 50. A
	/// row missing from the table is skipped.
	/// </summary>
	private void CheckLevelGift(int oldlevel, int newlevel) {
		for(int i = oldlevel+1; i <= newlevel; i ++) {

			UpGradeData cost = ConfigManager.Instance.GameConfigClass.GetHeroUpdateCost(2, i);
			Debug.Log("length  :" + i );
			if(cost == null) {
				continue;
			}

			string tag = cost.tag;
			
			if(tag == "0") {
				continue;
			}
			
			string[] atag = tag.Split(new char[] {'-'} );
			int type = int.Parse(atag[0]);
			int num = int.Parse(atag[1]);
			
			if(type == 1) {
				Debug.Log("have " + newlevel + "tag :" + cost.tag + "level "+ i);
				// Only levels above the role's stored award level open the reward, and the stored
				// level is then raised, so a level is rewarded once.
				if(i > ServiceManager.ServiceScene.GetMainRole().GetEquipAwardLevel()) {
					UpGradeRewardController.getInstance().SetOpentype(1, i, num);
					UpGradeRewardController.getInstance().InitUI();
					ServiceManager.ServiceScene.GetMainRole().UpdateEquipAwardLevel(i);
				}
				
			}else if(type == 2) {
				Debug.Log("have " + newlevel + "tag :" + cost.tag);
				
				// Type 2 rewards show whenever the charge-update setting is 1, with no once-only
				// guard.
				if(GameConfig.GetChargeUpdate() == 1) {
					UpGradeRewardController.getInstance().SetOpentype(2, i, num);
					UpGradeRewardController.getInstance().InitUI();
				}
				
			}else {
				Debug.Log("have no tag :" + cost.tag);
			}
		}
	}

	private void LevelUpCancel() {

	}

	/// <summary>
	/// The lock is cleared only inside this null check, together with hiding the effect.
	/// </summary>
	private void HideLevelEffect() {
		
		if(mLevelUpEffect != null) {
			mLevelUpEffect.gameObject.SetActive(false);
			isLevelUp = false;
		}
		
	}

	/// <summary>
	/// When the window is gone, nothing is scheduled, so the effect stays and isLevelUp stays true.
	/// </summary>
	private void LevelUpFresh() {
		if(UIRoot != null) {
			CSharpEnumerator.Instance.YieldReturn(0.95f, HideLevelEffect );
			SetUpgradeInfo();
		}
	}

	/// <summary>
	/// Charges a fixed 399 gold, the currency shown as diamonds, and deducts it at once when the
	/// balance allows; otherwise opens the diamond shop.
	/// </summary>
	private bool CheckSuperUpgradCost(int num) {
		ItemObject item = data.itemdata;

		int diamond = 399;
		int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
		if( gold >= diamond) {
			ServiceManager.ServiceScene.GetMainRole().AddGold(-diamond);
			return true;
		}else {
			GoDeamonShop();
		}
	
		
		return false;
	}

	
	 /// <summary>
	 /// Message box whose confirm opens the coin shop; Cancel does nothing.
	 /// </summary>
	 void ShowMoneyHint() {
		string str = TextItemManager.getInstance().GetText("notenoughgold");
		MsgBoxController.getInstance().SetContent(str, GoCoinShop,Cancel);
		MsgBoxController.getInstance().InitUI();
	}

	 void ShowDiamondHint() {
		string str = TextItemManager.getInstance().GetText("notenoughdiamond");
		MsgBoxController.getInstance().SetContent(str, GoDeamonShop,Cancel);
		MsgBoxController.getInstance().InitUI();
	}

	/// <summary>
	/// Checks both currencies before deducting either, so a shortfall in one charges nothing. When
	/// gold is short, the diamond shop opens even if coin is short too. For example, needing 500
	/// coin and 10 gold while holding 600 and 5 opens the diamond shop.
	/// </summary>
	private bool CheckUpgradCost() {
		ItemObject item = data.itemdata;
		UpGradeData cost = ConfigManager.Instance.GameConfigClass.
			GetHeroUpdateCost(2, item.addlevel+1);
		int coin = ServiceManager.ServiceScene.GetMainRole().GetCoin();
		int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();

		int needcoin = cost.coin;
		int needdiamond = cost.gold;
		if( needcoin <= coin && needdiamond <= gold) {
			ServiceManager.ServiceScene.GetMainRole().AddCoin(-needcoin);
			ServiceManager.ServiceScene.GetMainRole().AddGold(-needdiamond);

			return true;
		}else {
			if(needdiamond > gold) {
				GoDeamonShop();					
			}else {
				GoCoinShop();		
			}
				
			
		}
		return false;
	}

	 /// <summary>
	 /// Charge type 1 opens NotDiamondshop in mode 2, type 2 opens the gold shop, and other values
	 /// open nothing.
	 /// </summary>
	 private void GoCoinShop() {
		if(GameConfig.GetChargeType() == 1) {
			NotDiamondshopController.getInstance().SetType(2);
			NotDiamondshopController.getInstance().InitUI();	
		}else if (GameConfig.GetChargeType() == 2) {
			GoldShopController.getInstance().InitUi();
		}
	}

	 private void GoShop() {
		ShopController.getInstance().Setflay(4);
		ShopController.getInstance().InitUI();
	}
	
	 /// <summary>
	 /// Same split as GoCoinShop, using mode 1 and the diamond shop.
	 /// </summary>
	 private void GoDeamonShop() {
		if(GameConfig.GetChargeType() == 1) {
			NotDiamondshopController.getInstance().SetType(1);
			NotDiamondshopController.getInstance().InitUI();	
		}else if (GameConfig.GetChargeType() == 2) {
			DiamondShopController.getInstance().InitUi();
		}
	}
	
	 private void Cancel() {
		
	}

	private void OpenUpgrade( GameObject go) {
		ChangePanel(1);
	}
	private void OpenInlay( GameObject go) {
		ChangePanel(2);
	}

	/// <summary>
	/// Shared by all three slot buttons. It counts gems (item type 5) whose equipitemid is 0,
	/// meaning gems not set in any item; with none, it offers the shop instead.
	/// </summary>
	private void Choosebtn( GameObject go) {
		int gemNum = 0;
		List<ItemObject> items = ServiceManager.ServiceScene.GetMainRole().GetItemsByType(5);
		for ( int i =0; i < items.Count; i++) {
			if(items[i].equipitemid == 0) gemNum ++;
		}
		if(gemNum == 0) {
			string noteStr = TextItemManager.getInstance().GetText("shop_hint_gem_lack");
			MsgBoxController.getInstance().SetContent(noteStr, GoShop, Cancel);
			MsgBoxController.getInstance().InitUI();
			return;
		}
		// The chosen gem comes back through Event_ChooseGem, which SelectGemEvent handles by
		// redrawing.
		ChooseGemController.getInstance().SetData(data.itemdata);
		ChooseGemController.getInstance().Init();
	}

	/// <summary>
	/// Uses the slot index from the button name against mEquipDiamonds from the last SetInlayInfo,
	/// so the list and buttons must be in step; redraws afterwards.
	/// </summary>
	private void RemoveBtn( GameObject go) {
		int nPos = int.Parse(go.name);
		ServiceManager.ServiceScene.GetMainRole().UnLoadGem(mEquipDiamonds[nPos]);
		SetInlayInfo();
	}
	
	/// <summary>
	/// Broadcasts refresh type 2 first, reloads the item's gems, fills three slots, and ends with
	/// SetCardGem so the card icons match.
	/// </summary>
	private void SetInlayInfo() {
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 2);
		mEquipDiamonds = ServiceManager.ServiceScene.GetMainRole().GetDiamonodsByEquipmentId(data.itemdata.id);
		for (int i = 0; i < 3; i ++) {
			Transform gemRoot  = mGemPanel.FindChild(i.ToString());
			Transform PropRoot = mIconTrans.FindChild(i.ToString());
			if( i < mEquipDiamonds.Count) {
				ItemObject diamonds = mEquipDiamonds[i];
				// Inside the loop, data is the gem's PropData and hides the field of the same
				// name.
				PropData data = (PropData)ConfigManager.Instance.ItemsConfigClass.GetItemData( diamonds.itemid);
				gemRoot.gameObject.SetActive(true);
				PropRoot.FindChild("pic").gameObject.SetActive(true);

				PropRoot.FindChild("pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(data.subtype);
				// Subtypes 1 to 3 show the gem value as an hp bonus; any other subtype shows it as
				// attack.
				if(data.subtype == 1 || data.subtype == 2 || data.subtype == 3) {
					gemRoot.FindChild("prop/hp").gameObject.SetActive(true);
					gemRoot.FindChild("prop/attack").gameObject.SetActive(false);
					gemRoot.FindChild("prop/hp/num").GetComponent<UILabel>().text = data.value + string.Empty;
				}else{
					gemRoot.FindChild("prop/hp").gameObject.SetActive(false);
					gemRoot.FindChild("prop/attack").gameObject.SetActive(true);
					gemRoot.FindChild("prop/attack/num").GetComponent<UILabel>().text = data.value + string.Empty;
				}

				// Bound anew on each redraw. Filled slots get RemoveBtn and empty slots get null,
				// so a click on an empty slot does nothing.
				UIEventListener.Get(gemRoot.FindChild(i.ToString()).gameObject).onClick = RemoveBtn;

			}else {
				UIEventListener.Get(gemRoot.FindChild(i.ToString()).gameObject).onClick = null;
				gemRoot.gameObject.SetActive(false);
				PropRoot.FindChild("pic").gameObject.SetActive(false);
			}
		}
		SetCardGem();
	}

	private void SelectGemEvent(object args) {
		SetInlayInfo();
	}

	private void OpenCream( GameObject go ) {
		ChangePanel(3);
	}


	/// <summary>
	/// Detaches listeners before base teardown, so the dispatcher no longer calls SelectGemEvent on
	/// this window.
	/// </summary>
	public override void Destroy () {
		RemoveListener();
		 base.Destroy ();
	}
}
