using System.Collections.Generic;

/// <summary>
/// ConfigManager.HeroConfigClass: the heroes and babies, config/hero.txt.
/// </summary>
public class HeroTable : ConfigTable<HeroData>
{
    public HeroTable() : base("hero")
    {
    }

    public HeroData GetHeroData(int id)
    {
        return Get(id);
    }

    public List<int> GetAllHeroId()
    {
        return GetIds();
    }

    /// <summary>The babies on sale, as hero rows.</summary>
    public List<HeroData> GetBabysData()
    {
        List<HeroData> babys = new List<HeroData>();
        foreach (BabyShopData baby in ConfigManager.Instance.BabyShopConfigClass.GetAllBaby())
        {
            babys.Add(GetHeroData(baby.id));
        }
        return babys;
    }
}
