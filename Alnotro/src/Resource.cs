using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个从文件服务器下载的资源。ResourceManager 按 id 缓存并计数引用，DownLoadHelper 下载，
/// 下载完成后由 ResourceManager.Update 调用 OnLoaded 通知等待的回调。
/// </summary>
public class Resource
{
    // 当前加载的资源个数和大小
    public static int m_curTotalNums = 0;
    public static long m_curTotalSize = 0;

    public ResInfo m_resInfo;
    public AssetBundle m_assertBundle = null;
    public byte[] m_byte = null;
    public string wwwText = string.Empty;

    // 引用计数为 0 后在缓存里停留的时间，到时自动销毁
    public bool m_bAutoDestroy = true;
    protected float m_fCacheTime = 60.0f;
    protected float m_fCurCacheTime = 0.0f;

    protected int m_nRef = 0;
    protected eResourceState m_eResState = eResourceState.eRS_None;

    private List<ResourceLoaded> m_listLoaded = new List<ResourceLoaded>();
    private List<ResourceCancel> m_listCancel = new List<ResourceCancel>();

    public Resource(ref ResInfo res)
    {
        m_resInfo = res;
    }

    public ResInfo GetResInfo()
    {
        return m_resInfo;
    }

    public eResourceState GetResState()
    {
        return m_eResState;
    }

    public void SetResState(eResourceState state)
    {
        m_eResState = state;
    }

    public void AddEvent(ResourceLoaded resLoad, ResourceCancel resCancel)
    {
        if (resLoad != null)
            m_listLoaded.Add(resLoad);
        if (resCancel != null)
            m_listCancel.Add(resCancel);
    }

    public int AddRef()
    {
        return ++m_nRef;
    }

    public int SubRef()
    {
        return --m_nRef;
    }

    public float GetCacheTime()
    {
        return m_fCacheTime;
    }

    public void SetCacheTime(float fTime)
    {
        m_fCurCacheTime = fTime;
    }

    /// <summary>
    /// Counts the cache time down; true once it has run out.
    /// </summary>
    public bool UpdatingCacheTime(float fDTime)
    {
        m_fCurCacheTime -= fDTime;
        return m_fCurCacheTime <= 0.0f;
    }

    /// <summary>
    /// Takes the downloaded data. The base keeps the bundle and counts the resource in the totals.
    /// </summary>
    public virtual bool SetResource(ref WWW www)
    {
        m_assertBundle = www.assetBundle;
        ++m_curTotalNums;
        m_curTotalSize += m_resInfo.iSize;
        return true;
    }

    // 数据是否已经拿到
    public virtual bool IsLoad()
    {
        return m_assertBundle != null;
    }

    // 是否已经通知过加载完成
    public bool IsLoaded()
    {
        return m_eResState == eResourceState.eRS_Loaded && IsValildResource();
    }

    protected virtual bool IsValildResource()
    {
        return IsLoad();
    }

    /// <summary>
    /// Marks the resource loaded and calls each waiting callback once.
    /// </summary>
    public void OnLoaded()
    {
        m_eResState = eResourceState.eRS_Loaded;
        List<ResourceLoaded> calls = m_listLoaded;
        m_listLoaded = new List<ResourceLoaded>();
        m_listCancel.Clear();
        for (int i = 0; i < calls.Count; ++i)
            calls[i](this);
    }

    /// <summary>
    /// The download failed: the resource counts as missing and each waiting cancel callback is
    /// called once.
    /// </summary>
    public void OnCancel()
    {
        m_eResState = eResourceState.eRS_NoFile;
        List<ResourceCancel> calls = m_listCancel;
        m_listCancel = new List<ResourceCancel>();
        m_listLoaded.Clear();
        for (int i = 0; i < calls.Count; ++i)
            calls[i](this);
    }

    public GameObject InstantiateGameObject()
    {
        return Object.Instantiate(m_assertBundle.mainAsset) as GameObject;
    }

    public virtual void Destroy()
    {
        Destroy(false);
    }

    public void Destroy(bool unLoadAllAB)
    {
        if (m_assertBundle != null)
        {
            --m_curTotalNums;
            m_curTotalSize -= m_resInfo.iSize;
            m_assertBundle.Unload(unLoadAllAB);
            m_assertBundle = null;
        }
        m_byte = null;
        wwwText = string.Empty;
        m_eResState = eResourceState.eRS_None;
    }
}
