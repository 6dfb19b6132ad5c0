/*
 * FightManager is a lazily created singleton that runs one combat stage from asset preload through
 * setup, play and settlement. PreLoadRes reads the stage's config rows, collects the asset paths
 * for sounds, effects, heroes, companion, enemies and skills, and queues them. The completion
 * event then sets the loaded flag. Init, or FirstFightInit/SecondFightInit, finds the scene
 * anchors, registers the per-frame scene scripts, spawns the heroes and the companion and starts
 * the first enemy wave. RemoveFightModel reacts to deaths by advancing waves, switching heroes or
 * offering revive choices before FightWin or FightLose settle the stage. UnLoad releases the
 * preloaded list and tears the state down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightManager
{
	private string mScenePath = string.Empty;
	/// <summary>
	/// Asset paths built by PreLoadRes; UnLoad passes this same list back to the resource manager,
	/// so it must hold exactly what was queued. Config-derived entries are added only if not
	/// already present.
	/// </summary>
	private List<string> mPreLoadList;
	/// <summary>
	/// Set true only by OnFightPreLoadComplete and back to false by UnLoad; ResLoaded reports it.
	/// </summary>
	private bool mResLoaded = false;
	private GameObject mScene;
	/// <summary>
	/// Map name from the stage row; InitSence matches it against "Fight02" and "Fight03" to pick
	/// which scene meshes to recolor.
	/// </summary>
	string mMap = string.Empty;
	/// <summary>
	/// Together with mMap, selects which color variant InitSence applies.
	/// </summary>
	int mSceneType = 1;
	/// <summary>
	/// The hero currently under player control; it is also one of the entries in mMainFightModels.
	/// </summary>
	IFightModel mMainFightModel;
	/// <summary>
	/// The most recent boss spawned by CreateEnemy.
	/// </summary>
	IFightModel mMainBossModel;
	/// <summary>
	/// Every formation hero model, the controlled one included; rebuilt by each InitMainModel call.
	/// </summary>
	List<IFightModel> mMainFightModels;
	/// <summary>
	/// Nonzero requests a revive companion of this hero id; set by OkBabyNum, read by PreLoadRes
	/// and consumed (reset to 0) by InitBabyModel.
	/// </summary>
	int mBabyId = 0;
	IFightModel mBabyFightModel;
	/// <summary>
	/// Live enemies of the current wave; RemoveFightModel takes dead ones out, and an empty list
	/// starts the next wave.
	/// </summary>
	List<IFightModel> mEnemyFightModel;
	Transform mFightContrainer;
	/// <summary>
	/// Enemy spawn anchors keyed 1 to 5 by InitEnvironment; the creator index given to CreateEnemy
	/// and PlayCreateEnemyEffect must be one of these keys.
	/// </summary>
	Dictionary<int,Transform> mEnemyCreater;
	/// <summary>
	/// Both hint paths are added to the preload list and later loaded by AddEnemyHint, so they must
	/// stay in step.
	/// </summary>
	string hintpath = "force/model/hint";
	string hintbosspath = "force/model/hintboss";
	/// <summary>
	/// Hero spawn anchor, chosen by the stage row's rolecreate value.
	/// </summary>
	Transform mRoleCreater;
	/// <summary>
	/// 0 selects the MissionConfigClass tables, any other value the SMissionConfigClass tables.
	/// </summary>
	int mChapterType;
	int mChapter = 1;
	int mSection = 1;
	string mChapterName = string.Empty;
	string mSectionName = string.Empty;
	/// <summary>
	/// Award id from the stage row; a value above 0 lets FightWin open the award panel.
	/// </summary>
	int mShowFightAward = 0;
	/// <summary>
	/// Story played when a boss spawns; 0 means none. UnLoad resets it.
	/// </summary>
	int mFightStoryId = 0;
	int mRoleCreatePos = 1;
	Vector3 mLastMainRolePos = Vector3.zero;
	/// <summary>
	/// Highest combo reported during the fight; written to the main role on both win and loss.
	/// </summary>
	int mFightCombo = 0;
	/// <summary>
	/// Both scene scripts are created by InitScript and registered with SceneScriptManager;
	/// AddToStateModel and AddEnemyHint feed models and hints into them.
	/// </summary>
	ModelStateInstance mModelStateInstance;
	EnemyHintInstance mEnemyHintInstance;
	/// <summary>
	/// Formation hero records from the main role, read in PreLoadRes and reused by InitMainModel,
	/// so preload must run before any Init.
	/// </summary>
	List<NpcObject> mFightMainNpcs;
	/// <summary>
	/// Formation companion record found in PreLoadRes; InitBabyModel prefers it over a revive
	/// companion.
	/// </summary>
	NpcObject mFightBabyNpc;
	SubMissionData mSubMissionData;
	bool mFightStart = false;
	bool mPveBack = false;
	bool mFightOver = false;
	bool mBossDie = false;
	static FightManager _self = null;
	/// <summary>
	/// Creates the instance on first call and returns the same one afterwards. Fields persist
	/// between stages except those UnLoad clears.
	/// </summary>
	public static FightManager GetInstance ()
	{
		if (_self != null) {
			return _self;
		}
		_self = new FightManager ();
		return _self;
	}

	public void SetPve(bool pve)
	{
		mPveBack = pve;
	}
	//Boss死亡
	public void SetBossDie(bool _bool)
	{
		mBossDie = _bool;
	}

	public void SetFightStart (bool _bool)
	{
		mFightStart = true;
	}

	public bool GetFightStart ()
	{
		return mFightStart;
	}

	public bool GetBossDie()
	{
		return mBossDie;
	}

	public bool GetPve()
	{
		return mPveBack;
	}
	
	public bool ResLoaded ()
	{
		return mResLoaded;
	}
	
	/// <summary>
	/// Handler for the event name passed to AddResTask. It removes itself first so a later preload
	/// registers afresh, then marks resources as loaded.
	/// </summary>
	void OnFightPreLoadComplete (object cea)
	{
		IClientEventManager.ClientDispatcher.RemoveEventListener ("Event_FightPreLoadComplete", OnFightPreLoadComplete);
		mResLoaded = true;
	}
	
	/// <summary>
	/// Keeps the maximum only: reports of 3, 7 and 5 leave 7.
	/// </summary>
	public void SetCombo (int _combo)
	{
		if (_combo > mFightCombo) {
			mFightCombo = _combo;
		}
	}

	/// <summary>
	/// Must be called before PreLoadRes, which uses these three values to look up the stage rows
	/// and to build the level key.
	/// </summary>
	public void SetCarbon (int type, int chapter, int section)
	{
		mChapter = chapter;
		mSection = section;
		mChapterType = type;
	}

	public string GetChapterName ()
	{
		return mChapterName;
	}

	public string GetSectionName ()
	{
		return mSectionName;
	}

	public int GetChapter()
	{
		return mChapter;
	}

	public int GetSection()
	{
		return mSection;
	}

	public int mGetChapterType()
	{
		return mChapterType;
	}
	
	/// <summary>
	/// Reads the stage and formation data, collects every asset the fight will need, and queues
	/// them under "Event_FightPreLoadComplete". Skill ids are gathered separately while iterating
	/// and turned into effect and sound paths at the end.
	/// </summary>
	public void PreLoadRes ()
	{
		UnityEngine.Debug.LogError ("load res start:");
		// Clears the global fight-over and pause flags left by an earlier fight, so death handling
		// and game time work again.
		IHelp.SetFightOver (false);
		IHelp.SetGamePause (false);

		SetBossDie (false);
		// The listener is added before the task is queued so the completion event cannot be
		// missed.
		IClientEventManager.ClientDispatcher.AddEventListener ("Event_FightPreLoadComplete", OnFightPreLoadComplete);
		mPreLoadList = new List<string> ();
		// Skill ids are deduplicated here; their effect, buff model and sound paths are gathered
		// in the last loop.
		List<int> skills = new List<int> ();
		int mainOccType = ServiceManager.ServiceScene.GetMainRole ().GetOcc ();
		OccData occData = ConfigManager.Instance.OccConfigClass.GetOccData (mainOccType);
		// The occupation skill of the main role's class is added unless it is 0.
		int saveSkillID = occData.skillId;
		if (saveSkillID != 0 && !skills.Contains (saveSkillID)) {
			skills.Add (saveSkillID);
		}
		// A fixed skill id is added unconditionally; its asset paths are still deduplicated by the
		// Contains checks in the skill loop.
		skills.Add (4003);
		//场景音效
		mPreLoadList.Add ("force/sound/walk");
		//战斗胜利音效
		mPreLoadList.Add ("force/sound/win");
		//战斗失败音效
		mPreLoadList.Add ("force/sound/lose");
		//战斗爆炸音效
		mPreLoadList.Add ("force/sound/boom");
		//被击效果
		mPreLoadList.Add ("force/effect/beattack");
		//普通战斗背景音乐
		mPreLoadList.Add ("force/sound/fightbg");
		//boss战斗背景音乐
		mPreLoadList.Add ("force/sound/fightbgboss");
		//boss死亡音效
		mPreLoadList.Add ("force/sound/bossdie");
		//加速
		mPreLoadList.Add ("force/sound/jiasu");
		//切换宝宝效果
		mPreLoadList.Add ("force/effect/qiehuan");
		//人物复活效果
		mPreLoadList.Add ("force/effect/fuhuo");
		//怪物出生效果
		mPreLoadList.Add ("force/effect/chusheng");
		//引导效果
		mPreLoadList.Add ("force/effect/yan");
		//蓝色脚底盘
		mPreLoadList.Add ("force/effect/blue");
		mPreLoadList.Add ("force/effect/red");
		//人物身上的小箭头
		mPreLoadList.Add ("force/effect/rolearrow");
		//敌人死亡爆炸效果
		mPreLoadList.Add ("force/effect/baozha");
		//boss死亡爆炸效果
		mPreLoadList.Add ("force/effect/baozhaboss");
		mPreLoadList.Add ("force/effect/jiasu");
		//战斗ui
		mPreLoadList.Add ("force/ui/fightherosui/fightui");
		// The formation is read here and kept for InitMainModel.
		mFightMainNpcs = ServiceManager.ServiceScene.GetMainRole ().GetFormationNpc ();
		HeroData heroData = null;
		// For each hero, the model path and skill id are collected. Up to three attack sounds and
		// the hit sound are also collected, with empty sound strings skipped.
		for (int i = 0; i < mFightMainNpcs.Count; i++) {
			NpcObject npcObj = mFightMainNpcs [i];
			heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData (npcObj.npcId);
			if (!mPreLoadList.Contains (heroData.model)) {
				mPreLoadList.Add (heroData.model);
			}
			if (heroData.skillId != 0 && !skills.Contains (heroData.skillId)) {
				skills.Add (heroData.skillId);
			}
			if (heroData.attacksound1 != string.Empty && !mPreLoadList.Contains (heroData.attacksound1)) {
				mPreLoadList.Add (heroData.attacksound1);
			}
			if (heroData.attacksound2 != string.Empty && !mPreLoadList.Contains (heroData.attacksound2)) {
				mPreLoadList.Add (heroData.attacksound2);
			}
			if (heroData.attacksound3 != string.Empty && !mPreLoadList.Contains (heroData.attacksound3)) {
				mPreLoadList.Add (heroData.attacksound3);
			}
			if (heroData.beattacksound != string.Empty && !mPreLoadList.Contains (heroData.beattacksound)) {
				mPreLoadList.Add (heroData.beattacksound);
			}
		}
		// Cleared so the companion lookup below starts from null instead of the last hero's row.
		heroData = null;
		// A revive companion (mBabyId) is used when its row exists. Otherwise the formation
		// companion is fetched and stored in mFightBabyNpc; it may be null, in which case no
		// companion assets are added.
		if (mBabyId != 0) {
			heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData (mBabyId);
		}
		if (heroData == null) {
			mFightBabyNpc = ServiceManager.ServiceScene.GetMainRole ().GetFormationBabyNpc ();
			if (mFightBabyNpc != null) {
				heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData (mFightBabyNpc.npcId);
			}
		}
		// Same per-hero asset set as the formation loop, without the skill id.
		if (heroData != null) {
			if (!mPreLoadList.Contains (heroData.model)) {
				mPreLoadList.Add (heroData.model);
			}
			if (heroData.attacksound1 != string.Empty && !mPreLoadList.Contains (heroData.attacksound1)) {
				mPreLoadList.Add (heroData.attacksound1);
			}
			if (heroData.attacksound2 != string.Empty && !mPreLoadList.Contains (heroData.attacksound2)) {
				mPreLoadList.Add (heroData.attacksound2);
			}
			if (heroData.attacksound3 != string.Empty && !mPreLoadList.Contains (heroData.attacksound3)) {
				mPreLoadList.Add (heroData.attacksound3);
			}
			if (heroData.beattacksound != string.Empty && !mPreLoadList.Contains (heroData.beattacksound)) {
				mPreLoadList.Add (heroData.beattacksound);
			}
		}
		// Defaults, overwritten below by the stage row.
		mMap = "Fight01";
		mScenePath = "force/scene/scene01";
		// The chapter type chooses the table; both the stage row and the chapter name come from
		// it.
		if (mChapterType == 0) {
			mSubMissionData = ConfigManager.Instance.MissionConfigClass.GetSubMissionData (mChapter, mSection);
			mChapterName = ConfigManager.Instance.MissionConfigClass.GetMissionData (mChapter).name;
		} else {
			mSubMissionData = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData (mChapter, mSection);
			mChapterName = ConfigManager.Instance.SMissionConfigClass.GetMissionData (mChapter).name;
		}
		// Copies per-stage settings that InitEnvironment, InitSence, CreateEnemy and FightWin read
		// later.
		mFightStoryId = mSubMissionData.story;
		mMap = mSubMissionData.map;
		mSceneType = mSubMissionData.sceneType;
		mShowFightAward = mSubMissionData.show_award;
		UnityEngine.Debug.LogError (mMap);
		mSectionName = mSubMissionData.name;
		mRoleCreatePos = mSubMissionData.rolecreate;
		// Enemy string format: waves separated by '|', each wave has ';' fields, and the second
		// field is a comma list of entries whose id comes before '_'. For "1;101_2,102_1|2;101_3"
		// the loops give enemys = [101, 102]. Empty segments, such as after a trailing '|', are
		// skipped. A segment without a second field or with a non-numeric id throws.
		string mission_enemy = mSubMissionData.enemy;
		
		List<int> enemys = new List<int> ();
		string[] levels = mission_enemy.Split ('|');
		for (int i = 0; i<levels.Length; i++) {
			if (levels [i] == string.Empty) {
				continue;
			}
			string level_enemy = levels [i];
			string[] datas = level_enemy.Split (';');
			string[] prbs = datas [1].Split (',');
			for (int j = 0; j < prbs.Length; j++) {
				string[] temps = prbs [j].Split ('_');
				int enemyId = int.Parse (temps [0]);
				if (!enemys.Contains (enemyId)) {
					enemys.Add (enemyId);
				}
			}
		}
		
		// Each distinct enemy contributes its model, skill id, attack sounds and hit sound, as
		// heroes do.
		for (int i = 0; i < enemys.Count; i++) {
			NpcData npcData = ConfigManager.Instance.NpcConfigClass.GetNpcData (enemys [i]);
			if (npcData == null) {
				UnityEngine.Debug.LogError ("npc null:" + enemys [i]);
			}
			if (!mPreLoadList.Contains (npcData.model)) {
				mPreLoadList.Add (npcData.model);
			}
			if (npcData.skillId != 0 && !skills.Contains (npcData.skillId)) {
				skills.Add (npcData.skillId);
			}
			if (npcData.attacksound1 != string.Empty && !mPreLoadList.Contains (npcData.attacksound1)) {
				mPreLoadList.Add (npcData.attacksound1);
			}
			if (npcData.attacksound2 != string.Empty && !mPreLoadList.Contains (npcData.attacksound2)) {
				mPreLoadList.Add (npcData.attacksound2);
			}
			if (npcData.attacksound3 != string.Empty && !mPreLoadList.Contains (npcData.attacksound3)) {
				mPreLoadList.Add (npcData.attacksound3);
			}
			if (npcData.beattacksound != string.Empty && !mPreLoadList.Contains (npcData.beattacksound)) {
				mPreLoadList.Add (npcData.beattacksound);
			}
		}
		// Fixed UI, health bar and hint assets that every fight uses.
		mPreLoadList.Add ("force/ui/battlelabel/numlabel");
		//血条和标准
		mPreLoadList.Add ("force/model/hp");
		mPreLoadList.Add (hintpath);
		mPreLoadList.Add (hintbosspath);
		mPreLoadList.Add ("force/model/card/4000000");
		// Each collected skill adds its effect, buff model and two sound paths, skipping empty
		// strings.
		for (int i = 0; i < skills.Count; i++) {
			SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData (skills[i]);
			if (skillData == null) {
				UnityEngine.Debug.LogError ("skillid:" + skills[i]);
			}
			if (skillData.effect != string.Empty && !mPreLoadList.Contains (skillData.effect)) {
				mPreLoadList.Add (skillData.effect);
			}
			if (skillData.buffmodel != string.Empty && !mPreLoadList.Contains (skillData.buffmodel)) {
				mPreLoadList.Add (skillData.buffmodel);
			}
			if (skillData.sound != string.Empty && !mPreLoadList.Contains (skillData.sound)) {
				mPreLoadList.Add (skillData.sound);
			}
			if (skillData.skillsound != string.Empty && !mPreLoadList.Contains (skillData.skillsound)) {
				mPreLoadList.Add (skillData.skillsound);
			}
		}
		// Level key "type-chapter-section", for example "0-3-2"; FinishLevel and FailLevel are
		// given the same key.
		string mr_ = mChapterType + "-" + mChapter + "-" + mSection;
		CSharpRoot.Instance.StartLevel (mr_);
		// The event name here is the one OnFightPreLoadComplete listens for.
		IResManager.Instance.AddResTask (mPreLoadList, "Event_FightPreLoadComplete");
		UnityEngine.Debug.LogError ("load res over:");
	}
	
	/// <summary>
	/// Guided variant. Unlike Init, it spawns no companion and starts no wave; UserGuideShowBaby
	/// spawns the companion on request.
	/// </summary>
	public void FirstFightInit ()
	{
		InitEnvironment ();
		InitScript ();
		InitMainModel ();
		FightHeroController.getInstance ().InitFirstUI ();
		UserGuideController.getInstance ().FirstFightStart ();
	}
	
	/// <summary>
	/// Second guided variant; same setup as FirstFightInit with the second guide UI and step.
	/// </summary>
	public void SecondFightInit ()
	{
		InitEnvironment ();
		InitScript ();
		InitMainModel ();
		FightHeroController.getInstance ().InitSecondUI ();
		UserGuideController.getInstance ().SecondFightStart ();
	}

	public void UserGuideShowBaby()
	{
		InitBabyModel ();
	}
	
	/// <summary>
	/// Binds the fight to objects in the loaded scene: "scene", "FightContainer", the hero anchor
	/// RoleCreater_N and EnemyCreater_1 to EnemyCreater_5. With rolecreate 2 the hero anchor is
	/// "FightContainer/RoleCreater_2". The stage row must already be read, because mRoleCreatePos
	/// and mMap come from it.
	/// </summary>
	void InitEnvironment ()
	{
		IHelp.SetSettings ();
		SceneBGSoundManager.Instance.SetVolume(0.5f);
		UnityEngine.Debug.Log ("FightManager->Init()");
		
		InitSence ();
		// Loads the preloaded background track by path and bundle name; RemoveFightModel replays
		// it after a boss dies.
		UnityEngine.Object fightBGSound = IResManager.Instance.GetRes ("force/sound/fightbg", "fightbg");
		SceneBGSoundManager.Instance.Play (fightBGSound);
		mFightContrainer = GameObjectTool.Find ("FightContainer").transform;
		string creater = "FightContainer/RoleCreater_" + mRoleCreatePos;
		mRoleCreater = GameObjectTool.Find (creater).transform;
		mEnemyCreater = new Dictionary<int, Transform> ();
		// Keys 1 to 5 inclusive; the loop stops at 6.
		for (int i = 1; i < 6; i++) {
			Transform enemyCreater = GameObjectTool.Find ("FightContainer/EnemyCreater_" + i).transform;
			mEnemyCreater.Add (i, enemyCreater);
		}
		FightSoundManager.Instance.SetStaticSoundPath ("force/sound/walk");
	}
	
	/// <summary>
	/// Resets the enemy list, passes the stage's enemy string to the wave manager and creates the
	/// two scene scripts. It must run before any model is added, because AddToStateModel and
	/// AddEnemyHint feed into these scripts.
	/// </summary>
	void InitScript ()
	{
		mEnemyFightModel = new List<IFightModel> ();
		string enemys = mSubMissionData.enemy;
		EnemyWaveManager.GetInstance ().Init (enemys);
		
		mModelStateInstance = new ModelStateInstance ();
		mModelStateInstance.ClassName = "ModelStateInstance";
		mModelStateInstance.Init ();
		SceneScriptManager.Reg (mModelStateInstance);
		
		mEnemyHintInstance = new EnemyHintInstance ();
		mEnemyHintInstance.ClassName = "EnemyHintInstance";
		mEnemyHintInstance.Init ();
		SceneScriptManager.Reg (mEnemyHintInstance);
		
		FightSkillManager.GetInstance ().Init ();
		BattleLabelManager.Instance.Init ();
		
	}

	/// <summary>
	/// Normal entry after preload: environment, scripts, then models and the first wave.
	/// </summary>
	public void Init ()
	{
		InitEnvironment ();
		InitScript ();
		DelayInit ();
	}
	
	/// <summary>
	/// Heroes come first because the companion's AI uses the controlled hero as its leader. The
	/// first wave starts only after both exist, and then the UI gets the stage's fight time and
	/// starDic.
	/// </summary>
	void DelayInit ()
	{
		InitMainModel ();
		InitBabyModel ();

		EnemyWaveManager.GetInstance ().NextWave ();
		FightHeroController.getInstance ().InitUI ();
		FightHeroController.getInstance ().SetFightTime (mSubMissionData.fight_time, mSubMissionData.starDic);
	}
	
	public List<IFightModel> GetEnemyModels ()
	{
		return mEnemyFightModel;
	}



	public IFightModel GetMainHero ()
	{
		return mMainFightModel;
	}
	

	public Transform GetContainer ()
	{
		return mFightContrainer;
	}

	public IFightModel GetMainBoss ()
	{
		return mMainBossModel;
	}

	/// <summary>
	/// Does nothing before InitScript or after UnLoad, when the state script is null.
	/// </summary>
	public void AddToStateModel (IFightModel model)
	{
		if (mModelStateInstance != null) {
			mModelStateInstance.Add (model);
		}
	}
	
	/// <summary>
	/// Builds a new list on each call, excluding the controlled hero by reference; dead heroes are
	/// still included.
	/// </summary>
	public List<IFightModel> GetOtherFightModels ()
	{
		List<IFightModel> other = new List<IFightModel> ();
		for (int i = 0; i < mMainFightModels.Count; i++) {
			if (mMainFightModels[i] != mMainFightModel) {
				other.Add (mMainFightModels[i]);
			}
		}
		return other;
	}
	
	/// <summary>
	/// Spawns one model per formation hero under the fight container, with an arrow marker. Each
	/// model is wrapped in a fight model using the main role's computed hp and attack and the row's
	/// crit and miss. The hero whose isFormation is 1 becomes the controlled one; the others are
	/// shown small. The camera, shadow camera, command manager and state script are then pointed at
	/// the controlled hero.
	/// </summary>
	void InitMainModel ()
	{
		mMainFightModels = new List<IFightModel> ();
		for (int i = 0; i < mFightMainNpcs.Count; i++) {
			NpcObject npcObj = mFightMainNpcs [i];
			int heroId = npcObj.npcId;
			HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData (heroId);
			int id = npcObj.id;
			string abModel = ComTool.GetABNameByPath (heroData.model);
			UnityEngine.Object resObj = IResManager.Instance.GetRes (heroData.model, abModel);
			GameObject go = GameObjectTool.Instantiate (resObj);
			go.transform.parent = mFightContrainer;
			// The anchor's world position is assigned as the model's local position under the
			// container.
			go.transform.localPosition = mRoleCreater.transform.position;
			go.name = "role_" + id;
			
			UnityEngine.Object obj = IResManager.Instance.GetRes ("force/effect/rolearrow", "rolearrow");
			GameObject arrow = GameObjectTool.Instantiate (obj);
			arrow.transform.parent = go.transform;
			arrow.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
			arrow.transform.localPosition = Vector3.zero;
			arrow.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
			arrow.name = "rolearrow";
			int quality = heroData.quality;
			// Quality 4 shows only the quality_4 child, quality 5 shows both, and any other value
			// leaves the prefab as authored.
			if (quality == 4) {
				go.transform.FindChild ("quality_4").gameObject.SetActive (true);
				go.transform.FindChild ("quality_5").gameObject.SetActive (false);
			} else if (quality == 5) {
				go.transform.FindChild ("quality_4").gameObject.SetActive (true);
				go.transform.FindChild ("quality_5").gameObject.SetActive (true);
			}
			// Heroes at level 60 or above enable the "normal" child under the spine bone; lower
			// levels disable it.
			if (npcObj.level >= 60) {
				go.transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/normal").gameObject.SetActive (true);
			} else {
				go.transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/normal").gameObject.SetActive (false);
			}
			RoleController controller = go.GetComponent <RoleController> ();
			controller.SetId (id);
			RoleManager.Instance.AddMainRole (controller);
			int hp = ServiceManager.ServiceScene.GetMainRole ().GetHeroHp (npcObj);
			int attack = ServiceManager.ServiceScene.GetMainRole ().GetHeroAttack (npcObj);
			IFightModel fightModel = IFightModel.CreateModel (0, 0, id, heroId, hp, attack, 0, heroData.crit, heroData.hurtmiss, go); 
			// If several records have isFormation 1, the last one processed becomes the controlled
			// hero.
			if (npcObj.isFormation == 1) {
				npcObj.isFight = 1;
				mMainFightModel = fightModel;
				RoleManager.Instance.SetMainRole (controller);
			} else {
				npcObj.isFight = 0;
				fightModel.ShowLittleModel ();
			}
			mMainFightModels.Add (fightModel);
		}
		ShadowCameraController.Instance.SetTarget (mMainFightModel.GetModel ().transform);
		CommandManager.GetInstance ().SetRole (mMainFightModel.GetModel ());
		AddToStateModel (mMainFightModel);
		CameraController.Instance.SetTarget (mMainFightModel.GetModel ().transform);
	}
	
	/// <summary>
	/// After a hero swap, re-points every system that holds the controlled hero: shadow camera,
	/// role manager, command manager (its command is also reset), state script, camera, the
	/// companion's leader and each live enemy's target.
	/// </summary>
	void ResetControls ()
	{
		ShadowCameraController.Instance.SetTarget (mMainFightModel.GetModel ().transform);
		RoleController mrc = (mMainFightModel.GetModel ().GetComponent<RoleController>());
		RoleManager.Instance.SetMainRole(mrc);
		
		CommandManager.GetInstance ().SetRole (mMainFightModel.GetModel ());
		CommandManager.GetInstance ().ResetCommand ();
		AddToStateModel (mMainFightModel);
		CameraController.Instance.SetTarget (mMainFightModel.GetModel ().transform);
		if (mBabyFightModel != null) {
			BabyAIAgent babyAIAgent = (mBabyFightModel.GetModel ().GetComponent<BabyAIAgent>());
			babyAIAgent.SetLeader (mMainFightModel.GetController ());
		}
		for (int i = 0; i < mEnemyFightModel.Count; i++) {
			if (mEnemyFightModel[i] != null && mEnemyFightModel[i].GetModel () != null) {
				EnemyAIAgent npcAIAgent = (mEnemyFightModel[i].GetModel ().GetComponent<EnemyAIAgent>());
				npcAIAgent.SetTarget (mrc);
			}
		}
	}
	
	/// <summary>
	/// Spawns the companion. A revive companion gets a new record with a random id, level 1 and
	/// isFormation 4. It uses one companion charge from the main role and clears mBabyId so it is
	/// made once. A formation companion, if present, replaces that record. With neither, nothing is
	/// spawned.
	/// </summary>
	void InitBabyModel ()
	{
		NpcObject npcObj = null;
		if (mBabyId != 0) {
			npcObj = new NpcObject ();
			npcObj.id = ServiceManager.ServiceScene.GetRandomNpcId ();
			npcObj.npcId = mBabyId;
			npcObj.level = 1;
			npcObj.isFormation = 4;
			npcObj.isFight = 0;
			ServiceManager.ServiceScene.GetMainRole ().DelBabyNum ();
			mBabyId = 0;
		}
		if (mFightBabyNpc != null) {
			npcObj = mFightBabyNpc;
		}
		if (npcObj == null) {
			return;
		}
		NpcObject npcObject = npcObj;
		int heroId = npcObject.npcId;
		HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData (heroId);
		int id = npcObject.id;
		string abModel = ComTool.GetABNameByPath (heroData.model);
		UnityEngine.Object resObj = IResManager.Instance.GetRes (heroData.model, abModel);

		GameObject go = GameObjectTool.Instantiate (resObj);
		if (go.transform.Find ("quality_4") != null) {
			go.transform.Find ("quality_4").gameObject.SetActive (true);
		}
		
		if (go.transform.Find ("quality_5") != null) {
			go.transform.Find ("quality_5").gameObject.SetActive (true);
		}
		go.transform.parent = mFightContrainer;
		// The agent is off while the transform is placed directly and is enabled again once the
		// model is set up, so the navigation agent does not move the model off the chosen spot.
		go.GetComponent <UnityEngine.NavMeshAgent> ().enabled = false;
		// Placed 2.5 units along z from the hero anchor.
		go.transform.localPosition = mRoleCreater.transform.position + new Vector3 (0f, 0f, 2.5f);
		go.name = "role_" + id;
		RoleController controller = go.GetComponent <RoleController> ();
		controller.SetId (id);
		RoleManager.Instance.AddMainRole (controller);
		int hp = ServiceManager.ServiceScene.GetMainRole ().GetHeroHp (npcObject);
		int attack = ServiceManager.ServiceScene.GetMainRole ().GetHeroAttack (npcObject);
		IFightModel fightModel = IFightModel.CreateModel (3, 0, id, heroId, hp, attack, 0, heroData.crit, heroData.hurtmiss, go); 
		mBabyFightModel = fightModel;
		
		go.GetComponent <UnityEngine.NavMeshAgent> ().enabled = true;
		BabyAIAgent babyAIAgent = go.AddComponent<BabyAIAgent> ();
		babyAIAgent.SetAIData (0, 75, 75, 100, 101, 101, 1f, 1f);
		// The leader is the controlled hero, so InitMainModel must run first.
		babyAIAgent.SetLeader (mMainFightModel.GetController ());
		babyAIAgent.SetTimeForAttack (1f);
		babyAIAgent.SetAttackDistance (3.5f);
		UnityEngine.NavMeshAgent nma = go.GetComponent <UnityEngine.NavMeshAgent> ();
		nma.speed = 7f;
		AddToStateModel (fightModel);
	}
	
	/// <summary>
	/// Swaps control to the hero with newid. It saves the current position, hides the old model,
	/// shows the new one at full size in that spot, rebinds controls, refreshes the hero panel and
	/// plays the swap effect there. With lastid -1 the same steps run without the null check on the
	/// current hero. newid must match a model, since GetModelById returns null otherwise.
	/// </summary>
	public void ChangeMainRole (int lastid, int newid)
	{
		if (lastid != -1) {
			if (mMainFightModel != null) {
				mLastMainRolePos = RoleManager.Instance.GetMainRolePos ();
				mMainFightModel.HideModel ();
				IFightModel fm = GetModelById (newid);
				fm.ShowBigModel ();
				fm.ShowModel ();
				mMainFightModel = fm;
				mMainFightModel.SetPosition (mLastMainRolePos);
				ResetControls ();
				FightHeroController.getInstance ().SetHeroData ();
				FightSkillManager.GetInstance ().PlayEffect (mLastMainRolePos,mFightContrainer,"force/effect/qiehuan");
			}
		} else {
			mLastMainRolePos = RoleManager.Instance.GetMainRolePos ();
			mMainFightModel.HideModel ();
			IFightModel fm = GetModelById (newid);
			fm.ShowBigModel ();
			fm.ShowModel ();
			mMainFightModel = fm;
			mMainFightModel.SetPosition (mLastMainRolePos);
			ResetControls ();
			FightHeroController.getInstance ().SetHeroData ();
			FightSkillManager.GetInstance ().PlayEffect (mLastMainRolePos,mFightContrainer,"force/effect/qiehuan");
		}
	}

	public IFightModel GetMainRole()
	{
		return mMainFightModel;
	}

	public IFightModel GetBaby()
	{
		return mBabyFightModel;
	}
	
	/// <summary>
	/// Tints the "_Color" of named scene meshes for Fight02 with scene type 3 and for Fight03 with
	/// types 2 and 3; any other map and type pair keeps the scene's authored colors.
	/// </summary>
	void InitSence ()
	{
		mScene = GameObjectTool.Find ("scene");
		if (mMap == "Fight02") {
			if (mSceneType == 3) {
				((MeshRenderer)mScene.transform.FindChild ("floor_04").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.2823529f, 0.227451f, 0.3372549f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Plane18").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.2078431f, 0.3686275f, 0.5019608f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object09").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.2901961f, 0.3333333f, 0.5058824f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object11").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.2901961f, 0.3333333f, 0.5058824f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Box10").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3647059f, 0.3803922f, 0.6980392f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object08").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3647059f, 0.3803922f, 0.6980392f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object10").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3882353f, 0.4901961f, 0.7803922f, 1));
				((MeshRenderer)mScene.transform.FindChild ("shuye_03").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3960784f, 0.4078431f, 0.4901961f, 1));
			}
		} else if (mMap == "Fight03") {
			if (mSceneType == 2) {
				UnityEngine.Debug.LogError ("InitSence2:" + mSceneType);
				((MeshRenderer)mScene.transform.FindChild ("Object10").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.7803922f, 0.6196079f, 0.5843138f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object11").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.7803922f, 0.6196079f, 0.5843138f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object12").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.7803922f, 0.6196079f, 0.5843138f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Plane43").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.7803922f, 0.6196079f, 0.5843138f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Plane45").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.7803922f, 0.6196079f, 0.5843138f, 1));
				((MeshRenderer)mScene.transform.FindChild ("rock_08").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.7803922f, 0.6196079f, 0.5843138f, 1));
				((MeshRenderer)mScene.transform.FindChild ("xianrenzhang_07").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.7803922f, 0.6196079f, 0.5843138f, 1));
			} else if (mSceneType == 3) {
				((MeshRenderer)mScene.transform.FindChild ("Object10").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3568628f, 0.3372549f, 0.454902f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object11").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3568628f, 0.3372549f, 0.454902f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Object12").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3568628f, 0.3372549f, 0.454902f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Plane43").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3568628f, 0.3372549f, 0.454902f, 1));
				((MeshRenderer)mScene.transform.FindChild ("Plane45").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3568628f, 0.3372549f, 0.454902f, 1));
				((MeshRenderer)mScene.transform.FindChild ("rock_08").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3568628f, 0.3372549f, 0.454902f, 1));
				((MeshRenderer)mScene.transform.FindChild ("xianrenzhang_07").GetComponent<MeshRenderer> ()).material.SetColor ("_Color", new Color (0.3568628f, 0.3372549f, 0.454902f, 1));
			}
		}
	}
	
	/// <summary>
	/// Spawns one enemy at the given anchor. It gets a random id, an AI that targets the current
	/// controlled hero's controller and the row's attack distance. Bosses get type 2, a boss health
	/// bar and a lower avoidance priority (5 against 50), which navigation treats as more
	/// important. They also reset the boss-died flag. Every enemy is added to the live list, the
	/// state script and the hint script.
	/// </summary>
	public void CreateEnemy (int enemyId, int creator)
	{
		NpcData npcData = ConfigManager.Instance.NpcConfigClass.GetNpcData (enemyId);
		int id = ServiceManager.ServiceScene.GetRandomNpcId ();
		string abModel = ComTool.GetABNameByPath (npcData.model);
		UnityEngine.Object resObj = IResManager.Instance.GetRes (npcData.model, abModel);
		GameObject go = GameObjectTool.Instantiate (resObj);
		EnemyAIAgent npcAIAgent = (go.AddComponent<EnemyAIAgent>());
		npcAIAgent.SetTarget (CommandManager.GetInstance ().GetMainRoleController ());
		npcAIAgent.SetAttackDistance (npcData.attackDistance);
		RoleController controller = go.GetComponent <RoleController> ();
		controller.SetId (id);
		RoleManager.Instance.AddEnemyRole (controller);
		go.transform.parent = mFightContrainer;
		// The agent is disabled while the spawn position is set on the transform and enabled again
		// after the fight model is created.
		go.GetComponent <UnityEngine.NavMeshAgent> ().enabled = false;
		go.transform.localPosition = new Vector3 (mEnemyCreater [creator].localPosition.x, mEnemyCreater [creator].localPosition.y, mEnemyCreater [creator].localPosition.z);
		go.name = "npc_" + id;
		int hp = npcData.hp;
		int attack = npcData.attack;
		int def = npcData.def;
		int crit = npcData.crit;
		int type = 1;
		if (npcData.isBoss == 1) {
			SetBossDie (false);
			type = 2;
			FightHeroController.getInstance ().ShowBossHp (enemyId, hp);
			go.GetComponent <UnityEngine.NavMeshAgent> ().avoidancePriority = 5;
		} else
			go.GetComponent <UnityEngine.NavMeshAgent> ().avoidancePriority = 50;
		IFightModel fightModel = IFightModel.CreateModel (type, npcData.isBoss, id, enemyId,
			                                               hp, attack, def, crit, npcData.hurtmiss, go); 
		
		go.GetComponent <UnityEngine.NavMeshAgent> ().enabled = true;
		fightModel.GetPosition ();
		mEnemyFightModel.Add (fightModel);
		AddToStateModel (fightModel);
		AddEnemyHint (npcData.isBoss, fightModel);
		// A boss with a stage story pauses the game through PlayStory, turns both cameras to the
		// boss and hides the hero and companion until StoryCallBack shows them again.
		if (npcData.isBoss == 1) {
			mMainBossModel = fightModel;
			if (mFightStoryId != 0) {
				PlayStory ();
				CameraController.Instance.SetTarget (go.transform);
				ShadowCameraController.Instance.SetTarget (go.transform);
				if (mMainFightModel != null) {
					mMainFightModel.HideModel ();
				}
				if (mBabyFightModel != null) {
					mBabyFightModel.HideModel ();
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the spawn effect at the same anchor CreateEnemy uses; isBoss 1 picks the "fuhuo"
	/// effect, any other value "chusheng".
	/// </summary>
	public void PlayCreateEnemyEffect (int creator, int isBoss)
	{
		Vector3 createPos = new Vector3 (mEnemyCreater [creator].localPosition.x, mEnemyCreater [creator].localPosition.y, mEnemyCreater [creator].localPosition.z);
		if(isBoss != 1)
		{
			FightSkillManager.GetInstance ().PlayEffect (createPos,mFightContrainer,"force/effect/chusheng");
		}
		else
		{
			FightSkillManager.GetInstance ().PlayEffect (createPos,mFightContrainer,"force/effect/fuhuo");
		}
	}
	
	/// <summary>
	/// Pauses the game, stops the hero's and the living companion's commands and disables the
	/// "InputManager" object beside the UI camera. StoryCallBack, which the story controller
	/// receives, restores all of this.
	/// </summary>
	void PlayStory ()
	{
		IHelp.SetGamePause (true);
		mMainFightModel.mController.SetCommandNone ();
		if (mBabyFightModel != null && !mBabyFightModel.IsDie ()) {
			mBabyFightModel.mController.SetCommandNone ();
		}
		UnityEngine.Camera cam = IHelp.GetUICamera ();
		cam.transform.parent.FindChild ("InputManager").gameObject.SetActive (false);
		StoryController.getInstance ().SetStoryId (mFightStoryId, StoryCallBack);
		StoryController.getInstance ().InitUI ();
	}
	
	/// <summary>
	/// Reverses PlayStory and sends a living companion to seek enemies.
	/// </summary>
	void StoryCallBack ()
	{
		IHelp.SetGamePause (false);
		UnityEngine.Camera cam = IHelp.GetUICamera ();
		cam.transform.parent.FindChild ("InputManager").gameObject.SetActive (true);
		if (mMainFightModel != null) {
			mMainFightModel.ShowModel ();
			CameraController.Instance.SetTarget (mMainFightModel.mModel.transform);
			ShadowCameraController.Instance.SetTarget (mMainFightModel.mModel.transform);
		}
		if (mBabyFightModel != null && !mBabyFightModel.IsDie ()) {
			mBabyFightModel.ShowModel ();
			mBabyFightModel.mController.SetCommandNone ();
			(mBabyFightModel.GetModel ().GetComponent<BabyAIAgent> ()).ForceToSeekEnemy ();
		}
	}

	 /// <summary>
	 /// Creates an inactive hint under the UI camera's "hints" child, named "hint" plus the target
	 /// id, and hands it the hints node's rotation. isboss 0 uses the normal hint, any other value
	 /// the boss hint. Registering it with mEnemyHintInstance lets that scene script update it.
	 /// </summary>
	 void AddEnemyHint (int isboss, IFightModel target)
	{
		UnityEngine.Object res = null;
		Transform uiparent = IHelp.GetUICamera ().transform;
		if (isboss == 0) {
			string abModel = ComTool.GetABNameByPath (hintpath);
			res = IResManager.Instance.GetRes (hintpath, abModel);
		} else {
			string abModel = ComTool.GetABNameByPath (hintbosspath);
			res = IResManager.Instance.GetRes (hintbosspath, abModel);
		}
		GameObject go = GameObjectTool.Instantiate (res);
		go.transform.parent = uiparent.Find ("hints");
		go.transform.localPosition = UnityEngine.Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.identity;
		go.name = "hint" + target.id;
		go.gameObject.SetActive (false);
		EnemyHint hint = EnemyHint.CreatHint (isboss, target, go, uiparent.Find ("hints").localRotation.eulerAngles);
		mEnemyHintInstance.Add (hint);
	}
	
	/// <summary>
	/// Searches the companion, then the heroes, then the live enemies, and returns the first id
	/// match or null.
	/// </summary>
	public IFightModel GetModelById (int id)
	{
		if (mBabyFightModel != null && mBabyFightModel.id == id) {
			return mBabyFightModel;
		}
		for (int i = 0; i < mMainFightModels.Count; i++) {
			if (mMainFightModels[i].id == id) {
				return mMainFightModels[i];
			}
		}
		for (int i = 0; i < mEnemyFightModel.Count; i++) {
			if (mEnemyFightModel[i].id == id) {
				return mEnemyFightModel[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns true when no hero is alive, including when the list is empty.
	/// </summary>
	bool AllHerosDie ()
	{
		bool all = true;
		for (int i = 0; i < mMainFightModels.Count; i++) {
			if (!mMainFightModels[i].IsDie ()) {
				all = false;
				break;
			}
		}
		return all;
	}
	
	/// <summary>
	/// Counts enemies that are alive or whose model is null. With three enemies where one is dead
	/// and still has a model, the result is 2. The result is 0 before InitScript or after UnLoad.
	/// </summary>
	public int GetEnemyCount ()
	{
		if (mEnemyFightModel == null) {
			return 0;
		}
		if (mEnemyFightModel.Count == 0) {
			return 0;
		}
		int count = 0;
		for (int i = 0; i < mEnemyFightModel.Count; i++) {
			if (mEnemyFightModel[i].IsDie () == false || mEnemyFightModel[i].mModel == null) {
				count += 1;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Applies a -100000 damage action to the controlled hero and every live enemy.
	/// </summary>
	public void TestSetAllDie ()
	{
		mMainFightModel.SetDamageAction (UnityEngine.Vector3.zero, -100000, 3, false, true);
		for (int i = 0; i < mEnemyFightModel.Count; i++) {
			mEnemyFightModel[i].SetDamageAction (UnityEngine.Vector3.zero, -100000, 3, false, true);
		}
	}
	
	public void TestSetAllEnemyDie ()
	{
		for (int i = 0; i < mEnemyFightModel.Count; i++) {
			mEnemyFightModel[i].SetDamageAction (UnityEngine.Vector3.zero, -100000, 3, false, true);
		}
	}
	
	public void SetCameraTarget ()
	{
		if (mMainFightModel != null) {
			CameraController.Instance.SetTarget (mMainFightModel.mModel.transform);
		}
	}
	

	/// <summary>
	/// Ignored once the fight is over. A dead enemy is removed, with normal music restored for a
	/// boss or an explosion played otherwise, and the last removal starts the next wave. For the
	/// controlled hero, a pending boss death suppresses handling. When every hero is down the fight
	/// ends and revive choices follow; otherwise the hero panel picks the next hero. A dead
	/// companion is hidden and every enemy retargets the controlled hero. Deaths of uncontrolled
	/// heroes fall into the companion branch and are ignored unless the id matches.
	/// </summary>
	public void RemoveFightModel (IFightModel model)
	{
		
		if (IHelp.GetFightOver ()) {
			return;
		}
		if (mEnemyFightModel.Contains (model)) {
			if (model.boss == 1) {
				UnityEngine.Object fightBGSound = IResManager.Instance.GetRes ("force/sound/fightbg", "fightbg");
				SceneBGSoundManager.Instance.Play (fightBGSound);
			} else {
				FightSkillManager.GetInstance ().PlayEffect (model.GetPosition(),mFightContrainer,"force/effect/baozha");
				FightSoundManager.Instance.PlaySound ("force/sound/boom");
			}
			mEnemyFightModel.Remove (model);
			if (mEnemyFightModel.Count == 0) {

				EnemyWaveManager.GetInstance ().NextWave ();
			}
		} else {
			//Role Die
			if (model.id == mMainFightModel.id) {
				if (GetBossDie ()) {
					return;
				}
				// Revive choices, first match wins: VIP below 4 with at least one companion charge
				// offers a companion revive, item 4005 in stock offers an item revive, and a
				// charge-relive setting of 1 opens the relive screen. Otherwise the fight is lost.
				// At VIP 5 the companion offer is skipped even with charges.
				if (AllHerosDie ()) {
					IHelp.SetFightOver (true);
					int vip = ServiceManager.ServiceScene.GetMainRole ().GetVip ();
					if (vip < 4) {
						int babyNum = ServiceManager.ServiceScene.GetMainRole ().GetBabyNum ();
						if (babyNum >= 1) {
							string message = TextItemManager.getInstance ().GetText ("ReliveTips_3");
							MsgBoxController.getInstance ().SetContent (message, new VoidDelegate (OkBabyNum), new VoidDelegate (CancelBabyNum));
							MsgBoxController.getInstance ().InitUI ();
							return;
						}
					}
					int itemNum = ServiceManager.ServiceScene.GetMainRole ().GetItemNum (4005);
					if (itemNum > 0) {
						string message = TextItemManager.getInstance ().GetText ("ReliveTips_1");
						string text = string.Format (message, itemNum.ToString ());
						MsgBoxController.getInstance ().SetContent (text, new VoidDelegate (Relive), new VoidDelegate (FightLose));
						MsgBoxController.getInstance ().InitUI ();
					} else if (GameConfig.GetChargeRelive () == 1) {
						FightReliveController.getInstance ().InitUI ();
					} else {
						FightLose ();
					}
				} else {
					if (mMainFightModel != null) {
						mLastMainRolePos = mMainFightModel.GetPosition ();
					}
					FightHeroController.getInstance ().SelectHeroDie (model.id);
				}
			} else { //Baby Die
				if (mBabyFightModel != null && mBabyFightModel.id == model.id) {
					 mBabyFightModel.SetState (500);
					 mBabyFightModel.HideModel ();
					for (int i = 0; i < mEnemyFightModel.Count; i++) {
						if (mEnemyFightModel[i] != null && mEnemyFightModel[i].GetModel () != null) {
							EnemyAIAgent npcAIAgent = mEnemyFightModel[i].GetModel ().GetComponent<EnemyAIAgent>() ;
							npcAIAgent.SetTarget (CommandManager.GetInstance ().GetMainRoleController ());
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reloads the same stage, with mBabyId set so that PreLoadRes and InitBabyModel add a revive
	/// companion. The map is the stage's own, from the row PreLoadRes read by chapter type.
	/// </summary>
	void OkBabyNum ()
	{
		// Fight-over stays set so RemoveFightModel ignores further deaths while the level reloads.
		IHelp.SetFightOver (true);
		mBabyId = ConfigManager.Instance.GameConfigClass.GetBabyId ();
		SubMissionData subMission = mSubMissionData;
		SwitchLevel.LoadLevel (subMission.map); // fuhuo
	}

	/// <summary>
	/// Runs when the companion offer is declined; falls back through the same item, paid relive and
	/// loss chain as RemoveFightModel.
	/// </summary>
	void CancelBabyNum ()
	{
		int itemNum = ServiceManager.ServiceScene.GetMainRole ().GetItemNum (4005);
		if (itemNum > 0) {
			string message = TextItemManager.getInstance ().GetText ("ReliveTips_1");
			string text = string.Format (message, itemNum.ToString ());
			MsgBoxController.getInstance ().SetContent (text, new VoidDelegate (Relive), new VoidDelegate (FightLose));
			MsgBoxController.getInstance ().InitUI ();
		} else if (GameConfig.GetChargeRelive () == 1) {
			FightReliveController.getInstance ().InitUI ();
		} else {
			FightLose ();
		}
	}

	/// <summary>
	/// Logs and ends the fight as a loss.
	/// </summary>
	void SDK_Relive ()
	{
		UnityEngine.Debug.LogError ("sdk->relive");
		FightLose ();
	}

	/// <summary>
	/// Clears the fight-over flag and revives every hero and the companion, then links the
	/// companion back to the controlled hero. The panel is reset, one of item 4005 is removed and
	/// the use is reported.
	/// </summary>
	public void Relive ()
	{
		IHelp.SetFightOver (false);
		for (int i = 0; i < mMainFightModels.Count; i++) {
			mMainFightModels [i].ReLive ();
		}
		
		if (mMainFightModel != null) {
			mMainFightModel.ReLive ();
		}
		if (mBabyFightModel != null) {
			mBabyFightModel.ReLive ();
			BabyAIAgent babyAIAgent = (mBabyFightModel.GetModel ().GetComponent<BabyAIAgent>());
			babyAIAgent.SetLeader (mMainFightModel.GetController ());
		}
		FightHeroController.getInstance ().Relive ();
		FightHeroController.getInstance ().ShowDanger (false);
		ServiceManager.ServiceScene.GetMainRole ().DelItem (4005, 1);
		CSharpRoot.Instance.UseItem ("fuhuoquan", 1, 1d);
	}
	
	/// <summary>
	/// Reports the finished level. During the first guided fight it only clears the boss and start
	/// flags, closes the message box and plays the win sound. Otherwise it settles the stage, and
	/// the fight-over flag is set last.
	/// </summary>
	public void FightWin ()
	{
		string mr_ = mChapterType + "-" + mChapter + "-" + mSection;
		CSharpRoot.Instance.FinishLevel (mr_);
		//战斗胜利
		if (UserGuideController.getInstance ().StartCheckFirstFight ()) {
			mMainBossModel = null;
			mFightStart = false;
			MsgBoxController.getInstance ().DestroyUI ();
			SceneBGSoundManager.Instance.Pause ();
			FightSoundManager.Instance.PlaySound ("force/sound/win");
		} else {
			UIManager.CloseUI ("force/ui/fightherosui/pauseui");
			MsgBoxController.getInstance ().DestroyUI ();
			SceneBGSoundManager.Instance.Pause ();
			FightSoundManager.Instance.PlaySound ("force/sound/win");
			// The stage's own row, read by PreLoadRes from the table of its chapter type.
			SubMissionData subMission = mSubMissionData;
			int drop_gold = subMission.drop_gold;
			int star = FightHeroController.getInstance ().GetFightStar ();
			int usetime = FightHeroController.getInstance ().GetUseTime ();
			int vip = ServiceManager.ServiceScene.GetMainRole ().GetVip ();
			// Gold scales by 1 + 0.5 × VIP and is floored: 100 gold at VIP 3 gives floor(100 ×
			// 2.5) = 250.
			float awardPercent = 1f + 0.5f * vip;
			drop_gold = Mathf.FloorToInt (drop_gold * awardPercent);
			CSharpRoot.Instance.BonusCoin (drop_gold);
			SettleFightData fightData = new SettleFightData ();
			fightData.isWin = 1;
			fightData.UserTime = usetime;
			fightData.Gold = drop_gold;
			fightData.Star = star;
			mFightStart = false;
			ServiceManager.ServiceScene.GetMainRole ().AddCoin (drop_gold);
			// 挑战胜利结算弹出框
			SettleFightController.getInstance ().SetFgihtData (fightData);
			SettleFightController.getInstance ().InitUI ();

			// 判断挑战是否存在可领取的奖励
			if (mShowFightAward > 0 && GameConfig.GetChargeWin () == 1) {
				FightAwardController.getInstance ().SetId (mShowFightAward);
				FightAwardController.getInstance ().InitUI ();
			}
			//这里更新副本状态
			ServiceManager.ServiceScene.GetMainRole ().UpdateMission (mChapterType, mChapter, mSection, star);
			ServiceManager.ServiceScene.GetMainRole ().SetCombo (mFightCombo);
			ServiceManager.CheckMissionTask (mChapterType, mChapter, mSection);
			IHelp.SetFightOver (true);
		}
	}
	
	//这里是输的方法
	public void FightLose ()
	{
		// Reports the failed level, closes the pause and message UI, plays the loss sound and
		// shows a loss result with no gold or stars. The best combo is saved and the fight is
		// marked over. A charge-suit setting of 1 also opens the gift shop.
		string mr_ = mChapterType + "-" + mChapter + "-" + mSection;
		CSharpRoot.Instance.FailLevel (mr_);
		UnityEngine.Debug.LogError ("FightLose");
		UIManager.CloseUI ("force/ui/fightherosui/pauseui");
		MsgBoxController.getInstance ().DestroyUI ();
		SceneBGSoundManager.Instance.Pause ();
		FightSoundManager.Instance.PlaySound ("force/sound/lose");
		SettleFightData fightData = new SettleFightData ();
		fightData.isWin = 0;
		mFightStart = false;
		SettleFightController.getInstance ().SetFgihtData (fightData);
		SettleFightController.getInstance ().InitUI ();
		ServiceManager.ServiceScene.GetMainRole ().SetCombo (mFightCombo);
		
		
		IHelp.SetFightOver (true);
		if (GameConfig.GetChargeSuit () == 1) {
			GiftShoppingController.getInstance ().SetGiftShopTab (1024);
			GiftShoppingController.getInstance ().InitUI ();
		}
	}

	/// <summary>
	/// Releases the list that PreLoadRes queued, so it must follow a PreLoadRes. It resets the
	/// loaded flag, the spawn anchors and the story id, and unloads the fight managers and pools.
	/// The scene scripts are unregistered and the controlled hero, companion and enemy models
	/// destroyed. Afterwards GetEnemyCount returns 0 and AddToStateModel does nothing.
	/// </summary>
	public void UnLoad ()
	{
		UnityEngine.Debug.LogError ("fight unload");
		IResManager.Instance.UnLoadRes (mPreLoadList);
		mPreLoadList = null;
		mResLoaded = false;
		mEnemyCreater.Clear ();
		mEnemyCreater = null;
		mFightStoryId = 0;

		EnemyWaveManager.GetInstance ().Unload ();
		FightSkillManager.GetInstance ().Unload ();
		FightHeroController.getInstance ().DestroyUI ();
		FightSoundManager.Instance.Destroy ();
		CommandManager.GetInstance ().UnLoad ();
		SceneBGSoundManager.Instance.Destroy ();
		ObjectPool.Instance.Destroy ();
		
		if (mModelStateInstance != null) {
			SceneScriptManager.UnReg (mModelStateInstance);
			mModelStateInstance = null;
		}
		if (mMainFightModel != null) {
			mMainFightModel.Destroy ();
			mMainFightModel = null;
		}
		if (mBabyFightModel != null) {
			mBabyFightModel.Destroy ();
			mBabyFightModel = null;
		}
		for (int i = 0; i < mEnemyFightModel.Count; i++) {
			if (mEnemyFightModel[i] != null) {
				mEnemyFightModel[i].Destroy ();
			}
		}
		mEnemyFightModel.Clear ();
		mEnemyFightModel = null;
		
		if (mEnemyHintInstance != null) {
			SceneScriptManager.UnReg (mEnemyHintInstance);
			mEnemyHintInstance.OnDestroy ();
			mEnemyHintInstance = null;
		}
		
		mFightMainNpcs.Clear ();
		mFightMainNpcs = null;
		
		mFightBabyNpc = null;
	}
}
