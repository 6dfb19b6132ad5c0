/*
 * Enemy version of IFightModel. After the base Init, it sets up its RoleController, EnemyAIAgent
 * and optional BoomAI from the npc config entry for heroId. The controller's attack callbacks
 * start the npc's skill through PlayBehavior when skillId is nonzero. BoomCallBack deals area
 * damage and then destroys the model.
 */
using UnityEngine;

public class NpcFightModel : IFightModel {

	private BoomAI mBoomAi;
	private GameObject mEffect;

	private NpcData mData;

	public NpcFightModel():base(){

	}

	public override void Init(){

		base.Init();

        mData = ConfigManager.Instance.NpcConfigClass.GetNpcData(heroId);
        mController.SetSound(mData.attacksound1, mData.attacksound2, mData.attacksound3, mData.beattacksound);
        mController.SetSpeed(mData.speed);
        mController.SetHSV(mData.h, mData.s, mData.v);

        mController.SetAttackDistance(mData.attackDistance);
		mController.SetAttackCallBack(FarAttackCallBack,PlaySkillCallBack);


		mBoomAi=mModel.GetComponent<BoomAI>();

		Transform t=mModel.transform.FindChild("effect");
		if(t!=null){
			mEffect=t.gameObject;
		}

		if(mBoomAi!=null){
           mBoomAi.SetCallBack(BoomCallBack, mData.boomtime);
		}

		EnemyAIAgent agent=mModel.GetComponent<EnemyAIAgent>();
		agent.SetTimeForAttack(mData.attackcd);
		agent.SetAttackDistance(mData.attackDistance);
		AIData aiData=ConfigManager.Instance.AIConfigClass.GetAIData(mData.ai);
        agent.SetSpeed(mData.speed);
		agent.SetAIData(aiData.AttackRange[0],aiData.AttackRange[1],aiData.Attack3Range[0],aiData.Attack3Range[1],aiData.SkillRange[0],aiData.SkillRange[1],aiData.SkillCD,aiData.Attack3CD);
	}

	private void PlaySkillCallBack(){
		if(mData.skillId!=0){
			FightSkillManager.GetInstance().PlayBehavior(mData.skillId,this);
		}
	}

	/// <summary>
	/// Before starting the skill, also spawns a copy of the "effect" child if the model has one.
	/// </summary>
	private void FarAttackCallBack(){

		NpcData charData=ConfigManager.Instance.NpcConfigClass.GetNpcData(heroId);
		if(charData.skillId!=0){

			if(mEffect!=null){
				FightSkillManager.GetInstance().PlayAttackEffect(mEffect,mModel.transform);
			}
			
			FightSkillManager.GetInstance().PlayBehavior(charData.skillId,this);
		}
	}

	/// <summary>
	/// Damage is 20 times attack as a negative hp, applied with _type 1 and no hit effect to the
	/// main role and the baby when each is within 4 units. Example: attack 15 gives hp0 = -300.
	/// Without a main role model, nothing happens.
	/// </summary>
	private void BoomCallBack(){


		if(mModel==null){
			return;
		}
		
		IFightModel mainFightModel=FightManager.GetInstance().GetMainRole();
		IFightModel babyFightModel=FightManager.GetInstance().GetBaby();
		
		if(mainFightModel==null||mainFightModel.GetModel()==null){
			return;
		}
		
		int hp0=0-Mathf.FloorToInt(20f*attack);
		
		if(mainFightModel!=null){
			float dis1=Vector3.Distance(mainFightModel.GetModel().transform.position,mModel.transform.position);
			if(dis1<4f){
                mainFightModel.SetDamageAction(mModel.transform.forward,hp0,1,false,false);
			}
		}
		if(babyFightModel!=null){
			float dis2=Vector3.Distance(babyFightModel.GetModel().transform.position,mModel.transform.position);
			if(dis2<4f){
				babyFightModel.SetDamageAction(mModel.transform.forward,hp0,1,false,false);
			}
		}
		
		if(mEffect!=null){
			FightSkillManager.GetInstance().PlayBoomEffect(mEffect,mModel.transform.position);
			FightSoundManager.Instance.PlaySound("force/sound/boom");
		}
		
		Destroy();
		
		
	}

	/// <summary>
	/// BoomAI is told about every hit, including hits the base method then ignores.
	/// </summary>
	public override void SetDamageAction(Vector3 f, int hp, int _type, bool _bloom,bool beattackeffect){

		if(mBoomAi!=null){
			mBoomAi.SetDamage();
		}

		base.SetDamageAction(f,hp,_type,_bloom,beattackeffect);

	}

	public override void Destroy(){

		mBoomAi=null;
		mEffect=null;

		base.Destroy();
	}

}
