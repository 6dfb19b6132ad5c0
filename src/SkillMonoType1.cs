using UnityEngine;

/// <summary>
/// A skill of type 1: a missile that flies from the caster along its facing at 12 units a second;
/// each fighter of the other side it touches is hit once, and a wall (through the receiver) ends it.
/// </summary>
public class SkillMonoType1 : SkillMonoType0
{
	private const float Speed = 12f;

	public override void Init(SkillData skillData, IFightModel model)
	{
		base.Init(skillData, model);
		if (mEffect == null)
		{
			return;
		}
		BalliMessageReceiver receiver = mEffect.GetComponent<BalliMessageReceiver>();
		if (receiver != null)
		{
			receiver.SetCallBack(OnBallHit, null);
		}
	}

	private void OnBallHit(int id)
	{
		OnEnter(id);
		HitInside();
		mInside.Clear();
	}

	public override void Update()
	{
		if (mEffect != null && !IHelp.GetGamePause())
		{
			mEffect.transform.position += mEffect.transform.forward * Speed * Time.deltaTime;
		}
		base.Update();
	}
}
