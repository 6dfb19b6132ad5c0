/// <summary>
/// Holds the asset server address that Config.xml names.
/// </summary>
public class AysnResManager
{
    public static readonly AysnResManager Instance = new AysnResManager();

    private string mResUrl = string.Empty;

    public void SetResUrl(string url)
    {
        mResUrl = url;
    }
}
