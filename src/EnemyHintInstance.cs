/*
 * Shows on-screen markers that point toward enemies outside the camera view. EnemyHintInstance
 * ticks each EnemyHint every frame and drops those whose isAlive has been cleared. CreatHint fills
 * in the target, root object and offset, then Init finds the "pic" child, the main role controller
 * and the main camera. In each update a hint is visible only while its target is off-screen and
 * neither the main role nor the target is in state 500. While visible, the marker sits on a
 * 300-by-300 ellipse in the direction of the horizontal offset between the main role and the
 * target, and its picture is rotated to match.
 */
using System.Collections.Generic;
using UnityEngine;

//敌人指引
public class EnemyHintInstance : IMonoBase
{
    List<EnemyHint> mHintList;

    Vector3 _offect;

    public EnemyHintInstance()
    {
        
    }

    public void SetOffect(Vector3 offect){
        this._offect = offect;
    }

    public void Init()
    {
        mHintList = new List<EnemyHint>();
    }

    public void Add(EnemyHint model)
    {
        mHintList.Add(model);
    }

    public void Remove(EnemyHint hint)
    {
        if(mHintList == null)
        {
            return;
        }

        if(mHintList.Contains(hint))
        {
            mHintList.Remove(hint);
        }
        else
        {
            // Removing a hint that is not in the list only logs an error and changes nothing else.
            Debug.LogError("Cant Find Hint");
        }
    }

    public override void Update()
    {
        if(mHintList!=null)
        {
            // The loop runs backward so that RemoveAt in the same pass does not shift unvisited
            // entries and skip them.
            for (int i = mHintList.Count-1; i >= 0; i--)
            {
                if (mHintList[i].isAlive)
                {
                    mHintList[i].OnUpdate();
                }
                else
                {
                    // A dead hint destroys its root object before it is removed, so nothing is
                    // left in the scene.
                    mHintList[i].OnDestory();
                    mHintList.RemoveAt(i);
                }
            }
        }
        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if(mHintList != null)
        {
            for (int i = mHintList.Count-1; i >= 0; i--)
            {
                // Every hint is destroyed here, whether or not it is still alive.
                mHintList[i].OnDestory();
                
            }
            mHintList.Clear();
            mHintList = null;
        }
    }
}

public class EnemyHint
{
    public GameObject root;
    public Transform transform;
    public IFightModel target;

    private RoleController _owner;

    public bool isAlive;

    Camera mMainCamera;
    GameObject hint;

    private float mRangX;
    private float mRangY;
    private Vector3 offect;
    /// <summary>
    /// The value 1 marks a boss hint, which has a "tag" child that must stay unrotated.
    /// </summary>
    private int isboss;
    private Transform bossTag;

    public EnemyHint(){}

    static public EnemyHint CreatHint(int isboss,IFightModel target,GameObject model,Vector3 offect)
    {
        EnemyHint hint = new EnemyHint();
        hint.target = target;
        hint.root = model;
        hint.offect = offect;
        hint.transform = model.transform;
        hint.isboss = isboss;
        hint.Init();
        return hint;
    }

    bool CanSeekEnemy()
    {
        // Either condition ends the hint for good: isAlive is cleared, and the list's Update
        // destroys the hint on its next pass.
        if(_owner.GetState() == 500 ||target.GetModel() == null)
        {
            isAlive = false;
            return false;
        }

        if(target != null && target.GetController() != null)
        {
            if(target.GetController().GetState() == 500)
            {
                target = null;
                isAlive = false;
                return false;
            }
             // A target that is on screen needs no marker, so the hint is hidden but stays alive.
             if(CanInSight()) return false;
        }
        return true;
    }
    
    public bool CanInSight()
    {
        bool result = true;

        // Without a camera the target always counts as in sight, so the marker stays hidden.
        if(mMainCamera != null)
        {
            Vector3 screenPos = mMainCamera.WorldToScreenPoint(target.GetModel().transform.position);
            // Any screen coordinate outside 0..width or 0..height counts as off-screen.
            if(screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y > Screen.height || screenPos.y < 0)
            {
                return false;
            }
        }

        return result;
    }

    public void Init()
    {
        _owner = CommandManager.GetInstance().GetMainRoleController();
        hint = root.transform.Find("pic").gameObject;

        if(isboss == 1){
             bossTag = root.transform.Find("tag");
        }
        

        mMainCamera = IHelp.GetMainCamera();
        mRangX = EnemyHintRange.RangX;
        mRangY = EnemyHintRange.RangY;
        isAlive = true;
    }

    public void OnUpdate()
    {
        if(CanSeekEnemy())
        {
            SignHint();
            // SetActive is called only when visibility changes. A boss tag has its rotation reset
            // each time the hint reappears.
            if(!root.gameObject.activeSelf)
            {
                root.SetActive(true);
                if(isboss == 1) bossTag.rotation = Quaternion.identity;
            }
        }else if(root.gameObject.activeSelf){
            root.SetActive(false);
        }
    }

    void SignHint()
    {
        if(target == null || target.GetModel() == null)
        {
            return;
        }
        // Example: main role at (0,0,0) and target at (3,0,4) give off = (-3,0,-4). That
        // normalizes to (-0.6,0,-0.8), which puts the root at (-180,-240).
        Vector3 off = _owner.transform.localPosition - target.GetModel().transform.localPosition;
        off.y = 0;
        off.Normalize();
        root.transform.localPosition = new Vector3(off.x * mRangX,off.z * mRangY);
        
        Vector3 rote = hint.transform.rotation.eulerAngles;
            bool isleft = false;
            if(off.x < 0)
            {
                isleft = true;
            }
            rote.y = 0;
            // Atan only covers -90..90 degrees, so a negative off.x adds 180 to reach the other
            // half. For off (-0.6,0,-0.8): atan(1.333) is 53.13, plus offect.z, plus 180.
            rote.z = Mathf.Atan(off.z/off.x) * 180 / Mathf.PI;
        rote.z += offect.z;
            
            if(isleft){
                rote.z += 180;
            }
            
            // When the main role and the target share a horizontal position, the angle has no
            // meaning and the old rotation is kept.
            if(off != Vector3.zero)
                hint.transform.rotation = Quaternion.Euler(rote);
        
    }

    public void OnDestory()
    {
        // Destroys the marker object and drops every reference, so the hint cannot be updated
        // afterward.
        GameObjectTool.Destroy(root);
        root = null;
        transform = null;
        target = null;
        _owner = null;

        mMainCamera = null;
        hint = null;
    }
    
}
