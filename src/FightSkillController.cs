using UnityEngine;

/// <summary>
/// The hero skill's cut-in (force/ui/fightherosui/fightskillui): shows the skill's name and the
/// hero's picture, then, when UIFightSkill's time is up, releases the skill: the caster plays its
/// skill and the skill's behaviour starts. The cut-in's time stands still while paused.
/// </summary>
public class FightSkillController : IController
{
	private static FightSkillController _self = null;
	private UIFightSkill mUI;
	private IFightModel mModel;
	private int mSkillId;
	private string mSkillName = string.Empty;
	private string mModelPath = string.Empty;
	private bool mPause = false;

	private FightSkillController()
	{
	}

	public static FightSkillController getInstance()
	{
		if (_self == null) {
			_self = new FightSkillController();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override string GetUIPath()
	{
		return "force/ui/fightherosui/fightskillui";
	}

	public void SetIFightSkillData(IFightModel model, int skillId, string name, string modelPath)
	{
		mModel = model;
		mSkillId = skillId;
		mSkillName = name;
		mModelPath = modelPath;
	}

	public string GetSkillName()
	{
		return mSkillName;
	}

	public string GetModelPath()
	{
		return mModelPath;
	}

	/// <summary>True when the skill is the player's own occupation's skill (the short cut-in).</summary>
	public bool GetIsOcc()
	{
		int occ = ServiceManager.ServiceScene.GetMainRole().GetOcc();
		OccData data = ConfigManager.Instance.OccConfigClass.GetOccData(occ);
		return data != null && data.skillId == mSkillId;
	}

	public void InitUI()
	{
		if (GetUIInited) {
			return;
		}
		mUI = new UIFightSkill();
		base.InitUI(mUI);
	}

	public void SetPause(bool pause)
	{
		mPause = pause;
	}

	/// <summary>Run every frame by FightHeroController while the cut-in is open.</summary>
	public void OnUpdate()
	{
		if (mUI == null || mPause) {
			return;
		}
		mUI.OnUpdate();
	}

	public void ReleaseSkill()
	{
		mModel.PlaySkill();
		FightSkillManager.GetInstance().PlayBehavior(mSkillId, mModel);
	}

	public override void DestroyUI()
	{
		mUI = null;
		base.DestroyUI();
	}
}
