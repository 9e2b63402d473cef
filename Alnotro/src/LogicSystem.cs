/*
 * Builds and tears down the game's manager layer. InitModule creates each data and resource
 * manager, stores it in its static Inst field and registers it with SingletonManager under a
 * SingleName key. It then calls SingletonManager.Init and registers one resource-type handler per
 * ResType with ResourceFactory. UpdateModule forwards each frame's time to SingletonManager.
 * UnInitModule unregisters resource types, collects resources, destroys the singletons and clears
 * the download, resource and CSV manager references.
 */
using UnityEngine;

// 管理游戏逻辑 
public class LogicSystem
{
    public delegate void MovieEnd();
    public static LogicSystem Inst = null;

    private Vector3 m_targetPos;
    private float m_targetRot = 0;

    // 战斗音效 handle
    private uint m_fightSoundHandle;

    /// <summary>
    /// Main scene ID 3 equals the default iSceneId of a new ScenePosInit, so m_initPos starts out
    /// pointing at the main scene.
    /// </summary>
    public readonly uint m_sceneMain = 3;//主场景ID
    public readonly uint m_sceneWorldMap = 1;  //世界地图

    public ScenePosInit m_initPos = new ScenePosInit();


    private void QuitGame()
    {
    }

    /// <summary>
    /// Returns the same LoadProcess instance on every call, so all callers share one progress
    /// record; call ResetLoadProcess before reusing it.
    /// </summary>
    public LoadProcess GetMapLoadProcess()
    {
        return m_mapLoadProcess;
    }

    /// <summary> 
    /// 初始化按模块
    /// </summary>
    public void InitModule()
    {
        CsvManager.Inst = new CsvManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_CSV, CsvManager.Inst);
        DownLoadHelperManager.Inst = new DownLoadHelperManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_downLoadHelper, DownLoadHelperManager.Inst);
        // ResourceFactory.Inst must be set before the RegManager calls below, and before managers
        // such as JsonDataManager start loads through it.
        ResourceFactory.Inst = new ResourceFactory();
        SingletonManager.Inst.AddSingleton(SingleName.m_ResMgr, ResourceFactory.Inst);
        AtlasResManager.Inst = new AtlasResManager();//贴图管理类
        SingletonManager.Inst.AddSingleton(SingleName.m_atlastMgr, AtlasResManager.Inst);

        ShaderManager.Inst = new ShaderManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_shader, ShaderManager.Inst);

        SoundManager.Inst = new SoundManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_sound, SoundManager.Inst);

        PrefabsManager.Inst = new PrefabsManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_GUI, PrefabsManager.Inst);

        JsonDataManager.Inst = new JsonDataManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_JsonData, JsonDataManager.Inst);


        TxtDataManager.Inst = new TxtDataManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_txtData, TxtDataManager.Inst);

        ModelManager.Inst = new ModelManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_model, ModelManager.Inst);

        MateriaManager.Inst = new MateriaManager();
        SingletonManager.Inst.AddSingleton(SingleName.m_material, MateriaManager.Inst);

        


        // Init runs once, after every singleton above is registered; the resource-type handlers
        // below go straight onto ResourceFactory.Inst, not through SingletonManager.
        SingletonManager.Inst.Init();

        // Each handler is registered under one ResType key; UnInitModule removes handlers by the
        // same key.
        UnKnownResourceManager unKnownRM = new UnKnownResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_UnKnown, unKnownRM);

        ResInfosResourceManager resInfosRM = new ResInfosResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_ResInfos, resInfosRM);

        CsvListResourceManager csvListManager = new CsvListResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_CsvList, csvListManager);

        UIResourceManager uiManager = new UIResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_UI, uiManager);

        ModelResourceManager modelManager = new ModelResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_Model, modelManager);

        SoundResourceManager soundManager = new SoundResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_Sound, soundManager);

        JsonDataResourceManager jsonDataManager = new JsonDataResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_JsionData, jsonDataManager);


        TxtDataResourceManager txtDataManager = new TxtDataResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_TxtData, txtDataManager);

        MaterialResourceManager material = new MaterialResourceManager();
        ResourceFactory.Inst.RegManager(ResType.eRT_Material, material);


        // InitCsv takes the static field by reference and only checks it for null, so nothing
        // further happens here.
        InitCsv(ref CsvManager.Inst);
    }
    public void InitData()
    {
    }

    public void InitCsv(ref CsvManager csvMgr)
    {
        if (csvMgr == null)
        {
            return;
        }
    }
    public void UpdateModule(float fTime, float fDTime)
    {
        // Forwards total time and frame delta unchanged to SingletonManager.
        SingletonManager.Inst.Update(fTime, fDTime);
    }
    public void LateUpdateModule(float fTime, float fDTime)
    {

    }

    // 地图加载进度
    private LoadProcess m_mapLoadProcess = new LoadProcess();

    // 是否第一次切换场景
    public bool m_fristLoadScene = true;
    // 销毁场景管理器
    public void UnInitModule()
    {
        // Resource types are unregistered and ResourceFactory.GC runs while ResourceFactory.Inst
        // is still set; the field is nulled only after its singleton is removed below.
        QuitGame();
        ResourceFactory.Inst.UnRegManager(ResType.eRT_UnKnown);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_ResInfos);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_CsvList);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_UI);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_SceneCfg);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_Model);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_Bone);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_AttachCompenont);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_Effect);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_LightMap);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_Tex);
        ResourceFactory.Inst.UnRegManager(ResType.eRT_Sound);
        ResourceFactory.Inst.GC();
        // Destroy runs first; then three singletons are removed and their static Inst fields set
        // to null, so later access finds no instance.
        SingletonManager.Inst.Destroy();
        SingletonManager.Inst.RemoveSingleton(SingleName.m_downLoadHelper);
        DownLoadHelperManager.Inst = null;
        SingletonManager.Inst.RemoveSingleton(SingleName.m_ResMgr);
        ResourceFactory.Inst = null;
        SingletonManager.Inst.RemoveSingleton(SingleName.m_CSV);
        CsvManager.Inst = null;
    }
}
