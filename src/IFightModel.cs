/*
 * Holds one combatant's stats, HP and buffs, and ties them to its model's RoleController,
 * DamageController and a HP bar object. CreateModel picks RoleFightModel or NpcFightModel by type,
 * fills in the stats, spawns the HP bar under the UI camera and a hidden beattack effect under the
 * model, then calls SetModel and Init. Init needs mModel and mHpBar already set. When this model
 * lands a hit, DamageController calls DamageCallBack, which computes the damage and passes it to
 * the target's SetDamageAction; that method updates HP, labels and death. OnUpdate has to run
 * every frame to count down mWD, move the HP bar and tick the buffs.
 */
using UnityEngine;
using System.Collections.Generic;

public class IFightModel {

	public int id;
	public int heroId;
	public int state;
	public string name;
	public int pos;
	/// <summary>
	/// Values 0 and 3 are built as RoleFightModel; values 1 and 2 are built as NpcFightModel with
	/// camp 1. Value 2 also starts the boss-death camera sequence when it dies.
	/// </summary>
	public int type;
	public int camp;
	public int boss;
	public int maxHp;
	public int attack;
	public int def;
	public int crit;
	public int hurtmiss;
	
	/// <summary>
	/// HP changes are added to this value as signed numbers, so damage arrives negative.
	/// </summary>
	public int currentHp;

	public GameObject mModel;
	public GameObject mBeAttackEffect;
	public GameObject mYan;
	public GameObject mHpBar;
	private NpcFightHp mNpcFightHp;
	public Vector3 mHpPos;

	/// <summary>
	/// Recorded in OnUpdate and in Destroy, so that GetPosition can still answer after mModel has
	/// been destroyed and set to null.
	/// </summary>
	private Vector3 mLastPos;

	public RoleController mController;
	public DamageController mDamageController;

	/// <summary>
	/// While this is true, SetDamageAction returns at once. SetWDTime turns it on, and OnUpdate
	/// turns it off once mWDIndex reaches mWDTime.
	/// </summary>
	private bool mWD=false;
	private float mWDIndex=0f;//无敌时间计数
	private float mWDTime=1.5f;

	/// <summary>
	/// Created in Init. It holds at most one buff of each type, because AddBuff first removes any
	/// buff of the same type.
	/// </summary>
	private List<IBuffBase> mBuffList;

	public IFightModel(){

	}

	/// <summary>
	/// HP bar Init receives 0 for types 0 and 3, and 1 or 2 for those types. Any other type leaves
	/// the bar uninitialised.
	/// </summary>
	public virtual void Init(){

		mDamageController=mModel.GetComponent<DamageController>();
		mController=mModel.GetComponent<RoleController>();
		mDamageController.SetDamageCallBack(DamageCallBack,DieCallBack);

		mNpcFightHp=mHpBar.GetComponent<NpcFightHp>();
        if (type == 0 || type == 3)
        {
            mNpcFightHp.Init(0, maxHp, name);
        }
        else if (type == 1)
        {
            mNpcFightHp.Init(1, maxHp, name);
        }
        else if (type == 2)
        {
            mNpcFightHp.Init(2, maxHp, name);
        }

        mController.SetRoleType(type);
		if(type==0){
			mController.ShowTime();
			FightSkillManager.GetInstance().PlayEffect(Vector3.zero,mModel.transform,"force/effect/fuhuo");
		}

		mBuffList=new List<IBuffBase>();
	}

	/// <summary>
	/// A type 1 buff sets the controller speed, and a type 0 buff stops the controller through
	/// CheckActionState. For example, adding a second type 1 buff first removes the old one, which
	/// resets speed to 1 and calls its OnDestroy, then applies the new buff's speed.
	/// </summary>
	public void AddBuff(IBuffBase buff){

		int check=HasLikeBuff(buff.GetBuffType());
		if(check!=-1){
			IBuffBase oldBuff=mBuffList[check];
			RemoveBuff(oldBuff);
		}

		
		mBuffList.Add(buff);
		
		if(buff.GetBuffType()==1){
			mController.ChangeSpeed(buff.GetSpeed());
		}


		CheckActionState();

	}

	private int HasLikeBuff(int type){
		int index=-1;
		for (int i = 0; i < mBuffList.Count; i++) {
			if(mBuffList[i].GetBuffType()==type){
				index=i;
				break;
			}
		}
		return index;
	}

	public void RemoveBuff(IBuffBase buff){
		
		if(mBuffList.Contains(buff)){
			mBuffList.Remove(buff);
		}

		// The speed reset and OnDestroy run even when the buff was not in the list.
		if(buff.GetBuffType()==1){
			mController.ChangeSpeed(1f);
		}
		
		buff.OnDestroy();
		buff=null;

		CheckActionState();
	}


	/// <summary>
	/// Any type 0 buff keeps the controller stopped with its NavMesh disabled. Once none remain,
	/// only a controller still in CMD_Stop goes back to no command; other states are left as they
	/// are.
	/// </summary>
	private void CheckActionState(){

		bool hasStop=false;
		for (int i = 0; i < mBuffList.Count; i++) {
			if(mBuffList[i].GetBuffType()==0){
				hasStop=true;
			}
		}

		if(hasStop){
			mController.SetCommandStop();
            mController.SetNaveMeshDisable();
		}else{
            if (mController.GetState() == Command.CMD_Stop)
            {
                mController.SetCommandNone();
            }
		}
	}

	/// <summary>
	/// For each type 1 buff, adds its flat bonus plus attack times its percentage, floored per
	/// buff. Example: attack 100 with buffs (10, 0.25) and (5, 0.1) gives 10+25+5+10 = 50.
	/// </summary>
	public int GetBuffAttack(){
		int all=0;
		for(int i=0;i<mBuffList.Count;i++){
			if(mBuffList[i].GetBuffType()==1){
				all+=mBuffList[i].GetBaseAtt();
				all+=Mathf.FloorToInt(attack*mBuffList[i].GetAttPer());
			}
		}
		return all;
	}

	public int GetBuffCrit(){
		int all=0;
		for(int i=0;i<mBuffList.Count;i++){
			if(mBuffList[i].GetBuffType()==1){
				all+=mBuffList[i].GetCrit();
			}
		}
		return all;
	}

	public int GetBuffMiss(){
		int all=0;
		for(int i=0;i<mBuffList.Count;i++){
			if(mBuffList[i].GetBuffType()==1){
				all+=mBuffList[i].GetMiss();
			}
		}
		return all;
	}

	public Vector3 GetPosition(){
		if(mModel==null){
			return mLastPos;
		}
		return mModel.transform.position;
	}

	public bool IsDie(){
		if(currentHp<=0){
			return true;
		}
		return false;
	}

	public void SetPosition(Vector3 vec){
		if(mModel!=null){
			mModel.transform.position=vec;
		}
	}

	public void SetState(int state){
		this.state=state;
		if(mController!=null){
			mController.SetState(state);
		}
	}

	/// <summary>
	/// Restarts the count from zero, so a new time replaces a window that is already running, even
	/// a longer one.
	/// </summary>
	public void SetWDTime(float t){
		mWDTime=t;
		mWDIndex=0f;
		mWD=true;
	}

	/// <summary>
	/// Refills HP on the controller, the field and the bar, gives 1.5 seconds of mWD and plays the
	/// fuhuo effect on the model.
	/// </summary>
	public void ReLive(){
        SetWDTime(1.5f);
		if(mController!=null){
			mController.SetHp(maxHp);
			mController.SetState(-1);
			mController.SetCommandNone();
		}
		
		currentHp=maxHp;
		
		if(mNpcFightHp!=null){
			mNpcFightHp.Relive();
		}
		
		if(type==3){
			ShowModel();
		}
		if(type==0){
			mController.ShowTime();
		}
		
		FightSkillManager.GetInstance().PlayEffect(Vector3.zero,mModel.transform,"force/effect/fuhuo");
	}

	public virtual void SetModel(GameObject go){
		mModel=go;
	}

	public virtual GameObject GetModel(){
		return mModel;
	}

	public virtual RoleController GetController(){
		return mController;
	}

	public virtual void HideModel(){
		mModel.SetActive(false);
		if(mHpBar!=null){
			mHpBar.SetActive(false);
		}
	}

	/// <summary>
	/// The normal child under the Bip01 spine is shown only when the main role has an NpcObject
	/// with this id at level 60 or higher.
	/// </summary>
	public virtual void ShowModel(){
		mModel.SetActive(true);
		if(mHpBar!=null){
			mHpBar.SetActive(true);
		}

		Transform t1=mModel.transform.FindChild("bodyeffect");
		if(t1!=null){
			t1.gameObject.SetActive(true);
		}
		Transform t2=mModel.transform.FindChild("rolearrow");
		if(t2!=null){
			t2.gameObject.SetActive(true);
		}
		Transform t3=mModel.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/normal");
		if(t3!=null){
			NpcObject obj=ServiceManager.ServiceScene.GetMainRole().GetNpcById(this.id);
            if (obj != null && obj.level >= 60)
            {
                t3.gameObject.SetActive(true);
			}else{
				t3.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides the model by shrinking it to 0.0001 scale and disabling its BoxCollider, without
	/// deactivating it. ShowBigModel restores scale 1 and the collider.
	/// </summary>
	public virtual void ShowLittleModel(){
		mModel.transform.localScale=new Vector3(0.0001f,0.0001f,0.0001f);
		if(mHpBar!=null){
			mHpBar.SetActive(false);
		}

		mModel.GetComponent<BoxCollider>().enabled=false;

		Transform t1=mModel.transform.FindChild("bodyeffect");
		if(t1!=null){
			t1.gameObject.SetActive(false);
		}
		Transform t2=mModel.transform.FindChild("rolearrow");
		if(t2!=null){
			t2.gameObject.SetActive(false);
		}
		Transform t3=mModel.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/normal");
		if(t3!=null){
			
			t3.gameObject.SetActive(false);
		}
	}

	public virtual void ShowBigModel(){
		mModel.transform.localScale=new Vector3(1f,1f,1f);
		if(mHpBar!=null){
			mHpBar.SetActive(true);
		}

		BoxCollider bc=mModel.GetComponent<BoxCollider>();
		bc.enabled=true;

		Transform t1=mModel.transform.FindChild("bodyeffect");
		if(t1!=null){
			t1.gameObject.SetActive(true);
		}
		Transform t2=mModel.transform.FindChild("rolearrow");
		if(t2!=null){
			t2.gameObject.SetActive(true);
		}
		Transform t3=mModel.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/normal");
		if(t3!=null){

            NpcObject obj=ServiceManager.ServiceScene.GetMainRole().GetNpcById(this.id);
            if (obj != null && obj.level >= 60)
            {
                t3.gameObject.SetActive(true);
			}else{
				t3.gameObject.SetActive(false);
			}
		}
	}

	public virtual void PlaySkill(){
		mController.SendCommand(Command.CMD_Skill,1);
	}

	public virtual void OnFixedUpdate(){

	}

	public virtual void OnUpdate(){

		if(mWD){
			mWDIndex+=Time.deltaTime;
			if(mWDIndex>=mWDTime){
				mWDIndex=0f;
				mWD=false;
			}
		}

		if(mModel!=null){
			mLastPos=mModel.transform.position;
		}

		// Clamps negative HP to 0 each frame. The HP bar is then placed at mHpPos plus the 2D
		// projection of GetPosition.
		if(currentHp<=0){
			currentHp=0;
		}
		
		if(mHpBar!=null){
			Vector3 pos3=GetPosition();
			mHpBar.transform.position=mHpPos+IHelp.Pos3Dto2D(pos3);
		}

		if(mBuffList!=null){
			for (int i = 0; i < mBuffList.Count; i++) {
				mBuffList[i].OnUpdate();
			}
		}
	}

	/// <summary>
	/// Scales attack by 0.9, 1 or 1.2 for _type 1, 2 or 3, applies a random ±5% and floors it, then
	/// adds buff attack. A crit happens when Random.Range(0,100) is below crit plus buff crit, and
	/// doubles the value. Example: attack 100, _type 3 and r1 0 give 120; adding a buff of 10 gives
	/// 130, and a crit makes 260, which goes to LTool.GetHurt along with the target's def and its
	/// total miss.
	/// </summary>
	private void DamageCallBack(int beAttackId,int _type){
		IFightModel fightModel=FightManager.GetInstance().GetModelById(beAttackId);
		if(fightModel==null){
			return;
		}

		int attack=this.attack;
		if(_type==1){
			attack=Mathf.FloorToInt(this.attack*.9f);
		}else if(_type==2){
			attack=Mathf.FloorToInt(this.attack*1f);
		}else if(_type==3){
			attack=Mathf.FloorToInt(this.attack*1.2f);
		}

		float r1=Random.Range(-0.05f,0.05f);
		int attackNoCrit=Mathf.FloorToInt(attack*(1f+r1));

		attackNoCrit+=GetBuffAttack();

		int r2=Random.Range(0,100);
		bool bloom=false;
		if(r2<(crit+GetBuffCrit())){
			attackNoCrit*=2;
			bloom=true;
		}
		
        int hp=LTool.GetHurt(attackNoCrit,fightModel.def,fightModel.hurtmiss+fightModel.GetBuffMiss());
		
		fightModel.SetDamageAction(mModel.transform.forward,hp,_type,bloom,true);

		if(type==0){
			FightHeroController.getInstance().Combo();
		}

        // A type 1 or type 2 target's EnemyAIAgent is pointed at this attacker's controller.
        if (fightModel.type == 1 || fightModel.type == 2)
        {
            EnemyAIAgent beHurt = fightModel.GetModel().GetComponent<EnemyAIAgent>();
            if (mController != null)
            {
                beHurt.SetTarget(mController);
            }
        }
	}

	/// <summary>
	/// Recurses depth-first, so every ParticleSystem in the hierarchy is cleared and replayed, with
	/// children before their parent.
	/// </summary>
	public virtual void PlayEffect(Transform t){

		int childCount=t.childCount;
		if(childCount>0){
			for (int i = 0; i < childCount; i++) {
				PlayEffect(t.GetChild(i));
			}
		}

		ParticleSystem effect=t.GetComponent<ParticleSystem>();
		if(effect!=null){
			effect.Clear();
			effect.Play();
		}
		
	}

	/// <summary>
	/// A hit is ignored while mWD is set, while a type 0 model is in CMD_Attack, or while the game
	/// is paused. The HP bar and hero HP change before the mModel check, so they update even when
	/// the model is gone.
	/// </summary>
	public virtual void SetDamageAction(Vector3 f, int hp, int _type, bool _bloom, bool showBeAttack){
		

		if(mWD){
			return;
		}

		if(type==0){
			if(mController!=null){
				if(mController.GetState()==Command.CMD_Attack){
					return;
				}
			}
		}


		if(IHelp.GetGamePause()){
			return;
		}

		
		mNpcFightHp.ChangeHp(hp);

		if(mController!=null){
            if (hp < 0)
            {
                mController.ShowHightLight();
            }
        }

		if(type==0){
			FightHeroController.getInstance().ChangeHp(hp,false);
		}else if(type==3){
			FightHeroController.getInstance().ChangeHp(hp,true);
		}
		
		if(mModel!=null){

			if(showBeAttack){
				if(IHelp.GetEffect()==3&&mBeAttackEffect!=null){

					if(!mBeAttackEffect.activeSelf){
						mBeAttackEffect.SetActive(true);
					}

					PlayEffect(mBeAttackEffect.transform);
				}
			}
			
			int labelType=LabelType.ATTACK;
			if(_bloom){
				labelType=LabelType.CRIT;
			}else if(type==0||type==3){
				labelType=LabelType.ATTACK;
			}else if(type==2||type==1){
				labelType=LabelType.ATTACK1;
			}
			BattleLabelManager.Instance.GetNumLabel(labelType,hp,mModel.transform.position);
			
			currentHp+=hp;
			
			// During the first-fight guide, a type 0 model cannot drop below 1 HP. At guide step 0
			// with FirstBoss set, a boss also cannot drop below 1 HP.
			if(UserGuideController.getInstance().StartCheckFirstFight()){
				
				if (type == 0 && currentHp < 1)
				{
					currentHp = 1;
				}
				
				if(UserGuideController.getInstance().GetStep()==0&&UserGuideController.getInstance().FirstBoss()&&boss==1&&currentHp<1){
					currentHp=1;
				}
			}
			
			if(mController!=null){
				mController.SetHp(currentHp);
			}
			if(boss==1){
				FightHeroController.getInstance().ChangeBossHp(currentHp);
			}
			
			// On death, a type 2 model sets the camera targets, shake, time slow and sound. For
			// _type 1 or 2, the controller is sent the die command and the method returns before
			// the DamageController reacts.
			if(currentHp<=0){

				if(type==2){
					CameraController.Instance.SetTarget(mModel.transform);
					ShadowCameraController.Instance.SetTarget(mModel.transform);
					FightManager.GetInstance().SetBossDie(true);
					CameraController.Instance.Shake("shake2",0.5f,3f);
					SceneScriptManager.TimeSlow(3f,0.2f);
					
					FightSoundManager.Instance.PlaySound("force/sound/bossdie");
				}
				
				currentHp=0;
				if(mController!=null){
					mController.SetState(Command.CMD_Die);
					
					if(_type==1||_type==2){
						mController.PlayBeAttackSound();
						mController.SetCommandDie();
						return;
					}
				}
			}
			
			
			if(mDamageController!=null){
				mDamageController.SetDamageAction(_type,f);
			}

		}
	}

	/// <summary>
	/// Does nothing once the controller is in CMD_Die. Only currentHp is capped; the bar, hero HP
	/// and label receive the raw hp. Example: maxHp 100, currentHp 90 and hp 30 give currentHp 100,
	/// while the label shows 30.
	/// </summary>
	public void AddHp(int hp){

		if(mController.GetState()==Command.CMD_Die){
			return;
		}

		currentHp+=hp;
		if(currentHp>maxHp){
			currentHp=maxHp;
		}
		
		mController.SetHp(currentHp);

		FightHeroController.getInstance().ChangeHp(hp,false);
		mNpcFightHp.ChangeHp(hp);

		BattleLabelManager.Instance.GetNumLabel(LabelType.HP,hp,mModel.transform.position);

		FightSkillManager.GetInstance().PlayEffect(Vector3.zero,mModel.transform,"force/effect/red");
		
	}

    /// <summary>
    /// Behaves like AddHp(int), except that the number label and the red effect appear only when
    /// flag is true.
    /// </summary>
    public void AddHp(int hp,bool flag)
    {

        if (mController.GetState() == Command.CMD_Die)
        {
            return;
        }

        currentHp += hp;
        if (currentHp > maxHp)
        {
            currentHp = maxHp;
        }

        mController.SetHp(currentHp);

        FightHeroController.getInstance().ChangeHp(hp,false);
        mNpcFightHp.ChangeHp(hp);

        if (flag)
        {
            BattleLabelManager.Instance.GetNumLabel(LabelType.HP, hp, mModel.transform.position);

            FightSkillManager.GetInstance().PlayEffect(Vector3.zero, mModel.transform, "force/effect/red");
        }

    }
    public void AddMp()
    {
        FightSkillManager.GetInstance().PlayEffect(Vector3.zero, mModel.transform, "force/effect/blue");
    }

	private void DieCallBack(){
		Destroy();
	}

	public virtual void Destroy(){

		if(mModel!=null){
			mLastPos=mModel.transform.position;
		}

		// Types 1 and 2 destroy the HP bar, are removed from RoleManager and drop their
		// controller; only type 1 also destroys its model. Every type then destroys and clears its
		// buffs and removes itself from FightManager.
		if(type==2||type==1){

			if(mModel!=null&&type!=2){
				GameObjectTool.Destroy(mModel);
				mModel=null;
			}

			if(mHpBar!=null){
				GameObjectTool.Destroy(mHpBar);
				mHpBar=null;
			}

			RoleManager.Instance.DeleteEnemyRole(mController);

			if(mController!=null){
				mController=null;
			}
		}

		
		if(mBuffList!=null){
			for (int i = 0; i < mBuffList.Count; i++) {
				mBuffList[i].OnDestroy();
			}
			mBuffList.Clear();
		}

		FightManager.GetInstance().RemoveFightModel(this);
	}

	/// <summary>
	/// Types 0 and 3 take their name from hero config. Types 1 and 2 take theirs from npc config,
	/// get camp 1 and apply the npc scale to the model.
	/// </summary>
	public static IFightModel CreateModel(int _type,int _boss,int _id,int heroId,int _hp,int _attack,int _def,int _crit,int hurtmiss,GameObject _model){

		IFightModel result=null;
		int _camp=0;
		float scale=1f;
		if(_type==0){//主xue
			result=new RoleFightModel();
			HeroData charData=ConfigManager.Instance.HeroConfigClass.GetHeroData(heroId);
			result.name=charData.name;
		}else if(_type==1||_type==2){//怪物杀主
			result=new NpcFightModel();
			_camp=1;
            NpcData charData = ConfigManager.Instance.NpcConfigClass.GetNpcData(heroId);
			result.name=charData.name;
            _model.transform.localScale = new Vector3(charData.scale, charData.scale, charData.scale);
            scale = charData.scale;
        } else if (_type == 3) {//伙伴
			result=new RoleFightModel();
			HeroData charData=ConfigManager.Instance.HeroConfigClass.GetHeroData(heroId);
			result.name=charData.name;
		}

		result.camp=_camp;
		result.type=_type;
		result.boss=_boss;
		result.id=_id;
		result.heroId=heroId;
		result.maxHp=_hp;
		result.currentHp=_hp;
		result.attack=_attack;
		result.def=_def;
		result.crit=_crit;
		result.hurtmiss=hurtmiss;
		

		string path="force/model/hp";
		string abName=ComTool.GetABNameByPath(path);
		Object obj1=IResManager.Instance.GetRes(path,abName);
		GameObject go1=GameObjectTool.Instantiate(obj1);
		Transform parent=IHelp.GetUICamera().transform;
		go1.transform.parent=parent;

		// The bar offset is 0.5 times scale, or 1 times scale for a boss, whose bar starts hidden.
		// Example: npc scale 2 with no boss gives mHpPos (0, 1, 0).
		Vector3 hpPos=new Vector3(0f,0.5f*scale,0f);

		if(_boss==1){
			hpPos=new Vector3(0f,1f*scale,0f);
			go1.SetActive(false);
		}

		result.mHpPos=hpPos;
		
		go1.transform.localScale=Vector3.one;
		result.mHpBar=go1;
		
		Vector3 pos3=_model.transform.position;
		go1.transform.position=hpPos+IHelp.Pos3Dto2D(pos3);

		path="force/effect/beattack";
		abName=ComTool.GetABNameByPath(path);
		obj1=IResManager.Instance.GetRes(path,abName);
		GameObject go2=GameObjectTool.Instantiate(obj1);
		go2.transform.parent=_model.transform;

		NavMeshAgent agent=_model.GetComponent<NavMeshAgent>();
		// The beattack effect is lowered by the agent's baseOffset so that it sits at the agent's
		// base.
		float offset=-agent.baseOffset;

		go2.transform.localPosition=new Vector3(0f,offset,0f);
		go2.SetActive(false);
		result.mBeAttackEffect=go2;
		
		result.SetModel(_model);
		result.Init();
		
		
		
		return result;
	}

}
