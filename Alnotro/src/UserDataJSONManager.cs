/*
 * Loads game configuration tables from JSON files and keeps them in memory through one lazily
 * created manager instance. The rest of the file declares the record types those tables parse
 * into, plus shared enums, constants and callback delegates. Each LoadJson method first checks its
 * own cache field. On a miss it fetches text through getTextForStreamingAssets, trims leading
 * characters with InspectJson, and parses the text with LitJson into a string-keyed dictionary. It
 * then re-keys every record by one of that record's own properties. Results stay in the private
 * fields at the end of the class, so later calls return the same dictionary object without reading
 * the file again.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UserDataJSONManager
{
    /// <summary>
    /// Holds the one instance handed out by GetManager; it stays null until the first GetManager
    /// call creates it.
    /// </summary>
    public static UserDataJSONManager m_userData = null;
    public string m_Id = string.Empty;
    public string m_playName = string.Empty;

    public bool m_IsNoList;                   //！！！！！！  是否是第一次进入小黑屋如果是true表示进入空界面或中介界面如果是false进入小黑屋界面
    public double m_Gold;
    public int m_PurifyProp;//血统净化剂
    public int m_prop;//繁殖剂
    public UserDataJSONManager()
    {

    }

    /// <summary>
    /// Creates the instance and runs init on the first call, and returns that same object on every
    /// later call, so all callers share the cached tables below.
    /// </summary>
    public static UserDataJSONManager GetManager()
    {

        if (m_userData == null)
        {
            m_userData = new UserDataJSONManager();
            m_userData.init();
        }
        return m_userData;
    }

    private void init()
    {
    }

    
    public string getTextForStreamingAssets(string path)
    {
        string result = string.Empty;
        string txtPath = string.Empty;

        if(GameRunningManager.Instance.isHotFix)
        {
            // Drops the first character before appending to the file server path, so
            // "/Configure/D_Text.py.datas.json" becomes "Configure/D_Text.py.datas.json".
            path = path.Substring(1, path.Length - 1);
            txtPath = GlobleConfig.GetFileServerPath() + path;

            Debug.Log("-------localPath:" + txtPath);
        }
        else
        {
            // The path is appended as is, leading slash included, for example streamingAssetsPath
            // + "/Configure/D_Text.py.datas.json".
            txtPath = Application.streamingAssetsPath + path;
        }

        Debug.Log("json path=" + txtPath);

        WWW t_WWW = new WWW(txtPath);

        // Spins on isDone with no yield, so the calling thread does nothing else until the whole
        // download has finished.
        while (!t_WWW.isDone)
        {
            //may check progress value
        }

        // A non-null error means the request failed; the text is not read in that case.
        if (t_WWW.error != null)
        {
            Debug.LogError("error : " + txtPath);
            t_WWW.Dispose();
            return string.Empty;
        }
        Debug.Log("t_WWW.text=  " + t_WWW.text);

        result = t_WWW.text;
        t_WWW.Dispose();
        return result;
    }

    /// <summary>
    /// Removes characters from the front of json until it starts with '{' or is empty, and logs
    /// each removed character. The caller sees the change through ref. Searchtime reaches 11 on the
    /// eleventh removal and the break fires, so at most 11 characters go. Any text with more
    /// leading characters reaches the parser still not starting with a brace.
    /// </summary>
    private void InspectJson(ref string json)
    {
        int Searchtime = 0;
        while (json.Length > 0 && json[0] != '{')
        {
            Debug.LogError("D_Sell.py.datas.json is not json" + json[0]);
            json = json.Remove(0, 1);
            Searchtime++;
            if (Searchtime > 10)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns the cached attribute table if it holds entries. Otherwise it loads
    /// D_attribute.py.datas.json and fills the cache keyed by each record's ID. The cache test is
    /// Count &gt; 0, so a file that yields no records is fetched and parsed again on every call.
    /// </summary>
    public Dictionary<int, D_attribute> LoadJsonD_attribute()
    {
        if (m_D_attribute.Count > 0)
        {
            return m_D_attribute;
        }
        string tValue = getTextForStreamingAssets("/Configure/D_attribute.py.datas.json");
        
        if (tValue == null)
        {
            return null;
        }
        string ReadFile = tValue;
        // Text of two characters or fewer is not parsed, for example an empty string from a failed
        // fetch or "{}". The empty cached dictionary is returned instead.
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            // LitJson reads the top-level JSON object into a dictionary keyed by its property
            // names. It fills each D_attribute by matching the class's property names to the
            // fields of that entry.
            Dictionary<string, D_attribute> tempdic = JsonMapper.ToObject<Dictionary<string, D_attribute>>(ReadFile);
            foreach (KeyValuePair<string, D_attribute> d in tempdic)
            {
                // Keys by the record's ID, not by the JSON key. Dictionary.Add throws
                // ArgumentException if two records share an ID.
                m_D_attribute.Add(d.Value.ID, d.Value);
            }
        }

               
        return m_D_attribute;
    }

    /// <summary>
    /// Same pattern for D_Sell.py.datas.json, but keyed by each record's time value, so every time
    /// must be unique within the file.
    /// </summary>
    public Dictionary<int, D_Sell> LoadJsonD_Sell()
    {
        if (m_D_Sell.Count > 0)
        {
            return m_D_Sell;
        }
        string tValue = getTextForStreamingAssets("/Configure/D_Sell.py.datas.json");

        if (tValue == null)
        {
            return null;
        }
        string ReadFile = tValue;
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_Sell> tempdic = JsonMapper.ToObject<Dictionary<string, D_Sell>>(ReadFile);
            foreach (KeyValuePair<string, D_Sell> d in tempdic)
            {
                m_D_Sell.Add(d.Value.time, d.Value);
            }
        }


        return m_D_Sell;
    }

    /// <summary>
    /// Reads a second file into the same D_Sell record type. It has its own cache and is also keyed
    /// by time, so the two tables never share entries.
    /// </summary>
    public Dictionary<int, D_Sell> LoadJsonD_Rep_Sell()
    {
        if (m_D_Rep_Sell.Count > 0)
        {
            return m_D_Rep_Sell;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_Rep_Sell.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_Sell> tempdic = JsonMapper.ToObject<Dictionary<string, D_Sell>>(ReadFile);
            foreach (KeyValuePair<string, D_Sell> d in tempdic)
            {
                m_D_Rep_Sell.Add(d.Value.time, d.Value);
            }
        }


        return m_D_Rep_Sell;
    }

    /// <summary>
    /// Gene table, keyed by ID and cached on the first load that yields any record.
    /// </summary>
    public Dictionary<int, D_gene> LoadJsonD_gene()
    {
        if (m_D_gene.Count > 0)
        {
            return m_D_gene;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_gene.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;

        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_gene> tempdic = JsonMapper.ToObject<Dictionary<string, D_gene>>(ReadFile);
            foreach (KeyValuePair<string, D_gene> d in tempdic)
            {
                m_D_gene.Add(d.Value.ID, d.Value);
            }
        }


        return m_D_gene;
    }

    /// <summary>
    /// Text table, keyed by ID; the same length guard and cache rule apply.
    /// </summary>
    public Dictionary<int, D_Text> LoadJsonD_Text()
    {
        if (m_D_Text.Count > 0)
        {
            return m_D_Text;
        }


        string tValue = getTextForStreamingAssets("/Configure/D_Text.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;

        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_Text> tempdic = JsonMapper.ToObject<Dictionary<string, D_Text>>(ReadFile);
            foreach (KeyValuePair<string, D_Text> d in tempdic)
            {
                m_D_Text.Add(d.Value.ID, d.Value);
            }
        }


        return m_D_Text;
    }

    /// <summary>
    /// Task table, stored in m_DialyTask and keyed by ID.
    /// </summary>
    public Dictionary<int, D_Task> LoadJsonD_Task()
    {
        if (m_DialyTask.Count > 0)
        {
            return m_DialyTask;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_Task.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;

        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_Task> tempdic = JsonMapper.ToObject<Dictionary<string, D_Task>>(ReadFile);
            foreach (KeyValuePair<string, D_Task> d in tempdic)
            {
                m_DialyTask.Add(d.Value.ID, d.Value);
            }
        }


        return m_DialyTask;
    }

    /// <summary>
    /// Loads a file whose one record used here sits under the JSON key "1". The cache test is a
    /// null check rather than a count, so once set the object is returned without refetching.
    /// </summary>
    public D_develop LoadJsonD_develop()
    {
        if (m_D_develop != null)
        {
            return m_D_develop;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_develop.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;
        
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_develop> tempdic = JsonMapper.ToObject<Dictionary<string, D_develop>>(ReadFile);
            // Indexing a missing "1" key throws KeyNotFoundException. Any other keys in the file
            // are parsed and then dropped.
            m_D_develop = tempdic["1"];
        }

        return m_D_develop;
    }

    /// <summary>
    /// Random horse table, keyed by ID.
    /// </summary>
    public Dictionary<int, D_random_horses> LoadJsonD_random_horses()
    {
        if (m_D_random_horses.Count > 0)
        {
            return m_D_random_horses;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_random_horses.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;
       
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_random_horses> tempdic = JsonMapper.ToObject<Dictionary<string, D_random_horses>>(ReadFile);
            foreach (KeyValuePair<string, D_random_horses> d in tempdic)
            {
                m_D_random_horses.Add(d.Value.ID, d.Value);
            }
        }


        return m_D_random_horses;
    }

    /// <summary>
    /// Works like LoadJsonD_develop: only the record under key "1" is kept, and the null check
    /// decides whether to fetch.
    /// </summary>
    public D_globaldata LoadJsonD_globaldata()
    {

        if (m_D_globaldata != null)
        {
            return m_D_globaldata;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_globaldata.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;

        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_globaldata> tempdic = JsonMapper.ToObject<Dictionary<string, D_globaldata>>(ReadFile);
            m_D_globaldata = tempdic["1"];
        }


        return m_D_globaldata;
    }

    /// <summary>
    /// Grade table, keyed by the lowercase id property of D_grade.
    /// </summary>
    public Dictionary<int, D_grade> LoadJsonD_grade()
    {
        if (m_D_grade.Count > 0)
        {
            return m_D_grade;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_grade.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_grade> tempdic = JsonMapper.ToObject<Dictionary<string, D_grade>>(ReadFile);
            foreach (KeyValuePair<string, D_grade> d in tempdic)
            {
                m_D_grade.Add(d.Value.id, d.Value);
            }
        }


        return m_D_grade;
    }

    /// <summary>
    /// Recharge table, keyed by the lowercase id property of D_recharge.
    /// </summary>
    public Dictionary<int, D_recharge> LoadJsonD_recharge()
    {
        if (m_D_recharge.Count > 0)
        {
            return m_D_recharge;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_recharge.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;

        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_recharge> tempdic = JsonMapper.ToObject<Dictionary<string, D_recharge>>(ReadFile);
            foreach (KeyValuePair<string, D_recharge> d in tempdic)
            {
                m_D_recharge.Add(d.Value.id, d.Value);
            }
        }


        return m_D_recharge;
    }

    /// <summary>
    /// Gene data table, keyed by ID.
    /// </summary>
    public Dictionary<int, D_genedate> LoadJsonD_genedate()
    {
        if (m_D_genedate.Count > 0)
        {
            return m_D_genedate;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_genedate.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;

        
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_genedate> tempdic = JsonMapper.ToObject<Dictionary<string, D_genedate>>(ReadFile);
            foreach (KeyValuePair<string, D_genedate> d in tempdic)
            {
                m_D_genedate.Add(d.Value.ID, d.Value);
            }
        }


        return m_D_genedate;
    }

    /// <summary>
    /// Activity table, keyed by the uint ID of D_Activity, which is why this cache uses uint keys.
    /// </summary>
    public Dictionary<uint, D_Activity> LoadJsonD_Activity()
    {
        if (m_D_Activity.Count > 0)
        {
            return m_D_Activity;
        }

        string tValue = getTextForStreamingAssets("/Configure/D_activity.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, D_Activity> tempdic = JsonMapper.ToObject<Dictionary<string, D_Activity>>(ReadFile);
            foreach (KeyValuePair<string, D_Activity> d in tempdic)
            {
                m_D_Activity.Add(d.Value.ID, d.Value);
            }
        }


        return m_D_Activity;
    }
    /// <summary>
    /// Keyed by the string id property, not by the JSON key, so two records with equal id strings
    /// make Add throw.
    /// </summary>
    public Dictionary<string, d_init_horses> LoadJsond_init_horses()
    {
        if (m_d_init_horses.Count > 0)
        {
            return m_d_init_horses;
        }

        string tValue = getTextForStreamingAssets("/Configure/d_init_horses.py.datas.json");

        if (tValue == null)
        {
            return null;
        }

        string ReadFile = tValue;

       
        if (ReadFile.Length > 2)
        {
            InspectJson(ref ReadFile);
            Dictionary<string, d_init_horses> tempdic = JsonMapper.ToObject<Dictionary<string, d_init_horses>>(ReadFile);
            foreach (KeyValuePair<string, d_init_horses> d in tempdic)
            {
                m_d_init_horses.Add(d.Value.id, d.Value);
            }
        }


        return m_d_init_horses;
    }

    /// <summary>
    /// Table caches that start empty. No method in this class removes entries, so once a table
    /// holds a record it is returned without fetching for the rest of the run.
    /// </summary>
    private Dictionary<int, D_attribute> m_D_attribute = new Dictionary<int, D_attribute>();
    private Dictionary<int, D_Sell> m_D_Sell = new Dictionary<int, D_Sell>();
    private Dictionary<int, D_Sell> m_D_Rep_Sell = new Dictionary<int, D_Sell>();
    private Dictionary<int, D_gene> m_D_gene = new Dictionary<int, D_gene>();
    private Dictionary<int, D_Text> m_D_Text = new Dictionary<int, D_Text>();
    private Dictionary<int, D_Task> m_DialyTask = new Dictionary<int, D_Task>();
    private Dictionary<int, D_random_horses> m_D_random_horses = new Dictionary<int, D_random_horses>();
    private Dictionary<int, D_grade> m_D_grade = new Dictionary<int, D_grade>();
    private Dictionary<int, D_recharge> m_D_recharge = new Dictionary<int, D_recharge>();
    private Dictionary<int, D_genedate> m_D_genedate = new Dictionary<int, D_genedate>();
    private Dictionary<uint, D_Activity> m_D_Activity = new Dictionary<uint, D_Activity>();
    private Dictionary<string, d_init_horses> m_d_init_horses = new Dictionary<string, d_init_horses>();
    /// <summary>
    /// These two single-record caches are null until loaded, which is why their loaders test for
    /// null rather than for a count.
    /// </summary>
    private D_develop m_D_develop = null;
    private D_globaldata m_D_globaldata = null;
}


/// <summary>
/// One attribute record. LitJson creates it through the public parameterless constructor and then
/// sets each property whose name matches a JSON field. The List&lt;double&gt; properties are filled
/// from JSON arrays.
/// </summary>
[System.Serializable]
public class D_attribute
{
    public D_attribute()
    { }
    public int ID { get; set; }
    public string race { get; set; }
    public string introduce { get; set; }
    public int portrait { get; set; }
    public int modelID { get; set; }
    public List<double> inistr { get; set; }
    public List<double> iniacc { get; set; }
    public List<double> inista { get; set; }
    public List<double> inipow { get; set; }
    public List<double> iniski { get; set; }
    public int maxstr { get; set; }
    public int maxacc { get; set; }
    public int maxsta { get; set; }
    public int maxpow { get; set; }
    public int maxski { get; set; }
    public string reproduction { get; set; }
    public int rest { get; set; }
    public string gene { get; set; }
    public int talent { get; set; }
}

/// <summary>
/// Two-field record used by both sell tables; the time value becomes the dictionary key in each.
/// </summary>
[System.Serializable]
public class D_Sell
{
    public D_Sell()
    { }
    public int time { get; set; }
    public int price { get; set; }
}

/// <summary>
/// Gene record with four numbered groups of effect, number and Percentage. The JSON fields must
/// carry these exact names, including the capital P, for LitJson to fill them.
/// </summary>
[System.Serializable]
public class D_gene
{
    public D_gene()
    { }
    public int ID { get; set; }
    public int weight { get; set; }
    public int icon { get; set; }
    public string name { get; set; }
    public string introduce { get; set; }
    public int genre { get; set; }
    public int level { get; set; }
    public int effect1 { get; set; }
    public double number1 { get; set; }
    public double Percentage1 { get; set; }
    public int effect2 { get; set; }
    public double number2 { get; set; }
    public double Percentage2 { get; set; }
    public int effect3 { get; set; }
    public double number3 { get; set; }
    public double Percentage3 { get; set; }
    public int effect4 { get; set; }
    public double number4 { get; set; }
    public double Percentage4 { get; set; }
    public int probability { get; set; }
    public int proadd { get; set; }
    public int maxID { get; set; }
    public int maxlevel { get; set; }
}

/// <summary>
/// Text record, keyed by ID in m_D_Text.
/// </summary>
[System.Serializable]
public class D_Text
{
    public D_Text()
    { }
    public int ID { get; set; }
    public int type { get; set; }
    public string text { get; set; }
    public string title { get; set; }
}


/// <summary>
/// Task record, keyed by ID in m_DialyTask.
/// </summary>
[System.Serializable]
public class D_Task
{
    public D_Task()
    { }
    public int ID { get; set; }
    public int type { get; set; }
    public int num { get; set; }
    public string text { get; set; }
    public int reward { get; set; }
}

/// <summary>
/// Single record read from key "1". Property names such as wight1 and forth must match the JSON
/// field names exactly as spelled.
/// </summary>
[System.Serializable]
public class D_develop
{
    public D_develop()
    { }
    public int id { get; set; }
    public string low { get; set; }
    public string mid { get; set; }
    public string hig { get; set; }
    public string first { get; set; }
    public int wight1 { get; set; }
    public string second { get; set; }
    public int wight2 { get; set; }
    public string third { get; set; }
    public int wight3 { get; set; }
    public string forth { get; set; }
    public int wight4 { get; set; }
    public int min { get; set; }
    public int max { get; set; }
    
}

/// <summary>
/// Random horse record. Every property after race is an int read directly from the JSON field of
/// the same name.
/// </summary>
[System.Serializable]
public class D_random_horses
{
    public D_random_horses()
    { }
    public int ID { get; set; }
    public string race { get; set; }
    public int colour { get; set; }
    public int hair { get; set; }
    public int figure { get; set; }
    public int left1 { get; set; }
    public int left2 { get; set; }
    public int right1 { get; set; }
    public int right2 { get; set; }
    public int coat { get; set; }
    public int saddle { get; set; }
    public int reins { get; set; }
    public int mask { get; set; }
    public int earmuff { get; set; }
    public int eyeshade { get; set; }
    public int hoop1 { get; set; }
    public int hoop2 { get; set; }
    public int hoop3 { get; set; }
    public int gaiter1 { get; set; }
    public int gaiter2 { get; set; }
    public int hoofs { get; set; }
}

/// <summary>
/// Single record read from key "1" of the global data file.
/// </summary>
[System.Serializable]
public class D_globaldata
{
    public D_globaldata()
    { }
    public int ID { get; set; }
    public string version { get; set; }
    public int dlconsume { get; set; }
    public int transactiontax { get; set; }
    public int initialgold { get; set; }
    

}

/// <summary>
/// Grade record; its lowercase id is the key in m_D_grade.
/// </summary>
[System.Serializable]
public class D_grade
{
    public D_grade()
    { }
    public int id { get; set; }
    public int gene1 { get; set; }
    public int gene2 { get; set; }
    public int gene3 { get; set; }
    public int gene4 { get; set; }
    public int firstmax { get; set; }
    public int secondmax { get; set; }
    public int thirdmax { get; set; }
    public int fourthmax { get; set; }
}
/// <summary>
/// Recharge record; its lowercase id is the key in m_D_recharge.
/// </summary>
[System.Serializable]
public class D_recharge
{
    public D_recharge()
    { }
    public int id { get; set; }
    public int rmb { get; set; }
    public int gold { get; set; }
}

/// <summary>
/// Gene data record, keyed by ID in m_D_genedate.
/// </summary>
[System.Serializable]
public class D_genedate
{
    public D_genedate()
    { }
    public int ID { get; set; }
    public int one { get; set; }
    public int two { get; set; }
    public int three { get; set; }
    public int four { get; set; }
    public int first { get; set; }
    public int second { get; set; }
    public int third { get; set; }
    public int fourth { get; set; }
    public int probability { get; set; }
    public int maxlevel { get; set; }
}

/// <summary>
/// Activity record. ID is uint to match the cache key type. The start and end fields are kept as
/// strings, exactly as they appear in the JSON.
/// </summary>
public class D_Activity
{
    public D_Activity()
    { }
    public uint ID { get; set; }
    public int type { get; set; }
    public string text { get; set; }
    public string title { get; set; }
    public string subtitle { get; set; }
    public string starttime { get; set; }
    public string endtime { get; set; }
    public int gold { get; set; }
    public int maxcount { get; set; }
    public int reserve { get; set; }
    public string receivestarttime { get; set; }
    public string receiveendtime { get; set; }
    public int effect { get; set; }
    public int count { get; set; }
}

/// <summary>
/// Initial horse record. Its id is a string, so the cache built from it is keyed by string.
/// </summary>
public class d_init_horses
{
    public d_init_horses()
    { }
    public string id { get; set; }
    public int probability { get; set; }
    public int prcreatecount { get; set; }
    public int isPurify { get; set; }
    public int reset1 { get; set; }
    public int reset2 { get; set; }
    public int reset3 { get; set; }
    public int reset4 { get; set; }
    public int reset5 { get; set; }
    public int reset6 { get; set; }
    public int reset7 { get; set; }
    public int reset8 { get; set; }
    public int reset9 { get; set; }
    public int fatherReset { get; set; }
    public int reproduction { get; set; }
    public int isDestroy { get; set; }

}

/// <summary>
/// Members take the implicit values 0, 1 and 2 in declaration order.
/// </summary>
public enum eGameState
{
    Login,
    Update,
    Game,
}

public delegate void TimeCallBack();

/// <summary>
/// Members take values 0 through 8 in declaration order, so inserting one in the middle shifts
/// every later value.
/// </summary>
public enum TimeFormat
{
    None_H_M_S,
    None_M_S,
    None_S,
    D_H_M_S,
    D_H,
    H_M,
    H_M_S,
    M_S,
    ZM_M_S,
};

/// <summary>
/// These are const, so their values are copied into each assembly that uses them at compile time;
/// changing one needs those assemblies rebuilt.
/// </summary>
public static class ConstData
{
    public const int CD_N = 3;
    public const int CD_Price = 1;
    // 限制上下线
    public const int CD_ShangXian = 5;
}


/// <summary>
/// Values 0 and 1 in declaration order.
/// </summary>
public enum eResPlatform
{
    Android,
    Ios,
}

public enum eAllCSV
{
    eAC_None,
    eAC_ServerInfo,
}

/// <summary>
/// Values 0, 1 and 2 in declaration order.
/// </summary>
public enum eResUpdateCsv
{
    ResID,
    ResName,
    LocalExist,
}

/// <summary>
/// Callback that returns a CsvExWrapper and takes no arguments.
/// </summary>
public delegate CsvExWrapper CreateCSV();

/// <summary>
/// Numbers match Unity's built-in layers: Default 0, TransparentFX 1, Ignore Raycast 2, Water 4 and
/// UI 5. Layer 3 has no constant here.
/// </summary>
public static class GameLayer
{
    public const int GL_Default = 0;
    public const int GL_TransparentFx = 1;
    public const int GL_IgnoreRaycast = 2;
    public const int GL_Water = 4;
    public const int GL_UI = 5;
}

/// <summary>
/// Layer indexes within Unity's 32 layers, 0 to 31. The first five equal the GameLayer values, and
/// 14 to 20 and 25 to 28 have no member.
/// </summary>
public enum EvnonorLayer
{
    eEL_Default = 0,

    eEL_Transparent = 1,

    eEL_NotPick = 2,

    eEL_Water = 4,

    eEL_UI = 5,

    eEL_Static = 8,

    eEL_Dynamic = 9,

    //动态建筑可以有阴影那么静态建筑就可以不要
    eEL_StaticNoRcShadow = 10,

    //静态物体禁止人行走
    eEL_StaticCollision = 11,

    //静态物体裁切后不可见
    eEL_StaticNoCulling = 12,

    //静态物体禁止鼠标射灯
    eEL_StaticNoWalking = 13,

    //在这之上是为了上面4个compress而空出来的

    //!!!这4个里面的相机不受当前3D背景影响
    //优先级0，显示不全
    eEL_Photo = 21,

    //优先级1，显示不全
    eEL_Sound = 22,

    //优先级2，隐藏超出背包格子的物件
    eEL_Hide = 23,

    //伤害数字多个层级
    eEL_UIEffect = 24,

    eEL_Grass = 29,

    eEL_Terrain = 30,

    eEL_NavMesh = 31,


};

/// <summary>
/// Casting a member, or several joined with |, to int gives a Unity-style layer mask. For example,
/// eEL_Static | eEL_Dynamic is 256 | 512 = 768.
/// </summary>
public enum EvnonorLayerMask
{
    /// <summary>
    /// Each entry is the single bit at its EvnonorLayer index, so entries can be combined with |
    /// into one mask.
    /// </summary>
    eEL_Default = 1 << (int)EvnonorLayer.eEL_Default,

    eEL_Transparent = 1 << (int)EvnonorLayer.eEL_Transparent,

    eEL_NotPick = 1 << (int)EvnonorLayer.eEL_NotPick,

    eEL_Water = 1 << (int)EvnonorLayer.eEL_Water,

    eEL_UI = 1 << (int)EvnonorLayer.eEL_UI,

    //静态建筑 乌鸦怪属于静态建筑要区分所以不是默认的
    eEL_Static = 1 << (int)EvnonorLayer.eEL_Static,
    //动态建筑玩家，怪物
    eEL_Dynamic = 1 << (int)EvnonorLayer.eEL_Dynamic,

    //动态建筑可以有阴影那么静态建筑就可以不要
    eEL_StaticNoRcShadow = 1 << (int)EvnonorLayer.eEL_StaticNoRcShadow,

    //静态物体禁止人行走
    eEL_StaticCollision = 1 << (int)EvnonorLayer.eEL_StaticCollision,

    //静态物体裁切后不可见
    eEL_StaticNoCulling = 1 << (int)EvnonorLayer.eEL_StaticNoCulling,

    //静态物体禁止鼠标射灯
    eEL_StaticNoWalking = 1 << (int)EvnonorLayer.eEL_StaticNoWalking,

    //在这之上是为了上面4个compress而空出来的

    //!!!这4个里面的相机不受当前3D背景影响
    //优先级0，显示不全
    eEL_Photo = 1 << (int)EvnonorLayer.eEL_Photo,

    //优先级1，显示不全
    eEL_Sound = 1 << (int)EvnonorLayer.eEL_Sound,

    //优先级2，隐藏超出背包格子的物件
    eEL_Hide = 1 << (int)EvnonorLayer.eEL_Hide,

    //伤害数字多个层级
    eEL_UIEffect = 1 << (int)EvnonorLayer.eEL_UIEffect,

    eEL_Grass = 1 << (int)EvnonorLayer.eEL_Grass,

    eEL_Terrain = 1 << (int)EvnonorLayer.eEL_Terrain,

    /// <summary>
    /// 1 &lt;&lt; 31 sets the sign bit of the enum's int type, so this member equals int.MinValue
    /// (-2147483648) and compares as negative.
    /// </summary>
    eEL_NavMesh = (1 << 31),

};

/// <summary>
/// Callbacks that receive a loaded GameObject or Material.
/// </summary>
public delegate void GetModel(GameObject go);
public delegate void GetObj(GameObject go);
public delegate void GetMateria(Material _material);

/// <summary>
/// Numbering starts at 50 and each later member counts up by one, eButtonGray 51 through eStone 59.
/// That makes eMax 60, and eMax minus eButtonDark gives 10 entries.
/// </summary>
public enum eShaderRes
{
    eButtonDark = 50,
    eButtonGray,
    eButtonLight,
    eOutLine2,
    eMobileBloom,
    eCCLookupFilter,
    eAlphaDiffuse,
    eUIGuideMask,
    eDissolve,
    eStone,
    eMax,
}

/// <summary>
/// Explicit values 0 to 4, separate from eShaderRes even where names repeat: eDissolve is 2 here
/// and 58 there.
/// </summary>
public enum eShaderType
{
    eColorToBlack = 0,
    eOutLine = 1,
    eDissolve = 2,
    eAlphaDiffuse = 3,
    eStone = 4,
}

/// <summary>
/// eRS_Loading is 0, so default(eResourceState) and an unset field read as loading rather than
/// eRS_None.
/// </summary>
public enum eResourceState
{
    eRS_Loading,
    eRS_Loaded,
    eRS_None,
    eRS_NoFile,
}

/// <summary>
/// Values run 0 to 3, then jump to 5; no member has the value 4.
/// </summary>
public enum CacheType
{
    eCT_Local,//以加载过

    eCT_NoCache,

    eCT_FromCache,

    eCT_BackgroundDownLoad,

    eCT_NeedingCheckUpdate = 5,

}
/// <summary>
/// Values 0 to 3 in declaration order, with None as the default 0.
/// </summary>
public enum eDownLoadType
{
    None,

    WWW,

    StreamingAssetsPath,

    PersistentDataPath,
}

public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right
}
public enum UniWebViewToolbarPosition
{
    Top,
    Bottom
}

/// <summary>
/// Values run from 0 to 7 in declaration order, starting from the explicit 0 on eCE_ResID.
/// </summary>
internal enum eCSV_Enum
{
    eCE_ResID = 0,
    eCE_ResName,
    eCE_Size,
    eCE_version,
    eCE_url,
    eCE_type,
    eCE_cacheflags,
    eCE_ResMd5,
}

public delegate void ModelLoadEnd();

public delegate void SoundLoadEnd();

public delegate void MateriaLoadEnd();

public delegate void PrefabsLoadEnd();

public delegate void ShaderShowEnd();

public delegate void TextDataLoadEnd();

public delegate void JsonDataLoadEnd();

/// <summary>
/// ResourceCancel and ResourceLoaded share the same signature, taking one Resource and returning
/// nothing.
/// </summary>
public delegate void ResourceCancel( Resource res );

public delegate void OpenNoticeCallBack();

/// <summary>
/// Receives two ints, cur and max, and returns nothing.
/// </summary>
public delegate void OnLoadRes( int cur, int max );

public delegate void OnLoadSpriteEnd( Sprite sp );

public delegate void ResourceLoaded( Resource res );

/// <summary>
/// Each value equals its own name, so code that uses these constants gets a compile error on a typo
/// instead of a mismatched string. As const strings, they are copied into calling code at compile
/// time.
/// </summary>
public static class FuncManager
{
    public const string onAccountResult = "onAccountResult";
    public const string onServerCode = "onServerCode";

    public const string onHorseSearch = "onHorseSearch";
    public const string onBreedSearch = "onBreedSearch";
    public const string onStableSearch = "onStableSearch";
    public const string BreedingSelection = "BreedingSelection";

    public const string onGeneCode = "onGeneCode";

    public const string onBuyNot = "onBuyNot";

    public const string SingleHorseInfo1 = "SingleHorseInfo1";

    public const string SingleHorseInfo2 = "SingleHorseInfo2";

    public const string SingleHorseInfo3 = "SingleHorseInfo3";

    public const string SingleHorseInfo4 = "SingleHorseInfo4";

    public const string SingleHorseInfo5 = "SingleHorseInfo5";

}
