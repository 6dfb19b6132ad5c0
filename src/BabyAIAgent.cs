/*
 * Drives a companion agent that follows a leader role, breaks off to chase the nearest living
 * enemy, and goes idle once close to the leader. Each per-frame mode body (idle, follow, find
 * enemy, feint attack) tests CanFollowLeader, CanSeekEnemy and CanSafeInLeader, picks the next
 * mode with SetNextSeekMode and switches with ChangeToSeekMode. When _leader or _targetRole is
 * found dead it is set to null, so later checks see no leader or no target. In follow mode a
 * random offset around the leader is picked once per approach, guarded by getposition, and the
 * NavMeshAgent steers to the leader's position plus that offset.
 */
using System ;
using System.Collections.Generic ;
using UnityEngine ;
public class BabyAIAgent : EnemyAIAgent
{
    /// <summary>
    /// Offset from the leader rather than a world position: only x and z are filled, from a random
    /// point within SelfDistance of zero, and FollowRoleAction adds it to the leader's position.
    /// </summary>
    protected Vector3 _targetPosition ;
    private RoleController _leader = null ;
    /// <summary>
    /// True once the current approach has turned toward the leader and picked an offset; cleared
    /// whenever the agent switches to enemy seeking or reaches the safe range, so the next follow
    /// picks a fresh offset.
    /// </summary>
    private bool getposition = false ;
    private bool inAttack = false ;

    //追随凯撒跟随状态
    public void SetLeader(RoleController leader)
    {
        // Switches straight to follow mode so the agent starts moving to the new leader.
        _leader = leader;

        this.SetNextSeekMode(Point_AI_SM.FOLLOW_ROLE);
        this.ChangeToSeekMode();
    }
    
    //能够执行追击的状态
    protected bool CanFollowLeader()
    {
        bool ret = false;
        // Any of the three attack states returns false so following does not cut an attack short;
        // a dead leader is dropped, which also makes CanSafeInLeader return false from then on.
        int state = this._owner.GetState();
        if(state == Command.CMD_Attack1 || state == Command.CMD_Attack2 || state == Command.CMD_Attack3)
        {
            return false;
        }
        if(this._leader != null)
        {
            if(this._leader.GetState() == Command.CMD_Die)
            {
                _leader = null;
                return ret;
            }
            ret = true;
        }
        return ret ;
    }

    //能够进入寻敌状态的情况
    protected bool CanSeekEnemy()
    {
        bool ret = false;
        // A dead current target is cleared and the call returns false at once, without scanning
        // for a replacement this frame.
        if(this._targetRole != null && this._targetRole.GetState() == Command.CMD_Die)
        {
            this._targetRole = null;
            return false;
        }

        //获得所有敌人列表 查找离自己最近的敌人
        List < RoleController > enemys = RoleManager.Instance.GetEnemys();
        RoleController _target = null;

        // Linear scan that keeps the closest living enemy by full 3D distance, with the first
        // living enemy as the starting choice; enemies at 7 and 4 units give the one at 4.
        for(int i = 0;i<enemys.Count;i++)
        {
            if(enemys[i].GetState() == Command.CMD_Die)
            {
                continue;
            }
            if(_target == null)
            {
                _target = enemys[i];
            }
            else
            {
                if(_target.GetState() != Command.CMD_Die)
                {
                    Vector3 _thisdistance = enemys[i].transform.position - _owner.transform.position;
                    Vector3 _olddistance = _target.transform.position - _owner.transform.position;
                    if(_thisdistance.magnitude < _olddistance.magnitude)
                    {
                        _target = enemys[i];
                    }
                }
            }
        }
        if(_target == null)
        {
            return false;
        }
        // If the nearest enemy is already the target, the call returns true without the range
        // check, so the chase goes on past seek range for as long as that enemy stays nearest.
        if(_target == _targetRole)
        {
            return true;
        }
        //假如距离小于自定义距离 切换到追击模式
        if((_target.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SeekDistance*SeekDistance,25))
        {
            SetTarget(_target);
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret ;
    }

    //能够进入安全状态的情况
    protected bool CanSafeInLeader()
    {
        bool ret = false;

        // No leader, or a dead one, counts as not safe, which IdleAction turns into follow mode.
        if(_leader == null)
        {
            return ret;
        }
        if(_leader.GetState() == Command.CMD_Die)
        {
            return ret ;
        }

        //假如距离小于自定义距离 处于安全范围
        if((_leader.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SafeDistance*SafeDistance,1))
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret ;
    }

    //计算副目标位置
    public Vector3 CountTargetToSetWay()
    {
        if(_leader != null)
        {
            // insideUnitCircle gives a point within radius 1, which is scaled by SelfDistance and
            // laid on the x/z plane; (0.5,-0.2) with SelfDistance 2 gives an offset of (1,0,-0.4).
            Vector2 vec = UnityEngine.Random.insideUnitCircle * SelfDistance;
            _targetPosition = Vector3.zero;
            _targetPosition.x += vec.x;
            _targetPosition.z += vec.y;
            return _targetPosition;
        }
        // With no leader the stored offset is left unchanged and Vector3.one is returned;
        // FollowRoleAction does not use the return value.
        return Vector3.one;
    }

    protected override void FeintAttackAction()
    {
        base.FeintAttackAction();
        // After the base handling, if no enemy is in range the agent goes back to follow mode.
        if(!CanSeekEnemy())
        {
            this.SetNextSeekMode(Point_AI_SM.FOLLOW_ROLE);
            this.ChangeToSeekMode();
        }
    }
    //update 状态执行体
    protected override void IdleAction()
    {
        base.IdleAction();
        // _change is cleared before the two checks and tested after them, so ChangeToSeekMode runs
        // only if a check in between raised it; when both checks match, find-enemy is set last and
        // wins over follow.
        this._change = false;

        //寻路状态
        if(!CanSafeInLeader() )
        {
            this.SetNextSeekMode(Point_AI_SM.FOLLOW_ROLE);
        }
        //进入寻敌状态
        if(CanSeekEnemy())
        {
            this.SetNextSeekMode(Point_AI_SM.FIND_ENEMY);
        }

        if(this._change)
        {
            this.ChangeToSeekMode();
        }
    }
    //寻找敌对目标过程
    protected override void FindEnemyAction()
    {
        base.FindEnemyAction();
        if(!CanSeekEnemy())
        {
            SetNextSeekMode(Point_AI_SM.FOLLOW_ROLE);
            ChangeToSeekMode();
        }
    }
    //追随凯撒的过程
    protected override void FollowRoleAction()
    {
        base.FollowRoleAction();
        if(!CanFollowLeader())
        {
            // With no leader the agent still turns on an enemy within seek range; otherwise, and
            // while attacking, it stays in follow mode and does nothing this frame.
            if(_leader == null && CanSeekEnemy())
            {
                getposition = false;
                SetNextSeekMode(Point_AI_SM.FIND_ENEMY);
                ChangeToSeekMode();
            }
            return;
        }
        // From here on the leader is alive and the agent is not attacking.
        this._change = false;
        if(!getposition)
        {
            // The agent turns toward the leader only on the first frame of an approach. y is
            // zeroed so it turns only horizontally, and a zero vector (standing on the leader)
            // leaves its facing unchanged.
            Vector3 _forward = (this._leader.transform.localPosition - this._owner.transform.localPosition) ;
            _forward.y = 0;
            _forward.Normalize();
            if(_forward != Vector3.zero)
            {
                this._owner.transform.forward = _forward ;
            }
            getposition = true;
            CountTargetToSetWay();
        }
        // Enemy seeking takes priority over the safe-range check. The NavMeshAgent is stopped and
        // toggled off and on before the mode change.
        if(CanSeekEnemy())
        {
            getposition = false;
            SetNextSeekMode(Point_AI_SM.FIND_ENEMY);
            GetComponent<NavMeshAgent>().Stop();
            GetComponent<NavMeshAgent>().enabled = false; 
            GetComponent<NavMeshAgent>().enabled = true; 
        }
        else if(CanSafeInLeader())
        {
            // Inside the safe range the agent stops, goes idle and is sent CMD_None.
            getposition = false;
            GetComponent<NavMeshAgent>().Stop();
            GetComponent<NavMeshAgent>().enabled = false; 
            GetComponent<NavMeshAgent>().enabled = true; 
            this.SetNextSeekMode(Point_AI_SM.IDLE);
            _owner.SendCommand(Command.CMD_None);
        }
        // With no mode change this frame, the destination is reset every frame to the leader's
        // current position plus the stored offset, so it follows a moving leader.
        if(!_change)
        {
            this.GetComponent<NavMeshAgent>().Resume();

            this.GetComponent<NavMeshAgent>().destination = _leader.transform.position + this._targetPosition;
            _owner.SetCommandMove();
        }
        else
        {
            /**
            如果有其他行为被激活 重置寻路
            **/
            this.ChangeToSeekMode();
        }
    }

    //强制寻找敌方
    public void ForceToSeekEnemy()
    {
        // Same reset as the enemy branch of FollowRoleAction, but ChangeToSeekMode is not called
        // here.
        getposition = false;
        SetNextSeekMode(Point_AI_SM.FIND_ENEMY);
        GetComponent<NavMeshAgent>().Stop();
        GetComponent<NavMeshAgent>().enabled = false; 
        GetComponent<NavMeshAgent>().enabled = true; 
    }

    //空状态
    protected override void NoneAction()
    {
        base.NoneAction();
    } 

    protected override void RunAwayAction()
    {
        base.RunAwayAction();
    }
}
