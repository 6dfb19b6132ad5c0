/// <summary>
/// ConfigManager.GameConfigClass: the level costs, config/upgrade.txt, and the revive baby,
/// config/game.txt.
/// </summary>
public class GameTable : ConfigTable<UpGradeData>
{
    private readonly int mBabyId = int.Parse(new ConfigTable<object>("game").Cell("babyid", "value"));

    public GameTable() : base("upgrade")
    {
    }

    public int GetBabyId()
    {
        return mBabyId;
    }

    /// <summary>The cost of going up from this level; kind 1 hero, 2 equipment; null past the max.</summary>
    public UpGradeData GetHeroUpdateCost(int kind, int level)
    {
        return Get(kind + "-" + level);
    }

    public int GeSuperLevelUpCostCoin(int kind, int level, int levels)
    {
        return SumCost(kind, level, levels, true);
    }

    public int GeSuperLevelUpCostGold(int kind, int level, int levels)
    {
        return SumCost(kind, level, levels, false);
    }

    private int SumCost(int kind, int level, int levels, bool coin)
    {
        int sum = 0;
        for (int i = level; i < level + levels; i++)
        {
            UpGradeData cost = GetHeroUpdateCost(kind, i);
            if (cost == null)
            {
                break;
            }
            sum += coin ? cost.coin : cost.gold;
        }
        return sum;
    }
}
