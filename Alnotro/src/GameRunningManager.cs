/*
 * Boots the game from a persistent root object. On Start it initialises the localisation, horse
 * market and user data singletons and builds an object that holds the Android and iOS photo and
 * share components. It then loads the UIWindows prefab, through PrefabsManager in hot-fix mode or
 * from Resources otherwise, and makes sure the prefab carries a WindowsManager. After that it
 * caches the UI camera, can open a test window half a second later, and makes sure the ModelCamera
 * child has a HorseCameraManger. Each frame it ticks TimeManager and quits when Escape is pressed
 * twice in quick succession.
 */
using UnityEngine;
using Game;

public class GameRunningManager : MonoBehaviour
{
    [HideInInspector]
    public Camera m_gameCamera = null;

    [Tooltip("测试直接打开界面")]
    public GameObject m_Window = null;
    float m_timeM = 0f;
    float m_timeF = 0f;
    float m_lastClick = 0f;
    int countClick;
    [HideInInspector]
    public int m_3DTouchType = (int)Touch3DType.UI;

    /// <summary>
    /// Values of m_3DTouchType: HorseInfo once a drag has turned a horse model, so the tap that
    /// ends it does not also open the horse's info.
    /// </summary>
    public enum Touch3DType
    {
        UI = 1,
        HorseInfo = 2,
    }

    [HideInInspector]
    [Tooltip("勾选为打开本地模拟用户数据")]
    public bool m_IsOpenData = true;

    [Tooltip("勾选为打开登入")]
    public bool m_NotLogin = true;

    [Tooltip("勾选为打开赛马")]
    public bool m_IsHorseRacing = true;

	[Tooltip("勾选为显示TestKBE")]
	public bool m_IsTestKBE = true;

    [Tooltip("勾选为打开繁殖")]
    public bool m_IsFanZhi = true;

    [Tooltip("勾选为为热更新")]
    public bool isHotFix = true;

    public static GameRunningManager Instance
    {
        // Looks up the component on the object stored by Awake, so it returns null until an
        // instance has woken; if several instances wake, the last one to wake wins.
        get
        {
            if (gameRuning == null)
            {
                return null;
            }
            return gameRuning.GetComponent<GameRunningManager>();
        }
    }

    void Awake()
    {
        // Kept across scene loads so that the single manager and its static object reference stay
        // valid.
        DontDestroyOnLoad(gameObject);
        gameRuning = gameObject;
    }
    // Use this for initialization
    void Start()
    {
        LocalizationManager dd = LocalizationManager.GetInstance;

        HorseMarketDataManager.Instance.Init();

        // 初始化UserData单例
        UserDataJSONManager dm = UserDataJSONManager.GetManager();

        GameObject android_IOS_Interface = new GameObject();
        android_IOS_Interface.name = "Android_IOS_Interface";
        android_IOS_Interface.AddComponent<AndriodGetImage>();
        android_IOS_Interface.AddComponent<IOSAlbumCamera>();
        android_IOS_Interface.AddComponent<ShareOnResq_IOS>();

        Debug.Log("实例化 LocalizationManager");

        GameObject win_obj = null;
        // Both branches must leave win_obj pointing at the UIWindows instance with a
        // WindowsManager, because the steps after the branch rename, place and search that object.
        if (GameRunningManager.Instance.isHotFix)
        {
            Debug.Log("热更; 加载UIWindows，并且加载脚本WindowsManager");
            PrefabsManager.Inst.GetGameObjByName("UIWindows", (go) =>
            {
                win_obj = go;
                WindowsManager wm = go.GetComponent<WindowsManager>();
                if (wm == null)
                {
                    go.AddComponent<WindowsManager>();
                }
            });
        }
        else
        {
            Debug.Log("本地; 加载UIWindows，并且加载脚本WindowsManager");
            win_obj = GameObject.Instantiate(Resources.Load("UI/MainCanvas/UIWindows") as GameObject);
            WindowsManager wm = win_obj.GetComponent<WindowsManager>();
            if (wm == null)
            {
                win_obj.AddComponent<WindowsManager>();
            }
        }
        win_obj.name = "UIWindows";
        win_obj.transform.position = new Vector3(0, 200, 0);
        win_obj.transform.localScale = Vector3.one;

        // The prefab must contain a child named Camera, and OpenWindows later parents test windows
        // under this camera's parent.
        m_gameCamera = win_obj.transform.Find("Camera").GetComponent<Camera>();

        // When a test window is assigned, the entry screen is hidden and the window is opened by
        // name through Invoke after 0.5 seconds.
        if (m_Window != null)
        {
            win_obj.transform.Find("UIEnter").gameObject.SetActive(false);
            Invoke("OpenWindows", 0.5f);
        }

        // Requires a ModelCamera child under this object; the horse preview manager is added at
        // runtime if that child lacks it.
        Transform transform_m = this.transform.Find("ModelCamera");
        HorseCameraManger hcm = transform_m.GetComponent<HorseCameraManger>();
        if (hcm == null)
        {
            hcm = transform_m.gameObject.AddComponent<HorseCameraManger>();
        }
    }
    void OpenWindows()
    {
        // Uses m_gameCamera, so it only works after Start has cached the camera; the clone takes
        // the prefab's name instead of Unity's "(Clone)" suffix.
        GameObject go = GameObject.Instantiate(m_Window);
        go.name = m_Window.name;
        go.transform.SetParent(m_gameCamera.transform.parent);
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Update is called once per frame
    void Update()
    {
        TimeManager.GetManager().Update();

        // A press more than 2 s after the last recorded one resets countClick to 1, shows the tip
        // and returns. For example, presses at 10.0 s and 11.2 s raise countClick to 2, and since
        // 1.2 is less than 3.5, Application.Quit is called.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Time.time - m_lastClick > 2.0f)
            {
                countClick = 1;
                m_lastClick = Time.time;
                NoticeManager.Instance.ShowTipsNotice("再按一次退出游戏");
                Debug.Log("再按一次退出游戏");
                return;
            }
            else
            {
                countClick += 1;
            }
            if (countClick == 1)
            {
                m_lastClick = Time.time;
                NoticeManager.Instance.ShowTipsNotice("再按一次退出游戏");
                Debug.Log("再按一次退出游戏");
            }
            else if (countClick == 2 && (Time.time - m_lastClick) < 3.5f)
            {
                countClick = 0;
                Application.Quit();
                Debug.Log("退出游戏");
            }
        }
    }

    /// <summary>
    /// Set in Awake and read by Instance.
    /// </summary>
    static GameObject gameRuning = null;
}
