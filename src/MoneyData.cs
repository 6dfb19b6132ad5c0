/// <summary>
/// A gold shop entry (config/money.txt): the coins it gives, its price in yuan and the pay id
/// (IAPPropID.Coin_*) it is bought with.
/// </summary>
public class MoneyData
{
    public int coin;
    public int price;
    public string payid;
}
