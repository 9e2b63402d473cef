using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源工厂：按资源 id 或名字加载资源。先从文件服务器取资源表（ResInfos），
/// 再按表里的类型交给注册的 ResourceManager。
/// </summary>
public class ResourceFactory : Singleton
{
    public static ResourceFactory Inst = null;

    // 资源表本身：文件服务器上的 ResInfos.csv
    public const string m_strResInfosName = "resinfos";
    public const string m_strResInfosUrl = "ResInfos.csv";

    private Dictionary<ResType, ResourceManager> m_dicManager = new Dictionary<ResType, ResourceManager>();
    private Dictionary<uint, ResInfo> m_dicResInfo = new Dictionary<uint, ResInfo>();
    private Dictionary<string, ResInfo> m_dicResName = new Dictionary<string, ResInfo>();

    // 资源表到达之前的请求
    private List<System.Action> m_listWaiting = new List<System.Action>();
    private bool m_bResInfosLoading = false;
    private bool m_bResInfosLoaded = false;

    public ResourceFactory()
        : base(true)
    {
    }

    public void RegManager(ResType eType, ResourceManager manager)
    {
        m_dicManager[eType] = manager;
    }

    /// <summary>
    /// Drops every resource the manager holds, then the manager.
    /// </summary>
    public void UnRegManager(ResType eType)
    {
        ResourceManager manager;
        if (m_dicManager.TryGetValue(eType, out manager))
        {
            manager.UnLoadAll(true);
            m_dicManager.Remove(eType);
        }
    }

    /// <summary>
    /// Loads by id. An id the resource table does not list calls resCancel at once with null.
    /// </summary>
    public Resource LoadResource(uint resId, ResourceLoaded resLoad, ResourceCancel resCancel = null)
    {
        return LoadListed(m_dicResInfo, resId, "id", () => LoadResource(resId, resLoad, resCancel), resLoad, resCancel);
    }

    /// <summary>
    /// Loads by the asset name in the resource table (exact match).
    /// </summary>
    public Resource LoadResource(string strName, ResourceLoaded resLoad, ResourceCancel resCancel = null)
    {
        return LoadListed(m_dicResName, strName, "name", () => LoadResource(strName, resLoad, resCancel), resLoad, resCancel);
    }

    // 资源表到达之前先排队（again 在表到后重试）；表里没有的 key 立即取消
    private Resource LoadListed<K>(Dictionary<K, ResInfo> table, K key, string what, System.Action again, ResourceLoaded resLoad, ResourceCancel resCancel)
    {
        if (!m_bResInfosLoaded)
        {
            m_listWaiting.Add(again);
            LoadResInfos();
            return null;
        }

        ResInfo info;
        if (!table.TryGetValue(key, out info))
        {
            Debug.Log("资源表里没有 " + what + "=" + key);
            if (resCancel != null)
                resCancel(null);
            return null;
        }
        return LoadResource(info, resLoad, resCancel);
    }

    private Resource LoadResource(ResInfo info, ResourceLoaded resLoad, ResourceCancel resCancel)
    {
        ResourceManager manager;
        if (!m_dicManager.TryGetValue(info.eType, out manager))
        {
            Debug.Log("没有注册资源类型 " + info.eType + " id=" + info.nResID);
            if (resCancel != null)
                resCancel(null);
            return null;
        }
        return manager.LoadResource(ref info, resLoad, resCancel);
    }

    /// <summary>
    /// Asks once for the resource table through the ResInfos manager; the waiting requests run
    /// when it arrives, or are cancelled when it cannot be had.
    /// </summary>
    private void LoadResInfos()
    {
        if (m_bResInfosLoading)
            return;
        m_bResInfosLoading = true;

        ResInfo info = new ResInfo();
        info.nResID = 0;
        info.strName = m_strResInfosName;
        info.strUrl = m_strResInfosUrl;
        info.eType = ResType.eRT_ResInfos;
        LoadResource(info, OnResInfosLoaded, OnResInfosCancel);
    }

    private void OnResInfosLoaded(Resource res)
    {
        List<ResInfo> infos = (res as ResInfosResource).m_listResInfo;
        for (int i = 0; i < infos.Count; ++i)
        {
            m_dicResInfo[infos[i].nResID] = infos[i];
            m_dicResName[infos[i].strName] = infos[i];
        }
        m_bResInfosLoaded = true;
        m_bResInfosLoading = false;

        List<System.Action> waiting = m_listWaiting;
        m_listWaiting = new List<System.Action>();
        for (int i = 0; i < waiting.Count; ++i)
            waiting[i]();
    }

    /// <summary>
    /// Without the table nothing can load: the table counts as empty, so each waiting request is
    /// cancelled as unknown.
    /// </summary>
    private void OnResInfosCancel(Resource res)
    {
        Debug.Log("资源表下载失败：" + GlobleConfig.GetFileServerPath() + m_strResInfosUrl);
        OnResInfosLoaded(new ResInfosResource(ref res.m_resInfo));
    }

    public override void Update(float fTime, float fDTime)
    {
        foreach (ResourceManager manager in m_dicManager.Values)
            manager.Update(fTime, fDTime);
    }

    // 释放没有被引用的资源
    public void GC()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
