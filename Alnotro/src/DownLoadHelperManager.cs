/*
 * Pools DownLoadHelper components, each on a GameObject kept active only while busy, and reports
 * finished downloads by callback. AddHelpRes claims an idle slot and starts its helper. On each
 * Update, every busy slot is checked until its helper's IsStart is false; then the object is
 * hidden, the stored HelpEnd is called and the slot is freed. The three lists are parallel and
 * indexed by slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class DownLoadHelperManager : Singleton
{
    public static DownLoadHelperManager Inst = null;
    /// <summary>
    /// Sizes the lists once in the constructor; raising it later makes the loops index past them.
    /// </summary>
    public int m_wwwNums = 1;

    List<GameObject> m_object = new List<GameObject>();
    List<DownLoadHelper> m_dhject = new List<DownLoadHelper>();

    bool m_bGetReponsed = false;

    public delegate void HelpEnd(Resource res);

    private class DelayNotify
    {
        public HelpEnd finish = null;
        public Resource res = null;
    }

    List<DelayNotify> m_delayNotify = new List<DelayNotify>();
    public DownLoadHelperManager() : base(true)
    {
        for (int i = 0; i < m_wwwNums; ++i )
        {
            m_object.Add(new GameObject("down" + i.ToString()));
            m_dhject.Add(m_object[i].AddComponent<DownLoadHelper>());
            m_object[i].SetActive(false);
            m_delayNotify.Add(new DelayNotify());
        }
    }

    public override void Update(float fTime, float fDTime)
    {
        for (int i = 0; i < m_wwwNums; ++i )
        {
            if (m_delayNotify[i].res != null && !m_dhject[i].IsStart())
            {
                m_object[i].SetActive(false);
                // Runs before the slot is cleared, so an AddHelpRes made from inside the callback
                // still sees this slot as busy.
                m_delayNotify[i].finish(m_delayNotify[i].res);
                m_delayNotify[i].finish = null;
                m_delayNotify[i].res = null;
            }
        }
    }

    /// <summary>
    /// Returns false when every slot already holds a resource, so the caller must retry later.
    /// </summary>
    public bool AddHelpRes(Resource res, HelpEnd end)
    {
        for (int i = 0; i < m_wwwNums; ++i )
        {
            if(m_delayNotify[i].res == null)
            {
                m_delayNotify[i].finish = end;
                m_delayNotify[i].res = res;

                m_object[i].SetActive(true);
                m_dhject[i].InitNewDownLoad(ref res);
                return true;
            }
        }

        return false;
    }

    public override void Destroy()
    {
        for (int i = 0; i < m_wwwNums; ++i )
        {
            m_dhject[i].Clear();
            m_delayNotify[i] = null;
            if (m_object[i] != null)
            {
                GameObject.DestroyObject(m_object[i]);
            }
        }

        m_dhject.Clear();
        m_delayNotify.Clear();
        m_object.Clear();
    }
}
