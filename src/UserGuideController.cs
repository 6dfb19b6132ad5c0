/*
 * Drives the new-player guide. A singleton tracks the current guide step and index, loads that
 * position's config, waits for the target UI object to appear, and then shows the guide overlay on
 * it. Polling runs through a UserGuideCheckStep registered with SceneScriptManager; its Update
 * calls one UI-search callback and one fight callback every frame. Two scripted tutorial fights
 * run as integer state machines. In each one, a state either plays a story and advances in the
 * story's callback, or shows an info tip and advances when the overlay closes through
 * CloseDelegate. Finishing a fight reports step and index to the main role, advances the step and
 * loads the next scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserGuideController : IController 
{
	/// <summary>
	/// Current guide step. CheckOver treats any step at or above mMaxStep as finished.
	/// </summary>
	private int mStep;
	/// <summary>
	/// Position inside the step, counted from 1. It is reset to 1 whenever the step changes.
	/// </summary>
	private int mIndex = 1;
	private int mMaxStep;

	private UserGuideStepData mData;
	private UIUserGuide UserGuideUi;
	private UserGuideCheckStep CheckMono;

	private string mClickPath;
	private GameObject mClickUI;

	/// <summary>
	/// Seconds since the last search for mClickPath. FindUIUpdate searches only once this exceeds
	/// mTimeRange, so roughly every 0.1 seconds.
	/// </summary>
	private float mTime;
	private float mTimeRange = 0.1f;

	/// <summary>
	/// Set once SetStep receives a non-negative step. After that SetStep ignores further calls
	/// until Clear resets the flag.
	/// </summary>
	private bool mInited;

	/// <summary>
	/// Invoked by CloseUI after the overlay is hidden. Fight info states attach their continuation
	/// here.
	/// </summary>
	public VoidDelegate CloseDelegate = null;

	/// <summary>
	/// Returned by FirstBoss. It is set true by InitFirstFightData and false by KillPlotCallBack.
	/// </summary>
	private bool mBossDead = false;

	/// <summary>
	/// Current state of the running tutorial fight, compared against the FirstFightState or
	/// SecondFightState constants. It is -1 before any fight and again after the second fight ends.
	/// </summary>
	private int state = -1;
	/// <summary>
	/// Index into mStorys of the next story to play. PlotCallBack and SecondPlot2CallBack each move
	/// it forward by one.
	/// </summary>
	private int storyIndex;
	private JoyStick mStick;

	/// <summary>
	/// mStartPlot and mStartInfo mark that the current state's story or tip has already been
	/// started, so the per-frame check does not start it twice. mFightTime counts seconds since its
	/// last reset and feeds the time-based triggers.
	/// </summary>
	private bool mStartPlot;
	private bool mStartInfo;
	private float mFightTime;

	private List<int> mStorys;

	/// <summary>
	/// Scene path of the novice gift popup. The second fight's VIP state waits for it to disappear.
	/// </summary>
	private string giftpath = "UI Root/novicepackage(Clone)";

	private bool mShowEquip;

	/// <summary>
	/// Registers the per-frame checker, flagged DontDestroyOnLoad, before anything else. It then
	/// seeds mStep from the main role's saved guide step and reads the total step count, so the
	/// main role must already exist when getInstance is first called.
	/// </summary>
	private UserGuideController()
	{
		CheckMono = new UserGuideCheckStep ();
		CheckMono.DontDestroyOnLoad = true;
		CheckMono.ClassName = "CheckMono";
		SceneScriptManager.Reg (CheckMono);
		int step = ServiceManager.ServiceScene.GetMainRole().GetUserGuideStep();
		SetStep(step);
		mMaxStep = ConfigManager.Instance.UserGuideClasee.GetTotalStepCount();
	}


	private static UserGuideController _self = null;
	public static UserGuideController getInstance()
	{	
		if (_self == null) 
		{
			_self = new UserGuideController ();
		} 
		return _self;
		
	}
	
	public override int GetAnchor()
	{
		return 4;
	}

	public override bool GetPop()
	{
		return true;
	}

	public override int GetPopEffect()
	{
		return 0;
	}

	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}

	public override string GetUIPath ()
	{
		return "force/ui/userguide/userguideui";
	}

	public void InitUI()
	{
		
		if (GetUIInited) {
			return;
		}

		UserGuideUi = new UIUserGuide ();
		base.InitUI (UserGuideUi);
	}

	public override void DestroyUI()
	{
		base.DestroyUI ();
	}

	/// <summary>
	/// Unregisters and destroys the per-frame checker. Later calls see null and do nothing.
	/// </summary>
	public void UserGuideOver()
	{
		if (CheckMono != null) {
			Debug.Log("un load mono");
			SceneScriptManager.UnReg(CheckMono);
			CheckMono.OnDestroy();
			CheckMono = null;
		}
	}
	/// <summary>
	/// Accepts the first non-negative step and locks out further changes. A negative step is stored
	/// but leaves the lock open. Example: SetStep(-1) then SetStep(3) leaves mStep at 3, while
	/// SetStep(3) then SetStep(5) keeps 3.
	/// </summary>
	public void SetStep (int step)
	{
		if (mInited) {
			return;
		}
		
		if (step >= 0) {
			mInited = true;
		}
		Debug.LogError("init userguide step:" + step);
		mStep = step;
	}

	public void SetSpecialIndex(int step ,int index)
	{
		// Ignored unless it targets the current step or the next one, so a stale request cannot
		// jump to another step.
		if (step != mStep && step != mStep + 1) {
			return ;
		}
		mStep = step;
		mIndex = index;
		// The guide restarts at the new position only while steps remain.
		if (!CheckOver ()) {
			StartUserGuide ();
		}
	}

	public int GetStep()
	{
		return mStep;
	}

	public int GetCurIndex ()
	{
		return mIndex;
	}
	/// <summary>
	/// Returns to step 0, index 1 and unlocks SetStep so it accepts a new value.
	/// </summary>
	public void Clear()
	{
		mStep = 0;
		mIndex = 1;
		mData = null;
		mInited = false;
	}

	/// <summary>
	/// Tries index 1 of every configured step. Only the call matching the current position, with
	/// mIndex at 1, starts the guide.
	/// </summary>
	public void StartCheck()
	{	
		int max = ConfigManager.Instance.UserGuideClasee.GetTotalStepCount ();
		for (int i = 0; i < max; i++) {
			CheckStep (i + 1, 1);
		}
	}

	/// <summary>
	/// The view is created before the position is compared, so the overlay exists even when this
	/// call does not match. Nothing happens once all steps are done.
	/// </summary>
	public void CheckStep(int step ,int index)
	{
		if (CheckOver()) {
			return;
		}
		InitUI ();

		if (step != mStep || index != mIndex) {
			return;
		}
		StartUserGuide ();
	}

	/// <summary>
	/// Runs after TakeNextStep's delay. It adds the data's indexadd to mIndex and, when no config
	/// exists at the new index, rolls over to index 1 of the next step. Example: step 2, index 3,
	/// indexadd 1, with no entry at 2/4, becomes step 3, index 1.
	/// </summary>
	void DelayClick()
	{
		mIndex += mData.indexadd;
		UserGuideStepData mindex = ConfigManager.Instance.UserGuideClasee.GetIndexData (mStep, mIndex);
		if (mindex == null) {
			mStep ++;
			mIndex = 1 ;
		}
		// findNext comes from the index just finished, because mData is replaced only by
		// StartUserGuide. When it is false the overlay closes and the guide waits for an outside
		// call.
		bool findNext = mData.findNext;
		if (!findNext) {
			CloseUI();
			return;
		}

		if (CheckOver ()) {
			DestoryUI();
		} else {
			StartUserGuide ();
		}

	}

	/// <summary>
	/// Hides the overlay first, then fires CloseDelegate. The fight info states rely on this call
	/// to resume the fight.
	/// </summary>
	void CloseUI()
	{
		UserGuideUi.HideUserGuide();
		if (CloseDelegate != null) {
			CloseDelegate();
		}
	}

	void DestoryUI()
	{
		UserGuideUi = null;
	}
	/// <summary>
	/// Points the overlay at the found target, creating the view first if needed.
	/// </summary>
	void OpenUI()
	{
		if (!GetUIInited) {
			InitUI ();
		}
		UserGuideUi.ShowUserGuide (mClickUI);
	}

	/// <summary>
	/// Reports the current step and index to the main role.
	/// </summary>
	public void CurrentKeyOver()
	{
		ServiceManager.ServiceScene.GetMainRole().UpdateGuideStepInfo(mStep, mIndex);
	}

	/// <summary>
	/// Clears the found target so the next StartUserGuide searches again, and schedules DelayClick
	/// after delay seconds. It grants the current index's reward right away, before mData moves on.
	/// </summary>
	public void TakeNextStep(float delay)
	{
		mClickUI = null;
		CSharpEnumerator.Instance.YieldReturn(delay,DelayClick);
		Debug.LogError ("click next");
		CheckReward ();
	}

	void CheckReward()
	{
		// Reads the reward of the index just completed, so mData must already be loaded by
		// StartUserGuide.
		CarbonReward reward = mData.reward;
		// Reward type -1 means none. Type 1 adds gold, 2 adds coins, 3 adds an item (id, num) and 4
		// adds an NPC by id.
		if (reward.type == -1) {
			Debug.Log("this step : " + mStep +" index :" + mIndex + "have no reward");
			return;
		}
		if (reward.type == 2) {
			ServiceManager.ServiceScene.GetMainRole().AddCoin(reward.num);
		}
		else if (reward.type == 1) {
			ServiceManager.ServiceScene.GetMainRole().AddGold(reward.num);
		} else if (reward.type == 4) {
			ServiceManager.AddNPC(reward.id);
		} else if (reward.type == 3) {
			ServiceManager.AddItem(reward.id,reward.num);
		}
	}
	
	/// <summary>
	/// Loads the config for the current position. It then either starts polling for the target
	/// object, or shows the overlay when a target was already found. FindUIUpdate calls back into
	/// here after a find, so the second branch is how the overlay normally opens. The position must
	/// have a config entry, because mData is used without a null check.
	/// </summary>
	public void StartUserGuide()
	{
		mData = ConfigManager.Instance.UserGuideClasee.GetIndexData (mStep, mIndex);
		Debug.LogError ("mStep" + mStep + " mIndex" + mIndex);
		mClickPath = mData.clickPath;
		if (mClickUI == null) {
			mTime = 0;
			CheckMono.SetDelegate(FindUIUpdate);
		}else {
			OpenUI ();
		}
	}

	/// <summary>
	/// Stops the search only while no target has been found; after a find, polling has already
	/// stopped.
	/// </summary>
	public void StopUserGuide()
	{
		if (mClickUI == null) {
			CheckMono.DelDelegate(FindUIUpdate);
			mTime = 0;
		}
	}
	
	/// <summary>
	/// Per-frame search for mClickPath, throttled by mTime. On a hit it stores the object, calls
	/// StartUserGuide (which now shows the overlay) and unregisters itself. On a miss it logs and
	/// tries again after the next interval.
	/// </summary>
	void FindUIUpdate()
	{
		if (mClickPath == string.Empty) {
			return;
		}
		
		if (mTime > mTimeRange) {
			GameObject obj = GameObjectTool.Find(mClickPath);
			mTime = 0;
			if (obj != null) {
				mClickUI = obj;
				StartUserGuide();
				Debug.Log(mClickPath);
				// Cleared after StartUserGuide, which reloads the path from config, so the
				// empty-path guard at the top blocks any further search.
				mClickPath =  string.Empty;
				CheckMono.DelDelegate(FindUIUpdate);
			} else {
				Debug.LogError(mStep + " " + mIndex + "  " + mClickPath + " not find");
			}
			
		}
		mTime += Time.deltaTime;
	}

	/// <summary>
	/// True once mStep reaches mMaxStep. With 10 configured steps, steps 0 to 9 are active and step
	/// 10 counts as finished.
	/// </summary>
	public bool CheckOver()
	{
		if (mStep > mMaxStep - 1) {
			return true;
		}
		return false;
	}

	public bool StartCheckFirstFight()
	{
		if (mStep == 0 || mStep == 1) {
			return true;
		} 
		return false;
	}

	public bool FirstBoss()
	{
		return mBossDead;
	}
	/// <summary>
	/// Builds the first fight's party from config entry 1. Each listed hero becomes an NPC that
	/// fights only when its formation is 1. A baby with isFormation 4 is added only when babyid is
	/// non-zero. The method also sets the carbon to the config index and keeps the story ids that
	/// the fight states consume in order.
	/// </summary>
	public void InitFirstFightData()
	{
		FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData (1);
		List<UserGuideHero> list = data.mHeros;
		for (int i = 0; i < list.Count; i++) {
			NpcObject newnodb = new NpcObject ();
			newnodb.id = ServiceManager.ServiceScene.GetRandomNpcId (); 
			if (list [i].formation == 1) {
				newnodb.isFight = 1;
			} else {
				newnodb.isFight = 0;
			}
			newnodb.isFormation = list [i].formation;
			newnodb.npcId = list [i].npcid;
			newnodb.level = list [i].level;
			newnodb.isBaby = 0;
			ServiceManager.ServiceScene.GetMainRole().AddNpcs(newnodb);
		}
		if (data.babyid != 0) {
			int babyid =data.babyid;
			NpcObject baby = new NpcObject();
			baby.isFormation = 4;
			baby.npcId =  babyid;
			baby.level =  1;
			baby.isBaby = 1;
			ServiceManager.ServiceScene.GetMainRole().AddNpcs(baby);
		}
		mBossDead = true;
        FightManager.GetInstance().SetCarbon(0, 0, data.index);
		mStorys = data.storys;
	}

	/// <summary>
	/// Enters State_Plot1, enables the input manager under the UI camera and caches its JoyStick
	/// for the info states. It then puts StartCheckFight in the checker's fight slot so it runs
	/// every frame. InitFirstFightData must run first so that mStorys is filled.
	/// </summary>
	public void FirstFightStart()
	{
		state = FirstFightState.State_Plot1;
		storyIndex = 0;
		mFightTime = 0;
		Debug.LogError("start update fight 1");
		getInstance().InitUI ();
		Camera cam = IHelp.GetUICamera ();
		cam.transform.parent.FindChild ("InputManager").gameObject.SetActive (true);
		mStick = cam.transform.parent.FindChild ("InputManager").GetComponent<JoyStick>();
		CheckMono.SetFightDelegate(StartCheckFight);
	}

	/// <summary>
	/// Common end of a story: hides the overlay, resumes play, moves to the next story and the next
	/// state, and restarts the state timer.
	/// </summary>
	void PlotCallBack()
	{
		UserGuideUi.HideUserGuide();
		GameResume ();
		storyIndex ++;
		state ++;
		mStartPlot = false;
		mFightTime = 0;
	}

	/// <summary>
	/// After the boss intro, turns both cameras back to the hero and opens the boss UI.
	/// </summary>
	void BossPlotCallBack()
	{
		CameraController.Instance.SetTarget(FightManager.GetInstance().GetMainHero().GetModel().transform);
		ShadowCameraController.Instance.SetTarget (FightManager.GetInstance().GetMainHero().GetModel().transform);
		FightBossController.getInstance().InitUI ();
		Debug.LogError ("show boss");
		PlotCallBack ();
	}

	void FirstPlotCallBack()
	{
		Debug.LogError("FirstPlotCallBack");
		EnemyWaveManager.GetInstance().NextWave();
		PlotCallBack ();
	}

	void AttackPlotCallBack()
	{
		FightHeroController.getInstance ().ShowFirstAttack ();
		FightManager.GetInstance().SetFightStart(true);
		PlotCallBack ();
	}

	void SkillPlotCallBack()
	{
		FightHeroController.getInstance ().ShowFirstSkill ();
		PlotCallBack ();
	}
	void ChangePlotCallBack()
	{
		FightHeroController.getInstance ().ShowFirstChange ();
		PlotCallBack ();
	}
	void KillPlotCallBack()
	{
		mBossDead = false;
		FightHeroController.getInstance ().ShowFirstKill ();
		PlotCallBack ();
	}

	/// <summary>
	/// Ends the first fight. It stops the per-frame check, closes the guide UI, reports progress
	/// and clears the party. It then moves to index 1 of the next step, builds the second fight's
	/// party and loads the map of sub-mission (0, 2).
	/// </summary>
	void FightWinPlotCallBack()
	{
		CheckMono.DelFightDelegate(StartCheckFight);
		UIManager.CloseUI ("force/ui/userguide/userguideui");
		CurrentKeyOver ();
		IHelp.SetFightOver(true);
		FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData(1);
		ServiceManager.ServiceScene.GetMainRole().ClearNpc();
		 
		mStep ++;
		mIndex = 1;
		mStartPlot = false;
		mFightTime = 0;
		getInstance ().InitSecondFightData ();
		SubMissionData mmap = ConfigManager.Instance.MissionConfigClass.GetSubMissionData (0, 2);
		SwitchLevel.LoadLevel(mmap.map);
	}

	/// <summary>
	/// Freezes the fight for an info tip and shows the overlay for the current position. It adds
	/// InfoCallBack to CloseDelegate, so closing the overlay resumes the fight and advances the
	/// state.
	/// </summary>
	void InfoStart()
	{
		
		mStartInfo = true;
		mStick.SetPause ();
		IHelp.SetGamePause (true);
		FightManager.GetInstance().GetMainHero().mController.SetCommandNone();
		StartUserGuide ();
		RoleManager.Instance.SetEnemeyStop();
		CloseDelegate += InfoCallBack;
	}

	void HideChangeIcon()
	{
		FightHeroController.getInstance ().ShowFirstChangeHide ();
	}
	void InfoCallBack()
	{
		
		IHelp.SetGamePause (false);
		mStick.SetResume ();
		// Clearing the field during the call does not cut the invocation list already running.
		// HideChangeIcon, added after this handler, still runs on the same close.
		CloseDelegate = null;
		GameResume ();
		state ++;
		mStartInfo = false;
		mFightTime = 0;
		RoleManager.Instance.ResumeEnemy();
	}

	/// <summary>
	/// Keeps the tutorial hero alive by adding 10000 hp below 30% health. Example: 250 of 1000 hp
	/// gives 0.25, so the hero is healed.
	/// </summary>
	void CheckHeroHp()
	{
		IFightModel hero = FightManager.GetInstance ().GetMainHero ();
		if (hero != null) {
			int curhp = hero.currentHp;
			int maxhp = hero.maxHp;
			float value = (float)curhp/(float)maxhp;
			if (value  < 0.3f) {
				hero.AddHp(10000,false);
			}

		}
	}

	/// <summary>
	/// Per-frame state machine of the first fight. Plot states pause the game and play the next
	/// story from mStorys once their trigger holds, and the story's callback advances the state.
	/// Info states call InfoStart once and advance when the overlay closes. Several states heal the
	/// hero, and some keep the boss above 70%, so the fight lasts until the scripted triggers.
	/// </summary>
	public void StartCheckFight()
	{
		if (state == FirstFightState.State_Plot1) {

			if (!mStartPlot) {
				mStartPlot = true;
				GamePause();
				StoryController.getInstance().SetStoryId(mStorys[storyIndex],FirstPlotCallBack);
				StoryController.getInstance().InitUI();
			}

		} 
		else if (state == FirstFightState.State_Stick_Info) {

			if (!mStartInfo) {
				InfoStart ();
			} 
			CheckHeroHp();

		} 
		else if (state == FirstFightState.State_Plot2) {

			// Allows two seconds of free play after the stick tip before the attack story starts.
			if (!mStartPlot && mFightTime > 2) {
				mStartPlot = true;
				GamePause();
				StoryController.getInstance().SetStoryId (mStorys [storyIndex], AttackPlotCallBack);
				StoryController.getInstance ().InitUI ();
			}
			CheckHeroHp();

		} 
		else if (state == FirstFightState.State_Attack_Info) {
			
			if (!mStartInfo) {
				InfoStart ();
			} 

		} 
		else if (state == FirstFightState.State_Plot3) {	
			// The timer is held at 0 until wave 2 is active, so the skill story starts 3 seconds
			// after that wave appears.
			if (!mStartPlot && EnemyWaveManager.GetInstance().GetCurrentWave() == 2) {
				if (mFightTime > 3) {
					mStartPlot = true;
					GamePause ();
					StoryController.getInstance ().SetStoryId (mStorys [storyIndex], SkillPlotCallBack);
					StoryController.getInstance ().InitUI ();
				} 
			} else {
				mFightTime = 0;
				CheckHeroHp();
			}

		}
		else if (state == FirstFightState.State_Skill_Info) {

			if (!mStartInfo) {
				InfoStart();
			} 

		} 
		else if (state == FirstFightState.State_Magic_Info) {
			
			// Waits while the hero's controller reports state 400. The magic tip then appears once
			// 1.5 seconds have passed in this state.
			if (FightManager.GetInstance().GetMainHero().mController.GetState() == 400)
			{
				return;
			}

			if (!mStartInfo && mFightTime > 1.5f) {
				FightHeroController.getInstance().ShowFirstMagic ();
				InfoStart();
			} 
			 
		} 
		else if (state == FirstFightState.State_Plot4) {

			CheckHeroHp();

			// Needs wave 3 and a live boss. The cameras turn to the boss here, and
			// BossPlotCallBack turns them back.
			if (!mStartPlot && EnemyWaveManager.GetInstance().GetCurrentWave() == 3 && FightManager.GetInstance().GetMainBoss() != null ) {

				mStartPlot = true;
				GamePause();
				CameraController.Instance.SetTarget(FightManager.GetInstance().GetMainBoss().GetModel().transform);
				ShadowCameraController.Instance.SetTarget (FightManager.GetInstance().GetMainBoss().GetModel().transform);

				StoryController.getInstance().SetStoryId (mStorys [storyIndex], BossPlotCallBack);
				StoryController.getInstance ().InitUI ();
			}

		} 
		else if (state == FirstFightState.State_Hp_Info) {
			
			if (!mStartInfo) {

				int curhp = FightManager.GetInstance ().GetMainHero ().currentHp;
				int maxhp = FightManager.GetInstance ().GetMainHero ().maxHp;
				float value = (float)curhp / (float)maxhp;

				// The hp tip appears once the hero is below 40% or after 15 seconds. Example: 350
				// of 1000 hp gives 0.35 and triggers it.
				if (value < 0.4f || mFightTime > 15) {
					FightHeroController.getInstance ().ShowFirstHp ();
					InfoStart ();
				}

				IFightModel boss = FightManager.GetInstance().GetMainBoss();
				if (boss != null) {
					curhp = boss.currentHp;
					maxhp = boss.maxHp;
					value = (float)curhp / (float)maxhp;
					// Holds the boss above 70%. Example: 6000 of 10000 hp gives 0.6, so 5000 hp is
					// added.
					if (value < 0.7f) {
						boss.AddHp(5000,false);
					}
				}

			} else {
				return;
			}

		} 
		else if (state == FirstFightState.State_Plot5) {
			
			if (!mStartPlot) {

				int curhp = FightManager.GetInstance ().GetMainHero ().currentHp;
				int maxhp = FightManager.GetInstance ().GetMainHero ().maxHp;
				float value = (float)curhp / (float)maxhp;
				
				// The change story starts once the hero is below 30% or after 10 seconds in this
				// state.
				if (value < 0.3f || mFightTime > 10) {

					mStartPlot = true;
					GamePause();
					StoryController.getInstance().SetStoryId (mStorys [storyIndex], ChangePlotCallBack);
					StoryController.getInstance ().InitUI ();
				}

				IFightModel boss = FightManager.GetInstance().GetMainBoss();
				if (boss != null) {
					curhp = boss.currentHp;
					maxhp = boss.maxHp;
					value = (float)curhp / (float)maxhp;
					if (value < 0.7f) {
						boss.AddHp(5000,false);
					}
				}
			}

		} 
		else if (state == FirstFightState.State_Change_Info) {

			if (!mStartInfo) {
				InfoStart();
				// Added after InfoCallBack, so closing this tip also hides the change icon.
				CloseDelegate += HideChangeIcon;
			} else {
				return;
			}
			

		} 
		else if (state == FirstFightState.State_Plot6) {
			
			if (!mStartPlot) {	
				// The boss is read without a null check here, so it must still exist. The kill
				// story starts below 10% boss health or after 15 seconds.
				int curhp = FightManager.GetInstance().GetMainBoss().currentHp;
				int maxhp = FightManager.GetInstance().GetMainBoss().maxHp;
				float value = (float)curhp/(float)maxhp;

				if (value < 0.1f || mFightTime > 15) {

					mStartPlot = true;
					GamePause();
					StoryController.getInstance().SetStoryId (mStorys [storyIndex], KillPlotCallBack);
					StoryController.getInstance ().InitUI ();

				}

			}

		} 
		else if (state == FirstFightState.State_Kill_Info) {

			if (!mStartInfo) {
				InfoStart ();
			} 

		} 
		else if (state == FirstFightState.State_Plot7) {
			
			// The win story waits until the fight manager reports the fight as no longer started.
			if (!mStartPlot && !FightManager.GetInstance().GetFightStart()) {
				
				mStartPlot = true;
				GamePause();
				StoryController.getInstance().SetStoryId (mStorys [storyIndex], FightWinPlotCallBack);
				StoryController.getInstance ().InitUI ();

			}

		}
		// The early returns above skip this line, so the timer does not advance while a tip is
		// open in those states.
		mFightTime += Time.deltaTime;
	}

	/// <summary>
	/// GamePause and GameResume bracket every story. GameResume undoes each pause step except the
	/// hero command reset.
	/// </summary>
	void GamePause()
	{
		Camera cam = IHelp.GetUICamera ();
		cam.transform.parent.FindChild ("InputManager").gameObject.SetActive (false);
		RoleManager.Instance.SetEnemeyStop ();
		IHelp.SetGamePause (true);
		FightSkillController.getInstance ().SetPause (true);
		FightManager.GetInstance().GetMainHero().mController.SetCommandNone();
	}

	void GameResume()
	{
		RoleManager.Instance.ResumeEnemy();
		IHelp.SetGamePause(false);
		Camera cam = IHelp.GetUICamera();
		FightSkillController.getInstance ().SetPause (false);
		cam.transform.parent.FindChild("InputManager").gameObject.SetActive (true);
	}

	/// <summary>
	/// Same party build as InitFirstFightData, but from config entry 2 and without touching
	/// mBossDead.
	/// </summary>
	public void InitSecondFightData()
	{
		FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData (2);
		List<UserGuideHero> list = data.mHeros;
		for (int i = 0; i < list.Count; i++) {
			NpcObject newnodb = new NpcObject ();
			newnodb.id = ServiceManager.ServiceScene.GetRandomNpcId (); 
			if (list [i].formation == 1) {
				newnodb.isFight = 1;
			} else {
				newnodb.isFight = 0;
			}
			newnodb.isFormation = list [i].formation;
			newnodb.npcId = list [i].npcid;
			newnodb.level = list [i].level;
			newnodb.isBaby = 0;
			ServiceManager.ServiceScene.GetMainRole().AddNpcs(newnodb);
		}
		if (data.babyid != 0) {
			int babyid = data.babyid;
			NpcObject baby = new NpcObject ();
			baby.isFormation = 4;
			baby.npcId = babyid;
			baby.level = 1;
			baby.isBaby = 1;
			ServiceManager.ServiceScene.GetMainRole().AddNpcs (baby);
		}
		FightManager.GetInstance().SetCarbon(0, 0, data.index);
		mStorys = data.storys;
	}

	/// <summary>
	/// Opens the novice package only when GameConfig.GetChargeNewUser returns 1. It advances to the
	/// VIP state without moving storyIndex.
	/// </summary>
	void SecondShowGift()
	{
		if (GameConfig.GetChargeNewUser() == 1) 
		{
			NovicePackageController.getInstance().InitUI();
		}
		state ++;
		mStartPlot = false;
		mFightTime = 0;
	}

	/// <summary>
	/// Ends the second fight and the scripted fights: state returns to -1, the per-frame check is
	/// removed, the Main scene loads and the party is cleared. It then adds one fixed NPC to the
	/// role and inserts it through ServiceManager.
	/// </summary>
	void SecondWinPlotCallBack()
	{
		state = -1;
		CheckMono.DelFightDelegate(StartCheckFight);
		UIManager.CloseUI ("force/ui/userguide/userguideui");
		IHelp.SetFightOver(true);
		FightManager.GetInstance().SetPve(false);
		SwitchLevel.LoadLevel ("Main");
		ServiceManager.ServiceScene.GetMainRole ().ClearNpc ();
		// Index 3 is forced only for this progress report. mIndex goes back to 1 as soon as the
		// step advances.
		mIndex = 3;
		CurrentKeyOver ();
		mStep ++;
		mIndex = 1;
		mStartPlot = false;
		mFightTime = 0;



		NpcObject newnodb = new NpcObject ();
		newnodb.id = ServiceManager.ServiceScene.GetRandomNpcId (); 
		newnodb.isFight = 1;
		newnodb.isFormation = 1;
		newnodb.npcId = 3000015;
		newnodb.level = 1;
		newnodb.isBaby = 0;
		ServiceManager.ServiceScene.GetMainRole ().AddNpcs (newnodb);
		ServiceManager.InsertNpcInfo(newnodb);
	}

	public void SecondFightStart()
	{
		// Uses FirstFightState.State_Plot1, which equals SecondFightState.State_Plot1 (both 1), so
		// the second handler starts at its own first plot.
		state = FirstFightState.State_Plot1;
		storyIndex = 0;
		mFightTime = 0;
		Debug.LogError("start update fight 2");
		getInstance().InitUI ();
		Camera cam = IHelp.GetUICamera();
		cam.transform.parent.FindChild("InputManager").gameObject.SetActive (true);
		mStick = cam.transform.parent.FindChild("InputManager").GetComponent<JoyStick>();
		CheckMono.SetFightDelegate(StartCheckFightSecond);
	}

	void SecondBossCallBack()
	{
		FightManager.GetInstance().GetMainHero().AddHp(10000,false);
		BossPlotCallBack ();
	}

	/// <summary>
	/// Starts the fight before the shared first-plot handling, which calls for the next enemy wave.
	/// </summary>
	void SecondPlotCallBack()
	{
		FightManager.GetInstance().SetFightStart(true);
		FirstPlotCallBack ();
	}

	/// <summary>
	/// Shows the equip popup for the item id in config 2 and advances the state. Unlike
	/// PlotCallBack, it neither hides the overlay nor calls GameResume. data.item must hold a
	/// decimal integer string, or int.Parse throws.
	/// </summary>
	void SecondPlot2CallBack()
	{
		FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData (2);
		int equipid = int.Parse (data.item);
		FightEquipController.getInstance ().SetData (equipid);
		FightEquipController.getInstance ().InitUI ();
		storyIndex ++;
		state ++;
		mStartPlot = false;
		mFightTime = 0;
	}

	/// <summary>
	/// Close handler for the first equip tip. Unlike InfoCallBack, it leaves the game paused and
	/// only moves on to the second equip tip with a fresh timer.
	/// </summary>
	void SecondInfo()
	{
		CloseDelegate = null;
		state ++;
		mStartInfo = false;
		mFightTime = 0;
	}

	/// <summary>
	/// After the baby story, heals the hero and returns both cameras to the hero before the shared
	/// story end.
	/// </summary>
	void SecondPlot3CallBack()
	{
		FightManager.GetInstance().GetMainHero().AddHp(10000,false);
		CameraController.Instance.SetTarget(FightManager.GetInstance().GetMainHero().GetModel().transform);
		ShadowCameraController.Instance.SetTarget (FightManager.GetInstance().GetMainHero().GetModel().transform);
		PlotCallBack();
	}

	/// <summary>
	/// Runs when the second equip tip closes. It adds the first base property value of the
	/// configured equipment to the hero's attack, and only logs when the item is null.
	/// </summary>
	void SetWeaponValue()
	{
		IFightModel hero = FightManager.GetInstance ().GetMainHero ();
		FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData (2);
		if (data.item == null) {
			Debug.LogError("item is null!!");
			return;
		}
		int equipid = int.Parse (data.item);
		EquitmentData equipdata = ConfigManager.Instance.ItemsConfigClass.GetEquitmentData(equipid);
		hero.attack += equipdata.baseprops[0].PropValue;
	}

	/// <summary>
	/// Per-frame state machine of the second fight, following the same story and tip pattern as
	/// StartCheckFight.
	/// </summary>
	public void StartCheckFightSecond()
	{
		if (state == SecondFightState.State_Plot1) {
			
			if (!mStartPlot) {
				mStartPlot = true;
				GamePause();
				StoryController.getInstance().SetStoryId(mStorys[storyIndex],SecondPlotCallBack);
				StoryController.getInstance().InitUI();
			}
			
		} else if (state == SecondFightState.State_Plot2) {
			if (EnemyWaveManager.GetInstance ().GetCurrentWave () == 2 && !mStartPlot) {

				mStartPlot = true;
				GamePause ();
				StoryController.getInstance ().SetStoryId (mStorys [storyIndex], SecondPlot2CallBack);
				StoryController.getInstance ().InitUI ();

			 
			}

			CheckHeroHp();

		}
		// The first equip tip opens 3 seconds after the equip popup. CloseDelegate is replaced
		// rather than added to, so closing the tip runs SecondInfo instead of InfoCallBack.
		if(state == SecondFightState.State_Equip_Info_Step_1 && mFightTime > 3)
		{
			if(!mStartInfo) 
			{
				InfoStart();
				CloseDelegate = SecondInfo;
			} 
			else 
			{
				return;
			}
		}

		// The second equip tip opens after 3.4 seconds. Here InfoCallBack stays attached, and
		// SetWeaponValue runs after it on close.
		if (state == SecondFightState.State_Equip_Info_Step_2 && mFightTime > 3.4f ) {

			if (!mStartInfo) {

				InfoStart();
				CloseDelegate += SetWeaponValue;

			} else {
				return;
			}
		}
		if (state == SecondFightState.State_Plot3) {
			
			CheckHeroHp();
			
			if (!mStartPlot && EnemyWaveManager.GetInstance().GetCurrentWave() == 3 && FightManager.GetInstance().GetMainBoss() != null) {
				mStartPlot = true;
				GamePause();
				CameraController.Instance.SetTarget(FightManager.GetInstance().GetMainBoss().GetModel().transform);
				ShadowCameraController.Instance.SetTarget (FightManager.GetInstance().GetMainBoss().GetModel().transform);
				StoryController.getInstance().SetStoryId (mStorys [storyIndex], SecondBossCallBack);
				StoryController.getInstance ().InitUI ();
			}
			
		}
		if (state == SecondFightState.State_Plot4) {
			
			int curhp = FightManager.GetInstance().GetMainHero().currentHp;
			int maxhp = FightManager.GetInstance().GetMainHero().maxHp;
			float value = (float)curhp/(float)maxhp;
			// The baby story starts after 15 seconds or once the hero is below 60%. Example: 550
			// of 1000 hp gives 0.55. The boss heal below still runs every frame of this state.
			if (mFightTime > 15 || value < 0.6f )
			{
				
				if (!mStartPlot ) {

					mStartPlot = true;
					GamePause ();
					FightManager.GetInstance ().UserGuideShowBaby ();
					FightHeroController.getInstance ().ShowFirstBaby ();
					CameraController.Instance.SetTarget(FightManager.GetInstance().GetBaby().GetModel().transform);
					ShadowCameraController.Instance.SetTarget (FightManager.GetInstance().GetBaby().GetModel().transform);
					FightSkillManager.GetInstance().PlayEffect(Vector3.zero,FightManager.GetInstance().GetBaby().GetModel().transform,"force/effect/fuhuo");
					StoryController.getInstance().SetStoryId (mStorys [storyIndex], SecondPlot3CallBack);
					StoryController.getInstance ().InitUI ();
				}


			} 

			IFightModel boss = FightManager.GetInstance().GetMainBoss();
			if (boss != null) {
				curhp = boss.currentHp;
				maxhp = boss.maxHp;
				value = (float)curhp / (float)maxhp;
				if (value < 0.7f) {
					boss.AddHp(5000,false);
				}
			}


		} 
		if (state == SecondFightState.State_Plot5) {

			if (!mStartPlot) {

				CheckHeroHp();

				if (!FightManager.GetInstance().GetFightStart()) {
					mStartPlot = true;
					GamePause();
					StoryController.getInstance().SetStoryId (mStorys [storyIndex], SecondShowGift);
					StoryController.getInstance ().InitUI ();
				}

			} 

		}

		if (state == SecondFightState.State_Vip_Info) {
			
			// Finishes once more than a second has passed and the gift popup is absent, which also
			// covers the case where SecondShowGift never opened it.
			if (mFightTime > 1f && GameObjectTool.Find(giftpath) == null )
			{
				SecondWinPlotCallBack();
			}

		}

		mFightTime += Time.deltaTime;
	}

}

/// <summary>
/// First fight states in play order, 1 to 14. Each callback moves to the next state by
/// incrementing.
/// </summary>
public class FirstFightState
{
	public const int State_Plot1 = 1;
	public const int State_Stick_Info = 2;
	public const int State_Plot2 = 3;
	public const int State_Attack_Info = 4;
	public const int State_Plot3 = 5;
	public const int State_Skill_Info = 6;
	public const int State_Magic_Info = 7;
	public const int State_Plot4 = 8;
	public const int State_Hp_Info = 9;
	public const int State_Plot5 = 10;
	public const int State_Change_Info = 11;
	public const int State_Plot6 = 12;
	public const int State_Kill_Info = 13;
	public const int State_Plot7 = 14;

}

/// <summary>
/// Plot5 is 7 and Vip_Info is 8, so by value the order is Plot4, Plot5, Vip_Info, whatever the
/// declaration order.
/// </summary>
public class SecondFightState
{
	public const int State_Plot1 = 1;
	public const int State_Plot2 = 2;
	public const int State_Equip_Info_Step_1 = 3;
	public const int State_Equip_Info_Step_2 = 4;
	public const int State_Plot3 = 5;
	public const int State_Plot4 = 6;
	public const int State_Vip_Info = 8;
	public const int State_Plot5 = 7;
}

/// <summary>
/// Per-frame driver for UserGuideController. Each Update runs the UI-search slot first and the
/// fight slot second. Each slot holds one callback; setting a slot replaces its callback and
/// deleting clears it.
/// </summary>
public class UserGuideCheckStep : IMonoBase
{
	public int State;
	public VoidDelegate mUpdateDelegate;
	public VoidDelegate mFightUpdate;
	float Delay = 0.1f;
	
	public UserGuideCheckStep()
	{
		
	}

	public override void Start ()
	{
		base.Start ();
	}

	public void SetDelegate(VoidDelegate callback)
	{
		mUpdateDelegate = callback;
	}
	
	public void DelDelegate(VoidDelegate callback)
	{
		mUpdateDelegate = null;
	}

	public void SetFightDelegate(VoidDelegate callback)
	{
		mFightUpdate = callback;
	}
	
	public void DelFightDelegate(VoidDelegate callback)
	{
		mFightUpdate = null;
	}

	public override void Update ()
	{
		base.Update ();
		if (mUpdateDelegate != null) {
			mUpdateDelegate();
		}

		if (mFightUpdate != null) {
			mFightUpdate();
		}
	}

	/// <summary>
	/// Advances the guide one position from outside through SetSpecialIndex, which accepts only the
	/// current step or the next one.
	/// </summary>
	public void OnContinueUserGuide()
	{
		if (UserGuideController.getInstance() != null) {
			int step = UserGuideController.getInstance ().GetStep ();
			int index = UserGuideController.getInstance ().GetCurIndex ();
			// Moves to the next index, or to index 1 of the next step when none is configured.
			UserGuideStepData data = ConfigManager.Instance.UserGuideClasee.GetIndexData (step ,index +1);
			if (data == null) {
				UserGuideController.getInstance ().SetSpecialIndex (step + 1,1);
			} else {
				UserGuideController.getInstance ().SetSpecialIndex (step,index+1);
			}
		}
		
	}
}
