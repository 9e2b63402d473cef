// Stand-in for the UniWebView plug-in (a native web view): it shows nothing and logs each call.
// UniWebViewTransitionEdge is declared by the game's own files, so the edge is taken as an Enum.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    RectTransform m_Reference;

    public RectTransform ReferenceRectTransform
    {
        get { return m_Reference; }
        set { m_Reference = value; Debug.Log("UniWebView.ReferenceRectTransform = " + (value == null ? "null" : value.name)); }
    }

    public void CleanCache() { Debug.Log("UniWebView.CleanCache"); }

    public void Load(string url, bool skipEncoding = false, string readAccessURL = null)
    {
        Debug.Log("UniWebView.Load " + url);
    }

    public void LoadHTMLString(string htmlString, string baseUrl, bool skipEncoding = false)
    {
        Debug.Log("UniWebView.LoadHTMLString " + htmlString);
    }

    public bool Show(bool fade = false, Enum edge = null, float duration = 0.4f, Action completionHandler = null)
    {
        Debug.Log("UniWebView.Show");
        completionHandler?.Invoke();
        return true;
    }

    public bool Hide(bool fade = false, Enum edge = null, float duration = 0.4f, Action completionHandler = null)
    {
        Debug.Log("UniWebView.Hide");
        completionHandler?.Invoke();
        return true;
    }
}
