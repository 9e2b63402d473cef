/*
 * Caches sprites by name and fills the cache from asset bundles in one of two ways: a sequential
 * pass over a range of resource ids, or an on-demand load for a single sprite name. LoadAllAtlas
 * starts a chain. LoadRes requests one id, OnAtlasloaded stores that bundle's sprites, and Par
 * moves curId to the next id until resIDTo, then invokes the finish action. Progress is reported
 * through the client's game-init counters along the way. GetSpriteByName answers from
 * m_dicSpriteName at once, or parks the caller's callback in dicCallBack and loads the resource
 * named after the sprite; AddSprite later caches the sprites and fires and removes that callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alnotro;

public class AtlasResManager : Singleton
{
    private System.Action LoadFinish;
    public Dictionary<string, Sprite> m_dicSpriteName = new Dictionary<string, Sprite>();
    
    /// <summary>
    /// Id of the resource being loaded in the LoadAllAtlas chain; Par compares and advances it.
    /// </summary>
    private int curId;

    /// <summary>
    /// The range is inclusive: with 301 and 310, ids 301 through 310 are loaded, ten resources in
    /// all.
    /// </summary>
    public int resIdFrom = 301;
    public int resIDTo = 310;
    public AtlasResManager() : base(true)
    {

    }
    public static AtlasResManager Inst;
    
    private OnLoadSpriteEnd GetSprite;
    Dictionary<string, OnLoadSpriteEnd> dicCallBack = new Dictionary<string, OnLoadSpriteEnd>();
    //加载所有的图片
    public void LoadAllAtlas(System.Action finish)
    {
        curId = resIdFrom;
        Client.Inst().m_gameInit.m_curItemNum = 0;
        // The maximum is the id span, so with 301 and 310 the counter runs from 0 to 9 of 9.
        Client.Inst().m_gameInit.m_maxItemNum = resIDTo - resIdFrom;
        LoadFinish = finish;
        LoadRes((uint)curId);
    }
    void LoadRes(uint resid)
    {
        Client.Inst().m_gameInit.m_curItemNum = curId - resIdFrom;
        Client.Inst().m_gameInit.m_maxItemNum = resIDTo - resIdFrom;
        // On load failure the chain ends: curId is pushed to resIDTo, so Par calls the finish
        // action instead of loading the next id.
        ResourceFactory.Inst.LoadResource(resid, OnAtlasloaded, delegate (Resource res)
        {
            curId = resIDTo;
            Par();

        });
    }

    void OnAtlasloaded(Resource res)
    {
        if (res == null)
            return;
        SaveSprite(res);
        Par();
    }
    void Par()
    {
        // This is checked before incrementing, so the id equal to resIDTo is still loaded, and its
        // completion ends the chain.
        if (curId >= resIDTo)
        {
            if (LoadFinish != null)
                LoadFinish();
        }
        else
        {
            curId++;
            LoadRes((uint)curId);
        }
    }
    public void GetSpriteByName(string name,OnLoadSpriteEnd getSprite=null)
    {

        if (string.IsNullOrEmpty(name))
            return;
        Debug.Log("获取sprite="+name);
        string assertPath = name;
        // The callback is stored before the cache check, so a later request for the same name
        // replaces one that is still pending.
        dicCallBack[name] = getSprite;

        if (m_dicSpriteName.ContainsKey(assertPath))
        {
            if(dicCallBack.ContainsKey(assertPath))
            {
                if (dicCallBack[assertPath] != null)
                    dicCallBack[assertPath](m_dicSpriteName[assertPath]);
                dicCallBack.Remove(assertPath);
            }
            return;
        }
        // The sprite name doubles as the resource name; AddSprite finds the callback through the
        // loaded resource's strName.
        Resource res = ResourceFactory.Inst.LoadResource(assertPath, AddSprite);

        
    }

    void SaveSprite(Resource res)
    {
        UnityEngine.Object[] spriteArray = res.m_assertBundle.LoadAllAssets(typeof(Sprite));
        for (int i = 0; i < spriteArray.Length; i++)
        {
            // A sprite whose name is already cached overwrites the earlier entry.
            m_dicSpriteName[(spriteArray[i] as Sprite).name] = (spriteArray[i] as Sprite);
        }
    }

    void AddSprite(Resource res)
    {
        if (res == null)
            return;
        if (res.m_assertBundle == null)
        {
            // A resource without a bundle counts as failure, and the waiting callback receives
            // null.
            if (dicCallBack.ContainsKey(res.GetResInfo().strName))
            {
                if (dicCallBack[res.GetResInfo().strName] != null)
                    dicCallBack[res.GetResInfo().strName](null);
                dicCallBack.Remove(res.GetResInfo().strName);
            }
            return;
        }

        UnityEngine.Object[] spriteArray = res.m_assertBundle.LoadAllAssets(typeof(Sprite));
        for (int i = 0; i < spriteArray.Length; i++)
        {
            m_dicSpriteName[(spriteArray[i] as Sprite).name] = (spriteArray[i] as Sprite);
        }
        // The callback gets the sprite whose name equals the resource name, looked up after all of
        // the bundle's sprites are cached.
        string spriteName = res.GetResInfo().strName;
        if (dicCallBack.ContainsKey(spriteName))
        {

            if (dicCallBack[spriteName] != null)
                dicCallBack[spriteName](m_dicSpriteName[spriteName]);
            dicCallBack.Remove(spriteName);
        }
    }
    public void GetSpriteById(int resId,OnLoadSpriteEnd getSpirte)
    {
    }

    
}
