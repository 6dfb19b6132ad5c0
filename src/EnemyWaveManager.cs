/*
 * Drives the fight's waves from an encoded wave string, as a lazily created singleton. Init parses
 * the string into a dictionary from wave id to entries and registers one EnemyWaveInstance to
 * spawn them. OnUpdate must be called every frame after Init. Once no enemies remain for more than
 * 10 seconds, it calls NextWave. NextWave moves to the next wave id. If that wave exists, NextWave
 * updates the wave UI and, one second later, hands the wave's list to the spawner. Otherwise it
 * shows KO and declares the win 2.5 seconds later. Unload clears the state and unregisters the
 * spawner.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveManager
{

    private Dictionary<int, List<string>> mEnemyDic;
    private EnemyWaveInstance mWaveInstance;
    private int mMaxWave = 1;
    private int mCurrentWave;

    private float mEnemyWaveTime = 1;

    private bool mCheckWave;
    private float mCheckTime = 10;//10秒后出下一波
    private float mCheckWaveIndex;
    

    public EnemyWaveManager()
    {
    }

    static EnemyWaveManager _self = null;

    public static EnemyWaveManager GetInstance()
    {
        if (_self != null)
        {
            return _self;
        }
        else
        {
            _self = new EnemyWaveManager();
            return _self;
        }
    }

    #region API

    public int GetCurrentWave()
    {
        return mCurrentWave;
    }

    #endregion




    //waveId;npcId_count,npcId_count|waveId;...
    public void Init(string enemyStr)
    {
        // Example: "1;1001_2,1002_1|2;2001_1" gives {1: ["1001_2","1002_1"], 2: ["2001_1"]}. Empty
        // segments from a trailing '|' are skipped, and a repeated wave id makes Add throw.
        mEnemyDic = new Dictionary<int, List<string>>();
        string[] wave = enemyStr.Split('|');
        for (int i = 0; i < wave.Length; i++)
        {
            if (wave[i] == string.Empty)
            {
                continue;
            }
            string[] group = wave[i].Split(';');
            int waveId = int.Parse(group[0]);
            string enemys = group[1];
            string[] enemyGroup = enemys.Split(',');
            List<string> tmp = new List<string>();
            for (int j = 0; j < enemyGroup.Length; j++)
            {
                tmp.Add(enemyGroup[j]);
            }
            mEnemyDic.Add(waveId, tmp);
            // mMaxWave is the number of waves, not the largest id. The boss wave is the one whose
            // id equals that count.
            mMaxWave = mEnemyDic.Count;
        }
        mWaveInstance = new EnemyWaveInstance();
        mWaveInstance.ClassName = "EnemyWaveInstance";
        SceneScriptManager.Reg(mWaveInstance);
    }

    public void NextWave()
    {
        mCurrentWave++;
        // Wave ids must run 1, 2, 3 without gaps, because the first missing id ends the fight as a
        // win.
        if (mEnemyDic.ContainsKey(mCurrentWave))
        {
            FightHeroController.getInstance().SetWave(mCurrentWave, mMaxWave);
            // Only waves after the first trigger the wave-change display.
            if(mCurrentWave>1){
                FightHeroController.getInstance().ChangeWave();
            }
            if(mCurrentWave == mMaxWave)
            {
                var bgbossSound = IResManager.Instance.GetRes("force/sound/fightbgboss", "fightbgboss");
                SceneBGSoundManager.Instance.Play(bgbossSound);
                if(!UserGuideController.getInstance().StartCheckFirstFight())
                FightBossController.getInstance().InitUI();
            }

            // DelayNextWave reads mCurrentWave when it fires, so the wave must not advance again
            // during this one-second delay.
            SceneScriptManager.DelayCall(mEnemyWaveTime, DelayNextWave);
        }
        else
        {
            // Restores normal game speed before the KO display and the delayed win.
            Time.timeScale = 1;

            FightHeroController.getInstance().ShowKO();
            var baby = FightManager.GetInstance().GetBaby();
            if(baby != null)
            {
                baby.GetController().SetCommandStop();
            }

            SceneScriptManager.DelayCall(2.5f, DelayCallWin);
        }

    }

    public void OnUpdate()
    {
        if(IHelp.GetFightOver() || IHelp.GetGamePause())
        {
            return;
        }

        int count = FightManager.GetInstance().GetEnemyCount();
        // The quiet period must be unbroken, because any frame with enemies resets it. At fight
        // start, with no enemies yet, the first wave also waits out this period.
        if (count == 0)
        {
            mCheckWave = true;
        }
        else
        {
            mCheckWave = false;
            mCheckWaveIndex = 0;
        }

        if(mCheckWave)
        {
            mCheckWaveIndex += Time.deltaTime;
            if(mCheckWaveIndex > mCheckTime)
            {
                mCheckWave = false;
                mCheckWaveIndex = 0;
                NextWave();
            }
        }
    }

    void DelayCallWin()
    {
        FightManager.GetInstance().FightWin();
    }

    void DelayNextWave()
    {
        List<string> list = mEnemyDic[mCurrentWave];
        mWaveInstance.Init(list);
    }

    public void Unload()
    {
        // mMaxWave is not reset here; the next Init recomputes it.
        mEnemyDic.Clear();
        mEnemyDic = null;
        SceneScriptManager.UnReg(mWaveInstance);
        mWaveInstance = null;
        mCurrentWave = 0;
        mCheckWave = false;
        mCheckWaveIndex = 0;
        
    }

}
