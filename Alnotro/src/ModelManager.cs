/*
 * Loads model prefabs from resources with IDs 701 through 750 one after another, caching each
 * Resource by ID and by name. LoadAllPrefabs starts the chain, and each success caches the
 * resource and calls Par. Par loads the next ID until maxId and then fires the completion
 * callback; a failure jumps straight to maxId and completes early. GetModelById and GetModelByName
 * instantiate from the cache or load on demand, and Save passes the new object to the latest
 * callback.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Alnotro;


public class ModelManager : Singleton
{
    public static ModelManager Inst;
    private ModelLoadEnd onModelLoadEnd;
    /// <summary>
    /// Holds only the latest callback, so a second Get call before the first load finishes replaces
    /// it.
    /// </summary>
    private GetModel mGetObj;
    private Dictionary<int, Resource> dicAssetBundle = new Dictionary<int, Resource>();
    private Dictionary<string, Resource> mdicResourceName = new Dictionary<string, Resource>();

    private int minId = 701;
    private int maxId = 750;
    private int curId = 0;

    public ModelManager()
        : base(true)
    {
    }

    public void LoadAllPrefabs(ModelLoadEnd loaded)
    {
        this.onModelLoadEnd = loaded;
        this.curId = minId;
        LoadRes((uint)curId);
    }

    private void LoadRes(uint resid)
    {
        Client.Inst().m_gameInit.m_curItemNum = curId;
        Client.Inst().m_gameInit.m_maxItemNum = maxId;
        ResourceFactory.Inst.LoadResource(resid, OnPrefabLoaded,  (res) => { curId = this.maxId; Par();  });
    }

    private void Save(Resource res)
    {
        // Each call instantiates a new GameObject named after the resource, so repeated requests
        // get separate copies.
        GameObject obj = res.InstantiateGameObject();
        obj.name = res.GetResInfo().strName;
        if (mGetObj != null)
            mGetObj(obj);

    }

    private void ShowInfoEnable(Transform tran)
    {
        UIPanelInfoNew info = tran.GetComponent<UIPanelInfoNew>();
        if (info != null)
        { 
            info.enabled = true;
        }
        for (int i = 0; i < tran.childCount; i++)
        {
            ShowInfoEnable(tran.GetChild(i));
        }
    }

    private void OnPrefabLoaded(Resource res)
    {
        if (res == null) return;
        dicAssetBundle[(int)res.GetResInfo().nResID] = res;
        mdicResourceName[res.GetResInfo().strName] = res;
        Debug.Log("prefabs name =" + res.GetResInfo().strName); 
        Par();

    }


    private void Par()
    {
        Debug.Log("当前预设id=" + curId);
        if (curId >= maxId)
        {
            if (onModelLoadEnd != null) onModelLoadEnd();
        }
        else
        {
            curId++;
            LoadRes((uint)curId);
        }
    }

    public void GetModelById(int resId, GetModel  call)
    {
        mGetObj = call;
        if (dicAssetBundle.ContainsKey(resId))
        {
            Save(dicAssetBundle[resId]);
        }
        else
        {
            ResourceFactory.Inst.LoadResource((uint)resId, OnLoadFinish);
        }
    }

    private void OnLoadFinish(Resource re)
    {
        // On-demand loads are cached by ID only, so a later GetModelByName for the same resource
        // loads it again.
        dicAssetBundle[(int)re.GetResInfo().nResID] = re;
        Save(re);
    }

    public void GetModelByName(string strName, GetModel  call)
    {
        mGetObj = call;
        // Exact name match: stored keys keep the case the resource reports.
        Debug.Log("获取模型=" + strName);
        if (mdicResourceName.ContainsKey(strName))
        {
            Save(mdicResourceName[strName]);
        }
        else
        {
            ResourceFactory.Inst.LoadResource(strName, OnLoadFinish);
        }
    }

   
}
