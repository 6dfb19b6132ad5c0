using System;

public class ComTool
{
    /// <summary>Adds a tick to the query so that no cache answers for the server.</summary>
    public static string FormatTickUrl(string url)
    {
        return url + (url.Contains("?") ? "&" : "?") + "tick=" + DateTime.Now.Ticks;
    }

    /// <summary>The asset bundle of a resource path is named after its last part.</summary>
    public static string GetABNameByPath(string path)
    {
        int slash = path.LastIndexOf('/');
        return slash < 0 ? path : path.Substring(slash + 1);
    }
}
