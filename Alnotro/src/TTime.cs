/*
 * One countdown timer driven by TimeManager. Each frame it adds the frame time, and once the total
 * reaches m_triggerTime it invokes the callback. It then restarts from zero if looping, or asks
 * TimeManager to remove it. Update serves timers in the manager's list and removes by callback;
 * NewUpdate serves keyed timers and removes by key.
 */
using UnityEngine;

public class TTime
{
    public string m_key;
    public float m_currentTime;
    public float m_triggerTime;
    public TimeCallBack m_callbBack;
    public bool m_loop;
    private bool m_ignorePause;

    public TTime(string key,float triggerTime, TimeCallBack call)
    {
        m_key = key;
        m_currentTime = 0;
        m_triggerTime = triggerTime;
        m_callbBack = call;
    }

    /// <summary>
    /// Keyless constructors leave m_key null and m_loop and m_ignorePause false.
    /// </summary>
    public TTime(float triggerTime, TimeCallBack call)
    {
        m_currentTime = 0;
        m_triggerTime = triggerTime;
        m_callbBack = call;
    }
    public TTime(string key, float triggerTime, bool loop, TimeCallBack call, bool ignorePause)
    {
        m_key = key;
        m_currentTime = 0;
        m_loop = loop;
        m_triggerTime = triggerTime;
        m_callbBack = call;
        m_ignorePause = ignorePause;
    }
    public TTime(float triggerTime,bool loop, TimeCallBack call, bool ignorePause)
    {
        m_currentTime = 0;
        m_loop = loop;
        m_triggerTime = triggerTime;
        m_callbBack = call;
        m_ignorePause = ignorePause;
    }
    public void Update()
    {
        // When the frame time is zero, as when time scale is 0, a fixed 0.016 s (about one 60 fps
        // frame) is added so the timer still advances.
        if(m_ignorePause && Time.deltaTime == 0)
        {
            m_currentTime += 0.016f;
        }
        m_currentTime += Time.deltaTime;
        if (m_currentTime >= m_triggerTime && m_callbBack != null)
        {
            m_callbBack();
            if(m_loop)
            {
                // The restart drops any overshoot: a 1.0 s loop that reaches 1.02 begins again
                // from 0, not 0.02.
                m_currentTime = 0;
            }

            else
            {
                TimeManager.GetManager().UnRegisterTriggerTime(m_callbBack);
            }
        }
    }

    public void NewUpdate()
    {
        if (m_ignorePause && Time.deltaTime == 0)
        {
            m_currentTime += 0.016f;
        }
        m_currentTime += Time.deltaTime;
        if (m_currentTime >= m_triggerTime && m_callbBack != null)
        {
            m_callbBack();
            if (m_loop)
            {
                m_currentTime = 0;
            }

            else
            {
                TimeManager.GetManager().UnRegisterTriggerTime(m_key);
            }
        }
    }
}
