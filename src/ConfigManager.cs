/// <summary>
/// The game's config tables, read from src/Resources/config when LSharpInterface.Init sets
/// Instance. Each lookup of a missing id answers null (0 for a price).
/// </summary>
public class ConfigManager
{
    /// <summary>
    /// Null until set elsewhere; making a manager builds every table below, and each table reads
    /// its file in its constructor, so a missing file throws while the manager is made.
    /// </summary>
    public static ConfigManager Instance;

    /// <summary>
    /// Field initializers run in declaration order, so the hero file loads first and the upgrade
    /// reward file last.
    /// </summary>
    public readonly HeroTable HeroConfigClass = new HeroTable();
    public readonly NpcTable NpcConfigClass = new NpcTable();
    public readonly SkillTable SkillConfigClass = new SkillTable();
    public readonly ItemsTable ItemsConfigClass = new ItemsTable();
    public readonly OccTable OccConfigClass = new OccTable();
    /// <summary>
    /// Both mission tables share one type and differ only in the pair of files they are built from.
    /// </summary>
    public readonly MissionTable MissionConfigClass = new MissionTable("submission", "mission");
    public readonly MissionTable SMissionConfigClass = new MissionTable("ssubmission", "smission");
    public readonly StoryTable StoryConfigClass = new StoryTable();
    public readonly UserGuideTable UserGuideClasee = new UserGuideTable();
    public readonly FirstFightTable FirstFightConfigClass = new FirstFightTable();
    public readonly SignTable SignConfigClass = new SignTable();
    public readonly VipTable VipConfigClass = new VipTable();
    public readonly MoneyTable MoneyConfigClass = new MoneyTable();
    public readonly ChargeShopTable ChargeShopConfigClass = new ChargeShopTable();
    public readonly ChargeTable ChargeConfigClass = new ChargeTable();
    public readonly GameTable GameConfigClass = new GameTable();
    public readonly AITable AIConfigClass = new AITable();
    public readonly BabyShopTable BabyShopConfigClass = new BabyShopTable();
    public readonly UpGradeRewardTable UpGradeRewardConfigClass = new UpGradeRewardTable();
}
