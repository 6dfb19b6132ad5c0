using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight HUD (force/ui/fightherosui/fightui): opens UIFightHero for a normal fight (InitUI) or a
/// guided one (InitFirstUI/InitSecondUI), keeps the fight time, the waves and the star rule, and
/// passes the fight's calls on to the screen. Its OnUpdate runs every frame from UIFightMono.
/// </summary>
public class FightHeroController : IController
{
	private static FightHeroController _self = null;
	private UIFightHero mUI;
	private UIFightMono mMono;
	/// <summary>0 a normal fight, 1 the first guided fight, 2 the second.</summary>
	private int mFightType = 0;
	private int mFightTime = 0;
	private Dictionary<int, int> mStarDic;
	private float mUseTime = 0;
	private int mShownTime = -1;
	private int mCurrentWave = 0;
	private int mMaxWave = 0;

	private FightHeroController()
	{
	}

	public static FightHeroController getInstance()
	{
		if (_self == null) {
			_self = new FightHeroController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override string GetUIPath()
	{
		return "force/ui/fightherosui/fightui";
	}

	public void InitUI()
	{
		OpenUI(0);
	}

	public void InitFirstUI()
	{
		OpenUI(1);
	}

	public void InitSecondUI()
	{
		OpenUI(2);
	}

	/// <summary>
	/// The per-frame driver is registered before the screen opens; the time starts from zero.
	/// </summary>
	private void OpenUI(int type)
	{
		if (GetUIInited) {
			return;
		}
		mFightType = type;
		mUseTime = 0;
		mShownTime = -1;
		mMono = new UIFightMono();
		mMono.ClassName = "UIFightMono";
		mMono.Init();
		SceneScriptManager.Reg(mMono);
		mUI = new UIFightHero();
		base.InitUI(mUI);
	}

	/// <summary>
	/// Called at the end of the screen's Init: a guided fight hides the controls the guide shows
	/// later; a normal fight shows the start banner, whose end starts the fight.
	/// </summary>
	public void CheckUserGuideUi()
	{
		if (mFightType == 1) {
			mUI.InitFirstFightUi();
		} else if (mFightType == 2) {
			mUI.InitSecondFightUi();
		} else {
			mUI.ShowKaishi();
		}
	}

	/// <summary>The stage's time in seconds and, per star count, the seconds a win may take for it.</summary>
	public void SetFightTime(int time, Dictionary<int, int> starDic)
	{
		mFightTime = time;
		mStarDic = starDic;
		mUseTime = 0;
		mShownTime = -1;
		if (mUI != null) {
			mUI.SetTimeLabel(GetFightTime());
		}
	}

	/// <summary>The seconds left of the stage's time.</summary>
	public int GetFightTime()
	{
		int time = mFightTime - GetUseTime();
		return time < 0 ? 0 : time;
	}

	public int GetUseTime()
	{
		return Mathf.FloorToInt(mUseTime);
	}

	/// <summary>The most stars whose time the win took no longer than; 0 when slower than all.</summary>
	public int GetFightStar()
	{
		int star = 0;
		if (mStarDic == null) {
			return star;
		}
		int usetime = GetUseTime();
		foreach (KeyValuePair<int, int> pair in mStarDic) {
			if (usetime <= pair.Value && pair.Key > star) {
				star = pair.Key;
			}
		}
		return star;
	}

	/// <summary>
	/// The time runs while the fight is started and neither paused nor over; the waves are checked,
	/// the skill cut-in and the screen are updated.
	/// </summary>
	public void OnUpdate()
	{
		if (mUI == null) {
			return;
		}
		if (FightManager.GetInstance().GetFightStart() && !IHelp.GetGamePause() && !IHelp.GetFightOver()) {
			mUseTime += Time.deltaTime;
		}
		int time = GetFightTime();
		if (time != mShownTime) {
			mShownTime = time;
			mUI.SetTimeLabel(time);
		}
		EnemyWaveManager.GetInstance().OnUpdate();
		FightSkillController.getInstance().OnUpdate();
		mUI.OnUpdate();
	}

	public void SetWave(int current, int max)
	{
		mCurrentWave = current;
		mMaxWave = max;
		if (mUI != null) {
			mUI.SetWave();
		}
	}

	public int GetCurrentWave()
	{
		return mCurrentWave;
	}

	public int GetMaxWave()
	{
		return mMaxWave;
	}

	public void ChangeWave()
	{
		if (mUI != null) {
			mUI.ChangeWave();
		}
	}

	public void ShowKO()
	{
		if (mUI != null) {
			mUI.ShowKO();
		}
	}

	public void SetHeroData()
	{
		if (mUI != null) {
			mUI.SetHeroData();
		}
	}

	public void ShowBossHp(int id, int maxHp)
	{
		if (mUI != null) {
			mUI.ShowBoss(id, maxHp);
		}
	}

	public void ChangeBossHp(int currentHp)
	{
		if (mUI != null) {
			mUI.ChangeBossHp(currentHp);
		}
	}

	public void ChangeHero(int id)
	{
		if (mUI != null) {
			mUI.ChangeHero(id);
		}
	}

	public void SelectHeroDie(int id)
	{
		if (mUI != null) {
			mUI.SelectHeroDie(id);
		}
	}

	public void Relive()
	{
		if (mUI != null) {
			mUI.Relive();
		}
	}

	public void ShowDanger(bool show)
	{
		if (mUI != null) {
			mUI.ShowDanger(show);
		}
	}

	public void Combo()
	{
		if (mUI != null) {
			mUI.Combo();
		}
	}

	public void ChangeHp(int hp, bool isBaby)
	{
		if (mUI != null) {
			mUI.ChangeHp(hp, isBaby);
		}
	}

	public void ShowFirstAttack()
	{
		mUI.FirstAttackShow();
	}

	public void ShowFirstSkill()
	{
		mUI.ShowFirstSkill();
	}

	public void ShowFirstMagic()
	{
		mUI.ShowFirstMagic();
	}

	public void ShowFirstHp()
	{
		mUI.ShowFirstHp();
	}

	public void ShowFirstChange()
	{
		mUI.ShowFirstChange();
	}

	public void ShowFirstChangeHide()
	{
		mUI.ShowFirstChangeHide();
	}

	public void ShowFirstKill()
	{
		mUI.ShowFirstKill();
	}

	public void ShowFirstBaby()
	{
		mUI.ShowBaby();
	}

	/// <summary>The screen closes and its per-frame driver stops.</summary>
	public override void DestroyUI()
	{
		if (mMono != null) {
			SceneScriptManager.UnReg(mMono);
			mMono = null;
		}
		mUI = null;
		base.DestroyUI();
	}
}
