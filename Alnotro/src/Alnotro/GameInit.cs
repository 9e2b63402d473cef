using UnityEngine;

namespace Alnotro
{
    public class GameInit
    {
        // 资源加载进度：各个 Load 管理器写入当前项和总项数
        public int m_curItemNum = 0;
        public int m_maxItemNum = 0;

        // 热更新时正在加载的一步（显示在 res_init 上），加载完为 null
        private string m_loading = null;

        /// <summary>
        /// Creates the logic system and its modules; GameUpdate and GameQuit need LogicSystem.Inst.
        /// With hot fix on, GameRunningManager waits (disabled, so its Start does not run yet) while
        /// the loaders take atlases, tables, sounds, prefabs, models and materials from the
        /// resource server, one id range after the other; its Start then finds the UI prefabs
        /// loaded, as GetGameObjByName's callers need.
        /// </summary>
        public void Init()
        {
            LogicSystem.Inst = new LogicSystem();
            LogicSystem.Inst.InitModule();
            if (!GameRunningManager.Instance.isHotFix)
                return;
            GameRunningManager.Instance.enabled = false;
            UIPanelResInitDialog.Inst().gameObject.SetActive(false);
            m_loading = "加载图集";
            AtlasResManager.Inst.LoadAllAtlas(() =>
            {
                m_loading = "加载数据";
                JsonDataManager.Inst.LoadAllJson(() =>
                {
                    m_loading = "加载文本";
                    TxtDataManager.Inst.LoadAllTextData(() =>
                    {
                        m_loading = "加载声音";
                        SoundManager.Inst.LoadAllSound(() =>
                        {
                            m_loading = "加载界面";
                            PrefabsManager.Inst.LoadAllPrefabs(() =>
                            {
                                m_loading = "加载模型";
                                ModelManager.Inst.LoadAllPrefabs(() =>
                                {
                                    m_loading = "加载材质";
                                    MateriaManager.Inst.LoadAllMaterial(OnResLoaded);
                                });
                            });
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Without the UI root from the resource server the game cannot start: the dialog says so
        /// and its button quits.
        /// </summary>
        private void OnResLoaded()
        {
            m_loading = null;
            UIPanelResInit.Inst().gameObject.SetActive(false);
            if (!PrefabsManager.Inst.HasPrefab("UIWindows"))
            {
                UIPanelResInitDialog.Inst().SetOkBtnInfo("退出", "资源下载失败，请检查网络", Application.Quit);
                return;
            }
            GameRunningManager.Instance.enabled = true;
        }

        // 每帧把加载进度显示到 res_init
        public void Update()
        {
            if (m_loading == null)
                return;
            float pct = m_maxItemNum > 0 ? (float)m_curItemNum / m_maxItemNum : 0f;
            UIPanelResInit.Inst().SetInfo(m_loading);
            UIPanelResInit.Inst().SetProgress(pct);
            UIPanelResInit.Inst().SetText((int)(pct * 100) + "%");
        }
    }
}
