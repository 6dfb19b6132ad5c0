/*
 * Tracks spawned effect objects that must be removed after a set time. Each DelayEffectMono holds
 * one effect GameObject and adds Time.deltaTime to its own timer in OnUpdate. Once that timer
 * reaches the limit given to Init, it asks FightSkillManager to remove it. EffectDelayInstance
 * keeps the list of entries, ticks each one every frame, and destroys their effects in Remove or
 * OnDestroy. Its Init must run before Add, because the list is created there.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelayEffectMono
{
    float mTime;
    float mMaxTime;

    GameObject mEffect;

    public DelayEffectMono()
    {
    }

    /// <summary>
    /// _maxFrame is compared with accumulated Time.deltaTime, so it acts as a lifetime in seconds,
    /// not a frame count.
    /// </summary>
    public void Init(float _maxFrame,GameObject effect)
    {
        mMaxTime =  _maxFrame;
        mEffect = effect;
    }

    public void OnUpdate()
    {
        // After Destroy has cleared the effect, the entry stops counting and never asks to be
        // removed again.
        if(mEffect == null)
        {
            return;
        }

        mTime += Time.deltaTime;
        if(mTime >= mMaxTime)
        {
            FightSkillManager.GetInstance().RemoveDelayEffect(this);
        }
    }

    public void Destroy()
    {
        if(mEffect != null)
        {
            GameObjectTool.Destroy(mEffect);
            mEffect = null;
        }
    }
}

public class EffectDelayInstance : IMonoBase
{
    List<DelayEffectMono> mList;

    public EffectDelayInstance()
    {
    }

    public void Init()
    {
        mList = new List<DelayEffectMono>();
    }

    public override void Start()
    {
        base.Start();
    }

    public void Add(DelayEffectMono delayEffect)
    {
        mList.Add(delayEffect);
    }

    public void Remove(DelayEffectMono delayEffect)
    {
        if(mList.Contains(delayEffect)){
            mList.Remove(delayEffect);
        }
        
        // The effect is destroyed even when the entry was not in the list.
        delayEffect.Destroy();
        delayEffect = null;
        
    }

    public override void Update()
    {
        base.Update();

        if(mList == null)
        {
            return;
        }

        for(int i = 0 ; i < mList.Count; i++)
        {
            mList[i].OnUpdate();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        if(mList == null)
        {
            return;
        }

        for(int i = 0 ; i < mList.Count; i++)
        {
            mList[i].Destroy();
            mList[i] = null;
        }

        mList.Clear();
        mList = null;
    }
}
