/*
 * Runs fight skills and short-lived visual effects through one lazily created instance.
 * PlayBehavior reads a skill's config, builds the SkillMono class that matches its type and
 * registers it with SceneScriptManager. The Play*Effect methods instantiate an effect object, wrap
 * it in a DelayEffectMono with a 5 second value and pass it to the shared EffectDelayInstance.
 * Init creates and registers that instance and Unload unregisters it, so Init has to run before
 * any effect is added.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightSkillManager {

	private EffectDelayInstance mEffectDelayInstance;

	public FightSkillManager(){

	}

	private static FightSkillManager _self=null;
	/// <summary>
	/// The instance is created on the first call and reused after that, but mEffectDelayInstance
	/// stays null until Init has been called.
	/// </summary>
	public static FightSkillManager GetInstance(){
		if(_self!=null){
			return _self;
		}
		_self=new FightSkillManager();
		return _self;
	}

	public void Init(){

		mEffectDelayInstance=new EffectDelayInstance();
		mEffectDelayInstance.ClassName="EffectDelayInstance";
		mEffectDelayInstance.Init();
		SceneScriptManager.Reg(mEffectDelayInstance);
	}

	public void AddDelayEffect(DelayEffectMono delayMono){
		mEffectDelayInstance.Add(delayMono);
	}
	public void RemoveDelayEffect(DelayEffectMono delayMono){
		mEffectDelayInstance.Remove(delayMono);
	}

	public void DestroyBehavior(IMonoBase mono){
		SceneScriptManager.UnReg(mono);
	}

	/// <summary>
	/// Skill types 0 to 3 each build a different SkillMono class with the attacker model; any other
	/// type creates nothing.
	/// </summary>
	public void PlayBehavior(int skillId,IFightModel model){

		SkillData skillData=ConfigManager.Instance.SkillConfigClass.GetSkillData(skillId);

		if(skillData.type==0){
			SkillMonoType0 type0=new SkillMonoType0();
			type0.ClassName="SkillMonoType0";
			type0.Init(skillData,model);
			SceneScriptManager.Reg(type0);

		}
		if(skillData.type==1){
			SkillMonoType1 type1=new SkillMonoType1();
			type1.ClassName="SkillMonoType1";
			type1.Init(skillData,model);
			SceneScriptManager.Reg(type1);
		}else if(skillData.type==2){

			if(model.type==0&&skillData.shaketype!=string.Empty){
				CameraController.Instance.PreviewSkillCamera(2);
			}

			// A type 0 caster turns to face the nearest enemy. y is zeroed so the model never
			// tilts, and if the enemy shares its x and z the direction stays zero and the facing
			// is left unchanged.
			if(model.type==0){
				Transform enemy=RoleManager.Instance.GetNeastEnemy();
				if(enemy!=null){
					Vector3 dir=enemy.localPosition-model.GetModel().transform.localPosition;
					dir.y=0f;
					dir.Normalize();
					if(dir!=Vector3.zero){
						model.GetModel().transform.forward=dir;
					}
				}
			}

			SkillMonoType2 type2=new SkillMonoType2();
			type2.ClassName="SkillMonoType2";
			type2.Init(skillData,model);
			SceneScriptManager.Reg(type2);
		}else if(skillData.type==3){

			if(model.type==0&&skillData.shaketype!=string.Empty){
				CameraController.Instance.PreviewSkillCamera(2);
			}

            // With no main role, this branch returns before the skill is registered. Otherwise the
            // main role, not necessarily the caster, gets 4 seconds of mWD, and during that time
            // its SetDamageAction ignores every hit.
            if (FightManager.GetInstance().GetMainRole() == null) {
                return;
            }

			FightManager.GetInstance().GetMainRole().SetWDTime(4f);
			SkillMonoType3 type3=new SkillMonoType3();
			type3.ClassName="SkillMonoType3";
			type3.Init(skillData,model);
			SceneScriptManager.Reg(type3);
		}

	}

	public void PlayBoomEffect(Object obj,Vector3 pos){
		
		// The effect spawns only when IHelp.GetEffect() returns 3. It is parented to the fight
		// container and placed in world space.
		if(IHelp.GetEffect()==3){
			GameObject effect=GameObjectTool.Instantiate(obj);
			effect.transform.parent=FightManager.GetInstance().GetContainer();
			effect.transform.position=pos;
			effect.SetActive(true);
			DelayEffectMono delayMono=new DelayEffectMono();
			delayMono.Init(5f,effect);
			FightSkillManager.GetInstance().AddDelayEffect(delayMono);
		}
	}

	public void PlayEffect(Vector3 pos,Transform parent,string path){
		
		if(IHelp.GetEffect()==3){
			
			string abName=ComTool.GetABNameByPath(path);
			Object obj1=IResManager.Instance.GetRes(path,abName);
			GameObject go1=GameObjectTool.Instantiate(obj1);
			go1.transform.parent=parent;
			go1.transform.localPosition=pos;
			
			DelayEffectMono delayMono=new DelayEffectMono();
			delayMono.Init(5f,go1);
			FightSkillManager.GetInstance().AddDelayEffect(delayMono);
		}
	}

	public void PlayBeAttackEffect(Vector3 pos){
		
		if(IHelp.GetEffect()==3){

			string path="force/effect/beattack";
			string abName=ComTool.GetABNameByPath(path);
			Object obj1=IResManager.Instance.GetRes(path,abName);
			GameObject go=GameObjectTool.Instantiate(obj1);
			go.transform.parent=FightManager.GetInstance().GetContainer();
			go.transform.position=pos;

			DelayEffectMono delayMono=new DelayEffectMono();
			delayMono.Init(5f,go);
			FightSkillManager.GetInstance().AddDelayEffect(delayMono);
		}
	}

	/// <summary>
	/// Unlike the other effect methods, this one does not check IHelp.GetEffect(). The copy keeps
	/// the source object's local position and rotation under the new parent.
	/// </summary>
	public void PlayAttackEffect(GameObject obj,Transform parent){
		GameObject go=GameObjectTool.Instantiate(obj);
		go.transform.parent=parent;
		go.transform.localPosition=obj.transform.localPosition;
		go.transform.localRotation=obj.transform.localRotation;
		go.SetActive(true);

        DelayEffectMono delayMono=new DelayEffectMono();
		delayMono.Init(5f,go);
		FightSkillManager.GetInstance().AddDelayEffect(delayMono);

	}

	/// <summary>
	/// Because of the null check, calls after the first do nothing.
	/// </summary>
	public void Unload(){
		if(mEffectDelayInstance!=null){
			SceneScriptManager.UnReg(mEffectDelayInstance);
			mEffectDelayInstance=null;
		}
	}

}
