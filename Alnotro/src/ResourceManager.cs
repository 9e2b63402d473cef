/*
 * Keeps one type of resource keyed by numeric ID, counting references to each one and moving it
 * between a loaded map and a timed cache. LoadResource reuses an entry through GetResource, or has
 * a subclass create one and queues it for download. Update runs once per frame and advances each
 * queue by at most one item: it sends one download request, finishes one downloaded resource
 * reported by OnDownLoadend, and runs one deferred callback. At zero references a resource is
 * either destroyed or cached, and Update destroys cached ones when their cache time runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//资源管理类，负责资源的请求，管理，释放
public class ResourceManager
{
    //构造
    public ResourceManager(ResType eType)
    {
        m_eType = eType;
    }

    //析构
    ~ResourceManager()
    {
        m_mapResource.Clear();
        m_mapUnLoad.Clear();
    }

    //资源类型
    protected ResType m_eType = ResType.eRT_Model;

    //需要下载的资源
    protected List<Resource> m_DelayQuestDownLoader = new List<Resource>();

    //已经下载成功的资源
    protected List<Resource> m_DelayNotifyDownLoaded = new List<Resource>();

    //已经加载的资源
    public Dictionary<uint, Resource> m_mapResource = new Dictionary<uint, Resource>();

    //缓存的资源
    public Dictionary<uint, Resource> m_mapUnLoad = new Dictionary<uint, Resource>();

    /// <summary>
    /// Pairs a callback with a resource that is already loaded, so the callback runs later from
    /// Update and not inside LoadResource.
    /// </summary>
    public class AsynResLoaded
    {
        public Delegate call;
        public Resource res;
    }
    protected LinkedList<AsynResLoaded> m_listResLoaded = new LinkedList<AsynResLoaded>();

    //创建一个资源，由子类实现
    protected virtual Resource CreateResource(ResInfo resInfo)
    {
        return null;
    }

    /// <summary>
    /// GetResource has already added a reference and revived any cached entry. If that entry is
    /// loaded, its callback is queued. If it is still loading, the callbacks are attached to it. A
    /// missing file is only logged. A new resource gets one reference and goes into m_mapResource
    /// at once, so two requests for ID 5 before the download finishes share one Resource.
    /// </summary>
    public Resource LoadResource(ref ResInfo resInfo, ResourceLoaded resLoad, ResourceCancel resCancel)
    {
        Resource res = GetResource(resInfo);
        if (res != null)
        {
            if (res.IsLoaded())
            {
                AsynResLoaded resdata = new AsynResLoaded();
                resdata.call = resLoad;
                resdata.res = res;
                m_listResLoaded.AddLast(resdata);          
            }
            else
            {
                if (res.GetResState() == eResourceState.eRS_NoFile)
                    Debug.Log(resInfo.strName + " 不存在！");
                else
                    res.AddEvent(resLoad, resCancel);
            }
            return res;
        }

        res = CreateResource(resInfo);
        res.AddEvent(resLoad, resCancel);
        res.AddRef();
        m_mapResource[resInfo.nResID] = res;

        m_DelayQuestDownLoader.Add(res);
        return res;
    }

    //释放资源
    public bool UnLoadResource(Resource res)
    {
        if (res == null)
            return false;

        if (res.SubRef() == 0)
        {
            uint uKey = res.m_resInfo.nResID;
            m_mapResource.Remove(uKey);
            m_mapUnLoad[uKey] = res;

            res.SetCacheTime(res.GetCacheTime());
        }
        return true;
    }
    /// <summary>
    /// With atOnce the resource is destroyed, with unLoadAllAB passed on, and is never cached; this
    /// overload returns false in every case.
    /// </summary>
    public bool UnLoadResource(Resource res, bool atOnce, bool unLoadAllAB)
    {
        if (res == null)
            return false;

        if (res.SubRef() == 0)
        {
            if (atOnce)
            {
                uint uKey = res.m_resInfo.nResID;

                m_mapResource.Remove(uKey);

                res.Destroy(unLoadAllAB);

                res = null;
            }
            else
            {
                uint uKey = res.m_resInfo.nResID;

                m_mapResource.Remove(uKey);
                m_mapUnLoad[uKey] = res;

                res.SetCacheTime(res.GetCacheTime());
            }
        }
        return false;
    }

    //获取资源
    public Resource GetResource(ResInfo resInfo)
    {
        Resource res;
        uint uKey = resInfo.nResID;

        if (m_mapResource.TryGetValue(uKey, out res))
        {
            res.AddRef();
            return res;
        }

        if (m_mapUnLoad.TryGetValue(uKey, out res))
        {
            res.AddRef();

            m_mapResource[uKey] = res;

            m_mapUnLoad.Remove(uKey);

            return res;
        }

        return res;
    }

    //清理
    public void UnLoadAll(bool bUnLoad)
    {
        m_DelayNotifyDownLoaded.Clear();

        if (bUnLoad)
        {
            foreach (var item in m_mapResource)
            {
                if (item.Value != null)
                {
                    item.Value.Destroy();
                }
            }

            foreach (var item in m_mapUnLoad)
            {
                if (item.Value != null)
                {
                    item.Value.Destroy();
                }
            }
            m_mapResource.Clear();
            m_mapUnLoad.Clear();
        }
        else
        {
            foreach (var item in m_mapResource)
            {
                m_mapUnLoad[item.Key] = item.Value;
                item.Value.SetCacheTime(item.Value.GetCacheTime());
            }
            m_mapResource.Clear();
        }
    }

    //更新一个资源管理器
    public void Update(float fTime, float fDTime)
    {
        if (m_DelayQuestDownLoader.Count > 0)
        {
            // The head of the queue stays until the helper accepts it, so requests go out in order
            // and a refused one is retried next frame.
            if (DownLoadHelperManager.Inst.AddHelpRes(m_DelayQuestDownLoader[0], OnDownLoadend))
            {
                m_DelayQuestDownLoader.RemoveAt(0);
            }
        }

        if (m_DelayNotifyDownLoaded.Count > 0)
        {
            Resource temp = m_DelayNotifyDownLoaded[0];
            m_DelayNotifyDownLoaded.RemoveAt(0);
            
            if (temp.IsLoad())
                temp.OnLoaded();
        }

        if (m_listResLoaded.Count > 0)
        {
            var Value = m_listResLoaded.First.Value;
            ResourceLoaded call = Value.call as ResourceLoaded;
            if (call != null)
                call(Value.res);

            m_listResLoaded.RemoveFirst();
        }

        //缓存释放
        var iter = m_mapUnLoad.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Value.m_bAutoDestroy)
            {
                if (iter.Current.Value.UpdatingCacheTime(fDTime))
                    m_tempDestoryResources.AddLast(iter.Current.Value);
            }
        }
        //遍历删除
        var del = m_tempDestoryResources.GetEnumerator();
        while (del.MoveNext())
        {
            del.Current.Destroy();
            m_mapUnLoad.Remove(del.Current.GetResInfo().nResID);
        }
        m_tempDestoryResources.Clear();

    }

    //资源下载完成
    public void OnDownLoadend(Resource res)
    {
        m_DelayNotifyDownLoaded.Add(res);
    }

    //deal temp queue
    private LinkedList<Resource> m_tempDestoryResources = new LinkedList<Resource>();
}
