/*
 * Loads "key=value" lines from the Resources text asset "Chinese" into a static table and looks
 * values up by key.
 */
using UnityEngine;
using System.Collections.Generic;
public class LocalizationManager
{
    const string chinese = "Chinese";
    const string english = "English";

    public const string language = chinese;
    private static LocalizationManager _instance;

    static Dictionary<string, string> dic = new Dictionary<string, string>();

    public LocalizationManager()
    {
        // The table is filled only when an instance is built, for example through GetInstance.
        // GetValue does not build one, so it returns null for every key until that has happened.
        TextAsset asset = Resources.Load<TextAsset>("Chinese");
        string str = asset.text;
        string[] ss = str.Split('\n');
        for (int i = 0; i < ss.Length; ++i)
        {
            if (ss[i] == null)
                continue;
            // Splits at the first '=', so values may themselves contain '='; lines without one are
            // skipped.
            int idx = ss[i].IndexOf('=');
            if (idx == -1)
                continue;
            try
            {
                dic.Add(ss[i].Substring(0, idx), ss[i].Substring(idx + 1, ss[i].Length - idx - 1));
            }
            catch (System.Exception)
            {
                // A repeated key makes Add throw; it is logged, and the first value is kept.
                Debug.LogError("文字标识重复");
            }
            
        }
    }

    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }

    public static string GetValue(string key)
    {
        if(!dic.ContainsKey(key))
        {
            return null;
        }
        string s = null;
        dic.TryGetValue(key, out s);
        return s;
    }

}
