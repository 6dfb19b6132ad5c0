/*
 * Base enemy AI built on AIAgent's seek-mode machine: each frame the active mode body tests
 * distance checks against _targetRole and switches between finding, feint-attacking and running
 * away. Find-enemy steers a NavMeshAgent toward the target and hands over to feint attack once the
 * target is in attack range. Feint attack faces the target and sends attack commands on a timer,
 * choosing a combo or a skill by weighted random ranges. Checks that find no target fill
 * _targetRole with the main player's role and return false that frame, so targeting starts on the
 * next frame.
 */
using System ;
using UnityEngine ;
public class EnemyAIAgent : AIAgent
{
    /// <summary>
    /// Seconds of run-away time before the agent actually backs off; reset to 3 when run-away hands
    /// over to seeking.
    /// </summary>
    private float _delayrun = 3;
    public override void Init(AttackDate attackdata,float seekrange,float safedistance)
    {
        // Only the attack data is kept; seekrange and safedistance are not used here.
        _attackdata = attackdata;
    }

    public override void SetTarget (RoleController ac)
    {
        // Setting the current target again does nothing, while a new target switches straight to
        // find-enemy mode.
        if(_targetRole == ac)
        {
            return ;
        }
        base.SetTarget(ac);
        SetNextSeekMode(Point_AI_SM.FIND_ENEMY);
        ChangeToSeekMode();
    }

    // 是否能够进入追击状态/是否需要进行追击
    public bool CanSeekTarget()
    {
        bool ret = false;
        // Chase range uses squared distance against max(SeekDistance², 25), so it is at least 5
        // units; a dead target, or this role being dead or stopped, gives false.
        if(_targetRole == null)
        {
            _targetRole = CommandManager.GetInstance().GetMainRoleController();
            return ret ;
        }
        if(_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
        {
            return ret ;
        }
        // SeekDistance 8 gives 64, so a target 7 units away (49) is chased.
        if((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SeekDistance*SeekDistance,25))
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret ;
    }

    // 路途中若落后目标一定距离 开启神速
    public bool NeedSuperSpeed()
    {
        // Only role type 2 gets the boost, and it starts when the target is more than √8 ≈ 2.83
        // units away.
        if(_owner.GetRoleType() != 2)
        {
            return false;
        }
        bool ret = false;
        if(_targetRole == null)
        {
            _targetRole = CommandManager.GetInstance().GetMainRoleController();
            return ret;
        }
        if(_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
        {
            return ret ;
        }
        if((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude > 8)
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }
    //是否能够确认攻击目标
    public bool CanAttackTarget()
    {
        bool ret = false;
        if(_targetRole == null)
        {
            _targetRole = CommandManager.GetInstance().GetMainRoleController();
            return false ;
        }
        if(_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
        {
            return ret ;
        }
        // Attack range is at least 1 unit: an attack distance of 1.5 gives 2.25, so the target can
        // be attacked within 1.5 units.
        if((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(GetAttackDistance()*GetAttackDistance() , 1.0f))
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }


    //是否需要安全状态
    public bool CanSafeTarget()
    {
        bool ret = false;
        // Unlike the other checks, this one reads _targetRole without filling it, so a target must
        // already be set; the safe radius is at least √3 ≈ 1.73 units.
        if(_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
        {
            return ret ;
        }
        if((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SafeDistance*SafeDistance,3))
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret ;
    }

    protected void UpdateFaceTarget()
    {
        // Turns to face the target on the ground plane only; a zero direction leaves facing
        // unchanged.
        Vector3 _forward = (_targetRole.transform.localPosition - _owner.transform.localPosition) ;
        _forward.y = 0;
        _forward.Normalize();
        if(_forward != Vector3.zero)
        {
            _owner.transform.forward = _forward ;
        }
    }


    //空状态
    protected override void NoneAction()
    {
        base.NoneAction();
    } 

    //寻找敌对目标过程
    protected override void FindEnemyAction()
    {
        base.FindEnemyAction();
        // _change is cleared here and tested at the end, so only a mode set in between leads to
        // ChangeToSeekMode.
        _change = false;
        // The boost is turned on in both the agent and the owner, and is turned off only when
        // attack range is reached.
        if(NeedSuperSpeed())
        {
            this.SetSuperSpeed();
            _owner.SetSuperSpeed(true);
        }
        //寻路过程 中断循环
        if(CanSeekTarget())
        {
            bool _isCan = false;
            // In any busy state (skill, stop, the attack combo, hit reactions, standing up, dead)
            // the NavMeshAgent is toggled and stopped and the frame ends with no mode change.
            if(_owner.GetState() == Command.CMD_Skill || _owner.GetState() == Command.CMD_Stop || _owner.GetState() == Command.CMD_Attack1 || _owner.GetState() == Command.CMD_Attack2 || _owner.GetState() == Command.CMD_Attack3 || _owner.GetState() == Command.CMD_BeAttack || _owner.GetState() == Command.CMD_BeAttackBack || _owner.GetState() == Command.CMD_BeAttackFly || _owner.GetState() == Command.CMD_StandUp || _owner.GetState() == Command.CMD_Die )
            {
                _isCan = true;
                GetComponent<NavMeshAgent>().enabled = false;
                GetComponent<NavMeshAgent>().enabled = true;
                this.transform.GetComponent<NavMeshAgent>().Stop();
            }
            if(_isCan)
            {
                return ;
            }
            this.transform.GetComponent<NavMeshAgent>().Resume();

            // The destination is reset every frame to the target's current position, and the owner
            // is put into move state.
            this.transform.GetComponent<NavMeshAgent>().destination = _targetRole.transform.localPosition ;
            _owner.SetCommandMove();

            // In attack range: role type 2 loses the boost, the agent stops, feint attack is set
            // as the next mode and the owner is sent CMD_None.
            if(CanAttackTarget())
            {
                if(_owner.GetRoleType() == 2)
                {
                    ResumeSpeed();
                    _owner.SetSuperSpeed(false);
                }
                GetComponent<NavMeshAgent>().enabled = false;
                GetComponent<NavMeshAgent>().enabled = true;
                this.transform.GetComponent<NavMeshAgent>().Stop();
                SetNextSeekMode(Point_AI_SM.FEINT_ATTACK);
                _owner.SendCommand(Command.CMD_None);
            }
        }
        else
        {
            //寻路失败
            if(_owner.GetState() == Command.CMD_Die)
            {
               this.SetNextSeekMode(Point_AI_SM.NONE);
            }
        }
        if(_change)
        {
            this.ChangeToSeekMode();
        }
    }

    protected override void FeintAttackAction()
    {
        base.FeintAttackAction();
        _change = false;

        //攻击过程
        if(CanAttackTarget())
        {
            bool _isCan = false;
            // While knocked up or standing up, the attack timer is frozen and no command is sent.
            if( _owner.GetState() == Command.CMD_BeAttackFly ||  _owner.GetState() == Command.CMD_StandUp)
            {
                _isCan = true ;
            }
            if(_isCan)
            {
                return ;
            }

            UpdateFaceTarget();
            // _timeForWander counts down by frame time; when it reaches zero it is refilled from
            // GetTimeForAttack and one attack choice is made.
            if(_timeForWander <= 0)
            {
                _timeForWander = GetTimeForAttack();
                if(mAttackRange != null && mAttack3Range != null && mSkillRange != null)
                {
                    // t runs from 0 to 99 and each range is [low, high). For example, {0,60},
                    // {60,85} and {85,100} give 60% single attack, 25% combo and 15% skill; a t
                    // outside every range sends nothing.
                    int t = UnityEngine.Random.Range(0, 100);
                    if (t >= mAttackRange[0] && t < mAttackRange[1])
                    {
                        _owner.SendCommand(Command.CMD_Attack);
                    }
                    else if (t >= mAttack3Range[0] && t < mAttack3Range[1])
                    {
                        // The triple-attack combo and the skill each fire once, and while
                        // mAttack3ed or mSkilled is set their roll falls back to a single attack.
                        if (mAttack3ed)
                        {
                            _owner.SendCommand(Command.CMD_Attack);
                        }
                        else
                        {
                            _owner.SendCommand(Command.CMD_Attack);
                            _owner.SendCommand(Command.CMD_Attack);
                            _owner.SendCommand(Command.CMD_Attack);
                            mAttack3ed = true;
                            mAttack3Index = 0;
                        }
                    }
                    else if (t >= mSkillRange[0] && t < mSkillRange[1])
                    {
                        if (mSkilled)
                        {
                            _owner.SendCommand(Command.CMD_Attack);
                        }
                        else
                        {
                            _owner.ForcePlaySkill();
                            mSkilled = true;
                            mSkillIndex = 0;
                        }
                    }
                }
                else
                {
                  _owner.SendCommand(Command.CMD_Attack);  
                }
            }
            else
            {
                _timeForWander -= Time.deltaTime;
            }
        }
        //寻路过程
        else if(CanSeekTarget())
        {
            this.SetNextSeekMode(Point_AI_SM.FIND_ENEMY);
        }
        else
        {
            //寻路失败
           if(_owner.GetState() == Command.CMD_Die)
           {
               this.SetNextSeekMode(Point_AI_SM.NONE);
           }
        }
        if(_change)
        {
            this.ChangeToSeekMode();
        }
    }

    protected void RunAwayAfterAttackAction()
    {
        // This local _change hides the field, so only the seek branch below decides whether the
        // mode switches.
        bool _change = false;
        //安全过程
        if(_timeForWander > 0)
        {
            // Both timers tick down. Once _delayrun is spent and the target is within the safe
            // radius, the owner moves straight away from it; otherwise it stands still facing the
            // target.
            _timeForWander -= Time.deltaTime;
            _delayrun -= Time.deltaTime;
            //一定时间后转变到安全过程
            if(CanSafeTarget() && _delayrun <= 0)
            {
                Vector3 _dir= _owner.transform.localPosition - _targetRole.transform.localPosition;
                _owner.SendCommand(Command.CMD_Move,_dir.normalized);
            }
            else
            {
                _owner.SendCommand(Command.CMD_None);
                this.UpdateFaceTarget();
            }
        }
        //寻路
        else if(CanSeekTarget())
        {
            // When the wander time is over and the target is in seek range, _delayrun goes back to
            // 3 and the agent switches to feint attack if already in range, else to find enemy;
            // outside seek range it stays in this mode.
            this._delayrun = 3;
            _change = true ;
            if(CanAttackTarget())
            {
                this.SetNextSeekMode(Point_AI_SM.FEINT_ATTACK);
            }
            else
            {
                this.SetNextSeekMode(Point_AI_SM.FIND_ENEMY);
            }
            
        }
        
        //是否要跳转
        if(_change)
        {
            this.ChangeToSeekMode();
        }
    }

    protected override void RunAwayAction()
    {
        base.RunAwayAction();
    } 
    protected override void FollowRoleAction()
    {
        base.FollowRoleAction();
    }
    protected override void IdleAction()
    {
        base.IdleAction();
    }
}
