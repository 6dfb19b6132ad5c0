/*
 * Reads config/babyshop.txt and hands out all its rows in file order as a new list callers may
 * change.
 */
using System.Collections.Generic;

/// <summary>
/// ConfigManager.BabyShopConfigClass: config/babyshop.txt.
/// </summary>
public class BabyShopTable : ConfigTable<BabyShopData>
{
    public BabyShopTable() : base("babyshop")
    {
    }

    public List<BabyShopData> GetAllBaby()
    {
        return new List<BabyShopData>(mRows);
    }
}
