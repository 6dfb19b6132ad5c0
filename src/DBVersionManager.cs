using System.IO;
using System.Xml;
using Microsoft.Data.Sqlite;

/// <summary>
/// Keeps the server's unforce list and opens and closes the player's local save.
/// </summary>
public class DBVersionManager
{
    private static XmlDocument mServerXML;
    private static SqliteConnection mLocalDB;

    public static void SetServerXML(XmlDocument xml)
    {
        mServerXML = xml;
    }

    /// <summary>
    /// Opens the save, creating its tables and a new player's role row on first use, and loads the
    /// player into ServiceManager.ServiceScene. Does nothing while the save is open.
    /// </summary>
    public static void OpenLocalDB()
    {
        if (mLocalDB != null)
        {
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(GameConfig.DBUserInfoLocalPath)));
        mLocalDB = new SqliteConnection("Data Source=" + GameConfig.DBUserInfoLocalPath + ";Pooling=False");
        mLocalDB.Open();
        SqliteCommand command = mLocalDB.CreateCommand();
        command.CommandText =
            "CREATE TABLE IF NOT EXISTS role (coin INTEGER DEFAULT 0, gold INTEGER DEFAULT 0, vip INTEGER DEFAULT 0," +
            " occ INTEGER DEFAULT 4000001, occs TEXT DEFAULT '4000001', guidestep INTEGER DEFAULT 0, combo INTEGER DEFAULT 0," +
            " heroaward INTEGER DEFAULT 0, equipaward INTEGER DEFAULT 0, babynum INTEGER DEFAULT 0, sign TEXT DEFAULT ''," +
            " firstsign TEXT DEFAULT '', astrict TEXT DEFAULT '');" +
            "INSERT INTO role (coin) SELECT 0 WHERE NOT EXISTS (SELECT 1 FROM role);" +
            "CREATE TABLE IF NOT EXISTS npc (id INTEGER PRIMARY KEY, npcId INTEGER, level INTEGER, isFormation INTEGER, isFight INTEGER, isBaby INTEGER);" +
            "CREATE TABLE IF NOT EXISTS item (id INTEGER PRIMARY KEY, itemid INTEGER, addlevel INTEGER, equipheroid INTEGER, equipitemid INTEGER);" +
            "CREATE TABLE IF NOT EXISTS prop (itemid INTEGER PRIMARY KEY, num INTEGER);" +
            "CREATE TABLE IF NOT EXISTS mission (type INTEGER, chapter INTEGER, section INTEGER, star INTEGER, PRIMARY KEY (type, chapter, section));";
        command.ExecuteNonQuery();
        ServiceManager.ServiceScene = new ServiceScene();
    }

    public static void CloseLocalDB()
    {
        if (mLocalDB != null)
        {
            mLocalDB.Close();
            mLocalDB = null;
        }
    }

    /// <summary>A command on the open save; each $name in sql takes the value after that name.</summary>
    public static SqliteCommand Command(string sql, params object[] namesAndValues)
    {
        SqliteCommand command = mLocalDB.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
        }
        return command;
    }
}
