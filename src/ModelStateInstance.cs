/*
 * Keeps a list of fight models without duplicates and forwards this script's Update and
 * FixedUpdate to each one, in list order, before the base call. Init must run before Add.
 * OnDestroy only empties the list and does not destroy the models.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelStateInstance : IMonoBase
{
    List<IFightModel> mList;

    public ModelStateInstance()
    {
    }

    public void Init()
    {
        mList = new List<IFightModel>();
    }

    public void Add(IFightModel model)
    {
        // Duplicates are ignored so that no model is ticked twice in one frame.
        if(!mList.Contains(model))
        mList.Add(model);
    }

    public void Remove(IFightModel model)
    {
        if(mList == null)
        {
            return;
        }

        if(mList.Contains(model))
        {
            mList.Remove(model);
        }
    }

    public override void Update()
    {
        if(mList!=null)
        {
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].OnUpdate();
            }
        }

        base.Update();
    }
    public override void FixedUpdate()
    {
        if(mList != null)
        {
            for(int i = 0 ; i < mList.Count;i ++)
            {
                mList[i].OnFixedUpdate();
            }
        }

        base.FixedUpdate();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if(mList !=null)
        {
            mList.Clear();
            mList = null;
        }
    }
}
