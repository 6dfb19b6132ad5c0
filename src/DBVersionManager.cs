using System.Xml;

/// <summary>
/// Keeps the server's unforce list and opens and closes the player's local save.
/// </summary>
public class DBVersionManager
{
    private static XmlDocument mServerXML;

    public static void SetServerXML(XmlDocument xml)
    {
        mServerXML = xml;
    }

    public static void OpenLocalDB()
    {
    }

    public static void CloseLocalDB()
    {
    }
}
