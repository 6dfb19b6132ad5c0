/*
 * Base for skill behaviours. Init stores the skill data, its frame dictionary and the attacker,
 * and copies the attacker's type into mRoleType. OnDestroy drops the data and attacker references.
 */
using UnityEngine;
using System.Collections.Generic;

public class ISkillMono : IMonoBase {

	protected int mRoleType=1;//0肯定是主xue
	protected int mSkillId=-1;
	protected SkillData mSkillData;
	protected IFightModel mAttackModel;

	protected Dictionary<int,float> mFrameDic;

	public ISkillMono(){

	}

	public override void Start(){
		base.Start();
	}

	public virtual void Init(SkillData skillData,IFightModel model){
		mSkillData=skillData;
		mAttackModel=model;
		mFrameDic=skillData.frame;
		mRoleType=mAttackModel.type;
	}
	
	public override void Update(){
		base.Update();
	}

	public override void OnDestroy(){
		base.OnDestroy();
		mSkillData=null;
		mAttackModel=null;
	}

}
