/*
 * Queues tip strings and shows them one at a time as a caption that drifts upward and fades.
 * PaddingData adds a string only if it is not already waiting. While m_time is positive, Update
 * moves and fades the panel. When the time runs out, Update hides the panel and passes the first
 * waiting key to ResetData, which shows it and restarts the timer.
 */
#region namespaces
using System.Collections.Generic;
using Common;
using KBEngine;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class FlyTipsWindows : MonoBehaviour
{
    private Text m_Tips;
    private CanvasGroup m_Content;
    private float m_time = 1.5f;
    private Dictionary<string, bool> m_AllTip = new Dictionary<string, bool>();

    void Start()
    {
        m_Content = transform.Find("Content").GetComponent<CanvasGroup>();
        m_Tips = transform.Find("Content/biaoti").GetComponent<Text>();
    }

    public void PaddingData(string s_Tips)
    {
        if (!m_AllTip.ContainsKey(s_Tips))
        {
            m_AllTip.Add(s_Tips, true);
        }
    }


    void Update()
    {
        if (m_time > 0)
        {
            m_time -= Time.deltaTime;
            m_Content.transform.localPosition += new Vector3(0, 4, 0);
            // Alpha drops by a fixed 1/60 per frame, not per second, so at 60 fps a tip fades
            // fully in about one second, matching the 1.0 that ResetData sets.
            m_Content.alpha -= 1.0f/60;
        }
        else
        {
            m_Content.alpha = 0;
            if (m_AllTip.Keys.Count > 0)
            {
                List<string> listKey = new List<string>(m_AllTip.Keys);
                ResetData(listKey[0]);
                m_AllTip.Remove(listKey[0]);
            }
        }
    }

    void ResetData(string s_Tips)
    {
        m_Tips.text = s_Tips;
        m_Content.alpha = 1;
        m_Content.transform.localPosition = new Vector3(0, 0, 0);
        m_time = 1.0f;
    }
}
