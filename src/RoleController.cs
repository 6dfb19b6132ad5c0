/*
 * Drives one fighting character's state machine. Callers send Command codes through SendCommand;
 * each SetCommand* method checks mState against its own block list, then plays a clip, sets mState
 * and mCommand, and edits the mCommands queue. Animation frame events (the DamageCheck, ToStand
 * and Complete methods) move the combo forward, release damage through DamageController and bring
 * the character back to standing. Update moves the character only while the current command is a
 * move, and calls SetCommandDie every frame once an initialised HP is 0 or less. SetRoleType needs
 * the Animation that Awake fetches, so it has to run after Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;

public class RoleController : MonoBehaviour {
    /// <summary>
    /// Current state as a Command code. GetState reports CMD_Die instead once HP has been set to 0
    /// or less, even before this field is updated.
    /// </summary>
    private int mState = Command.CMD_None;
    /// <summary>
    /// Stays TypeNpc until SetRoleType runs, so NPC rules (no trails, single attack step,
    /// unblockable hits) apply by default.
    /// </summary>
    private int mRoleType = FightModelType.TypeNpc;

    //指令属性
    private List<int> mCommands;    //指令
    /// <summary>
    /// mCommand holds state codes as well as command codes, all of them Command's CMD_* values,
    /// which keep distinct numbers for the comparisons below to work.
    /// </summary>
    private int mCommand = Command.CMD_None;      //指令
    /// <summary>
    /// Current move speed. SetCommandMove(vec) eases it toward mSpeedMax, and the stand, stop,
    /// pause, resume, stand-up and death transitions reset it to 0.
    /// </summary>
    private float mSpeed = 0.0f;

    private Animation mAnim;
    private AnimationClip mClip;

    /// <summary>
    /// Distance per frame at a 60 fps target. Awake sets it to 0.075, SetSpeed replaces it, and
    /// ChangeSpeed scales it.
    /// </summary>
    private float mSpeedMax = 0.5f;
    /// <summary>
    /// Last move direction from SetCommandMove. Update both moves the character along it and turns
    /// the character to face it.
    /// </summary>
    private Vector3 mMoveVec = Vector3.zero;

    private int mId;
    private int mCurrentHp;
    /// <summary>
    /// False until the first SetHp call, so a fresh character whose mCurrentHp is still 0 is not
    /// treated as dead.
    /// </summary>
    private bool mHpInited = false;

    /// <summary>
    /// Null for types other than role, baby and boss. StartTrail and StopTrail do nothing while it
    /// is null.
    /// </summary>
    private List<GameObject> mTrail = null;

    private string mAttackSound1 = string.Empty;
    private string mAttackSound2 = string.Empty;
    private string mAttackSound3 = string.Empty;
    private string mBeAttackSound = string.Empty;

    /// <summary>
    /// Weapon transforms assigned in the inspector. For role, baby and boss types, each one needs a
    /// child named "tail": FindChild returns null without it, and reading .gameObject then throws.
    /// </summary>
    public Transform[] mWuqi;
    /// <summary>
    /// Below 5, the first attack step releases damage through DamageController. At 5 or more,
    /// Attack1DamageCheck calls FarAttackCallBack instead.
    /// </summary>
    private float mAttackDistance = 3f;
    /// <summary>
    /// Number of attack presses that IAttackCommand still has to send, one every 0.25 seconds.
    /// </summary>
    private int mPressedIndex;

    void Awake() {
        mCommands = new List<int>();
        mAnim = GetComponent<Animation>();

        // Attack4 support is detected once, from the clip set. It decides whether the combo ends
        // at attack4 or at attack3.
        if (mAnim.GetClip("attack4") != null) {
            mHasAttack4 = true;
        }
		
        //初始化对象速度
        mSpeedMax = 0.075f;

        mDiePlayed = false;

        // Needs a SkinnedMeshRenderer on this object or a child. Reading .material gives that
        // renderer its own material instance, so the shader values set here affect only this
        // character.
        mMat = GetComponentInChildren<SkinnedMeshRenderer>().material;
        // 0.4 is the normal look. ShowHightLight raises it to 1, and DelayResumeHightLight puts it
        // back to 0.4.
        mMat.SetFloat("_Factor",0.4f);
        mMat.SetFloat("_H", mH);
        mMat.SetFloat("_S", mS);
        mMat.SetFloat("_V", mV);
    }

    /// <summary>
    /// FarAttackCallBack replaces melee damage for long-range attackers. PlaySkillCallBack fires
    /// only from ForcePlaySkill.
    /// </summary>
    VoidDelegate FarAttackCallBack;
    VoidDelegate PlaySkillCallBack;
    public void SetAttackCallBack(VoidDelegate _callback,VoidDelegate _playSkillCallBack) {
        FarAttackCallBack = _callback;
        PlaySkillCallBack = _playSkillCallBack;
    }

    Transform mYan;

    #region HSV Color
    Material mMat;
    float mH;
    float mS = 1f;
    float mV = 1f;
    /// <summary>
    /// May run before Awake: the values are stored and Awake pushes them to the material. After
    /// Awake they are applied at once.
    /// </summary>
    public void SetHSV(float h,float s,float v) {
        mH = h;
        mS = s;
        mV = v;
        if (mMat != null) {
            mMat.SetFloat("_H", mH);
            mMat.SetFloat("_S", mS);
            mMat.SetFloat("_V", mV);
        }
    }

    /// <summary>
    /// Length of one highlight flash, in seconds.
    /// </summary>
    float mHightLightTime = 0.1f;
    bool mHightLighting = false;
    public void ShowHightLight() {
        // A flash already in progress is neither restarted nor extended, so several hits within
        // 0.1 s produce one flash.
        if (mHightLighting) {
            return;
        }
        mMat.SetFloat("_Factor", 1f);
        mHightLighting = true;

        // On an inactive object the coroutine cannot start; OnEnable starts it when the object is
        // active again.
        if (!this.gameObject.activeSelf)
            return;
        StartCoroutine(DelayResumeHightLight());
    }

    /// <summary>
    /// If the object is disabled during the wait, this coroutine is dropped, and OnEnable later
    /// starts a new one with a full 0.1 s wait.
    /// </summary>
    IEnumerator DelayResumeHightLight() {
        yield return new WaitForSeconds(mHightLightTime);
        mHightLighting = false;
        mMat.SetFloat("_Factor", 0.4f);
    }

    // Deactivating the object stops the coroutine, so a flash still on resumes here.
    void OnEnable() {
        if (mHightLighting) {
            StartCoroutine(DelayResumeHightLight());
        }
    }
    #endregion
    
    bool mHasAttack4;

    public void SetAttackDistance(float _dis) {
        mAttackDistance = _dis;
    }

    /// <summary>
    /// Divides the integer by 100; for example, 8 gives 0.08 units per frame. This replaces any
    /// scaling ChangeSpeed has applied.
    /// </summary>
    public void SetSpeed(int speed) {
        mSpeedMax = speed / 100f;
    }

    private bool mSuperSpeed = false;
    public void SetSuperSpeed(bool _bool) {
        // Repeating the current value does nothing, so clip speeds change only on a real switch.
        if (mSuperSpeed == _bool) {
            return;
        }

        mSuperSpeed = _bool;

        // Turning super speed on changes clips only for a boss, which gets 1.2. Turning it off
        // sets 0.9 on the clips of any role type.
        if (mSuperSpeed)
        {
            if (mRoleType == FightModelType.TypeBoss)
            {
                SetClipSpeed(1.2f, mRoleType);
            }
        }else{
            SetClipSpeed(0.9f, mRoleType);
        }
    }

    /// <summary>
    /// A factor above 1 multiplies the current maximum, so two calls with 2 take 0.075 to 0.3. Any
    /// factor of 1 or less resets to 0.075 instead of scaling down. Either way, the run clip's
    /// playback speed is set to the factor.
    /// </summary>
    public void ChangeSpeed(float speed) {
        if (speed > 1f) {
            mSpeedMax *= speed;
        } else {
            mSpeedMax = 0.075f;
        }

        if (mAnim.GetClip("run") != null) {
            mAnim["run"].speed = speed;
        }
    }

    /// <summary>
    /// Every caller passes mRoleType, so the type check always passes and every listed clip that
    /// exists gets the speed. Clips the Animation lacks are skipped.
    /// </summary>
    private void SetClipSpeed(float speed,int roleType) {
        string[] mClipNames = { "stand", "run", "skill", "attack1", "attack2", "attack3", "standup", "die", "damage1", "damage2", "damage3" };
        for (int i = 0; i < mClipNames.Length; ++i) {
            if (mAnim.GetClip(mClipNames[i]) != null && mRoleType == roleType) { 
                mAnim[mClipNames[i]].speed = speed;
            }
        }
    }

    /// <summary>
    /// Works out death from HP, so callers see CMD_Die in the same frame SetHp drops to 0, before
    /// Update runs the die transition.
    /// </summary>
    public int GetState() {
        if (mHpInited && mCurrentHp <= 0) {
            return Command.CMD_Die;
        }
        return mState;
    }

    public int GetRoleType() {
        return mRoleType;
    }

    /// <summary>
    /// 设置攻击音效
    /// </summary>
    /// <param name="s1"></param>
    /// <param name="s2"></param>
    /// <param name="s3"></param>
    public void SetSound(string s1, string s2, string s3,string bs) {
        // An empty string means no sound. Every place that plays these sounds compares against
        // string.Empty first.
        mAttackSound1 = s1;
        mAttackSound2 = s2;
        mAttackSound3 = s3;
        mBeAttackSound = bs;
    }

    /// <summary>
    /// 设置角色类型（玩家，NPC,敌人,或玩家召唤兽)
    /// </summary>
    /// <param name="type"></param>
    public void SetRoleType(int type) {
        mRoleType = type;
        // Requires a DamageController on the same object, which receives the type as well.
        GetComponent<DamageController>().SetRoleType(type);

        // Only role, baby and boss types get weapon trails and the attack-repeat loop. Each call
        // for one of these types starts one more IAttackCommand loop.
        if (mRoleType == FightModelType.TypeRole || mRoleType == FightModelType.TypeBaby || mRoleType == FightModelType.TypeBoss) {
            mTrail = new List<GameObject>();
            for (int i = 0; i < mWuqi.Length; ++i) {
                mTrail.Add(mWuqi[i].FindChild("tail").gameObject);
            }
            StartCoroutine(IAttackCommand());
        }

        // Role, NPC and baby clips play at 1.25, and bosses at 0.9. Other types keep their clip
        // speeds.
        if (mRoleType == FightModelType.TypeRole || mRoleType == FightModelType.TypeNpc|| mRoleType == FightModelType.TypeBaby) {
            SetClipSpeed(1.25f, mRoleType);
        } else if(mRoleType == FightModelType.TypeBoss) {
            SetClipSpeed(0.9f, mRoleType);
        }
    }

    /// <summary>
    /// Sends one attack through CommandManager for each pending press, waiting 0.25 s and then one
    /// frame between them, so each press can join the combo queue. When no presses are pending, it
    /// clears the pressed flag every frame. The loop never exits on its own; it stops only when the
    /// object's coroutines stop.
    /// </summary>
    IEnumerator IAttackCommand() {
        while (true) {
            if (mPressedIndex > 0) {
                CommandManager.GetInstance().SendCommand(Command.CMD_Attack);
                mPressedIndex--;

                yield return new WaitForSeconds(0.25f);
            } else {
                CommandManager.GetInstance().SetAttackPressed(false);
            }
            yield return null;
        }
    }

    public int GetId() {
        return mId;
    }
    public void SetId(int id) {
        mId = id;
    }

    /// <summary>
    /// 设置 hp
    /// </summary>
    /// <param name="hp"></param>
    public void SetHp(int hp) {
        // Stores any value, including negatives. From the first call on, Update treats 0 or less
        // as death.
        mCurrentHp = hp;

        if(!mHpInited){
            mHpInited = true;
        }
    }

    #region 指令发送接口

    /// <summary>
    /// send command
    /// </summary>
    /// <param name="cmd"></param>
    public void SendCommand(int cmd) {
        // CMD_Stop is accepted but does nothing, as are codes with no case. To put the character
        // in the stop state, call SetCommandStop directly.
        switch (cmd) {
            case Command.CMD_None:
                mCommand = Command.CMD_None;
                mCommands.Clear();
                SetCommandNone();
                break;
            case Command.CMD_Attack:
                SetCommandAttack();
                break;
            case Command.CMD_StopMove:
                SetCommandStopMove();
                break;
            case Command.CMD_BeAttack:
                SetCommandBeAttack();
                break;
            case Command.CMD_BeAttackBack:
                SetCommandBeAttackBack();
                break;
            case Command.CMD_BeAttackFly:
                SetCommandBeAttackFly();
                break;
            case Command.CMD_Stop://冲锋特殊设置
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// send command
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="param"></param>
    public void SendCommand(int cmd, int param) {
        // Only CMD_Skill takes an int parameter; any other code is ignored.
        switch (cmd) {
            case Command.CMD_Skill:
                SetCommandSkill(param);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// send command
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="vec"></param>
    public void SendCommand(int cmd, Vector3 vec) {
        // Only CMD_Move takes a vector. It has to keep arriving, because each call nudges mSpeed
        // upward.
        switch (cmd) {
            case Command.CMD_Move:
                SetCommandMove(vec);
                break;
            default:
                break;
        }
    }
    #endregion


    #region set Command state
    /// <summary>
    /// 设置指令和状态：无指令状态
    /// </summary>
    public void SetCommandNone() {
        // Also clears mDiePlayed, so a later death plays the die clip again. Models without a
        // stand clip fall back to run.
        mCommands.Clear();
        mDiePlayed = false;
        mState = Command.CMD_None;
        //指令设置为-1
        mCommand = Command.CMD_None;

        if (mAnim.GetClip("stand") != null) {
            mAnim.Play("stand");
            mClip = mAnim.GetClip("stand");
        }
        else if (mAnim.GetClip("run") != null) {
            mAnim.Play("run");
            mClip = mAnim.GetClip("run");
        }

        StopTrail();

        mSpeed = 0.0f;
    }

    /// <summary>
    /// 设置指令和状态:停止无限移动
    /// </summary>
    public void SetCommandStop() {
        // CMD_Stop blocks attacks, moves, skills, fly hits and, for role, boss and baby types,
        // every hit, until SetCommandNone or another reset runs. Unlike SetCommandNone, there is
        // no run fallback when the stand clip is missing.
        mCommands.Clear();
        mState = Command.CMD_Stop;
        mCommand = Command.CMD_None;

        if (mAnim.GetClip("stand") != null) {
            mAnim.Play("stand");
            mClip = mAnim.GetClip("stand");
        }

        StopTrail();
        mSpeed = 0.0f;
    }

    /// <summary>
    /// 游戏暂停时设置角色停止运动
    /// </summary>
    public void SetCommandPause(){
        mCommands.Clear();
        mDiePlayed = false;
        mState = Command.CMD_None;
        mCommand = Command.CMD_None;

        if(mAnim.GetClip("stand") != null) {
            mAnim.Play("stand");
        }else if(mAnim.GetClip("run") != null) {
            mAnim.Play("run");
        }

        StopTrail();
        mSpeed = 0.0f;
        // Saves the agent speed before zeroing it, so SetCommandResume can restore it. Pausing
        // twice saves 0, and resume then restores 0.
        mNavSpeed = transform.GetComponent<NavMeshAgent>().speed;
        transform.GetComponent<NavMeshAgent>().speed = 0.0F;
    }

    private float mNavSpeed;
    /// <summary>
    /// 关闭NavMesh
    /// </summary>
    public void SetNaveMeshDisable() {
        // Only NPC and boss agents are stopped; other types are left as they are.
        if (mRoleType == FightModelType.TypeNpc || mRoleType == FightModelType.TypeBoss)
        {
            GetComponent<NavMeshAgent>().Stop();
        }
    }

    /// <summary>
    /// 游戏恢复时解除角色停止运动状态
    /// </summary>
    public void SetCommandResume() {
        mCommands.Clear();
        mDiePlayed = false;
        mState = Command.CMD_None;
        mCommand = Command.CMD_None;

        if (mAnim.GetClip("stand") != null) {
            mAnim.Play("stand");
        } else if (mAnim.GetClip("run") != null) {
            mAnim.Play("run");
        }

        StopTrail();
        mSpeed = 0.0f;
        transform.GetComponent<NavMeshAgent>().speed = mNavSpeed;
    }

    /// <summary>
    /// 设置起身指令
    /// </summary>
    private void SetCommandStandUp() {
        // Requires a standup clip, because it is played without the GetClip check the other
        // transitions use.
        mCommands.Clear();
        mState = Command.CMD_StandUp;
        mCommand = Command.CMD_StandUp;

        mAnim.Play("standup");
        mClip = mAnim.GetClip("standup");
        StopTrail();
        mSpeed = 0.0f; 
    }

    //Boss被打倒后死亡
    bool mBossDieComplete = false;

    /// <summary>
    /// Stops Update's per-frame SetCommandDie calls from restarting the die clip. mBossDieComplete,
    /// just above, is set by DieComplete for bosses only, and once it is true every later
    /// SetCommandDie returns at once.
    /// </summary>
    private bool mDiePlayed = false;
    /// <summary>
    /// 设置指令和状态： 死亡
    /// </summary>
    public void SetCommandDie() {
        if (mBossDieComplete) {
            return;
        }

        // While mState is CMD_BeAttackFly, death is put off. Update retries every frame, so death
        // goes through as soon as the state changes, for example through a SetState frame event.
        bool isBlock = false;
        if (mState == Command.CMD_BeAttackFly) {
            isBlock = true;
        }

        if (isBlock) {
            return;
        }

        // NPCs lose their NavMeshAgent here, so later code on this object that reads the agent
        // finds none.
        if (mRoleType == FightModelType.TypeNpc) {
            Destroy(GetComponent<NavMeshAgent>());
        }
        StopTrail();
        mCommands.Clear();

        // A model without a die clip skips the animation and calls DieComplete directly.
        if(mAnim.GetClip("die") != null) {
            if (!mDiePlayed) {
                mAnim.Play("die");
                mClip = mAnim.GetClip("die");
                mDiePlayed = true;
            }
        }else{
            DieComplete();
        }

        mState = Command.CMD_Die;
        mCommand = Command.CMD_Die;
        mSpeed = 0.0f;
    }

    /// <summary>
    /// 设置指令和状态： 攻击
    /// </summary>
    private void SetCommandAttack() {
        // isChecked is true while the last combo step is playing (attack4 when the model has it,
        // otherwise attack3), and it blocks further presses until that step ends.
        bool isBlock = false;
        bool isChecked = false;
        if (mHasAttack4) {
            if (mState == Command.CMD_Attack4){
                isChecked = true;
            }
        }else{
            if (mState == Command.CMD_Attack3) {
                isChecked = true;
            }
        }
        if (mState == Command.CMD_Skill ||
            mState == Command.CMD_Stop ||
            mState == Command.CMD_BeAttackFly ||
            mState == Command.CMD_StandUp||
            isChecked||
            mState == Command.CMD_Die) 
        {
            isBlock = true;
        }
        if (isBlock) {
            return;
        }

        // A queued final step blocks as well, so presses made after the full combo is queued are
        // dropped.
        if (!mHasAttack4)
        {
            if (mCommands.Contains((Command.CMD_Attack3)))
            {
                return;
            }
        }
        else {
            if (mCommands.Contains((Command.CMD_Attack4))) {
                return;
            }
        }
        // NPCs get only the first step: while attack1 is queued, further attack commands are
        // ignored.
        if (mRoleType == FightModelType.TypeNpc) {
            if (mCommands.Contains((Command.CMD_Attack1)))
            {
                return;
            }
        }

        if (!isBlock) {
            // Without joystick input, the character turns toward the nearest enemy on the ground
            // plane. A zero direction, with the enemy at the same spot, leaves the facing
            // unchanged.
            if (!CommandManager.GetInstance().GetJoyStickDown()) {
                Transform _trans = RoleManager.Instance.GetNeastEnemy();
                if (_trans != null)
                {
                    Vector3 _dir = _trans.localPosition - this.transform.localPosition;
                    _dir.y = 0;
                    _dir.Normalize();
                    if (_dir != Vector3.zero)
                    {
                        this.transform.forward = _dir;
                    }
                }
            }

            // Starting an attack drops any queued move.
            if (mCommands.Contains(Command.CMD_Move)) {
                mCommands.Remove(Command.CMD_Move);
            }

            // Only the first press plays at once, with a 0.4 unit lunge over 0.2 seconds. Later
            // presses just queue attack 2, 3 and 4, which the frame events play in order; a step
            // leaves the queue when the next one starts, so each check also looks at later steps.
            if (!mCommands.Contains(Command.CMD_Attack1) && !mCommands.Contains(Command.CMD_Attack2) && !mCommands.Contains(Command.CMD_Attack3))
            {
                mCommands.Add(Command.CMD_Attack1);
                mAnim.Play("attack1");
                mClip = mAnim.GetClip("attack1");

                GetComponent<DamageController>().Clear();
                if (mAttackSound1 != string.Empty) {
                    FightSoundManager.Instance.PlaySound(mAttackSound1);
                }

                StartTrail();
                mCommand = Command.CMD_Attack1;
                mState = Command.CMD_Attack1;

                // Lunges grow with each step: 0.4 here, 0.8 in attack2, 2.4 in attack3 (1.5 when
                // attack4 follows), and 2.4 in attack4. Each takes 0.2 s with an ease-in.
                Vector3 _endPos = transform.position + 0.4f * transform.forward;
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.2, "position", _endPos, "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInSine));
            }
            else if (!mCommands.Contains(Command.CMD_Attack2) && !mCommands.Contains(Command.CMD_Attack3))
            {
                // Trace with attack4 and four quick presses: press 1 plays attack1 with the queue
                // [1]; press 2 makes [1,2]; press 3 makes [1,2,3]; press 4 makes [1,2,3,4].
                // Attack1ToStand then removes 1 and plays attack2, and so on.
                mCommands.Add(Command.CMD_Attack2);
            }
            else if (!mCommands.Contains(Command.CMD_Attack3))
            {
                mCommands.Add(Command.CMD_Attack3);
            }
            else if (mHasAttack4) {
                if (!mCommands.Contains(Command.CMD_Attack4)) {
                    mCommands.Add(Command.CMD_Attack4);
                }
            }
        }
    }

    //拖尾效果
    void StartTrail() {
        // Trails emit only when the effect setting is FIRE or ICE, but StopTrail switches them off
        // whatever the setting.
        if (IHelp.GetEffect() == (int)Effect.FIRE || IHelp.GetEffect() == (int)Effect.ICE) {
            if (mTrail != null) {
                for (int i = 0; i < mTrail.Count; ++i) {
                    mTrail[i].GetComponent<Trail>().Emit = true;
                }
            }
        }
    }

    void StopTrail() {
        if (mTrail != null) {
            for (int i = 0; i < mTrail.Count; ++i) {
                mTrail[i].GetComponent<Trail>().Emit = false;
            }
        }
    }

    /// <summary>
    /// Called only from Attack1ToStand. No sound plays here; attack2's sound plays on its damage
    /// frame instead.
    /// </summary>
    private void PlayAttack2() {
        mAnim.Play("attack2");
        mClip = mAnim.GetClip("attack2");

        GetComponent<DamageController>().Clear();
        StartTrail();
        mCommand = Command.CMD_Attack2;
        mState = Command.CMD_Attack2;

        Vector3 _endPos = transform.position + 0.8f * transform.forward;
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.2, "position", _endPos, "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInSine));
    }

    private void PlayAttack3() {
        mAnim.Play("attack3");
        mClip = mAnim.GetClip("attack3");

        GetComponent<DamageController>().Clear();
        if (mAttackSound3 != string.Empty) {
            FightSoundManager.Instance.PlaySound(mAttackSound3);
        }

        StartTrail();
        mCommand = Command.CMD_Attack3;
        mState = Command.CMD_Attack3;

        Vector3 _endPos = transform.position + 2.4f * transform.forward;
        if (mHasAttack4)
        {
            _endPos = transform.position + 1.5f * transform.forward;
        }

        // With a boss ahead, only the lunge is skipped. The clip, state and trail still start, and
        // the character stays in place.
        if (RoleManager.Instance.HasBossForward(transform)) {
            return;
        }

        iTween.MoveTo(gameObject, iTween.Hash("time", 0.2, "position", _endPos, "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInSine));
    }

    private void PlayAttack4() {
        mAnim.Play("attack4");
        mClip = mAnim.GetClip("attack4");

        GetComponent<DamageController>().Clear();
        // Attack4 reuses the third attack sound.
        if (mAttackSound3 != string.Empty) {
            FightSoundManager.Instance.PlaySound(mAttackSound3);
        }

        StartTrail();
        mCommand = Command.CMD_Attack4;
        mState = Command.CMD_Attack4;

        Vector3 _endPos = transform.position + 2.4f * transform.forward;

        if (RoleManager.Instance.HasBossForward(transform)) {
            return;
        }

        iTween.MoveTo(gameObject, iTween.Hash("time", 0.2, "position", _endPos, "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInSine));
    }

    /// <summary>
    /// 设置指令和状态： 移动
    /// </summary>
    public void SetCommandMove() {
        // Public form without a vector. It starts the run clip but leaves mMoveVec and mSpeed as
        // they are, so Update moves the character only if an earlier call left mSpeed above 0. The
        // block list covers death, skill, stop, every attack step, every hit reaction and
        // stand-up.
        bool isBlock = false;
        if (mState == Command.CMD_Die ||
            mState == Command.CMD_Skill ||
            mState == Command.CMD_Stop ||
            mState == Command.CMD_Attack1 ||
            mState == Command.CMD_Attack2 ||
            mState == Command.CMD_Attack3 ||
            mState == Command.CMD_Attack4 ||
            mState == Command.CMD_BeAttack ||
            mState == Command.CMD_BeAttackBack ||
            mState == Command.CMD_BeAttackFly||
            mState == Command.CMD_StandUp
            ) {
            isBlock = true;
        }

        if (isBlock) {
            return;
        }

        StopTrail();

        if (!mCommands.Contains(Command.CMD_Move)) {
            mCommands.Add(Command.CMD_Move);
        }

        mAnim.Play("run");
        mClip = mAnim.GetClip("run");
        mState = Command.CMD_Move;
        mCommand = Command.CMD_Move;
    }

    /// <summary>
    /// 设置指令和状态： 移动
    /// </summary>
    /// <param name="vec"></param>
    private void SetCommandMove(Vector3 vec) {
        bool isBlock = false;
        if (mState == Command.CMD_Die ||
            mState == Command.CMD_Skill ||
            mState == Command.CMD_Stop ||
            mState == Command.CMD_Attack1 ||
            mState == Command.CMD_Attack2 ||
            mState == Command.CMD_Attack3 ||
            mState == Command.CMD_Attack4 ||
            mState == Command.CMD_BeAttack ||
            mState == Command.CMD_BeAttackBack ||
            mState == Command.CMD_BeAttackFly||
            mState == Command.CMD_StandUp
            ) {
            isBlock = true;
        }
        if (isBlock) {
            return;
        }

        StopTrail();
        mMoveVec = vec;
        // Each move command nudges mSpeed toward mSpeedMax with factor 0.005. Nothing else ramps
        // it, so acceleration depends on how often move commands are sent.
        if (mSpeed < mSpeedMax) {
            mSpeed = LTool.Lerp(mSpeed, mSpeedMax, 0.005f);
        }
        // The queue entry, clip and state change only when movement starts. Later move commands
        // only update the direction and speed.
        if (mCommand != Command.CMD_Move)
        {
            mCommands.Add(Command.CMD_Move);
            mAnim.Play("run");
            mClip = mAnim.GetClip("run");
            mState = Command.CMD_Move;
            mCommand = Command.CMD_Move;
        }
    }

    /// <summary>
    /// 设置指令和状态： 停止移动
    /// </summary>
    private void SetCommandStopMove() {
        // Uses the same block list as moving, so a stop sent during an attack or a hit leaves the
        // queue alone. The frame events of that clip bring the character back to standing.
        bool isBlock = false;
        if (mState == Command.CMD_Die ||
            mState == Command.CMD_Skill ||
            mState == Command.CMD_Stop ||
            mState == Command.CMD_Attack1 ||
            mState == Command.CMD_Attack2 ||
            mState == Command.CMD_Attack3 ||
            mState == Command.CMD_Attack4 ||
            mState == Command.CMD_BeAttack ||
            mState == Command.CMD_BeAttackBack ||
            mState == Command.CMD_BeAttackFly||
            mState == Command.CMD_StandUp
            )
        {
            isBlock = true;
        }

        if (isBlock)
        {
            return;
        }

        StopTrail();

        mState = Command.CMD_None;
        mCommands.Clear();
        mCommand = Command.CMD_None;

        if (mAnim.GetClip("stand") != null) {
            mAnim.Play("stand");
            mClip = mAnim.GetClip("stand");
        }

        mSpeed = 0.0f;
    }

    /// <summary>
    /// 设置指令和状态： 使用技能
    /// 技能可以通过指令打断，也可以通过动作文件监听释放打断
    /// 通过打断恢复
    /// </summary>
    private void SetCommandSkill(int skillIndex) {
        // Skills can cut into any attack step and a plain hit (CMD_BeAttack). Knock-back, fly,
        // stop, death and stand-up block them.
        bool isBlock = false;
        if (mState == Command.CMD_Stop ||
            mState == Command.CMD_BeAttackBack ||
            mState == Command.CMD_BeAttackFly||
            mState == Command.CMD_Die ||
            mState == Command.CMD_StandUp
            )
        {
            isBlock = true;
        }

        if (isBlock)
        {
            return;
        }

        StopTrail();
        mCommands.Clear();
        mCommands.Add(Command.CMD_Skill);

        PlaySkill(skillIndex);

        mState = Command.CMD_Skill;
        mCommand = Command.CMD_Skill;
    }

    /// <summary>
    /// Skips every block check. It is the only path that fires PlaySkillCallBack.
    /// </summary>
    public void ForcePlaySkill() {
        mCommands.Clear();
        mCommands.Add(Command.CMD_Skill);

        PlaySkill(0);
        mState = Command.CMD_Skill;
        mCommand = Command.CMD_Skill;

        if (PlaySkillCallBack != null) {
            PlaySkillCallBack.Invoke();
        }
    }

    private void PlaySkill(int index) {
        mAnim.Play("skill");
        mClip = mAnim.GetClip("skill");
    }

    private void SetCommandBeAttack() {
        bool isBlock = false;

        // Only role, boss and baby types are ever blocked. Any other type, NPCs included, takes
        // every plain hit and restarts damage1 from any state.
        if (mRoleType == FightModelType.TypeRole || mRoleType == FightModelType.TypeBoss || mRoleType == FightModelType.TypeBaby) {
            if (mState == Command.CMD_Skill ||
                mState == Command.CMD_Stop ||
                mState == Command.CMD_Attack1 ||
                mState == Command.CMD_Attack2 ||
                mState == Command.CMD_Attack3 ||
                mState == Command.CMD_Attack4 ||
                mState == Command.CMD_BeAttack ||
                mState == Command.CMD_BeAttackBack ||
                mState == Command.CMD_BeAttackFly||
                mState == Command.CMD_StandUp||
                mState == Command.CMD_Die
                ) {
                isBlock = true;
            }
        } else {
            isBlock = false;
        }

        // The hit sound plays before the block check, so blocked hits are still heard.
        if (mBeAttackSound != string.Empty) {
            FightSoundManager.Instance.PlaySound(mBeAttackSound);
        }

        if (isBlock) {
            return;
        }

        StopTrail();

        mCommands.Clear();
        mCommands.Add(Command.CMD_BeAttack);
        mCommand = Command.CMD_BeAttack;

        if(mAnim.GetClip("damage1") != null) {
            mAnim.Play("damage1");
            mClip = mAnim.GetClip("damage1"); 
        }

        mState = Command.CMD_BeAttack;
    }

    
    private void SetCommandBeAttackBack() {
        bool isBlock = false;

        if (mRoleType == FightModelType.TypeRole || mRoleType == FightModelType.TypeBoss || mRoleType == FightModelType.TypeBaby) {
            // This block list differs from the plain hit's: attack1 and CMD_BeAttack do not block,
            // so a knock-back can cut into the first combo step or a damage1 reaction.
            if (mState == Command.CMD_Skill ||
                mState == Command.CMD_Stop ||
                mState == Command.CMD_Attack2 ||
                mState == Command.CMD_Attack3 ||
                mState == Command.CMD_Attack4 ||
                mState == Command.CMD_BeAttackBack ||
                mState == Command.CMD_BeAttackFly||
                mState == Command.CMD_StandUp||
                mState == Command.CMD_Die
                ) {
                isBlock = true;
            }
        } else {
            isBlock = false;
        }

        if (mBeAttackSound != string.Empty) {
            FightSoundManager.Instance.PlaySound(mBeAttackSound);
        }

        if (isBlock) {
            return;
        }

        StopTrail();
        mCommands.Clear();
        mCommands.Add(Command.CMD_BeAttackBack);

        if(mAnim.GetClip("damage2") != null) {
            mAnim.Play("damage2");
            mClip = mAnim.GetClip("damage2"); 
        }

        mState = Command.CMD_BeAttackBack;
        mCommand = Command.CMD_BeAttackBack;
    }

    /// <summary>
    /// 飞起来的打击
    /// </summary>
    private void SetCommandBeAttackFly() {
        bool isBlock = false;

        // Fly hits ignore the role type and are blocked only by skill, stop and death. They cut
        // into attacks, other hit reactions, stand-up and an earlier fly, whose damage3 clip
        // restarts.
        if (mState == Command.CMD_Skill ||
            mState == Command.CMD_Stop ||
            mState == Command.CMD_Die
            ) {
            isBlock = true;
        } else {
            isBlock = false;
        }

        if (mBeAttackSound != string.Empty) {
            FightSoundManager.Instance.PlaySound(mBeAttackSound);
        }

        if (isBlock) {
            return;
        }

        StopTrail();
        mCommands.Clear();
        mCommands.Add(Command.CMD_BeAttackFly);

        if (mAnim.GetClip("damage3") != null) {
            mAnim.Play("damage3");
            mClip = mAnim.GetClip("damage3");
        }

        mState = Command.CMD_BeAttackFly;
        mCommand = Command.CMD_BeAttackFly;
    }
    #endregion

    #region 动作帧事件

    /// <summary>
    /// 第一段攻击打击帧
    /// </summary>
    public void Attack1DamageCheck() {
        // The 5-unit threshold is fixed. When no callback is set, far attackers deal no damage on
        // this frame.
        if (mAttackDistance < 5f) {
            GetComponent<DamageController>().ReleaseDamageList(1);
        } else {
            if (FarAttackCallBack != null) {
                FarAttackCallBack();
            }
        }
    }

    /// <summary>
    /// 第一段动画结束，下一段或回到无指令状态
    /// </summary>
    public void Attack1ToStand() {
        // Removes its own step, then plays attack2 only if attack2 is at the head of the queue. An
        // empty queue returns to standing.
        if (mCommands.Contains(Command.CMD_Attack1)) {
            mCommands.Remove(Command.CMD_Attack1);
        }
        if (mCommands.Count > 0) {
            mCommand = mCommands[0];
            if (mCommand == Command.CMD_Attack2) {
                PlayAttack2();
            }
        }else{
            SetCommandNone();
        }
    }

    /// <summary>
    /// 第一段动画结束
    /// </summary>
    public void Attack1Complete() {
        // Resets unconditionally. If this event fires before Attack1ToStand in the clip, the
        // queued steps are dropped.
        SetCommandNone();
    }

    /// <summary>
    /// 动画中放置的设置状态效果
    /// </summary>
    /// <param name="state"></param>
    public void SetState(int state) {
        // Lets clip events change mState without touching mCommand or the queue, which changes
        // what the block lists allow partway through a clip.
        mState = state;
    }

    /// <summary>
    /// 第二段攻击打击帧
    /// </summary>
    public void Attack2DamageCheck() {
        // Attack2's sound plays on its hit frame, whereas the sounds of attacks 1 and 3 start with
        // the clip.
        if (mAttackSound2 != string.Empty) {
            FightSoundManager.Instance.PlaySound(mAttackSound2);
        }
        GetComponent<DamageController>().ReleaseDamageList(2);

        CameraController.Instance.Shake("shake1", 0.1f, 1f);
    }

    /// <summary>
    /// 第二段动画结束，下一段或回到无指令状态
    /// </summary>
    public void Attack2ToStand() {
        if (mCommands.Contains(Command.CMD_Attack2)) {
            mCommands.Remove(Command.CMD_Attack2);
        }
        if (mCommands.Count > 0) {
            mCommand = mCommands[0];
            if (mCommand==Command.CMD_Attack3) {
                PlayAttack3();
            }
        }else{
            SetCommandNone();
        }
    }

    /// <summary>
    /// 第二段动画结束
    /// </summary>
    public void Attack2Complete() {
        SetCommandNone();
    }

    /// <summary>
    /// 第三段攻击打击帧
    /// </summary>
    public void Attack3DamageCheck() {
        // Camera shake grows with the step: shake1 at 0.1 and 1 for attack2, shake2 at 0.2 and 2
        // for attacks 3 and 4.
        GetComponent<DamageController>().ReleaseDamageList(3);
        CameraController.Instance.Shake("shake2", 0.2f, 2f);
    }

    /// <summary>
    /// 第三段动画结束，下一段或回到无指令状态
    /// </summary>
    public void Attack3ToStand() {
        if (mCommands.Contains(Command.CMD_Attack3)) {
            mCommands.Remove(Command.CMD_Attack3);
        }
        if (mCommands.Count > 0) {
            mCommand = mCommands[0];
            if (mCommand == Command.CMD_Attack4) {
                PlayAttack4();
            }
        } else {
            SetCommandNone();
        }
    }

    /// <summary>
    /// 第三段动画结束
    /// </summary>
    public void Attack3Complete() {
        SetCommandNone();
    }

    /// <summary>
    /// 第四段攻击打击帧
    /// </summary>
    public void Attack4DamageCheck() {
        // Releases damage list 3 and uses the same shake as attack3.
        GetComponent<DamageController>().ReleaseDamageList(3);
        CameraController.Instance.Shake("shake2", 0.2f, 2f);
    }

    /// <summary>
    /// 第四段动画结束，下一段或回到无指令状态
    /// </summary>
    public void Attack4ToStand() {
        if (mCommands.Contains(Command.CMD_Attack4)) {
            mCommands.Remove(Command.CMD_Attack4);
        }
        // Last step, so nothing follows. A queue that is not empty keeps the current state until
        // another command or reset arrives.
        if (mCommands.Count == 0) {
            SetCommandNone();
        }
    }

    /// <summary>
    /// 第四段动画结束
    /// </summary>
    public void Attack4Complete() {
        SetCommandNone();
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void DieComplete() {
        // Once this runs, a boss's death is final. Other types can still re-enter SetCommandDie.
        if (mRoleType == FightModelType.TypeBoss) {
            mBossDieComplete = true;
        }

        GetComponent<DamageController>().SetDamageDie();
    }

    /// <summary>
    ///被攻击动画播放完
    /// </summary>
    public void BeAttackToStand() {
        // Chooses by HP: a living character returns to standing, otherwise it dies.
        if (mCurrentHp > 0) {
            SetCommandNone();
        } else {
            SetCommandDie();
        }
    }

    /// <summary>
    /// 被攻击动画播放完
    /// </summary>
    public void BeAttackBackToStand() {
        if (mCurrentHp > 0) {
            SetCommandNone();
        } else {
            SetCommandDie();
        }
    }

    /// <summary>
    /// 飞起来被攻击动画播放完起身站立
    /// </summary>
    public void BeAttackFlyToStandUp() {
        // Calls SetDamageDie directly as well, because SetCommandDie returns early while mState is
        // still CMD_BeAttackFly.
        if (mCurrentHp > 0) {
            SetCommandStandUp();
        } else {
            SetCommandDie();
            GetComponent<DamageController>().SetDamageDie();
        }
    }

    /// <summary>
    /// 起身动画播放完
    /// </summary>
    public void StandUpComplete() {
        SetCommandNone();
    }

    /// <summary>
    /// 技能动画结束
    /// </summary>
    public void SkillComplete() {
        SetCommandNone();
    }

    /// <summary>
    /// 脚步音效
    /// </summary>
    public void WalkSound() {
        // Footstep sound and dust only for the player role type.
        if (mRoleType == FightModelType.TypeRole) {
            FightSoundManager.Instance.PlayStaticSound();

            WalkEffect();
        }
    }

    /// <summary>
    /// 受到攻击音效
    /// </summary>
    public void PlayBeAttackSound() {
        if (mBeAttackSound != string.Empty) {
            FightSoundManager.Instance.PlaySound(mBeAttackSound);
        }
    }

    void WalkEffect() {
        string effectResPath = "force/effect/yan";
        // Reuses a pooled dust effect when one exists; otherwise it loads and instantiates the
        // effect and names it with its resource path. Either way, DelayDestroy hands the object
        // back to the pool after 5 s.
        if (ObjectPool.Instance.InPool(effectResPath)) {
            GameObject _obj = ObjectPool.Instance.GetPool(effectResPath);

            _obj.transform.parent = transform.parent;
            _obj.transform.localPosition = transform.localPosition;
            _obj.transform.forward = transform.forward;

            ParticleSystem ps = _obj.GetComponent<ParticleSystem>();
            if (ps != null) {
                // Clear followed by Play restarts a reused particle system from its beginning.
                ps.Clear();
                ps.Play();
            }

            StartCoroutine(DelayDestroy(_obj));
        }else {
            string replacePath = ComTool.GetABNameByPath(effectResPath);
            Object res = IResManager.Instance.GetRes(effectResPath, replacePath);

            GameObject _objChifeng = GameObjectTool.Instantiate(res);
            _objChifeng.transform.parent = transform.parent;
            _objChifeng.transform.localPosition = transform.localPosition;
            _objChifeng.transform.forward = transform.forward;
            _objChifeng.name = effectResPath;

            StartCoroutine(DelayDestroy(_objChifeng));
        }
    }

    /// <summary>
    /// If this character is destroyed or disabled first, the coroutine stops and the effect is not
    /// returned to the pool.
    /// </summary>
    IEnumerator DelayDestroy(GameObject go) {
        yield return new WaitForSeconds(5f);
        ObjectPool.Instance.AddPool(go);
    }

    #endregion

    private Vector3 mOldPos;
    /// <summary>
    /// Entrance drop. The agent is disabled while iTween moves the transform; the character is
    /// lifted 2 units and tweened back to the saved local position over 0.2 s. OnShowTimeComplete
    /// then shakes the camera and turns the agent back on.
    /// </summary>
    public void ShowTime() {
        GetComponent<NavMeshAgent>().enabled = false;

        mOldPos = transform.localPosition;
        transform.localPosition += new Vector3(0f, 2f, 0f);

        iTween.MoveTo(this.gameObject, iTween.Hash(
            "time", 0.2f,
            "islocal", true,
            "position", mOldPos,
            "oncompletetarget", gameObject,
            "oncomplete", "OnShowTimeComplete",
            "easeType", iTween.EaseType.linear));
    }

    void OnShowTimeComplete() {
        CameraController.Instance.Shake("shake1", 2f, 0.5f);
        GetComponent<NavMeshAgent>().enabled = true;
    }

    void FixedUpdate() {
    }

    void Update() {
        // Nothing here runs while paused or after the fight, the death check included.
        if (IHelp.GetGamePause() || IHelp.GetFightOver()) {
            return;
        }

        if (mHpInited && mCurrentHp <= 0) {
            SetCommandDie();
        }

        // Death is checked before this early return, so it still applies to idle characters.
        if (mCommand == Command.CMD_None || mCommands.Count == 0) {
            return;
        }

        if (mCommand == Command.CMD_Move) {
            if (mSpeed > 0) {
                // Scales the step to the target frame rate. At a target of 30 fps the factor is 2,
                // so a speed of 0.075 moves 0.15 units per frame.
                transform.position += mMoveVec * mSpeed * ( 60 / (float)Application.targetFrameRate);
                transform.forward = mMoveVec;
            }
        }
    }

    void OnDestroy() {
        // Drops the callbacks, so this component no longer holds references to their targets.
        FarAttackCallBack = null;
        PlaySkillCallBack = null;
    }
}
