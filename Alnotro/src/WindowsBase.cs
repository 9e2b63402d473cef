using System.Collections.Generic;
using UnityEngine;
using LitJson;
using KBEngine;
using UnityEngine.UI;
public class WindowsBase : MonoBehaviour
{
    public void Start()
    {
        if (transform.GetComponent<Canvas>() != null)
        {
            if (GameRunningManager.Instance.m_gameCamera != null)
            {
                transform.GetComponent<Canvas>().worldCamera = GameRunningManager.Instance.m_gameCamera;
            }
        }
        if (WindowsManager.getManager() != null)
        {
            WindowsManager.getManager().AddWin(transform.GetComponent<WindowsBase>());
        }
        if (transform.GetComponent<Canvas>() != null)
        {
            // Later windows get a higher sorting order, in steps of 3, so they draw above earlier
            // ones; the count includes this window, for example the 4th gives 12, or 3 above the
            // highest open window when an earlier one has closed.
            int sortingOrder = ( WindowsManager.getManager().all_win.Count )* 3;
            foreach (WindowsBase win in WindowsManager.getManager().all_win)
            {
                if (win != null && win != this && win.GetComponent<Canvas>() != null && win.GetComponent<Canvas>().sortingOrder >= sortingOrder)
                    sortingOrder = win.GetComponent<Canvas>().sortingOrder + 3;
            }
            transform.GetComponent<Canvas>().sortingOrder = sortingOrder;
        }
    }
    /// <summary>
    /// 关闭此界面
    /// </summary>
    public void CloseWin()
    {
        // The window leaves the list at once, but the object is destroyed 0.1 s later.
        WindowsManager.getManager().all_win.Remove(transform.GetComponent<WindowsBase>());
        Destroy(this.gameObject,0.1f);
    }
    /// <summary>
    /// 失效此界面
    /// </summary>
    public void DisableWin()
    {
        // A disabled window is dropped from all_win, so ShowWin and ConcealWin can no longer find
        // it by name.
        WindowsManager.getManager().all_win.Remove(transform.GetComponent<WindowsBase>());
        this.gameObject.SetActive(false);
    }
    public void EnableWin()
    {
        this.gameObject.SetActive(true);
    }
    void OnDestroy()
    {
        // Drops every KBEngine handler registered on this object, so none fires on a destroyed
        // window.
        KBEngine.Event.deregisterOut(this);
        
    }
    private void Update()
    {
        
    }
}
