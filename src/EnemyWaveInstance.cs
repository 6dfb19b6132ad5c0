/*
 * Spawns one wave's enemies a little at a time. Init takes the wave's entry list and starts
 * spawning. Whenever the inherited time counter reaches 0.2, the spawner resets it and removes the
 * first "npcId_count" entry. It then asks FightManager to create that many of that NPC. The spawn
 * effect plays for one entry and is then skipped until the frame deltas added on later spawns
 * reach 0.5. Spawning waits while the game is paused or the fight is over, and it stops when the
 * list runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveInstance : IMonoBase
{
    float mEnemyCreateTime = 0.2f;
    float mEffectCreateTime = 0.5f;

    bool mStart;
    bool mEffectCreating;
    float mEffectCreateIndex;

    List<string> mCurrentWaveList;



    public EnemyWaveInstance()
    {
    }

    public void Init(List<string> ids)
    {
        // The list is kept by reference, so spawning empties the same list the caller passed in.
        mCurrentWaveList = ids;
        time = 0;
        mStart = true;
    }

    void Stop()
    {
        time = 0;
        mStart = false;
        mEffectCreateIndex = 0;
        mEffectCreating = false;
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Update()
    {
        base.Update();
        if(!mStart)
        {
            return;
        }

        if(IHelp.GetGamePause() || IHelp.GetFightOver())
        {
            return;
        }

        if (time >= mEnemyCreateTime)
        {
            if (mCurrentWaveList.Count > 0)
            {
                string id = mCurrentWaveList[0];
                // Example: "1001_3" gives NPC id 1001 and count 3. An entry without an underscore
                // makes the index lookup throw.
                string[] idCountGroup = id.Split('_');
                mCurrentWaveList.RemoveAt(0);
                time = 0;

                FightManager.GetInstance().CreateEnemy(int.Parse(idCountGroup[0]), int.Parse(idCountGroup[1]));

               
                if (!mEffectCreating)
                {
                    mEffectCreating = true;
                    NpcData data = ConfigManager.Instance.NpcConfigClass.GetNpcData(int.Parse(idCountGroup[0]));
                    FightManager.GetInstance().PlayCreateEnemyEffect(int.Parse(idCountGroup[1]), data.isBoss);

                }
                else
                {
                    // Only the current frame's delta is added on each spawn, not the time since
                    // the effect played.
                    mEffectCreateIndex += Time.deltaTime;
                    if (mEffectCreateIndex >= mEffectCreateTime)
                    {
                        mEffectCreateIndex = 0;
                        mEffectCreating = false;
                    }

                }
            }
            else
            {
                // An empty list stops spawning and resets the effect state, ready for the next
                // Init.
                Stop();
            }


        }


    }
}
