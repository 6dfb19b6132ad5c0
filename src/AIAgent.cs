using UnityEngine;

/// <summary>
/// Base of the fight AIs (EnemyAIAgent, BabyAIAgent): keeps the owner's RoleController, the target,
/// the ranges and timers, and runs the *Action method of the current mode every frame. A mode asked
/// for with SetNextSeekMode takes over when ChangeToSeekMode is called.
/// </summary>
public class AIAgent : MonoBehaviour
{
	protected RoleController _owner;
	protected RoleController _targetRole;
	protected AttackDate _attackdata;
	protected bool _change;
	protected float _timeForWander;

	/// <summary>Rolls of 0-99 that pick an attack, a triple attack or the skill, as [min, max).</summary>
	protected int[] mAttackRange;
	protected int[] mAttack3Range;
	protected int[] mSkillRange;
	/// <summary>Set once the triple attack or the skill is used; cleared when its cd has run out.</summary>
	protected bool mAttack3ed;
	protected bool mSkilled;
	protected float mAttack3Index;
	protected float mSkillIndex;

	protected float SeekDistance = 8f;
	protected float SafeDistance = 2f;
	protected float SelfDistance = 1.5f;

	private Point_AI_SM mMode = Point_AI_SM.NONE;
	private Point_AI_SM mNextMode = Point_AI_SM.NONE;
	private float mAttackDistance = 1f;
	private float mTimeForAttack = 1f;
	private float mSkillCD;
	private float mAttack3CD;
	private float mSpeed = -1f;

	protected virtual void Awake()
	{
		_owner = GetComponent<RoleController>();
	}

	public virtual void Init(AttackDate attackdata, float seekrange, float safedistance)
	{
		_attackdata = attackdata;
		SeekDistance = seekrange;
		SafeDistance = safedistance;
	}

	public virtual void SetTarget(RoleController ac)
	{
		_targetRole = ac;
	}

	public void SetNextSeekMode(Point_AI_SM mode)
	{
		mNextMode = mode;
		_change = true;
	}

	public void ChangeToSeekMode()
	{
		mMode = mNextMode;
	}

	public float GetAttackDistance()
	{
		return mAttackDistance;
	}

	public void SetAttackDistance(float distance)
	{
		mAttackDistance = distance;
	}

	public float GetTimeForAttack()
	{
		return mTimeForAttack;
	}

	public void SetTimeForAttack(float time)
	{
		mTimeForAttack = time;
	}

	/// <summary>
	/// The config speed is in hundredths of a unit a frame at 60 frames a second, as the
	/// RoleController's, so 8 is 4.8 units a second for the agent.
	/// </summary>
	public void SetSpeed(int speed)
	{
		mSpeed = speed * 0.6f;
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (agent != null)
		{
			agent.speed = mSpeed;
		}
	}

	/// <summary>Twice the agent's speed until ResumeSpeed.</summary>
	public void SetSuperSpeed()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (agent != null && mSpeed > 0f)
		{
			agent.speed = mSpeed * 2f;
		}
	}

	public void ResumeSpeed()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (agent != null && mSpeed > 0f)
		{
			agent.speed = mSpeed;
		}
	}

	public void SetAIData(int attack0, int attack1, int attack30, int attack31, int skill0, int skill1, float skillCD, float attack3CD)
	{
		mAttackRange = new int[] { attack0, attack1 };
		mAttack3Range = new int[] { attack30, attack31 };
		mSkillRange = new int[] { skill0, skill1 };
		mSkillCD = skillCD;
		mAttack3CD = attack3CD;
	}

	protected virtual void NoneAction()
	{
	}

	protected virtual void IdleAction()
	{
	}

	protected virtual void FindEnemyAction()
	{
	}

	protected virtual void FeintAttackAction()
	{
	}

	protected virtual void RunAwayAction()
	{
	}

	protected virtual void FollowRoleAction()
	{
	}

	void Update()
	{
		if (IHelp.GetGamePause() || IHelp.GetFightOver() || _owner == null)
		{
			return;
		}
		if (mAttack3ed)
		{
			mAttack3Index += Time.deltaTime;
			if (mAttack3Index >= mAttack3CD)
			{
				mAttack3ed = false;
			}
		}
		if (mSkilled)
		{
			mSkillIndex += Time.deltaTime;
			if (mSkillIndex >= mSkillCD)
			{
				mSkilled = false;
			}
		}
		switch (mMode)
		{
		case Point_AI_SM.NONE:
			NoneAction();
			break;
		case Point_AI_SM.IDLE:
			IdleAction();
			break;
		case Point_AI_SM.FIND_ENEMY:
			FindEnemyAction();
			break;
		case Point_AI_SM.FEINT_ATTACK:
			FeintAttackAction();
			break;
		case Point_AI_SM.RUN_AWAY:
			RunAwayAction();
			break;
		case Point_AI_SM.FOLLOW_ROLE:
			FollowRoleAction();
			break;
		}
	}
}
