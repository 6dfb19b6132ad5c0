/*
 * A timed buff attached to a fight model. CreateBuff builds it and parents its visual object under
 * the owner's model at ground level, with a larger scale for one boss model. OnUpdate adds up time
 * outside pause and fight-over and, once the duration set in Init is reached, asks the owner to
 * remove the buff. OnDestroy destroys the visual and unlinks the owner. The stat getters return
 * the same fixed field values whatever the buff type.
 */
using UnityEngine;

public class IBuffBase
{
    private int attack = 300;
    private float attPer = 0.3f;
    private float speed = 1.5f;

    private int crit = 30;
    private int miss = 50;

    /// <summary>
    /// -1 means the buff has no type, both before Init and after OnDestroy.
    /// </summary>
    private int mBuffType = -1;
    private float mTimeIndex;
    private float mContinueTime;
    private GameObject mBuffModel;

    private IFightModel mOwner;


    public IBuffBase()
    {
    }

    public void Init(int type,float time,GameObject model,IFightModel owner)
    {
        mBuffType = type;
        mContinueTime = time;
        mBuffModel = model;
        mOwner = owner;
    }

    public int GetBaseAtt()
    {
        return attack;
    }

    public float GetAttPer()
    {
        return attPer;
    }

    public float GetSpeed()
    {
        return speed;
    }

    public int GetCrit()
    {
        return crit;
    }

    public int GetMiss()
    {
        return miss;
    }

    public int GetBuffType()
    {
        return mBuffType;
    }

    public void OnUpdate()
    {
        if (IHelp.GetGamePause() || IHelp.GetFightOver())
        {
            return;
        }

        mTimeIndex += Time.deltaTime;
        // With no owner the buff never expires. With an owner, RemoveBuff is called every frame
        // after expiry until OnDestroy clears mOwner.
        if(mTimeIndex >= mContinueTime && mOwner != null)
        {
            mOwner.RemoveBuff(this);
        }
    }

    public void OnDestroy()
    {
        mBuffType = -1;

        if(mBuffModel != null)
        {
            GameObjectTool.Destroy(mBuffModel);
            mBuffModel = null;
        }

        mOwner = null;
    }




    #region static

    public static IBuffBase CreateBuff(int type, float time, GameObject model ,IFightModel owner)
    {
        IBuffBase instance = new IBuffBase();

        instance.Init(type,time,model,owner);

        //放到人脚下，放滴中间
        model.transform.parent = owner.GetModel().transform;

        // The agent's baseOffset raises the model, so negating it puts the visual at the feet. For
        // example, a baseOffset of 1 gives a local y of -1.
        var yOffect = -owner.GetModel().GetComponent<UnityEngine.NavMeshAgent>().baseOffset;

        model.transform.localPosition = new Vector3(0,yOffect, 0);

        var id = owner.heroId;
        Vector3 scale = Vector3.one;
        if(owner.type == FightModelType.TypeBoss)
        {
            NpcData data = ConfigManager.Instance.NpcConfigClass.GetNpcData(id);
            // Bosses whose model name contains this id get visuals three times the normal size.
            // Every other owner keeps unit scale.
            if(data.model.Contains("1000004"))
            {
                scale = new Vector3(3,3,3);
            }
        }
        model.transform.localScale = scale;
        model.transform.localRotation = Quaternion.identity;

        return instance;
    }
    #endregion
}
