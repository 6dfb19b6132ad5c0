/*
 * Reads the game's config tables through ConfigManager.Instance inside a started GameRun and
 * checks that the ids the game's code relies on resolve to usable entries. The first case gathers
 * skill ids from heroes, occupations and the enemies of four stages into one list and checks them
 * against the skill table at the end. The second case checks that unknown ids give null, zero or
 * an empty story rather than an exception.
 */
using System.Collections.Generic;
using Xunit;

public class ConfigTests
{
    /// <summary>
    /// Shorthand for the singleton; it is read only inside a started run.
    /// </summary>
    private static ConfigManager Config
    {
        get { return ConfigManager.Instance; }
    }

    [Fact]
    public void TablesAnswerTheIdsTheCodeUses()
    {
        // The run is started only so that the tables are loaded, and it is disposed when the case
        // ends.
        using (new GameRun().Start())
        {
            // Skill 4003 is checked along with every id gathered below, all at once in the loop
            // near the end.
            List<int> skills = new List<int> { 4003 };
            foreach (int id in Config.HeroConfigClass.GetAllHeroId())
            {
                skills.Add(Config.HeroConfigClass.GetHeroData(id).skillId);
            }
            Assert.Contains(3000015, Config.HeroConfigClass.GetAllHeroId());
            Assert.NotNull(Config.HeroConfigClass.GetHeroData(Config.GameConfigClass.GetBabyId()));
            // The hero table holds exactly one baby, and the GameConfig baby id must be a hero.
            Assert.Single(Config.HeroConfigClass.GetBabysData());
            foreach (int id in new[] { 4000001, 4000007 })
            {
                skills.Add(Config.OccConfigClass.GetOccData(id).skillId);
            }
            foreach (int id in new[] { 4001, 4002, 4003, 4005, 4006 })
            {
                Assert.Equal(1, Config.ItemsConfigClass.GetItemData(id).type);
            }
            // The second tutorial fight names its item as a string, which is parsed into an
            // equipment id; that sword is also used for the level cost check at the end.
            EquitmentData sword = Config.ItemsConfigClass.GetEquitmentData(int.Parse(Config.FirstFightConfigClass.GetData(2).item));
            Assert.Equal(1, sword.subtype);
            Assert.True(sword.baseprops[0].PropValue > 0 && sword.inc_props[0].PropValue > 0);
            // The item table's result is cast to PropData, so this line throws if 4301 is not a
            // PropData entry.
            Assert.True(((PropData)Config.ItemsConfigClass.GetItemData(4301)).value > 0);

            // Every stage's enemies, and each of them its skill and AI, are in their tables.
            foreach (SubMissionData stage in new[] { Config.MissionConfigClass.GetSubMissionData(0, 1), Config.MissionConfigClass.GetSubMissionData(0, 2), Config.MissionConfigClass.GetSubMissionData(1, 3), Config.SMissionConfigClass.GetSubMissionData(1, 1) })
            {
                // Each stage has exactly three star conditions.
                Assert.Equal(3, stage.starDic.Count);
                // Waves are split by '|'. In each wave the field after ';' lists enemies split by
                // ','; for example, "1;7_2,8_1" yields npc ids 7 and 8, taken before '_'.
                foreach (string wave in stage.enemy.Split('|'))
                {
                    foreach (string enemy in wave.Split(';')[1].Split(','))
                    {
                        NpcData npc = Config.NpcConfigClass.GetNpcData(int.Parse(enemy.Split('_')[0]));
                        // Each enemy's AI entry has exactly two skill ranges.
                        Assert.Equal(2, Config.AIConfigClass.GetAIData(npc.ai).SkillRange.Count);
                        skills.Add(npc.skillId);
                    }
                }
            }
            Assert.NotNull(Config.MissionConfigClass.GetMissionData(1).name);
            Assert.NotEmpty(Config.StoryConfigClass.GetStory(Config.MissionConfigClass.GetSubMissionData(1, 3).story));
            foreach (int id in skills)
            {
                // Id 0 stands for no skill and passes; every other id needs at least one frame in
                // the skill table.
                Assert.True(id == 0 || Config.SkillConfigClass.GetSkillData(id).frame.Count > 0);
            }

            // The tutorial: its heroes, stories and guide entries.
            FirstFightData first = Config.FirstFightConfigClass.GetData(1);
            Assert.Equal(1, first.mHeros[0].formation);
            // The first tutorial fight has seven stories, and each of them must be non-empty.
            Assert.Equal(7, first.storys.Count);
            foreach (int story in first.storys)
            {
                Assert.NotEmpty(Config.StoryConfigClass.GetStory(story));
            }
            // The guide has two steps in all. Step (1, 1) gives a reward of type 3, and its text
            // sits at y = 160.
            Assert.Equal(2, Config.UserGuideClasee.GetTotalStepCount());
            UserGuideStepData reward = Config.UserGuideClasee.GetIndexData(1, 1);
            Assert.Equal(3, reward.reward.type);
            Assert.Equal(160, reward.textPos.y);

            // Sign-in days, VIP tiers, shops and level costs.
            Assert.NotNull(Config.SignConfigClass.GetSignData("7-4"));
            // Tiers 1 to 4 each cost more than the tier below, starting from tier 0, which costs
            // 0. Each tier has a pay id, and its "tier-8" entry names a hero.
            for (int tier = 1; tier <= 4; tier++)
            {
                Assert.True(Config.VipConfigClass.GetVipUpCostMonwy(tier) > Config.VipConfigClass.GetVipUpCostMonwy(tier - 1));
                Assert.NotNull(Config.VipConfigClass.GetRewardInfoData(tier).payid);
                Assert.NotNull(Config.HeroConfigClass.GetHeroData(Config.VipConfigClass.GetVipData(tier + "-8").item1));
            }
            Assert.True(Config.MoneyConfigClass.GetAllGoldShopId().Count >= 2);
            // Charge 1013 lists two items, split by ';'.
            Assert.Equal(2, Config.ChargeConfigClass.GetChargeData(1013).items.Split(';').Length);
            Assert.Equal(new List<int> { 1024, 1025, 1026 }, Config.ChargeConfigClass.GetSuitGiftbagId());
            Assert.Equal(1, Config.ChargeShopConfigClass.GetChargeShopData(1024).chargetype);
            // The super level up from 1 to 2 costs the sum of the coin costs of steps (1, 1) and
            // (1, 2).
            Assert.Equal(Config.GameConfigClass.GetHeroUpdateCost(1, 1).coin + Config.GameConfigClass.GetHeroUpdateCost(1, 2).coin, Config.GameConfigClass.GeSuperLevelUpCostCoin(1, 1, 2));
            // A cost step still exists one level below the sword's levelmax.
            Assert.NotNull(Config.GameConfigClass.GetHeroUpdateCost(2, sword.levelmax - 1));
        }
    }

    [Fact]
    public void MissingIdsAnswerNullAsTheCallersCheck()
    {
        using (new GameRun().Start())
        {
            // Hero id 1 and occupation id 0 are not in their tables, and 4001 is an item but not
            // equipment, so all three give null.
            Assert.Null(Config.HeroConfigClass.GetHeroData(1));
            Assert.Null(Config.OccConfigClass.GetOccData(0));
            Assert.Null(Config.ItemsConfigClass.GetEquitmentData(4001));
            Assert.Null(Config.UserGuideClasee.GetIndexData(0, 8));
            // No cost step exists at a hero's levelmax, so a level up past the maximum finds null.
            Assert.Null(Config.GameConfigClass.GetHeroUpdateCost(1, Config.HeroConfigClass.GetHeroData(3000015).levelmax));
            // A VIP tier that has no cost gives 0 rather than null.
            Assert.Equal(0, Config.VipConfigClass.GetVipUpCostMonwy(0));
            // An unknown story id gives an empty list rather than null.
            Assert.Empty(Config.StoryConfigClass.GetStory(99));
        }
    }
}
