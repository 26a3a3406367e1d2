/*
 * Loads the string table once, on the first use of instance, and answers lookups from it; a
 * missing resource leaves the table empty, so every key then answers itself.
 */
using System.Collections.Generic;
using Assets.Core;
using UnityEngine;

/// <summary>
/// The game's strings by key, read from Resources/Localization ("key = value" a line).
/// A key that has no string answers itself.
/// </summary>
public class Localization
{
    static Localization _instance;

    public static Localization instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Localization();
            }
            return _instance;
        }
    }

    private Dictionary<string, string> _strings = new Dictionary<string, string>();

    Localization()
    {
        TextAsset asset = ResourceMgr.Load("Localization") as TextAsset;
        if (asset == null)
        {
            return;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            int eq = line.IndexOf('=');
            // eq > 0 requires a non-empty key before '='; lines starting with // are skipped, and
            // a later duplicate key overwrites the earlier one.
            if (eq > 0 && !line.StartsWith("//"))
            {
                // Trim also drops a trailing \r, and a written \n becomes a real line break.
                _strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            }
        }
    }

    public string Get(string key)
    {
        string value;
        return key != null && _strings.TryGetValue(key, out value) ? value : key;
    }

    public static string GetString(string key)
    {
        return instance.Get(key);
    }
}
