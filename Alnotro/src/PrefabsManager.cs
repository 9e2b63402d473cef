/*
 * Loads prefab resources with IDs 111 through 150 in order, caching each by ID and by name, and
 * instantiates copies for callers. LoadAllPrefabs starts the chain, and each success calls Par to
 * load the next ID; a failure sets the current ID to maxId, so completion fires early. Callers
 * register a callback in dicCall keyed by prefab name. Save instantiates and names the prefab,
 * then invokes and removes the callback registered under that name.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Alnotro;



// 预制管理器
public class PrefabsManager : Singleton
{
    public static PrefabsManager Inst;
    private PrefabsLoadEnd m_onShaderLoaded;

    private Dictionary<int, Resource> dicAssetBundle = new Dictionary<int, Resource>();
    private Dictionary<string, Resource> mdicResourceName = new Dictionary<string, Resource>();

    /// <summary>
    /// At most one pending callback per name: registering again for the same name replaces the
    /// earlier one, and Save removes it after calling it.
    /// </summary>
    private Dictionary<string, GetObj> dicCall = new Dictionary<string, GetObj>();

    private int minId = 111;
    private int maxId = 150;
    private int curId = 0;

    public PrefabsManager()
        : base(true)
    {
    }

    public void LoadAllPrefabs(PrefabsLoadEnd loaded)
    {
        this.m_onShaderLoaded = loaded;
        this.curId = minId;
        LoadRes((uint)curId);
    }

    private void LoadRes(uint resid)
    {
        // Progress is reported relative to minId: ID 111 gives 0 of 39, ID 130 gives 19 of 39, and
        // ID 150 gives 39 of 39.
        Client.Inst().m_gameInit.m_curItemNum = (int)resid - minId ;
        Client.Inst().m_gameInit.m_maxItemNum = maxId - minId ;
        ResourceFactory.Inst.LoadResource(resid, OnPrefabLoaded   , (res) => { curId = this.maxId; Par();  });
    }

    private void Save(Resource res)
    {
        GameObject obj = res.InstantiateGameObject() ;
        string strname = res.GetResInfo().strName;
        obj.name = strname;

        // With no callback under this name, the new instance is still created but handed to no
        // one.
        if (dicCall.ContainsKey(strname))
        {
            dicCall[strname](obj);
            dicCall.Remove(strname);
        }
    }

    /// <summary>
    /// 递归地为带图片的UI控件启用UIPanelInfoNew组件
    /// </summary>
    /// <param name="tran"></param>
    private void ShowInfoEnable(Transform tran)
    {
        UnityEngine.UI.Image image = tran.GetComponent<UnityEngine.UI.Image>();

        if (null != image)
        {
            UIPanelInfoNew info = tran.GetComponent<UIPanelInfoNew>();

            if (info == null)
            {
                info = tran.gameObject.AddComponent<UIPanelInfoNew>();
            }

            info.enabled = true;
        }

        for (int i = 0; i < tran.childCount; i++)
        {
            this.ShowInfoEnable(tran.GetChild(i));
        }
    }

    private void OnPrefabLoaded(Resource res)
    {
        if (res == null) return;
        
        this.dicAssetBundle[(int)res.GetResInfo().nResID] = res;
        this.mdicResourceName[res.GetResInfo().strName] = res;
        Debug.Log("prefabs name =" + res.GetResInfo().strName);
        Par();

    }

    private void LoadSource(Resource res)
    {
        TextAsset tx = res.m_assertBundle.LoadAsset(res.m_assertBundle.mainAsset.name) as TextAsset;
        EvnonorStream ss = new EvnonorStream(tx.bytes);
        byte[] key = new byte[tx.bytes.Length];
        ss.Read(ref key);

        key = Decr(key);
        Client.Inst().StartCoroutine(LoadBundle(key));

    }

    IEnumerator LoadBundle(byte[] data)
    {
        AssetBundleCreateRequest acr = AssetBundle.LoadFromMemoryAsync(data);
        yield return acr;
        AssetBundle bundle = acr.assetBundle;
        GameObject go = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
        go.name = bundle.mainAsset.name;
    }

    /// <summary>
    /// XORs every byte with the same constant into a new array of equal length; applying it twice
    /// returns the input.
    /// </summary>
    public static byte[] Decr(byte[] data)
    {
        byte[] returndate = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            returndate[i] = (byte)(data[i] ^ 0x88);
        }
        return returndate;
    }


    private void Par()
    {
        Debug.Log("当前预设id=" + curId);
        if (curId >= maxId)
        {
            if (m_onShaderLoaded != null) m_onShaderLoaded();
        }
        else
        {
            curId++;
            LoadRes((uint)curId);
        }
    }

    // 这个名字的预制是否已加载
    public bool HasPrefab(string strName)
    {
        return mdicResourceName.ContainsKey(strName);
    }

    public void GetGameObjById(int resId, GetObj  call)
    {
        if (dicAssetBundle.ContainsKey(resId))
        {
            // On a cache hit the callback is keyed by the cached resource's own name, so Save
            // finds it whatever ID was passed.
            this.dicCall[dicAssetBundle[resId].GetResInfo().strName] = call;
            Save(dicAssetBundle[resId]);
        }
        else
        {
            ResourceFactory.Inst.LoadResource((uint)resId, (re) => { this.dicCall[re.GetResInfo().strName] = call; OnLoadFinish(re); });
        }
    }

    private void OnLoadFinish(Resource re)
    {
        // On-demand loads are cached by ID only; HasPrefab and GetGameObjByName see only the names
        // filled in by the bulk load.
        this.dicAssetBundle[(int)re.GetResInfo().nResID] = re;
        Save(re);
    }

    public void GetGameObjByName(string strName, GetObj call)
    {
        // The callback is keyed by the requested name, but Save looks it up by the loaded
        // resource's strName, so it fires only when the two match exactly.
        this.dicCall[strName] = call;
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
