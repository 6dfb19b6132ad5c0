/*
 * Loads config/text once, on the first getInstance, into a key-to-text map that GetText reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, from config/text (key, tab, text). A missing key gives the key itself.
/// </summary>
public class TextItemManager
{
    private static TextItemManager _self = null;
    private readonly Dictionary<string, string> mTexts = new Dictionary<string, string>();

    public static TextItemManager getInstance()
    {
        if (_self == null)
        {
            _self = new TextItemManager();
        }
        return _self;
    }

    private TextItemManager()
    {
        TextAsset asset = Resources.Load("config/text") as TextAsset;
        // With no asset, the map stays empty and every key comes back as itself.
        if (asset == null)
        {
            return;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            // A trailing \r is dropped and the line is split on tabs. Lines without a tab are
            // skipped, and a later duplicate key overwrites an earlier one.
            string[] kv = line.TrimEnd('\r').Split('\t');
            if (kv.Length > 1)
            {
                mTexts[kv[0]] = kv[1].Replace("\\n", "\n");
            }
        }
    }

    public string GetText(string key)
    {
        string text;
        return mTexts.TryGetValue(key, out text) ? text : key;
    }
}
