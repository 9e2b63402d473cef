/*
 * Loads text resources with IDs 11 through 29 one at a time and stores each one's text under its
 * reported resource name. LoadAllJson starts the chain, and each load's success or failure handler
 * calls Par. Par either moves to the next ID and starts its load or, once the current ID equals
 * the last ID, fires the completion callback. GetJsonData then reads the stored text.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Alnotro;

// Json 数据资源管理器
public class JsonDataManager : Singleton
{
    public static JsonDataManager Inst;
    private JsonDataLoadEnd m_onShaderLoaded;

    /// <summary>
    /// Keyed by resource name, so a later resource with the same name overwrites the earlier text.
    /// </summary>
    public Dictionary<string, string> m_data = new Dictionary<string, string>();

    private int minId = 11;
    private int maxId = 29;
    private int curId = 0;

    public JsonDataManager()
        : base(true)
    {
    }

    public void LoadAllJson(JsonDataLoadEnd loaded)
    {
        m_onShaderLoaded = loaded;
        curId = minId;
        ResLoad(curId);
    }

    private void ResLoad(int resId)
    {
        Client.Inst().m_gameInit.m_curItemNum = curId;
        Client.Inst().m_gameInit.m_maxItemNum = maxId;
        ResourceFactory.Inst.LoadResource((uint)resId, OnShaderLoaded, (re) => { Par(); });
    }

    private void OnShaderLoaded(Resource res)
    {
        // A null result returns without calling Par, so the chain stops here and the completion
        // callback does not fire.
        if (res == null) return;
        m_data[res.GetResInfo().strName] = res.wwwText;
        UnityEngine.Debug.Log("json val=" + m_data[res.GetResInfo().strName]);
        Par();

    }

    private void Par()
    {
        Debug.Log("当前jsonid =" + curId);
        if (curId == maxId)
        {
            if (m_onShaderLoaded != null) m_onShaderLoaded();
        }
        else
        {
            curId++;
            ResLoad(curId);
        }
    }
    
    /// <summary>
    /// Exact name match: keys are stored exactly as the resource reports them.
    /// </summary>
    public string GetJsonData(string res)
    {
        if (!m_data.ContainsKey(res))
        {
            return null;
        }
        string json = m_data[res];

        if (json == null)
        {
            Debug.LogWarning("json is null:" + res);
        }
       
        Debug.Log("json string =" + json);
        return json;
    }
}
