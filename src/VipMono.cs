/*
 * Plays a queued reward reveal on a particle system, one entry each time the timer passes mTime.
 * Init supplies the system. Add queues a texture with a display name and starts playback. Update
 * takes the oldest entry, puts its texture on the particle material, shows a hint with the name,
 * and plays the system and its direct children.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipMono:IMonoBase {
    ParticleSystem mPs;
    List<string> mNameList;
    List<AsynTexture> mTargetTextureList;
    bool mPlay;
    float mTimeIndex=0;
    float mTime = 0.5f;

    public void Init(ParticleSystem ps)
    {
        mPs = ps;
        mTimeIndex = 0;
    }

    public void Add(AsynTexture t,string name)
    {
        if (mTargetTextureList == null)
        {
            mTargetTextureList = new List<AsynTexture>();
        }
        if (mNameList == null)
        {
            mNameList = new List<string>();
        }
        // Once set, mPlay stays true. With an empty queue, Update only resets the timer.
        mPlay=true;
        mTargetTextureList.Add(t);
        mNameList.Add(name);
    }

    public override void Update()
    {
        base.Update();
        if (!mPlay)
            return;
        mTimeIndex += Time.deltaTime;
        if (mTimeIndex > mTime)
        {
            mTimeIndex = 0;
            if (mTargetTextureList.Count > 0)
            {
                var t = mTargetTextureList[0];
                var nameStr = mNameList[0];
                // Add appends to both lists together, so index 0 of each list belongs to the same
                // entry.
                mNameList.RemoveAt(0);
                mTargetTextureList.RemoveAt(0);
                mPs.gameObject.SetActive(true);
                mPs.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", t.GetTexture());
                string str=TextItemManager.getInstance().GetText("lottery_hint_get_hint");
                string result = string.Format(str, nameStr);
                MsgHintController.getInstance().Hint(result);
                mPs.Play();
                for (int i = 0; i < mPs.transform.childCount; i++)
                {
                    var ps = mPs.transform.GetChild(i).GetComponent<ParticleSystem>();
                    if (ps != null)
                    {
                        ps.Play();
                    }
                }
            }
        }
        
    }
}
