/*
 * Reads text from Unity's StreamingAssets folder synchronously and parses type_package.xml into
 * package records keyed by id, held in a lazily created shared manager.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[System.Serializable]
public class PackageInfoData
{
    public int id; //商品ID
    public int price; //价格
    public int reward_type; //物品类型
    public int reward_num;  //物品数量
}

public class UserDataXMLManager
{
    public UserDataXMLManager()
    {

    }

    /// <summary>
    /// The first call creates and initialises the shared instance; later calls return the same one.
    /// </summary>
    public static UserDataXMLManager GetManager()
    {
        if(m_userData == null)
        {
            m_userData = new UserDataXMLManager();
            m_userData.init();
        }

        return m_userData;
    }

    private void init()
    {

    }

    public XmlNodeList getXMLForStreamingAssets(string path)
    {
        XmlDocument t_xmlDoc = new XmlDocument();
        t_xmlDoc.XmlResolver = null;
        // An empty string from a failed read makes LoadXml throw.
        t_xmlDoc.LoadXml(getTextForStreamingAssets(path));
        XmlElement t_root = t_xmlDoc.DocumentElement;
        return t_root.ChildNodes;
    }

    /// <summary>
    /// The path is appended directly to streamingAssetsPath, so it must start with a separator. The
    /// loop spins until the request finishes, blocking the caller. On error it logs and returns an
    /// empty string.
    /// </summary>
    public string getTextForStreamingAssets(string path)
    {
        string t_FullPath = string.Empty;
        t_FullPath = Application.streamingAssetsPath + path;

        WWW t_WWW = new WWW(t_FullPath);//这样就不用协程了，但是好像WWW会比较耗时

        //必须等待，不然不可能有数据
        while (true)
        {
            if (t_WWW.isDone)
            {
                break;
            }
        }

        if (t_WWW.error != null)
        {
            Debug.Log("error  "+ t_FullPath);
            t_WWW.Dispose();
            return string.Empty;
        }

        Debug.Log("t_WWW.text=  "+ t_WWW.text);

       string t_Text = t_WWW.text;
       t_WWW.Dispose();
       return t_Text;
    }

    //获取所有商品包的信息
    public Dictionary<int, PackageInfoData> getPackageInfoDB()
    {
        // The first parse that yields entries is cached, so the file is not read again after that.
        if (m_packageInfoData.Count > 0)
        {
            return m_packageInfoData;
        }

        XmlNodeList t_xmlNodes = getXMLForStreamingAssets("/type_package.xml");

        foreach (XmlNode node in t_xmlNodes)
        {
            // Each child of the root must be an element with integer id, price, reward_type and
            // reward_num; a duplicate id makes Add throw.
            XmlElement xe = (XmlElement)node;
            PackageInfoData t_Read = new PackageInfoData();
            t_Read.id = int.Parse(xe.GetElementsByTagName("id")[0].InnerText);
            t_Read.price = int.Parse(xe.GetElementsByTagName("price")[0].InnerText);
            t_Read.reward_type = int.Parse(xe.GetElementsByTagName("reward_type")[0].InnerText);
            t_Read.reward_num = int.Parse(xe.GetElementsByTagName("reward_num")[0].InnerText);

            m_packageInfoData.Add(t_Read.id, t_Read);
        }

        return m_packageInfoData;	
    }

    public static UserDataXMLManager m_userData = null;
    private Dictionary<int, PackageInfoData> m_packageInfoData = new Dictionary<int, PackageInfoData>();

}
