using System.Collections;
using UnityEngine;

/// <summary>
/// 下载一个资源。DownLoadHelperManager 每个下载位挂一个，IsStart 变为 false 时它再通知 ResourceManager。
/// </summary>
public class DownLoadHelper : MonoBehaviour
{
    private Resource m_res = null;
    private bool m_bStart = false;

    public bool IsStart()
    {
        return m_bStart;
    }

    public void InitNewDownLoad(ref Resource res)
    {
        m_res = res;
        m_bStart = true;
        m_res.SetResState(eResourceState.eRS_Loading);
        StartCoroutine(DownLoad());
    }

    /// <summary>
    /// Reads the resource from the file server by its url. A failed download, or data the resource
    /// cannot use, calls the resource's cancel callbacks.
    /// </summary>
    IEnumerator DownLoad()
    {
        string url = GlobleConfig.GetFileServerPath() + m_res.GetResInfo().strUrl;
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("下载失败 " + url + " : " + www.error);
            m_res.OnCancel();
        }
        else
        {
            m_res.SetResource(ref www);
            if (!m_res.IsLoad())
                m_res.OnCancel();
        }
        www.Dispose();
        m_res = null;
        m_bStart = false;
    }

    public void Clear()
    {
        StopAllCoroutines();
        m_res = null;
        m_bStart = false;
    }
}
