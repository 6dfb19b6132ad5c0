/// <summary>
/// ConfigManager.SignConfigClass: config/sign.txt, keyed "day-slot".
/// </summary>
public class SignTable : ConfigTable<SignData>
{
    public SignTable() : base("sign")
    {
    }

    public SignData GetSignData(string key)
    {
        return Get(key);
    }
}
