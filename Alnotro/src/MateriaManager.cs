/*
 * Loads Material assets from resources with IDs 801 through 999 in sequence, caching each by
 * resource ID and by resource URL. LoadAllMaterial starts the chain, and each successful load
 * stores the material and calls Par. Par advances the ID until it reaches maxId and then fires the
 * completion callback. A failed load jumps the current ID to maxId, which ends the chain at once.
 * GetModelById and GetModelByName hand cached materials to the caller through Save.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Alnotro;


public class MateriaManager : Singleton
{
    public static MateriaManager Inst;
    private MateriaLoadEnd onModelLoadEnd;
    /// <summary>
    /// Only one pending callback is kept; each Get call replaces the previous one.
    /// </summary>
    private GetMateria mGetObj;
    private Dictionary<int, Material> dicAssetBundle = new Dictionary<int, Material>();
    private Dictionary<string, Material> mdicResourceName = new Dictionary<string, Material>();

    private int minId = 801;
    private int maxId = 999;
    private int curId = 0;

    public MateriaManager()
        : base(true)
    {
    }

    public void LoadAllMaterial(MateriaLoadEnd loaded)
    {
        this.onModelLoadEnd = loaded;
        this.curId = minId;
        LoadRes((uint)curId);
    }

    private void LoadRes(uint resid)
    {
        Client.Inst().m_gameInit.m_curItemNum = curId;
        Client.Inst().m_gameInit.m_maxItemNum = maxId;
        // Example: if ID 805 fails, curId becomes 999, Par sees curId >= maxId and fires the
        // completion callback, so IDs 806 to 999 are never requested.
        ResourceFactory.Inst.LoadResource(resid, OnPrefabLoaded, (res) => { curId = this.maxId; Par();});
    }

    private void Save(Material mate)
    {


        Material  obj = mate;
        Debug.Log("获得的 materail=" + obj);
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

        // Loads the bundle asset whose name matches the resource's strName.
        Material mate = res.m_assertBundle.LoadAsset<Material>(res.GetResInfo().strName) ;
         
        
        dicAssetBundle[(int)res.GetResInfo().nResID] = mate;
        mdicResourceName[res.GetResInfo().strUrl] = mate;
        Debug.Log("material name =" + res.GetResInfo().strUrl);
        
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

    public void GetModelById(int resId, GetMateria call)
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
    }

    public void GetModelByName(string strName, GetMateria call)
    {
        mGetObj = call;
        // The name is lowercased before lookup, but keys are stored from strUrl as reported, so
        // only URLs kept in lowercase can be found.
        string strLowerTexName = strName.ToLower();
        if (mdicResourceName.ContainsKey(strLowerTexName))
        {
            Save(mdicResourceName[strLowerTexName]);
        }
        else
        {
            ResourceFactory.Inst.LoadResource(strLowerTexName, OnLoadFinish);
        }
    }


}
