/*
 * Drives the fight screen's overlay: Init resolves every widget by its fixed child path, fills in
 * portraits, item counts and skill icons, and wires button and client-event handlers. After that,
 * OnUpdate must be called once per frame from outside; it returns early until Inited is set. Each
 * call it refreshes item counts, runs the cooldown sweeps, expires combos, regenerates MP and
 * repeats the basic attack while that button is held. Button handlers share state with it:
 * per-button cooldown flags, the one-second isCdAll lockout, and mCurrentMp, which only this class
 * tracks. Destroy removes exactly the listeners that RisEventListener added.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIFightHero : UIBase
{
	private GameObject mAttack0;
	private GameObject mAttack1;
	private UISprite mAttack1_1;
	/// <summary>
	/// Seconds of the speed-boost button's cooldown. Init overwrites this with 15, so the
	/// initializer only matters before Init runs.
	/// </summary>
	private float mAttack1Cold = 1;
	private UILabel mCDLabel1;
	/// <summary>
	/// Replaced by the current hero's skill cd in SetHeroSkill, so it changes each time the main
	/// hero changes.
	/// </summary>
	private float mAttack2Cold = 2;
	private UILabel mMoneyLabel1;
	
	private GameObject mAttack2;
	private UISprite mAttack2_1;
	private UILabel mCDLabel2;
	
	private GameObject mAttack3;
	private UISprite mAttack3_1;
	private UILabel mCDLabel3;
	/// <summary>
	/// Overwritten in Init by the configured cd of skill 4003.
	/// </summary>
	private float mAttack3Cold = 3;
	private UILabel mMoneyLabel3;
	
	private GameObject mItem0;
	private UISprite mItem0_1;
	private UILabel mItem0Label;
	private UILabel mCDItemLabel0;
	private GameObject mItemDiamond0;
	private GameObject mItemEffect0;
	/// <summary>
	/// The heal button's cooldown in seconds. The fill drops by 1/12 per second, so the sweep takes
	/// just under 12 s because it stops at 0.02.
	/// </summary>
	private float mItem0Cold = 12;
	private GameObject mItem1;
	private UISprite mItem1_1;
	private UILabel mItem1Label;
	private UILabel mCDItemLabel1;
	private GameObject mItemDiamond1;
	
	/// <summary>
	/// 加血和增魔按钮共用声音
	/// </summary>
	private GameObject mSound;
	private float mItem1Cold = 12;

	/// <summary>
	/// Shared lockout that every skill button checks. Using any skill sets it, and CdAll clears it
	/// after cdAll (one second) has run down. The two item buttons ignore it.
	/// </summary>
	private bool isCdAll = false;
	private float cdAll = 1;
	
	/// <summary>
	/// Per-button cooldown flags. While one is true its handler returns at once, and OnUpdate shows
	/// that button's fill overlay and runs its Cd method.
	/// </summary>
	private bool isCd1 = false;
	private bool isCd2 = false;
	private bool isCd3 = false;
	
	private bool itemCd0 = false;
	private bool itemCd1 = false;
	
	private UISprite mMpSprite;
	
	/// <summary>
	/// MP exists only in this class, not on the fight model. It is spent by skill 2, refilled by
	/// item 1 and by Relive, regenerates 1 per real second, and is clamped to mMaxMp.
	/// </summary>
	private int mMaxMp = 60;
	private int mCurrentMp = 60;
	
	private Transform mHeroTrans;
	
	private List<HeroItem> herolists;
	private HeroItem mBabyItem;

	private int mHeroId = -1;

	private UILabel mSkill3NumLabel;
	private UILabel mTimeLabel;
	private UILabel mSectionLabel;
	
	private int mSkillId1 = -1;
	/// <summary>
	/// Stays -1 until SetHeroSkill runs. mAttack2Btn ignores clicks while it is -1.
	/// </summary>
	private int mSkillId2 = -1;

	/// <summary>
	/// Same order as the on-screen slots in mHeroSelectUIs. Index 0 is the main role at Init and
	/// the rest follow GetOtherFightModels. isFight and isDie are 0/1 ints, and at most one entry
	/// is meant to have isFight 1.
	/// </summary>
	private List<FightHeroSelect> mHeroSelects;
	private List<Transform> mHeroSelectUIs;
	
	/// <summary>
	/// Model id of the hero currently fighting. It is passed as the outgoing id to ChangeMainRole
	/// on a manual switch.
	/// </summary>
	private int mLastSelectId = -1; 
	
	#region 连击
	private Transform mCombo;
	private UISprite mComboNum0;
	private UISprite mComboNum1;
	private GameObject mNums;
	private float mComboTime = 2; //上次连击超过这个时间就不是连击了
	/// <summary>
	/// Seconds since the last hit. Combo resets it to 0 and OnUpdate advances it while mComboing is
	/// set.
	/// </summary>
	private float mComboIndex = 0; 
	private int mComboNum = 0; //连击次数
	private bool mComboing = false;
	#endregion
	
	#region mp
	/// <summary>
	/// Uses realtimeSinceStartup, so MP regen follows wall-clock time and a Time.timeScale of 0
	/// does not stop it on its own.
	/// </summary>
	private float mMpStartTime = 0;
	private float mMpCurrentTime;
	#endregion
	
	private GameObject mDanger; //低血提示
	
	private GameObject mPause; //暂停
	
	private UILabel mWaveLabel; //波数
	
	#region  boss
	private GameObject mBossPanel;
	private UISprite mSpriteHp;
	private UILabel mBossNameLabel;
	private AsynTexture mTextureBoss;
	
	private int mMaxBossHp = 100;
	/// <summary>
	/// Pixel widths of the boss bar, cached in ShowBoss. ChangeBossHp scales mMaxBossWidth by the
	/// hp ratio.
	/// </summary>
	private int mMaxBossWidth;
	private int mMinBossWidth;
	private int mCurrentBossHp = 100;
	#endregion
	
	private GameObject mKO;
	private GameObject mKaishi;

	private bool mItemChanged = false;

	/// <summary>
	/// Init runs after the base setup. The MP timer is stamped afterwards, so the first regen tick
	/// comes one real second after initialization.
	/// </summary>
	public override void OnInit ()
	{
		base.OnInit();
		Init();
		
		mMpStartTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// All lookups use hard-coded hierarchy paths. A renamed or moved child makes FindChild return
	/// null, and the following .gameObject or GetComponent then throws here.
	/// </summary>
	private void Init()
	{
		herolists = new List<HeroItem>();
		
		mAttack0 = transform.FindChild("content/RB/content/skillitem/skill0/Btn/Btn0").gameObject;
		
		mAttack1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/Btn1").gameObject;
		
		mAttack1_1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/Btn1bg").GetComponent<UISprite>();
		
		mCDLabel1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/LabelCD").GetComponent<UILabel>();
		
		mAttack2 = transform.FindChild("content/RB/content/skillitem/skill2/Btn/Btn2").gameObject;
		
		mAttack2_1 = transform.FindChild("content/RB/content/skillitem/skill2/Btn/Btn2bg").GetComponent<UISprite>();
		
		mCDLabel2 = transform.FindChild("content/RB/content/skillitem/skill2/Btn/LabelCD").GetComponent<UILabel>();
		
		mAttack3 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/Btn3").gameObject;
		
		mAttack3_1 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/Btn3bg").GetComponent<UISprite>();
		
		mCDLabel3 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/LabelCD").GetComponent<UILabel>();

		mSkill3NumLabel = transform.FindChild("content/RB/content/skillitem/skill3/Btn/Label").GetComponent<UILabel>();
		
		mMoneyLabel3 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/LabelMoney").GetComponent<UILabel>();
		
		mMoneyLabel1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/LabelMoney").GetComponent<UILabel>();
		
		mTimeLabel = transform.FindChild("content/CT/TimeLabel").GetComponent<UILabel>();
		mSectionLabel = transform.FindChild("content/CT/SectionLabel").GetComponent<UILabel>();
		
		mWaveLabel = transform.FindChild("content/RB/content/LabelWave").GetComponent<UILabel>();
		
		mHeroTrans = transform.FindChild("content/LT/content/player");
		
		mCombo = transform.FindChild("content/LT/combo");
		mNums = transform.FindChild("content/LT/combo/nums").gameObject;
		mComboNum0 = transform.FindChild("content/LT/combo/nums/num0").GetComponent<UISprite>();
		mComboNum1 = transform.FindChild("content/LT/combo/nums/num1").GetComponent<UISprite>();
		mDanger = transform.FindChild("content/CC/Sprite").gameObject;
		
		
		mMpSprite = transform.FindChild("content/LT/content/player/sp/power").GetComponent<UISprite>();
		
		mSound = transform.FindChild("content/RB/content/skillitem/sound").gameObject;
		
		mItem0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/Btn3").gameObject;
		
		mItem0_1 = transform.FindChild("content/RB/content/skillitem/item0/Btn/Btn3bg").GetComponent<UISprite>();
		
		mItem0Label = transform.FindChild("content/RB/content/skillitem/item0/Btn/Label").GetComponent<UILabel>();
		
		mCDItemLabel0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/LabelCD").GetComponent<UILabel>();
		
		mItemDiamond0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/diamond").gameObject;
		
		mItemEffect0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/quan").gameObject;
			
		mItem1 = transform.FindChild("content/RB/content/skillitem/item1/Btn/Btn3").gameObject;
		
		mItem1_1 = transform.FindChild("content/RB/content/skillitem/item1/Btn/Btn3bg").GetComponent<UISprite>();
		
		mItem1Label = transform.FindChild("content/RB/content/skillitem/item1/Btn/Label").GetComponent<UILabel>();
		
		mCDItemLabel1 = transform.FindChild("content/RB/content/skillitem/item1/Btn/LabelCD").GetComponent<UILabel>();
		
		mItemDiamond1 = transform.FindChild("content/RB/content/skillitem/item1/Btn/diamond").gameObject;
		
		mPause = transform.FindChild("content/RT/stop").gameObject;
		
		mBossPanel = transform.FindChild("content/RT/boss").gameObject;
		mBossNameLabel = transform.FindChild("content/RT/boss/name").GetComponent<UILabel>();
		mSpriteHp = transform.FindChild("content/RT/boss/power/hp/power").GetComponent<UISprite>();
		
		mTextureBoss = transform.FindChild("content/RT/boss/hero/rolepic").GetComponent<AsynTexture>();
		
		mKO = transform.FindChild("content/CC/KO").gameObject;
		
		mKaishi = transform.FindChild("content/CC/kaishi").gameObject;
		
		mSectionLabel.text = FightManager.GetInstance().GetSectionName();
		int time = FightHeroController.getInstance().GetFightTime();
		mTimeLabel.text = IHelp.GetTimeFormal(time); 
		
		// Diamond markers show when an item count is zero or below. OnUpdate keeps both the counts
		// and the markers in step from then on.
		RoleObject mainRole = ServiceManager.ServiceScene.GetMainRole();
		int num = mainRole.GetItemNum(4001);
		int num2 = mainRole.GetItemNum(4002);
		mItem0Label.text = num.ToString();
		mItem1Label.text = num2.ToString();
		if(num <= 0){
			mItemDiamond0.SetActive(true);
		}else{
			mItemDiamond0.SetActive(false);
		}
		
		if(num2 <= 0){
			mItemDiamond1.SetActive(true);
		}else{
			mItemDiamond1.SetActive(false);
		}
		
		// CreateHeroUI must come before SetHeroData, because SetHeroData indexes herolists[0..2]
		// directly.
		CreateHeroUI();
		
		SetHeroData();
		
		#region 主角切换
		
		// Three fixed slots named "0", "1" and "2". OnClickChangeHero later parses those names
		// back into indices into mHeroSelects.
		mHeroSelectUIs = new List<Transform>();
		for(int i = 0; i < 3; i++){
			Transform trans = transform.FindChild("content/CB/" + i);
			mHeroSelectUIs.Add(trans);
		}
		
		mHeroSelects = new List<FightHeroSelect>();
		
		// The main role is entered first and marked as fighting, so it sits at index 0 and starts
		// as mLastSelectId.
		IFightModel mainModel = FightManager.GetInstance().GetMainRole();
		HeroData data1 = ConfigManager.Instance.HeroConfigClass.GetHeroData(mainModel.heroId);
		FightHeroSelect select = new FightHeroSelect();
		select.id = mainModel.id;
		select.isFight = 1;
		select.isDie = 0;
		select.heroId = mainModel.heroId;
		select.icon = data1.icon;
		mHeroSelects.Add(select);
		
		mLastSelectId = mainModel.id;
		
		List<IFightModel> otherRoles = FightManager.GetInstance().GetOtherFightModels();
		for(int i = 0; i < otherRoles.Count; i++){
			HeroData data2 = ConfigManager.Instance.HeroConfigClass.GetHeroData(otherRoles[i].heroId);
			FightHeroSelect select2 = new FightHeroSelect();
			select2.id = otherRoles[i].id;
			select2.isFight = 0;
			select2.isDie = 0;
			select2.heroId = otherRoles[i].heroId;
			select2.icon = data2.icon;
			mHeroSelects.Add(select2);
		}
		
		// Every used slot starts hidden. The fighting hero's icon gets alpha 1 and benched heroes
		// get 0.5.
		for(int i = 0; i < mHeroSelects.Count; i++){
			mHeroSelectUIs[i].gameObject.SetActive(false);
			mHeroSelectUIs[i].FindChild("heroicon").GetComponent<AsynTexture>().SetData(mHeroSelects[i].icon, Vector3.one);
			if(mHeroSelects[i].isFight == 1){
				mHeroSelectUIs[i].FindChild("heroicon").GetComponent<AnimatedAlpha>().alpha = 1;
			}else{
				mHeroSelectUIs[i].FindChild("heroicon").GetComponent<AnimatedAlpha>().alpha = .5f;
			}
		}
		
		#endregion 
		
		SkillData data = ConfigManager.Instance.SkillConfigClass.GetSkillData(4003);
		mAttack3Cold = data.cd;
		
		int num1 = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4003);
		mSkill3NumLabel.text = num1.ToString();
		if(num1 <= 0){
			mMoneyLabel3.gameObject.SetActive(true);
		}else{
			mMoneyLabel3.gameObject.SetActive(false);
		}
		
		// The speed-boost cooldown is fixed at 15 s here, not read from config. Its price label
		// shows when no item 4006 is held.
		mAttack1Cold = 15;
		int num4 = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4006);
		if(num4 <= 0){
			mMoneyLabel1.gameObject.SetActive(true);
		}else{
			mMoneyLabel1.gameObject.SetActive(false);
		}
		
		// Listeners are attached only after every widget reference above is resolved, because the
		// handlers use them.
		SetWave();
		RisEventListener();
		
		FightHeroController.getInstance().CheckUserGuideUi();
	}
	
	/// <summary>
	/// Shows the KO banner and hides it 2 s later through the coroutine helper.
	/// </summary>
	public void ShowKO()
	{
		mKO.SetActive(true);
		CSharpEnumerator.Instance.YieldReturn(2f, DelayHideKO);
	}
	
	/// <summary>
	/// The null check uses Unity's overloaded equality, so a destroyed panel is skipped instead of
	/// touched.
	/// </summary>
	private void DelayHideKO()
	{
		if(mKO != null){
			mKO.SetActive(false);
		}
	}
	
	/// <summary>
	/// The start banner's audio plays only when the sound setting is 1. Hiding it after 2 s is also
	/// what sets the fight as started.
	/// </summary>
	public void ShowKaishi()
	{
		mKaishi.SetActive(true);
		if(IHelp.GetSound() == 1){
			mKaishi.GetComponent<AudioSource>().Play();
		}
		CSharpEnumerator.Instance.YieldReturn(2f, DelayHideKaishi);
	}
	
	/// <summary>
	/// Until this runs, SetFightStart stays false, so the attack and skill buttons, which check
	/// GetFightStart, do nothing.
	/// </summary>
	private void DelayHideKaishi()
	{
		if(mKaishi != null){
			FightManager.GetInstance().SetFightStart(true);
			mKaishi.SetActive(false);
		}
	}
	
	/// <summary>
	/// The localized "WaveNum" text gets two arguments: current wave and max wave, in that order.
	/// </summary>
	public void SetWave()
	{
		int current = FightHeroController.getInstance().GetCurrentWave();
		int max = FightHeroController.getInstance().GetMaxWave();
		
		string str = TextItemManager.getInstance().GetText("WaveNum");
		
		mWaveLabel.text = string.Format(str, current.ToString(), max.ToString());
	}
	
	public void ChangeWave()
	{
		SetWave();
	}
	
	/// <summary>
	/// The heal item's ring effect follows the low-health warning, on and off together.
	/// </summary>
	public void ShowDanger(bool show)
	{
		mDanger.SetActive(show);
		if(show){
			mItemEffect0.SetActive(true);
		}else{
			mItemEffect0.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each hit restarts the 2 s combo window and shows the counter. The unclamped count goes to
	/// FightManager, and only the display is capped at 99. For example, 37 gives a = 3 and b = 7,
	/// so the sprites are "d3" and "d7"; 5 shows as "d0" "d5".
	/// </summary>
	public void Combo()
	{
		mComboing = true;
		mComboNum ++;
		mComboIndex = 0;
		if(mComboNum > 0){
			mCombo.gameObject.SetActive(true);
		}
		
		FightManager.GetInstance().SetCombo(mComboNum);
		
		if(mComboNum > 99){
			mComboNum = 99;
		}
		
		int a = mComboNum / 10;
		int b = mComboNum - a * 10;
		
		mComboNum0.spriteName = "d" + a;
		mComboNum1.gameObject.SetActive(true);
		mComboNum1.spriteName = "d" + b;
		
		// Stopping the running tween first lets rapid hits restart the pop from 0.3 scale instead
		// of stacking scale tweens.
		iTween.Stop(mCombo.gameObject);
        mCombo.localScale = new Vector3(.3f, .3f, 1);
        iTween.ScaleTo(mCombo.gameObject,
					   iTween.Hash("time" , 0.2f , 
				                    "scale" , new Vector3(1 , 1 , 1) ,
		                            "easeType" , iTween.EaseType.easeOutBack
	                              ) 
					 );
	}
	
	public void SetTimeLabel(int time)
	{
		if(mTimeLabel != null){
			mTimeLabel.text = IHelp.GetTimeFormal(time);
		}
	}
	
	/// <summary>
	/// Slot 0 lives under the player panel and slots 1 and 2 under content/CB. The baby gets its
	/// own item outside herolists, so the per-frame update and SetChangeHeroCD skip it.
	/// </summary>
	private void CreateHeroUI()
	{
		string path = "hero0";
		GameObject heroObj = mHeroTrans.FindChild(path).gameObject;
		HeroItem item = HeroItem.CreateHero(heroObj);
		herolists.Add(item);
		for(int i = 1; i < 3; i ++){
			GameObject tmpObj = transform.FindChild("content/CB/hero" + i).gameObject;
			HeroItem itemTmp = HeroItem.CreateHero(tmpObj);
			herolists.Add(itemTmp);
		}
		
		GameObject babyHeroObj = mHeroTrans.FindChild("baby").gameObject;
		mBabyItem = HeroItem.CreateHero(babyHeroObj);
	}
	
	/// <summary>
	/// The warning shows at or below 30% health. The float casts avoid integer division; for
	/// example, 300 / 1000 = 0.3 shows it. All slots are cleared first, so slots without a matching
	/// role stay empty after the refill.
	/// </summary>
	public void SetHeroData()
	{		
		IFightModel mainRole = FightManager.GetInstance().GetMainRole();
		
		float mainHp = (float)mainRole.currentHp / (float)mainRole.maxHp;
		if(mainHp <= 0.3f){
			ShowDanger(true);
		}else{
			ShowDanger(false);
		}
		
		List<IFightModel> otherRoles = FightManager.GetInstance().GetOtherFightModels();
		for(int i = 0; i < herolists.Count; i ++){
			herolists[i].Clear();
		}
		
		HeroData data1 = ConfigManager.Instance.HeroConfigClass.GetHeroData(mainRole.heroId);
		herolists[0].InitData(mainRole.id, mainRole.heroId, data1.icon, mainRole.currentHp, mainRole.maxHp);
		herolists[0].SetActive(true);
		
		for(int i = 0; i < otherRoles.Count; i ++){
			int index = i + 1;
			HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(otherRoles[i].heroId);
			herolists[index].InitData(otherRoles[i].id, otherRoles[i].heroId, data.icon, otherRoles[i].currentHp, otherRoles[i].maxHp);
			herolists[index].SetActive(true);
		}
		
		// The skill 2 button always follows the current main role's hero.
		SetHeroSkill(mainRole.heroId);
		
		IFightModel baby = FightManager.GetInstance().GetBaby();
		if(baby != null){
			HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(baby.heroId);
			mBabyItem.InitData(baby.id, baby.heroId, data.icon, baby.currentHp, baby.maxHp);
			mBabyItem.SetActive(true);
		}
	}
	
	/// <summary>
	/// Swaps the skill 2 icon, cooldown length and skill id to the hero's configured skill.
	/// ClearData runs before SetData so the old icon is dropped.
	/// </summary>
	private void SetHeroSkill(int heroId)
	{
		mHeroId = heroId;
		HeroData data2 = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroId);
		SkillData skillData2 = ConfigManager.Instance.SkillConfigClass.GetSkillData(data2.skillId);

		mAttack2.GetComponent<AsynTexture>().ClearData();
		mAttack2.GetComponent<AsynTexture>().SetData(skillData2.icon, Vector3.one);
		mAttack2Cold = skillData2.cd;
		mSkillId2 = data2.skillId;
	}

	/// <summary>
	/// Only raises mItemChanged once; later property-change events return at the first check.
	/// </summary>
	private void OnItemChange(object obj)
	{
		if(mItemChanged){
			return;
		}
		
		mItemChanged = true;
	}
	
	#region event
	/// <summary>
	/// Each registration here has a matching removal in RemoveListener using the same method, so
	/// Destroy detaches all of them.
	/// </summary>
	private void RisEventListener()
	{
		IClientEventManager.ClientDispatcher.AddEventListener("Event_MainPropertyChange", OnItemChange);
		IClientEventManager.ClientDispatcher.AddEventListener("Event_QuitGame", OnQuitGame);
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
		
		// The basic attack button has two handlers: onPress drives the hold-to-repeat in OnUpdate,
		// and onClick sends one command per click.
		UIEventListener.Get(mAttack0).onPress = mAttack0Btn;
		UIEventListener.Get(mAttack0).onClick = mAttack0BtnClick;
		UIEventListener.Get(mAttack1).onClick = mAttack1Btn;
		UIEventListener.Get(mAttack2).onClick = mAttack2Btn;
		UIEventListener.Get(mAttack3).onClick = mAttack3Btn;
		UIEventListener.Get(mItem0).onClick = mItem0Btn;
		UIEventListener.Get(mItem1).onClick = mItem1Btn;
		
		UIEventListener.Get(mPause).onClick = OnClickPause;
		
		for(int i = 0; i < mHeroSelectUIs.Count; i++){
			UIEventListener.Get(mHeroSelectUIs[i].FindChild("heroicon").gameObject).onClick = OnClickChangeHero;
		}
	}
	
	private void RemoveListener()
	{
		
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainPropertyChange", OnItemChange);
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_QuitGame", OnQuitGame);
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
		
		UIEventListener.Get(mAttack0).onPress = null;
		UIEventListener.Get(mAttack0).onClick = null;
		UIEventListener.Get(mAttack1).onClick = null;
		UIEventListener.Get(mAttack2).onClick = null;
		UIEventListener.Get(mAttack3).onClick = null;
		UIEventListener.Get(mItem0).onClick = null;
		UIEventListener.Get(mItem1).onClick = null;
		
		UIEventListener.Get(mPause).onClick = null;
		
		for(int i = 0; i < mHeroSelectUIs.Count; i++){
			UIEventListener.Get(mHeroSelectUIs[i].FindChild("heroicon").gameObject).onClick = null;
		}
	}
	
	/// <summary>
	/// Does nothing while the first-fight guide check is active. Otherwise it pauses the game, then
	/// either opens the package panel, whose close callback unpauses, or exits through the SDK.
	/// </summary>
	private void OnQuitGame(object obj)
	{
		if(UserGuideController.getInstance().StartCheckFirstFight()){ return; }
		IHelp.SetGamePause(true);
		if(GameConfig.GetChargeSuper() == 1){
			EndNovicePackageController.getInstance().SetCloseCallBack(CloseQuitGame);
			EndNovicePackageController.getInstance().InitUI();
			
		}else{
			CSharpRoot.Instance.SdkExit();
		}
	}
	
	/// <summary>
	/// Runs after a purchase. "015" applies the same effect as skill 3 without taking an item.
	/// "016" applies the same speed buff as skill 1. Both paths start the matching cooldown.
	/// </summary>
	private void OnPayCallBack(object obj)
	{
		string id = (string)obj;
		if(id == "015"){
			if(!isCd3){
				mAttack3_1.fillAmount = 1;
				isCd3 = true;
				isCdAll = true;
			}

			IFightModel mainRole = FightManager.GetInstance().GetMainRole();
			FightSkillManager.GetInstance().PlayBehavior(4003, mainRole);
			
			SkillData data3 = ConfigManager.Instance.SkillConfigClass.GetSkillData(4003);
			if(data3.skillsound != string.Empty){
				FightSoundManager.Instance.PlaySound(data3.skillsound);
			}
		}else if(id == "016") { //攻击加速
			isCd1 = true;
			FightSoundManager.Instance.PlaySound("force/sound/jiasu");
		
			IFightModel mainRole = FightManager.GetInstance().GetMainRole();
			
			string fullPath = "force/effect/jiasu";
			string nickPath = ComTool.GetABNameByPath(fullPath);
			UnityEngine.Object effObj = IResManager.Instance.GetRes(fullPath, nickPath);
			GameObject effGo = GameObjectTool.Instantiate(effObj) as GameObject;
			IBuffBase buff = IBuffBase.CreateBuff(IBuffType.SPEED_ADD, 15, effGo, mainRole);
			mainRole.AddBuff(buff);
		}
	}
	
	private void CloseQuitGame()
	{
		IHelp.SetGamePause(false);
	}
	
	#endregion
	
	/// <summary>
	/// Setting timeScale to 0 freezes every cooldown, combo and hold timer here, since they advance
	/// by Time.deltaTime. This handler does not resume the game.
	/// </summary>
	private void OnClickPause(GameObject go)
	{
		Time.timeScale = 0;
		IHelp.SetGamePause(true);
		FightPauseController.getInstance().InitUI();
	}
	
	/// <summary>
	/// Looks up the hero by model id and returns if the id is unknown, already dead or already
	/// fighting. Unlike a click switch, it also clears the skill 2 cooldown, so the incoming hero's
	/// skill can be used at once.
	/// </summary>
	public void ChangeHero(int id)
	{
		FightHeroSelect select = null;
		for(int i = 0; i < mHeroSelects.Count; i ++){
			if(mHeroSelects[i].id == id){
				select = mHeroSelects[i];
				break;
			}
		}
		
		if(select == null || select.isDie == 1 || select.isFight == 1){
			return;
		}else{
			select.isFight = 1;
			
			for(int i = 0; i < mHeroSelects.Count; i ++){
				if(mHeroSelects[i].id != id){
					mHeroSelects[i].isFight = 0;
				}
			}
			
			FightManager.GetInstance().ChangeMainRole(mLastSelectId, select.id);
			ResetSelectHeroUI();
			mLastSelectId = select.id;
			
			isCd2 = false;
			mCDLabel2.gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// The slot index comes from the parent object's name ("0" to "2"), so it assumes slot order
	/// matches mHeroSelects.
	/// </summary>
	private void OnClickChangeHero(GameObject go)
	{
		int index = int.Parse(go.transform.parent.name);
		FightHeroSelect select = mHeroSelects[index];
		if(select.isDie == 1 || select.isFight == 1){
			return;
		}else{
			select.isFight = 1;
			
			for(int i = 0; i < mHeroSelects.Count; i ++){
				if(i != index){
					mHeroSelects[i].isFight = 0;
				}
			}
			
			FightManager.GetInstance().ChangeMainRole(mLastSelectId, select.id);
			ResetSelectHeroUI();
			mLastSelectId = select.id;
		}
	}
	
	/// <summary>
	/// Marks the hero dead and picks a successor in a fixed order. With 2 heroes it picks the other
	/// one. With 3: if 0 dies, try 1 then 2; if 1 dies, try 2 then 0; if 2 dies, try 0 then 1. For
	/// example, if hero 1 dies and hero 2 is already dead, hero 0 takes over. With no living
	/// successor the fight is lost.
	/// </summary>
	public void SelectHeroDie(int id)
	{
		int index = -1;
		for(int i = 0; i < mHeroSelects.Count; i ++){
			if(mHeroSelects[i].id == id){
				mHeroSelects[i].isDie = 1;
				mHeroSelects[i].isFight = 0;
				index = i;
				break;
			}
		}
		
		int changeId = -1;
		if(mHeroSelects.Count == 2){
			if(index == 0){
				if(mHeroSelects[1].isDie == 0){
					changeId = mHeroSelects[1].id;
					mHeroSelects[1].isFight = 1;
				}
			}else if(index == 1){
				if(mHeroSelects[0].isDie == 0){
					changeId = mHeroSelects[0].id;
					mHeroSelects[0].isFight = 1;
				}
			}
		}else if(mHeroSelects.Count == 3){
			if(index == 0){
				if(mHeroSelects[1].isDie == 0){
					changeId = mHeroSelects[1].id;
					mHeroSelects[1].isFight = 1;
				}else if(mHeroSelects[2].isDie == 0){
					changeId = mHeroSelects[2].id;
					mHeroSelects[2].isFight = 1;
				}
			}else if(index == 1){
				if(mHeroSelects[2].isDie ==0){
					changeId = mHeroSelects[2].id;
					mHeroSelects[2].isFight = 1;
				}else{
					if(mHeroSelects[0].isDie == 0){
						changeId = mHeroSelects[0].id;
						mHeroSelects[0].isFight = 1;
					}
				}
			}else if(index == 2){
				if(mHeroSelects[0].isDie == 0){
					changeId = mHeroSelects[0].id;
					mHeroSelects[0].isFight = 1;
				}else{
					if(mHeroSelects[1].isDie == 0){
						changeId = mHeroSelects[1].id;
						mHeroSelects[1].isFight = 1;
					}
				}
			}
		}
		
		//这里取id是因为，怕有人替换人的时候，hp恰好清空了
		if(changeId == -1){
			FightManager.GetInstance().FightLose();
		}else{
			// -1 is passed as the outgoing id because the dead hero is not swapped back out.
			FightManager.GetInstance().ChangeMainRole(-1, changeId);
		}
		
		ResetSelectHeroUI();
	}
	
	private void ResetSelectHeroUI()
	{
		
	}
	
	/// <summary>
	/// Ignored once the fight is over or before the start banner has finished. Otherwise it sends
	/// command 303 once.
	/// </summary>
	private void mAttack0BtnClick(GameObject go)
	{
		if(IHelp.GetFightOver() || !FightManager.GetInstance().GetFightStart()){
			return;
		}
		
		CommandManager.GetInstance().SendCommand(303);
	}
	
	/// <summary>
	/// Hold state of the basic attack button. While it is held, OnUpdate adds deltaTime to the
	/// timer and sends command 303 each time the timer passes ConstClickCD.
	/// </summary>
	private bool mClickPressed = false;
	private float mClickPressIndex = 0;
	
	/// <summary>
	/// Releasing the button also zeroes the timer, so the next hold waits a full 0.2 s before its
	/// first repeat.
	/// </summary>
	private void mAttack0Btn(GameObject go, bool pressed)
	{
		if(pressed){
			mClickPressed = true;
		}else{
			mClickPressed = false;
			mClickPressIndex = 0;
		}
	}
	
	/// <summary>
	/// The checks run in order: fight state, the shared lockout, then this button's own cooldown.
	/// One item 4006 is consumed; with none held it requests payment "016" and returns, leaving
	/// OnPayCallBack to apply the boost.
	/// </summary>
	private void mAttack1Btn(GameObject go)
	{
		if(IHelp.GetFightOver() || FightManager.GetInstance().GetBossDie() || !FightManager.GetInstance().GetFightStart()){
			return;
		}
		if(isCdAll){
			return;
		}
		if(isCd1){
			return;
		}
		
		IFightModel mainRole = FightManager.GetInstance().GetMainRole();
		if(mainRole == null) { return; }
		
		int num = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4006);
		if(num >= 1) {
			ServiceManager.ServiceScene.GetMainRole().DelItem(4006, 1);
		}else{
			DXIGame.Pay("016");
			return;
		}
		
		CSharpRoot.Instance.UseItem("doulongjinhua", 1, 1d);
		
		isCd1 = true;
		FightSoundManager.Instance.PlaySound("force/sound/jiasu");
		
		string fullPath = "force/effect/jiasu";
		string nickPath = ComTool.GetABNameByPath(fullPath);
		UnityEngine.Object effObj = IResManager.Instance.GetRes(fullPath, nickPath);
		GameObject effGo = GameObjectTool.Instantiate(effObj) as GameObject;
		IBuffBase buff = IBuffBase.CreateBuff(IBuffType.SPEED_ADD, 15, effGo, mainRole);
		mainRole.AddBuff(buff);
	}
	
	/// <summary>
	/// Drains the fill by deltaTime / cooldown each frame and shows the remaining seconds as fill ×
	/// cooldown. For example, at fill 0.5 with a 15 s cooldown the label reads 7.5. At 0.02 the
	/// fill goes back to 1 for the next use and the flag clears.
	/// </summary>
	private void Cd1()
	{
		if(isCd1){
			mAttack1_1.fillAmount -= 1/mAttack1Cold * Time.deltaTime;
			if(!mCDLabel1.gameObject.activeSelf){
				mCDLabel1.gameObject.SetActive(true);
			}
			
			float ccd = mAttack1_1.fillAmount * mAttack1Cold;
			mCDLabel1.text = IHelp.GetFloatDot(ccd, 1);
			
			if(mAttack1_1.fillAmount <= 0.02){
				mAttack1_1.fillAmount = 1;
				isCd1 = false;
				mCDLabel1.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same gating as skill 1, plus an MP check. For example, with 40 MP and a skill costing 50, a
	/// hint is shown and nothing is spent. On success it starts its own cooldown and the shared
	/// lockout, then deducts MP before handing off to the skill controller.
	/// </summary>
	private void mAttack2Btn(GameObject go)
	{
		if(IHelp.GetFightOver() || FightManager.GetInstance().GetBossDie() || !FightManager.GetInstance().GetFightStart()){
			return;
		}
		
		if(isCdAll){
			return;
		}
		if(isCd2){
			return;
		}
		
		IFightModel mainRole = FightManager.GetInstance().GetMainRole();
		if(mainRole == null || mSkillId2 == -1){
			return;
		}
		
		SkillData data = ConfigManager.Instance.SkillConfigClass.GetSkillData(mSkillId2);
		if(mCurrentMp < data.mp){
			string str = TextItemManager.getInstance().GetText("notenoug_mp");
			MsgHintController.getInstance().Hint(str);
			return;
		}
		
		//点击后才开始cd
		if(!isCd2){
			mAttack2_1.fillAmount = 1;
			isCd2 = true;
			isCdAll = true;
		}
		
		// The hero's config entry supplies the portrait that the skill controller shows with the
		// skill name.
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mHeroId);
		
			mCurrentMp -= data.mp;
			ChangeMpSprite();
		FightSkillController.getInstance().SetIFightSkillData(mainRole, mSkillId2, data.name, heroData.modelicon);
		
		FightSkillController.getInstance().InitUI();
		
		FightManager.GetInstance().SetCameraTarget();
		
		if(data.skillsound != string.Empty){
			FightSoundManager.Instance.PlaySound(data.skillsound);
		}
	}
	
	
	
	private void Cd2()
	{
		if(isCd2){
			mAttack2_1.fillAmount -= 1/mAttack2Cold * Time.deltaTime;
			if(!mCDLabel2.gameObject.activeSelf){
				mCDLabel2.gameObject.SetActive(true);
			}
			
			float ccd = mAttack2_1.fillAmount * mAttack2Cold;
			mCDLabel2.text = IHelp.GetFloatDot(ccd, 1);
			
			if(mAttack2_1.fillAmount <= 0.02){
				mAttack2_1.fillAmount = 1;
				isCd2 = false;
				mCDLabel2.gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Consumes one item 4003, or requests payment "015" when none is held. The count label is
	/// updated at once, and OnUpdate rewrites it from inventory next frame anyway.
	/// </summary>
	private void mAttack3Btn(GameObject go)
	{
		if(IHelp.GetFightOver() || FightManager.GetInstance().GetBossDie() || !FightManager.GetInstance().GetFightStart()){
			return;
		}
		
		if(isCdAll){
			return;
		}
		if (isCd3) {
			return;
		}
		
		IFightModel mainRole = FightManager.GetInstance().GetMainRole();
		if(mainRole == null){
			return;
		}
		
		int num = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4003);
		if(num >= 1) {
			ServiceManager.ServiceScene.GetMainRole().DelItem(4003, 1);
			mSkill3NumLabel.text = (num - 1) + "";
		}else{
			DXIGame.Pay("015");
			return;
		}
		
		CSharpRoot.Instance.UseItem("doulongchuji", 1, 1d);
		
		if(!isCd3){
			mAttack3_1.fillAmount = 1;
			isCd3 = true;
			isCdAll = true;
		}
		
		FightSkillManager.GetInstance().PlayBehavior(4003, mainRole);
		
		SkillData data = ConfigManager.Instance.SkillConfigClass.GetSkillData(4003);
		if(data.skillsound != string.Empty){
			FightSoundManager.Instance.PlaySound(data.skillsound);
		}
	}
	
	private void Cd3()
	{
		if(isCd3){
			mAttack3_1.fillAmount -= 1/mAttack3Cold * Time.deltaTime;
			if(!mCDLabel3.gameObject.activeSelf){
				mCDLabel3.gameObject.SetActive(true);
			}
			
			float ccd = mAttack3_1.fillAmount * mAttack3Cold;
			mCDLabel3.text = IHelp.GetFloatDot(ccd, 1);
			
			if(mAttack3_1.fillAmount <= 0.02){
				mAttack3_1.fillAmount = 1;
				isCd3 = false;
				mCDLabel3.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The shared lockout lasts about one second of scaled time. After any skill use, all three
	/// skill buttons ignore clicks until it ends, and then cdAll is reset to 1 for the next use.
	/// </summary>
	private void CdAll()
	{
		if(isCdAll){
			cdAll -= Time.deltaTime;
			if(cdAll <= 0.01){
				isCdAll = false;
				cdAll = 1;
			}
		}
	}
	
	#region 购买
	private void OKToShop()
	{
		ShopController.getInstance().Setflay(5);
		ShopController.getInstance().SetCloseCallBack(CloseShop);
		ShopController.getInstance().InitUI();
	}
	
	/// <summary>
	/// These purchase-flow close callbacks all do the same thing: they undo the pause set when the
	/// flow opened.
	/// </summary>
	private void CloseShop()
	{
		IHelp.SetGamePause(false);
	}
	
	private void OKToSDKBisha()
	{
		IHelp.SetGamePause(false);
	}
	
	private void CancelBuy()
	{
		IHelp.SetGamePause(false);
	}
	#endregion
	
	#region 药剂
	/// <summary>
	/// Unlike the skills, this button does not wait for the fight to start or check the shared
	/// lockout. While the first-fight guide check is active it heals for free. Otherwise it uses
	/// item 4001, or 10 gold; if gold is under 10 it opens the store for the configured charge
	/// type, pauses, and returns without healing.
	/// </summary>
	private void mItem0Btn(GameObject go)
	{
		if(IHelp.GetFightOver() || FightManager.GetInstance().GetBossDie()){
			return;
		}
		
		if(itemCd0){
			return;
		}
		
		IFightModel mainRole = FightManager.GetInstance().GetMainRole();
		if(mainRole == null){
			return;
		}
		
		if(mainRole.state == 500){ //复活的时候，不能求血
			return;
		}
		
		if(!UserGuideController.getInstance().StartCheckFirstFight()){
			int num = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4001);
			if(num >= 1) {
				ServiceManager.ServiceScene.GetMainRole().DelItem(4001, 1);
				mItem0Label.text = (num - 1) + "";
			}else{
				int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
				if(gold < 10){
					if(GameConfig.GetChargeType() == GameConfig.ChargeType.TY){
						NotDiamondshopController.getInstance().SetCloseCallBack(CloseNotDiamondshop);
						NotDiamondshopController.getInstance().SetType(1);
						NotDiamondshopController.getInstance().InitUI();
					}else if(GameConfig.GetChargeType() == GameConfig.ChargeType.DX){
						DiamondShopController.getInstance().SetCloseCallBack(CloseNotDiamondshop);
						DiamondShopController.getInstance().InitUi();
					}
					
					IHelp.SetGamePause(true);
					return;
				}else{
					ServiceManager.ServiceScene.GetMainRole().AddGold(-10);
				}
			}
		}
		
		if(!itemCd0){
			mItem0_1.fillAmount = 1;
			itemCd0 = true;
		}
		
		CSharpRoot.Instance.UseItem("xueping", 1, 1d);
		mSound.SetActive(true);
		mSound.SetActive(false);
		
		// Heals 20% of max HP plus 1000, floored. For example, maxHp 5000 gives 2000.
		int magic = Mathf.FloorToInt(mainRole.maxHp * 0.2f + 1000);
		mainRole.AddHp(magic);
	}
	
	private void CloseNotDiamondshop()
	{
		IHelp.SetGamePause(false);
	}
	
	/// <summary>
	/// Same sweep as the skill cooldowns, using the heal item's 12 s.
	/// </summary>
	private void CdItem0()
	{
		if(itemCd0){
			mItem0_1.fillAmount -= 1/mItem0Cold * Time.deltaTime;
			if(!mCDItemLabel0.gameObject.activeSelf){
				mCDItemLabel0.gameObject.SetActive(true);
			}
			
			float ccd = mItem0_1.fillAmount * mItem0Cold;
			mCDItemLabel0.text = IHelp.GetFloatDot(ccd, 1);
			
			if(mItem0_1.fillAmount <= 0.02){
				mItem0_1.fillAmount = 1;
				itemCd0 = false;
				mCDItemLabel0.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same cost and guide rules as the heal button, but it uses item 4002. It adds 45 MP clamped
	/// to the cap, so 30 MP becomes 60, not 75. It also calls AddMp on the fight model.
	/// </summary>
	private void mItem1Btn(GameObject go)
	{
		if(IHelp.GetFightOver() || FightManager.GetInstance().GetBossDie()){
			return;
		}
		
		if(itemCd1){
			return;
		}
		
		IFightModel mainRole = FightManager.GetInstance().GetMainRole();
		if(mainRole == null){
			return;
		}
		
		if(mainRole.state == 500){ //复活的时候，不能求血
			return;
		}
		
		if(!UserGuideController.getInstance().StartCheckFirstFight()){
			int num = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4002);
			if(num >= 1) {
				ServiceManager.ServiceScene.GetMainRole().DelItem(4002, 1);
				mItem1Label.text = (num - 1) + "";
			}else{
				int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
				if(gold < 10){
					if(GameConfig.GetChargeType() == GameConfig.ChargeType.TY){
						NotDiamondshopController.getInstance().SetCloseCallBack(CloseNotDiamondshop);
						NotDiamondshopController.getInstance().SetType(1);
						NotDiamondshopController.getInstance().InitUI();
					}else if(GameConfig.GetChargeType() == GameConfig.ChargeType.DX){
						DiamondShopController.getInstance().SetCloseCallBack(CloseNotDiamondshop);
						DiamondShopController.getInstance().InitUi();
					}
					
					IHelp.SetGamePause(true);
					return;
				}else{
					ServiceManager.ServiceScene.GetMainRole().AddGold(-10);
				}
			}
		}
		
		if(!itemCd1){
			mItem1_1.fillAmount = 1;
			itemCd1 = true;
		}
		
		CSharpRoot.Instance.UseItem("lanping", 1, 1d);
		int magic = 45;
		mCurrentMp += magic;
		if(mCurrentMp > mMaxMp){
			mCurrentMp = mMaxMp;
		}
		mSound.SetActive(true);
		mSound.SetActive(false);
		
		ChangeMpSprite();
		
		FightManager.GetInstance().GetMainRole().AddMp();
	}
	
	private void CdItem1()
	{
		if(itemCd1){
			mItem1_1.fillAmount -= 1/mItem1Cold * Time.deltaTime;
			if(!mCDItemLabel1.gameObject.activeSelf){
				mCDItemLabel1.gameObject.SetActive(true);
			}
			
			float ccd = mItem1_1.fillAmount * mItem1Cold;
			mCDItemLabel1.text = IHelp.GetFloatDot(ccd, 1);
			
			if(mItem1_1.fillAmount <= 0.02){
				mItem1_1.fillAmount = 1;
				itemCd1 = false;
				mCDItemLabel1.gameObject.SetActive(false);
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Returns to the scene named "Main".
	/// </summary>
	private void mStopBtn(GameObject go)
	{
		SwitchLevel.LoadLevel("Main");
	}
	
	/// <summary>
	/// Called from outside, not through Unity's Update, and it does nothing until Inited is set.
	/// Item counts are read from inventory every call, so this display follows changes made
	/// anywhere; SetActive is called only when the state actually flips.
	/// </summary>
	public void OnUpdate()
	{
		if(Inited == false){
			return;
		}
		
		#region item
		RoleObject mainRole = ServiceManager.ServiceScene.GetMainRole();
		int num = mainRole.GetItemNum(4001);
		int num2 = mainRole.GetItemNum(4002);
		int num3 = mainRole.GetItemNum(4003);
		int moneynumber1 = mainRole.GetItemNum(4006);
		mItem0Label.text = num.ToString();
		mItem1Label.text = num2.ToString();
		mSkill3NumLabel.text = num3.ToString();
		
		if(num <= 0){
			if(!mItemDiamond0.activeSelf){
				mItemDiamond0.SetActive(true);
			}
		}else{
			if(mItemDiamond0.activeSelf){
				mItemDiamond0.SetActive(false);
			}
		}
		
		if(num2 <= 0){
			if(!mItemDiamond1.activeSelf){
				mItemDiamond1.SetActive(true);
			}
		}else{
			if(mItemDiamond1.activeSelf){
				mItemDiamond1.SetActive(false);
			}
		}
		
		if(num3 <= 0){
			if(!mMoneyLabel3.gameObject.activeSelf){
				mMoneyLabel3.gameObject.SetActive(true);
			}
		}else{
			if(mMoneyLabel3.gameObject.activeSelf){
				mMoneyLabel3.gameObject.SetActive(false);
			}
		}
		if(moneynumber1 <= 0){
			if(!mMoneyLabel1.gameObject.activeSelf){
				mMoneyLabel1.gameObject.SetActive(true);
			}
		}else{
			if(mMoneyLabel1.gameObject.activeSelf){
				mMoneyLabel1.gameObject.SetActive(false);
			}
		}
		#endregion
		
		#region 技能cd
		if(isCdAll){
			CdAll();
		}
		
		// Each fill overlay is visible only while its button is cooling down, and its sweep runs
		// in the same call.
		mAttack3_1.gameObject.SetActive(isCd3);
		if(isCd3){
			Cd3();
		}
		
		mAttack2_1.gameObject.SetActive(isCd2);
		if(isCd2){
			Cd2();
		}
		
		mAttack1_1.gameObject.SetActive(isCd1);
		if(isCd1){
			Cd1();
		}
		
		mItem0_1.gameObject.SetActive(itemCd0);
		if(itemCd0){
			CdItem0();
		}
		
		mItem1_1.gameObject.SetActive(itemCd1);
		if(itemCd1){
			CdItem1();
		}
		#endregion
		
		// A combo ends after more than 2 s without a hit; the count then goes back to 0 and the
		// counter is hidden.
		if(mComboing){
			mComboIndex += Time.deltaTime;
			if(mComboIndex > mComboTime){
				mComboing = false;
				mComboIndex = 0;
				mComboNum = 0;
				mCombo.gameObject.SetActive(false);
			}
		}
		
		#region mp恢复
		// One MP per elapsed real second, so an empty pool of 60 takes about 60 s to refill. The
		// stamp moves to the current time instead of adding 1 s, so frame delays are not caught
		// up. On the clamping branch the sprite is left as it was.
		mMpCurrentTime = Time.realtimeSinceStartup;
		if(mMpCurrentTime - mMpStartTime >= 1){
			mCurrentMp += 1;
			mMpStartTime = mMpCurrentTime;
			
			if(mCurrentMp > mMaxMp){
				mCurrentMp = mMaxMp;
			}else{
				ChangeMpSprite();
			}
		}
		#endregion
		
		for(int i = 0; i < herolists.Count; i++){
			herolists[i].OnUpdate();
		}
		
		// Holding the button sends a command every 0.2 s of scaled time, on top of the single
		// command the click handler sends.
		if(mClickPressed){
			mClickPressIndex += Time.deltaTime;
			if(mClickPressIndex > ConstClickCD){
				mClickPressIndex = 0;
				CommandManager.GetInstance().SendCommand(303);
			}
		}
	}
	private const float ConstClickCD = .2f;
	
	/// <summary>
	/// Lets outside code start or stop the hold-to-repeat, always restarting the 0.2 s timer.
	/// </summary>
	public void SetClickPress(bool b){
		mClickPressed = b;
		mClickPressIndex = 0;
	}
	
	/// <summary>
	/// Forwards the switch-cooldown state to the three hero slots only; the baby item is not
	/// included.
	/// </summary>
	public void SetChangeHeroCD(bool _bool)
	{
		for(int i = 0; i < herolists.Count; i ++){
			herolists[i].SetCD(_bool);
		}
	}
	
	/// <summary>
	/// The bar's x scale is the MP ratio; for example, 45/60 gives 0.75. The skill 2 button is
	/// dimmed to 0.5 alpha while MP is below that skill's cost.
	/// </summary>
	private void ChangeMpSprite()
	{
		float mp = (float)mCurrentMp / (float)mMaxMp;
		mMpSprite.transform.localScale = new Vector3(mp, 1, 1);
		
		SkillData data = ConfigManager.Instance.SkillConfigClass.GetSkillData(mSkillId2);
		if(mCurrentMp >= data.mp){
			mAttack2.GetComponent<AnimatedAlpha>().alpha = 1;
		}else{
			mAttack2.GetComponent<AnimatedAlpha>().alpha = .5f;
		}
	}
	
	/// <summary>
	/// Non-baby hp changes always go to slot 0, which holds the current main role after
	/// SetHeroData.
	/// </summary>
	public void ChangeHp(int hp, bool isBaby)
	{
		if(!isBaby){
			HeroItem item = herolists[0];
			item.ChangeHp(hp);
		}else{
			mBabyItem.ChangeHp(hp);
		}
	}
	
	/// <summary>
	/// Refills MP, revives every shown hero slot and the baby, and clears every death mark so all
	/// heroes can be switched to again. isFight flags are left unchanged.
	/// </summary>
	public void Relive()
	{
		mCurrentMp = mMaxMp;
		ChangeMpSprite();
		for(int i = 0; i < herolists.Count; i++){
			if(herolists[i].GetActive()){
				herolists[i].Relive();
			}
		}
		
		for(int i = 0; i < mHeroSelects.Count; i++){
			mHeroSelects[i].isDie = 0;
		}
		
		if(mBabyItem != null && mBabyItem.GetActive()){
			mBabyItem.Relive();
		}
	}
	
	/// <summary>
	/// Hides the wave labels while the boss bar is shown. The bar's full and minimum widths are
	/// read here once, so ChangeBossHp scales from the width it had at this moment.
	/// </summary>
	public void ShowBoss(int id, int maxHp)
	{
		mWaveLabel.gameObject.SetActive(false);
		mWaveLabel.transform.parent.FindChild("Label").gameObject.SetActive(false);
		
		mBossPanel.SetActive(true);
		mMaxBossHp = maxHp;
		mMaxBossWidth = mSpriteHp.width;
		mMinBossWidth = mSpriteHp.minWidth;
		
		NpcData data = ConfigManager.Instance.NpcConfigClass.GetNpcData(id);
		mBossNameLabel.text = data.name;
		
		mTextureBoss.ClearData();
		mTextureBoss.SetData(data.icon, Vector3.one);
	}
	
	/// <summary>
	/// Width is full width × hp ratio, floored. For example, 500 / 2000 on a 300 px bar gives 75
	/// px. The panel is hidden only when hp is at or below 0 and the width is down to the minimum;
	/// any other update shows it again.
	/// </summary>
	public void ChangeBossHp(int currentHp)
	{
		mCurrentBossHp = currentHp;
		float percent = (float)mCurrentBossHp / (float)mMaxBossHp;
		float t = mMaxBossWidth * percent;
		mSpriteHp.width = Mathf.FloorToInt(t);
		
		if(t <= mMinBossWidth && mCurrentBossHp <= 0){
			mBossPanel.SetActive(false);
		}else{
			mBossPanel.SetActive(true);
		}
	}
	
	/// <summary>
	/// Hides every control for the first guided fight. The ShowFirst methods below reveal them one
	/// by one.
	/// </summary>
	public void InitFirstFightUi()
	{
		mAttack0.transform.parent.gameObject.SetActive(false);
		mAttack1.transform.parent.gameObject.SetActive(false);
		mAttack2.transform.parent.gameObject.SetActive(false);
		mAttack3.transform.parent.gameObject.SetActive(false);
		
		transform.FindChild("content/CB/hero1").gameObject.SetActive(false);
		transform.FindChild("content/CB/hero2").gameObject.SetActive(false);
		
		mSectionLabel.gameObject.SetActive(false);
		mPause.gameObject.SetActive(false);
		mWaveLabel.gameObject.SetActive(false);
		mItem0.transform.parent.gameObject.SetActive(false);
		mItem1.transform.parent.gameObject.SetActive(false);
		mTimeLabel.gameObject.SetActive(false);
		transform.FindChild("content/RB/content/Label").gameObject.SetActive(false);
		
		transform.FindChild("content/CT/sp").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The second guided fight hides less: the basic attack, skill 2 and both items stay visible.
	/// </summary>
	public void InitSecondFightUi()
	{
		transform.FindChild("content/CB/hero1").gameObject.SetActive(false);
		transform.FindChild("content/CB/hero2").gameObject.SetActive(false);
		
		mAttack1.transform.parent.gameObject.SetActive(false);
		mSectionLabel.gameObject.SetActive(false);
		mPause.gameObject.SetActive(false);
		mWaveLabel.gameObject.SetActive(false);
		mTimeLabel.gameObject.SetActive(false);
		transform.FindChild("content/RB/content/Label").gameObject.SetActive(false);
		mAttack3.transform.parent.gameObject.SetActive(false);
		
		transform.FindChild("content/CT/sp").gameObject.SetActive(false);
	}
	
	public void FirstAttackShow()
	{
		mAttack0.transform.parent.gameObject.SetActive(true);
	}
	
	public void ShowFirstSkill()
	{
		mAttack2.transform.parent.gameObject.SetActive(true);
	}
	
	public void ShowFirstMagic()
	{
		mItem1.transform.parent.gameObject.SetActive(true);
	}
	
	public void ShowFirstHp()
	{
		mItem0.transform.parent.gameObject.SetActive(true);
	}
	
	public void ShowFirstChange()
	{
		transform.FindChild("content/CB/hero1").gameObject.SetActive(true);
	}
	
	public void ShowFirstChangeHide()
	{
		transform.FindChild("content/CB/hero1").gameObject.SetActive(false);
	}
	
	public void ShowFirstKill()
	{
		mAttack3.transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Repeats the baby part of SetHeroData, for a baby that joins after the HUD was built.
	/// </summary>
	public void ShowBaby()
	{
		IFightModel baby = FightManager.GetInstance().GetBaby();
		if(baby != null){
			HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(baby.heroId);
			mBabyItem.InitData(baby.id, baby.heroId, data.icon, baby.currentHp, baby.maxHp);
			mBabyItem.SetActive(true);
		}
	}

	/// <summary>
	/// Removing the listeners here stops client events and widget callbacks from reaching this
	/// object after it is gone.
	/// </summary>
	public override void Destroy ()
	{
		base.Destroy();
		RemoveListener();
	}
	
}
