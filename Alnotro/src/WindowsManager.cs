/*
 * Keeps the list of open windows and opens window prefabs. The static gameWin is set in Start, so
 * getManager returns null until then. The OpenWindows coroutine reuses a child named after the
 * window, or loads one through PrefabsManager in hot-fix mode and from Resources otherwise. It
 * parents the window, makes sure it has a WindowsBase of the given type and calls the callback.
 * Each window registers itself through AddWin from WindowsBase.Start; the other methods find
 * windows by GameObject name, searching from the newest, to show, hide or destroy them, and drop
 * destroyed entries as they go.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class WindowsManager : MonoBehaviour
{
    /// <summary>
    /// Receives the window once OpenWindows has placed it and found or added its WindowsBase.
    /// </summary>
    public delegate void OpenWinCallBack(WindowsBase win);
    //打开的所有界面
    [UnityEngine.HideInInspector]
    public List<WindowsBase> all_win = new List<WindowsBase>();


    private static GameObject gameWin = null;



    public static WindowsManager getManager()
    {
        // One static GameObject backs the manager, so the last WindowsManager to run Start is the
        // one returned.
        if (gameWin == null) { return null; }
        return gameWin.GetComponent<WindowsManager>();
    }

    //打开整个游戏界面
    public void openWindows(string pref_name, System.Type type)
    {
    }
    //打开某个界面
    public void openWindows(string path, System.Type type, string name = "")
    {
        openWindows(path, type, null, name);
    }
    public void openWindows(string path, GameObject parent, System.Type type, string name = "")
    {
        openWindows(path, type, parent.transform, null, name);
    }
    public void openWindows(string path, System.Type type, OpenWinCallBack callBack, string name = "")
    {
        // Without an explicit parent, the window goes under the manager's own transform.
        openWindows(path, type, this.transform, callBack, name);

    }
    public void openWindows(string path, System.Type type, Transform parent, OpenWinCallBack callBack, string name = "")
    {
        // Runs as a coroutine, so the callback comes later, once the window has been set up.
        StartCoroutine(OpenWindows(path, parent, type, callBack, name));
    }

    public IEnumerator OpenWindows(string path, Transform parent, System.Type type, OpenWinCallBack callBack, string name = "")
    {
        bool hotFix = GameRunningManager.Instance.isHotFix;
        WindowsBase win = null;

        // With no name given, the last path segment is used, so "UI/Enter/UIAccountEnter" gives
        // "UIAccountEnter".
        if (name.Equals(string.Empty))
        {
            List<string> _scripts = getStrListWithChar(path, "/");
            name = _scripts[_scripts.Count - 1];
        }
        GameObject scene_obj = null;
        // Only a direct child of the manager with that name is reused; it is reactivated instead
        // of being loaded again.
        if (this.transform.Find(name) != null)
        {
            scene_obj = this.transform.Find(name).gameObject;
            scene_obj.SetActive(true);
        }
        else if (hotFix)
        {
            // The null check below sees scene_obj only if this callback has already run by then.
            PrefabsManager.Inst.GetGameObjByName(name, (go) =>
            {
                scene_obj = go;
            });
        }
        else
        {
            scene_obj = GameObject.Instantiate(Resources.Load(path) as GameObject);
        }
        if (scene_obj == null)
        {
            Debug.LogError(path + " Windows is null ......!");
            yield break;
        }
        scene_obj.name = name;
        scene_obj.transform.SetParent(parent);
        // Sets world position to zero and local scale to one after parenting.
        scene_obj.transform.position = Vector3.zero;
        scene_obj.transform.localScale = Vector3.one;
        win = scene_obj.GetComponent<WindowsBase>();
        if ((win) == null)
        {
            // If type is not a WindowsBase, the as cast gives null and the coroutine ends without
            // calling back.
            win = (scene_obj.AddComponent(type)) as WindowsBase;
        }
        if ((win) == null) { yield break; }
        if (callBack != null)
        {
            callBack(win);
        }
    }
    void Awake()
    {
        // The manager and its children survive scene loads, such as the Main scene load from the
        // market window.
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        gameWin = this.gameObject;
        // Requires the children Common, Common/TestKBE, Common/ToolTip, Common/FlyTips and
        // Common/Loading, since Find returning null makes .gameObject throw. Each component is
        // added only if it is missing.
        GameObject objCommon = this.transform.Find("Common").gameObject;
        if (objCommon.GetComponent<NoticeManager>() == null)
        {
            objCommon.AddComponent<NoticeManager>();
        }
        GameObject objTestKBE = this.transform.Find("Common/TestKBE").gameObject;
        if (objTestKBE.GetComponent<TestKBE>() == null)
        {
            objTestKBE.AddComponent<TestKBE>();
        }
        GameObject objToolTip = this.transform.Find("Common/ToolTip").gameObject;
        if (objToolTip.GetComponent<ToolTips>() == null)
        {
            objToolTip.AddComponent<ToolTips>();
        }
        GameObject objFlyTips = this.transform.Find("Common/FlyTips").gameObject;
        if (objFlyTips.GetComponent<FlyTipsWindows>() == null)
        {
            objFlyTips.AddComponent<FlyTipsWindows>();
        }
        GameObject objLoading = this.transform.Find("Common/Loading").gameObject;
        if (objLoading.GetComponent<LoadingWindows>() == null)
        {
            objLoading.AddComponent<LoadingWindows>();
        }
        // The account entry window is the first one opened.
        openWindows("UI/Enter/UIAccountEnter", typeof(UIAccountEnterInterface), "UIAccountEnter");
    }


    void Update()
    {
        
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    /// <param name="name">界面的名字</param>
    public void ConcealWin(string name)
    {
        //打开的所有界面里面找到这个界面
        for (int i = all_win.Count - 1; i >= 0; --i)
        {
            // Searches from the newest entry and hides only the first window with that name.
            if (all_win[i] != null)
            {
                GameObject win = all_win[i].gameObject;
                if (win.name.Equals(name))
                {
                    win.SetActive(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    ///显示界面
    /// </summary>
    public void ShowWin(string name)
    {
        //打开的所有界面里面找到这个界面
        for (int i = all_win.Count - 1; i >= 0; --i)
        {
            // Searches from the newest entry and shows only the first window with that name.
            if (all_win[i] != null)
            {
                GameObject win = all_win[i].gameObject;
                if (win.name.Equals(name))
                {
                    win.SetActive(true);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 添加已经打开的界面
    /// </summary>
    /// <param name="windows"></param>
    public void AddWin(WindowsBase windows)
    {
        // Destroyed entries are purged before adding; the list does not check whether the window
        // is already in it.
        for (int i = all_win.Count - 1; i >= 0; --i)
        {
            if (all_win[i] == null)
            {
                all_win.RemoveAt(i);
            }
        }
        all_win.Add(windows);
    }
    /// <summary>
    ///去除界面
    /// </summary>
    public void DeleteWin(string name)
    {
        // Removes and destroys the newest window with that name and stops there; destroyed entries
        // passed on the way are dropped, but older ones remain.
        for (int i = all_win.Count - 1; i >= 0; --i)
        {
            if (all_win[i] != null)
            {
                GameObject win = all_win[i].gameObject;
                if (win.name.Equals(name))
                {
                    all_win.RemoveAt(i);
                    GameObject.Destroy(win);
                    return;
                }
            }
            else
            {
                all_win.RemoveAt(i);
            }
        }


    }

    public void DeleteAllWin()
    {
        // A window already destroyed by another path is only dropped from the list.
        for (int i = all_win.Count - 1; i >= 0; --i)
        {
            if (all_win[i] == null)
            {
                all_win.RemoveAt(i);
                continue;
            }
            GameObject win = all_win[i].gameObject;
            all_win.RemoveAt(i);
            GameObject.Destroy(win);
        }
    }

    public void CancellationAllWin()
    {
        // Destroys every window except ones named "Common", and drops destroyed entries.
        for (int i = all_win.Count - 1; i >= 0; --i)
        {
            if (all_win[i] != null)
            {
                GameObject win = all_win[i].gameObject;
                if (!win.name.Equals("Common"))
                {
                    all_win.RemoveAt(i);
                    GameObject.Destroy(win);
                }
            }
            else
            {
                all_win.RemoveAt(i);
            }
        }
    }
    public bool HaveWin(string name)
    {
        for (int i = all_win.Count - 1; i >= 0; --i)
        {

            // A destroyed entry is skipped.
            if (all_win[i] == null)
            {
                continue;
            }
            GameObject win = all_win[i].gameObject;
            if (win.name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    public List<string> getStrListWithChar(string str, string tagert)
    {
        List<string> _strs = new List<string>();
        if (str != null && str != string.Empty)
        {
            // Splits on each occurrence of the separator, so "a/b/c" gives a, b, c and "a/" gives
            // a and an empty string. A null or empty input gives an empty list.
            for (int index = str.IndexOf(tagert); index != -1; index = str.IndexOf(tagert))
            {
                _strs.Add(str.Substring(0, index));
                str = str.Substring(index + tagert.Length, str.Length - index - tagert.Length);
            }
            _strs.Add(str);
        }

        return _strs;
    }
}
