/// <summary>
/// A sign-in reward (config/sign.txt, keyed "day-slot"): item 1 diamond, 2 coin, 4000007 the
/// partner class, else an item id.
/// </summary>
public class SignData
{
    public int item;
    public int num;
}
