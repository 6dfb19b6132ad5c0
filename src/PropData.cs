/// <summary>
/// A consumable or a gem; value is what a gem adds.
/// </summary>
public class PropData : ItemsData
{
    public int value;
}
