/*
 * Plays whole fights through the game's own singletons and checks what they leave behind. Each
 * test builds a new player with a team through GameRun and starts a stage with SetCarbon, then
 * LoadLevel on that sub-mission's map. It advances game time with run.Wait and reads FightManager,
 * CommandManager, the models' fields or the scene dump from run.Do("show ..."). FightManager is
 * one shared instance, so Dispose marks the fight over and unloads its resources after every test.
 * Waits are cumulative from the stage load, so moving one wait shifts every check after it.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameRun;

public class FightTests : System.IDisposable
{
    /// <summary>
    /// One engine frame; waiting this long advances the loop by a single step, so the per-frame
    /// loops below see every state change.
    /// </summary>
    private const float Frame = EngineLoop.FrameStep;

    /// <summary>
    /// Read through GetInstance on every use, so each test sees whatever instance the singleton
    /// holds at that moment.
    /// </summary>
    private static FightManager Fight
    {
        get { return FightManager.GetInstance(); }
    }

    /// <summary>Leaves the stage as the game does once a fight is over, so the next test starts clean.</summary>
    public void Dispose()
    {
        // Set whether or not the test's fight already ended; the unload runs only when resources
        // are loaded, so a test that never loaded a stage leaves the manager's resources alone.
        IHelp.SetFightOver(true);
        if (Fight.ResLoaded())
        {
            Fight.UnLoad();
        }
    }

    /// <summary>Starts stage 1-1 as the game does: the stage is chosen, then its map is entered.</summary>
    private static void StartStage(GameRun run)
    {
        // Chapter type 0, chapter 1, section 1; the same (1, 1) pair picks the sub-mission whose
        // map loads next, so both must change together to play another stage, as the bomber test
        // does with (0, 1, 2).
        Fight.SetCarbon(0, 1, 1);
        SwitchLevel.LoadLevel(ConfigManager.Instance.MissionConfigClass.GetSubMissionData(1, 1).map);
    }

    /// <summary>Kills every enemy on the field (the game's own test hook) and lets the dying play out.</summary>
    private static void ClearWave(GameRun run)
    {
        // The first wait lets the wave spawn so the kill hook has enemies to kill; the second
        // gives the deaths and the wave bookkeeping time before the caller checks the next wave.
        run.Wait(1.5f);
        Fight.TestSetAllEnemyDie();
        run.Wait(1.5f);
    }

    [Fact]
    public void StageStartsWithHeroesCompanionAndFirstWaveAtTheirCreaters()
    {
        // Timeline from the load: at 0.3 s the heroes are placed; at 1.25 s the first enemy's
        // spawn effect and model stand at (-3, 0, 6); by 1.75 s both enemies of wave 1 are counted
        // and the hint shows.
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            string start = run.Do("show FightContainer");
            Assert.Contains("role_1 [Animation]", start);
            Assert.Contains("role_2 [Animation]", start);
            Assert.Contains("[RoleController] [BabyAIAgent] pos=(0.0, 0.0, 1.5)", start);
            run.Wait(0.3f);
            Assert.Equal(new Vector3(0f, 0f, -1f), Fight.GetMainHero().GetPosition());
            // The other hero stays in the scene, shrunk to a scale of 0.0001; the switch test
            // later expects Vector3.one once she takes over.
            Assert.Equal(new Vector3(0.0001f, 0.0001f, 0.0001f), Fight.GetOtherFightModels()[0].GetModel().transform.localScale);

            run.Wait(0.95f);
            string wave = run.Do("show FightContainer");
            Assert.Contains("chusheng(Clone) [ParticleSystem] pos=(-3.0, 0.0, 6.0)", wave);
            Assert.Contains("npc_4 [Animation]", wave);
            // The position is checked within 0.5 units, because the enemy may already have started
            // moving toward the hero.
            Assert.True(Vector3.Distance(new Vector3(-3f, 0f, 6f), Fight.GetEnemyModels()[0].GetPosition()) < 0.5f);
            run.Wait(0.5f);
            Assert.Equal(2, Fight.GetEnemyCount());
            Assert.Contains("hint", run.Do("show UI Root/Camera/hints"));
        }
    }

    [Fact]
    public void MoveCommandMovesTheHeroAndStopStandsIt()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            run.Wait(0.5f);
            RoleController hero = CommandManager.GetInstance().GetMainRoleController();
            // One move command per frame for 45 frames, the way a held stick feeds them; the hero
            // must then have travelled more than 0.2 units along +x and face exactly along the
            // command vector.
            for (int i = 0; i < 45; i++)
            {
                CommandManager.GetInstance().SendCommand(Command.CMD_Move, new Vector3(1f, 0f, 0f));
                run.Wait(Frame);
            }
            Assert.Equal(Command.CMD_Move, hero.GetState());
            Assert.True(hero.transform.position.x > 0.2f);
            Assert.Equal(new Vector3(1f, 0f, 0f), hero.transform.forward);

            CommandManager.GetInstance().SendCommand(Command.CMD_StopMove);
            // Sampled right after the stop, so the 0.5 s wait must show no drift at all, not
            // merely a slower hero.
            float x = hero.transform.position.x;
            run.Wait(0.5f);
            Assert.Equal(Command.CMD_None, hero.GetState());
            Assert.Equal(x, hero.transform.position.x);
        }
    }

    [Fact]
    public void AttacksChainTheComboThroughTheClipEventsAndHitTheEnemyInFront()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            run.Wait(1.25f);
            // The companion is hidden and the enemy is frozen 2 units in front of the hero at the
            // origin, so only the hero's hits change its hp and it cannot step out of range.
            Fight.GetBaby().HideModel();
            IFightModel enemy = Fight.GetEnemyModels()[0];
            enemy.SetPosition(new Vector3(0f, 0f, 2f));
            enemy.GetModel().GetComponent<EnemyAIAgent>().enabled = false;
            enemy.GetModel().GetComponent<NavMeshAgent>().enabled = false;
            int hp = enemy.currentHp;
            RoleController hero = CommandManager.GetInstance().GetMainRoleController();
            // All three taps go in before any frame runs; the combo must still play all three
            // steps, so taps are buffered rather than dropped.
            for (int i = 0; i < 3; i++)
            {
                CommandManager.GetInstance().SendCommand(Command.CMD_Attack);
            }
            List<int> states = new List<int>();
            List<int> hps = new List<int>();
            // Logs each state once, when it first appears, and stops at CMD_None or after 90
            // frames; hps logs each new hp value, so three entries mean three separate hits, one
            // per step.
            for (int i = 0; i < 90 && (states.Count == 0 || states[states.Count - 1] != Command.CMD_None); i++)
            {
                if (states.Count == 0 || states[states.Count - 1] != hero.GetState())
                {
                    states.Add(hero.GetState());
                }
                if (enemy.currentHp != hp && (hps.Count == 0 || hps[hps.Count - 1] != enemy.currentHp))
                {
                    hps.Add(enemy.currentHp);
                }
                run.Wait(Frame);
            }
            Assert.Equal(new[] { Command.CMD_Attack1, Command.CMD_Attack2, Command.CMD_Attack3, Command.CMD_None }, states);
            Assert.Equal(3, hps.Count);

            // Tapped once as each step begins: the tap while attack 2 plays queues attack 3
            // instead of starting the combo over.
            states.Clear();
            CommandManager.GetInstance().SendCommand(Command.CMD_Attack);
            for (int i = 0; i < 90 && (states.Count == 0 || states[states.Count - 1] != Command.CMD_None); i++)
            {
                if (states.Count == 0 || states[states.Count - 1] != hero.GetState())
                {
                    states.Add(hero.GetState());
                    CommandManager.GetInstance().SendCommand(Command.CMD_Attack);
                }
                run.Wait(Frame);
            }
            Assert.Equal(new[] { Command.CMD_Attack1, Command.CMD_Attack2, Command.CMD_Attack3, Command.CMD_None }, states);
        }
    }

    [Fact]
    public void DamageRuleDoublesOnACritDodgesOnAMissAndTakesOffTheDefence()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            run.Wait(1.25f);
            IFightModel hero = Fight.GetMainHero();
            IFightModel enemy = Fight.GetEnemyModels()[0];
            enemy.SetPosition(new Vector3(0f, 0f, 1.5f));
            hero.GetModel().transform.forward = Vector3.forward;
            // Expected base is 90% of the hero's attack, floored; the checks accept a ±5% spread
            // of that, floored, minus the defence of 30. For attack 200 the base is 180, so a
            // normal hit takes 171-30=141 to 189-30=159.
            int attack = Mathf.FloorToInt(hero.attack * 0.9f);
            // No dodge and a known defence, so apart from the random spread each hit is
            // predictable.
            enemy.hurtmiss = 0;
            enemy.def = 30;

            hero.crit = 0;
            int hp = enemy.currentHp;
            // Called directly, without the attack clip; the enemy 1.5 units ahead and the hero
            // forced to face +z put it inside the hit check.
            hero.GetController().Attack1DamageCheck();
            int hit = hp - enemy.currentHp;
            Assert.InRange(hit, Mathf.FloorToInt(attack * 0.95f) - 30, Mathf.FloorToInt(attack * 1.05f) - 30);

            hero.crit = 100;
            hp = enemy.currentHp;
            hero.GetController().Attack1DamageCheck();
            int crit = hp - enemy.currentHp;
            // A crit doubles the spread value before the defence comes off: with a base of 180
            // that is 2*171-30=312 to 2*189-30=348.
            Assert.InRange(crit, 2 * Mathf.FloorToInt(attack * 0.95f) - 30, 2 * Mathf.FloorToInt(attack * 1.05f) - 30);

            enemy.def = 100000;
            hp = enemy.currentHp;
            hero.GetController().Attack1DamageCheck();
            // A defence far above the attack still takes exactly 1 hp, so a landed hit never does
            // less than one.
            Assert.Equal(1, hp - enemy.currentHp);

            enemy.hurtmiss = 100;
            hp = enemy.currentHp;
            hero.GetController().Attack1DamageCheck();
            // A miss chance of 100 leaves hp unchanged even though the 1-point minimum would
            // otherwise apply, so the dodge is decided before any damage.
            Assert.Equal(hp, enemy.currentHp);
        }
    }

    [Fact]
    public void EnemiesChaseAndHitTheHeroBack()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            IFightModel hero = Fight.GetMainHero();
            run.Wait(1.25f);
            IFightModel enemy = Fight.GetEnemyModels()[0];
            // Measured after the wave has spawned; one second later the gap must have shrunk by
            // more than a whole unit, and three seconds more must see the hero hurt.
            float start = Vector3.Distance(enemy.GetPosition(), hero.GetPosition());
            run.Wait(1f);
            Assert.True(Vector3.Distance(enemy.GetPosition(), hero.GetPosition()) < start - 1f);
            run.Wait(3f);
            Assert.True(hero.currentHp < hero.maxHp);
        }
    }

    [Fact]
    public void ClearedWaveRemovesTheDeadAndCallsTheNext()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            ClearWave(run);
            // After one cleared wave the counter reads 2, the dead npc_4 models are gone and
            // baozha effects remain; a second later the next wave's two enemies, npc_6, are on the
            // field.
            Assert.Equal(2, EnemyWaveManager.GetInstance().GetCurrentWave());
            Assert.DoesNotContain("npc_4", run.Do("show FightContainer"));
            Assert.Contains("baozha(Clone)", run.Do("show FightContainer"));
            run.Wait(1f);
            Assert.Equal(2, Fight.GetEnemyCount());
            Assert.Contains("npc_6", run.Do("show FightContainer"));
        }
    }

    [Fact]
    public void DeadHeroIsSwitchedForTheNextOneWhoseTimersRunOnce()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            run.Wait(1f);
            IFightModel first = Fight.GetMainHero();
            IFightModel next = Fight.GetOtherFightModels()[0];
            // Moved off the origin so the handover can be seen to carry the position over: the
            // next hero must stand at x = 2.
            first.SetPosition(new Vector3(2f, 0f, 0f));
            // Switched over and back while alive, as the HUD's hero buttons do.
            Fight.ChangeMainRole(first.id, next.id);
            Fight.ChangeMainRole(next.id, first.id);

            // A hit far beyond any hp kills her at once; the 1 s wait lets the death play out
            // before the handover.
            first.SetDamageAction(Vector3.forward, -100000, 3, false, true);
            Assert.True(first.IsDie());
            run.Wait(1f);
            // The HUD's SelectHeroDie answers a dead hero with ChangeMainRole(-1, next).
            Fight.ChangeMainRole(-1, next.id);
            Assert.Same(next, Fight.GetMainHero());
            Assert.False(first.GetModel().activeSelf);
            // Back from the 0.0001 scale she was kept at while not in control.
            Assert.Equal(Vector3.one, next.GetModel().transform.localScale);
            Assert.Equal(2f, next.GetPosition().x, 3);
            // Both the command manager and the role manager must return the new controller; if
            // only one changed, input and the role lookups would disagree about who is in control.
            Assert.Same(next.GetController(), CommandManager.GetInstance().GetMainRoleController());
            Assert.Same(next.GetController(), RoleManager.Instance.GetCurrentMainRole());

            // Its invulnerability counts once a frame: 0.3 s into 0.5 s it still holds.
            next.SetWDTime(0.5f);
            run.Wait(0.3f);
            int hp = next.currentHp;
            next.SetDamageAction(Vector3.forward, -10, 1, false, false);
            Assert.Equal(hp, next.currentHp);
        }
    }

    [Fact]
    public void AHeroSwitchedOutDuringHerHitFlashIsNotLeftLit()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            run.Wait(1f);
            IFightModel first = Fight.GetMainHero();
            IFightModel next = Fight.GetOtherFightModels()[0];
            // The material instance is kept from before the switch, so the same object can be read
            // after she returns.
            Material look = first.GetModel().GetComponentInChildren<SkinnedMeshRenderer>().material;
            first.SetDamageAction(Vector3.forward, -10, 1, false, false);
            // A hit sets the highlight factor to 1; after 0.5 s switched out and 0.2 s back it
            // must read 0.4 rather than still stand at 1.
            Assert.Equal(1f, Factor(look));
            // Switched out while she flashes, as the HUD's hero buttons do, and back later.
            Fight.ChangeMainRole(first.id, next.id);
            run.Wait(0.5f);
            Fight.ChangeMainRole(next.id, first.id);
            run.Wait(0.2f);
            Assert.Equal(0.4f, Factor(look));
        }
    }

    /// <summary>The highlight level that the role's material holds.</summary>
    private static float Factor(Material material)
    {
        // Reads the private mFloats table of the Material type by reflection; a null field fails
        // at GetValue and a missing "_Factor" key throws KeyNotFoundException, so either way the
        // test fails.
        FieldInfo floats = typeof(Material).GetField("mFloats", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((Dictionary<string, float>)floats.GetValue(material))["_Factor"];
    }

    [Fact]
    public void CompanionWhoseLeaderFallsStillGoesForAnEnemyThatComesNear()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            StartStage(run);
            run.Wait(1.5f);
            IFightModel baby = Fight.GetBaby();
            // Every enemy is frozen 30 units to the companion's -x side, so nothing is near her
            // when her leader falls.
            foreach (IFightModel enemy in Fight.GetEnemyModels())
            {
                enemy.GetModel().GetComponent<EnemyAIAgent>().enabled = false;
                enemy.GetModel().GetComponent<NavMeshAgent>().enabled = false;
                enemy.SetPosition(baby.GetPosition() + new Vector3(-30f, 0f, 0f));
            }
            // The companion's combo on them ends first.
            run.Wait(1.5f);
            // Handing the controls over puts the companion back to following; its new leader
            // falls at once, and an enemy comes near while she dies.
            IFightModel next = Fight.GetOtherFightModels()[0];
            Fight.ChangeMainRole(Fight.GetMainHero().id, next.id);
            next.SetDamageAction(Vector3.forward, -100000, 3, false, true);
            IFightModel near = Fight.GetEnemyModels()[0];
            // One enemy is placed 6 units away; within 0.4 s the companion must be under 5 units
            // from it, so she keeps seeking targets while her leader dies.
            near.SetPosition(baby.GetPosition() + new Vector3(6f, 0f, 0f));
            run.Wait(0.4f);
            Assert.True(Vector3.Distance(baby.GetPosition(), near.GetPosition()) < 5f);
        }
    }

    [Fact]
    public void AHitBomberExplodesAfterItsFuseOnTheHeroNearItAndIsGone()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            // Stage 1-2 of chapter type 0; its map comes from sub-mission (1, 2), and 3 s lets its
            // enemies spawn.
            Fight.SetCarbon(0, 1, 2);
            SwitchLevel.LoadLevel(ConfigManager.Instance.MissionConfigClass.GetSubMissionData(1, 2).map);
            run.Wait(3f);
            IFightModel hero = Fight.GetMainHero();
            // Picked by heroId so the order of the enemy list does not matter; Find returns null
            // if no such enemy spawned, and the next line then throws.
            IFightModel bomber = Fight.GetEnemyModels().Find(enemy => enemy.heroId == 2000003);
            int hp = hero.currentHp;
            // A 1-point hit lights the fuse without killing the bomber.
            bomber.SetDamageAction(Vector3.forward, -1, 1, false, false);
            // The fuse of 3 s burns 2.5 to 4.5 s.
            run.Wait(2.4f);
            // At 2.4 s, before the earliest 2.5 s burn, it must still be listed; it is then put
            // one unit in front of the hero, so the blast by 4.6 s takes at least 800 of her hp.
            Assert.Contains(bomber, Fight.GetEnemyModels());
            bomber.SetPosition(hero.GetPosition() + Vector3.forward);
            run.Wait(2.2f);
            Assert.DoesNotContain(bomber, Fight.GetEnemyModels());
            Assert.True(hero.currentHp <= hp - 800);
            // The newline and two-space indent require the effect to appear as a direct child of
            // FightContainer in the dump, not nested deeper.
            Assert.Contains("\n  effect(Clone) [ParticleSystem]", run.Do("show FightContainer"));
        }
    }

    [Fact]
    public void LastWaveEndsInAWinThatAddsTheCoinsAndTheStars()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            // Read before the stage, so the win's reward of 100 is measured as a difference.
            int coin = Role.GetCoin();
            StartStage(run);
            ClearWave(run);
            ClearWave(run);
            Assert.Equal(3, EnemyWaveManager.GetInstance().GetCurrentWave());
            // Two cleared waves put the counter at 3, but the fight is not yet over; the win lands
            // within the next 2.5 s.
            Assert.False(IHelp.GetFightOver());
            run.Wait(2.5f);
            Assert.True(IHelp.GetFightOver());
            Assert.Equal(coin + 100, Role.GetCoin());
            // The stars saved for type 0, chapter 1, section 1 must equal the stars the fight
            // computed; both sides are compared as long.
            using (var command = DBVersionManager.Command("SELECT star FROM mission WHERE type = 0 AND chapter = 1 AND section = 1"))
            {
                Assert.Equal((long)FightHeroController.getInstance().GetFightStar(), (long)command.ExecuteScalar());
            }
        }
    }

    [Fact]
    public void AWinOnAHardStageAddsTheGoldOfItsOwnTable()
    {
        using (GameRun run = GameRun.NewPlayerWithTeam())
        {
            int coin = Role.GetCoin();
            // Chapter type 1: the hard stages of the special tables.
            Fight.SetCarbon(1, 1, 1);
            // Hard stages take their map from SMissionConfigClass instead of MissionConfigClass,
            // to match chapter type 1 in SetCarbon.
            SwitchLevel.LoadLevel(ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(1, 1).map);
            ClearWave(run);
            ClearWave(run);
            // The boss's death runs in slow motion.
            run.Wait(6f);
            Assert.True(IHelp.GetFightOver());
            // 300 coin, against 100 for the normal 1-1, shows that the reward comes from the hard
            // stage's own table.
            Assert.Equal(coin + 300, Role.GetCoin());
        }
    }
}
