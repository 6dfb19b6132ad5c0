using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill of type 0: its effect appears where the caster stands, facing the caster's way, and at
/// each time of the skill's frames it hits every fighter of the other side that its receiver has
/// reported inside. The behaviour ends half a second after the last hit.
/// </summary>
public class SkillMonoType0 : ISkillMono
{
	protected GameObject mEffect;
	protected List<int> mInside = new List<int>();
	private List<int> mHitDone = new List<int>();
	private float mEndTime;

	public override void Init(SkillData skillData, IFightModel model)
	{
		base.Init(skillData, model);
		FightSoundManager.Instance.PlaySound(skillData.sound);
		foreach (float t in mFrameDic.Values)
		{
			mEndTime = Mathf.Max(mEndTime, t);
		}
		mEndTime += 0.5f;
		if (skillData.effect == string.Empty)
		{
			return;
		}
		mEffect = GameObjectTool.Instantiate(IResManager.Instance.GetRes(skillData.effect, ComTool.GetABNameByPath(skillData.effect)));
		PlaceEffect(mEffect.transform);
		SkillMessageReceiver receiver = mEffect.GetComponent<SkillMessageReceiver>();
		if (receiver != null)
		{
			receiver.SetCallBack(OnEnter, OnExit);
		}
	}

	/// <summary>At the caster's feet, under the fight container.</summary>
	protected virtual void PlaceEffect(Transform effect)
	{
		Transform caster = mAttackModel.GetModel().transform;
		effect.parent = FightManager.GetInstance().GetContainer();
		effect.position = caster.position;
		effect.forward = caster.forward;
	}

	protected void OnEnter(int id)
	{
		if (!mInside.Contains(id))
		{
			mInside.Add(id);
		}
	}

	protected void OnExit(int id)
	{
		mInside.Remove(id);
	}

	public override void Update()
	{
		base.Update();
		if (mAttackModel == null || IHelp.GetGamePause())
		{
			return;
		}
		foreach (KeyValuePair<int, float> frame in mFrameDic)
		{
			if (time >= frame.Value && !mHitDone.Contains(frame.Key))
			{
				mHitDone.Add(frame.Key);
				HitInside();
			}
		}
		if (time >= mEndTime)
		{
			FightSkillManager.GetInstance().DestroyBehavior(this);
		}
	}

	/// <summary>
	/// One hit on each fighter of the other side inside: the caster's attack against the target's
	/// defence and dodge, as a knock-back hit.
	/// </summary>
	protected void HitInside()
	{
		foreach (int id in mInside.ToArray())
		{
			IFightModel target = FightManager.GetInstance().GetModelById(id);
			if (target == null || target.camp == mAttackModel.camp || target.IsDie())
			{
				continue;
			}
			int hp = LTool.GetHurt(mAttackModel.attack + mAttackModel.GetBuffAttack(), target.def, target.hurtmiss + target.GetBuffMiss());
			target.SetDamageAction(mAttackModel.GetModel().transform.forward, hp, 2, false, true);
		}
	}

	public override void OnDestroy()
	{
		GameObjectTool.Destroy(mEffect);
		mEffect = null;
		mInside.Clear();
		base.OnDestroy();
	}
}
