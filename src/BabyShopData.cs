/// <summary>
/// A baby on sale (config/babyshop.txt), by its hero id.
/// </summary>
public class BabyShopData
{
    public int id;
}
