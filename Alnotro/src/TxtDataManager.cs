/*
 * Loads text resources with IDs 31 through 49 one after another, keeping each one's text under its
 * resource name for GetTextData. Both the success and failure handlers call Par, which advances to
 * the next ID and fires the completion callback once the ID equals maxId. A null result returns
 * without calling Par and stops the chain.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Alnotro;

// 文本数据管理器 text
public class TxtDataManager : Singleton
{
    public static TxtDataManager Inst;
    private TextDataLoadEnd m_onShaderLoaded;

    public Dictionary<string, string> m_data = new Dictionary<string, string>();

    private int minId = 31;
    private int maxId = 49;
    private int curId = 0;

    public TxtDataManager()
        : base(true)
    {
    }

    public void LoadAllTextData(TextDataLoadEnd loaded)
    {
        this.m_onShaderLoaded = loaded;
        this.curId = minId;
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
        if (res == null) return;
        m_data[res.GetResInfo().strName] = res.wwwText;
        Par();

    }

    private void Par()
    {
        Debug.Log("当前text id =" + curId);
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
    /// Returns null both for an unknown name and for a stored null text; only the second case logs
    /// a warning.
    /// </summary>
    public string GetTextData(string resName)
    {
        if (!m_data.ContainsKey(resName))
        {
            return null;
        }

        string text = m_data[resName];
        if (text == null)
        {
            Debug.LogWarning("text is null:" + resName);
        }

        return text;
    }
}
