/*
 * Runs countdown timers from one lazily created shared instance, and each call to Update advances
 * every timer once. Timers live either in m_triggerList, found by callback, or in m_triggerDic,
 * found by string key. Each is a TTime that advances itself and, when a one-shot fires, calls back
 * here to remove itself. ResetRegisterTime restarts an existing timer or adds a one-shot if none
 * matches.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;

public class TimeManager
{
    public List<TTime> m_triggerList = new List<TTime>();
    public Dictionary<string, TTime> m_triggerDic = new Dictionary<string, TTime>();
    private static TimeManager m_serverTime;
    public TimeManager()
    {
    }

    public static TimeManager GetManager()
    {
        if (m_serverTime == null)
        {
            m_serverTime = new TimeManager();
        }
        return m_serverTime;
    }
    public void Update()
    {
        for (int i = 0; i < m_triggerList.Count; i++ )
        {
            TTime item = m_triggerList[i];
            if (item != null)
            {
                item.Update();
            }
        }
        // Iterates a snapshot because NewUpdate can remove its own key from m_triggerDic mid-loop,
        // which would otherwise break the enumerator.
        foreach (KeyValuePair<string, TTime> valuePair in new List<KeyValuePair<string, TTime>>(m_triggerDic))
        {
            if(valuePair.Value != null)
            valuePair.Value.NewUpdate();
        }
    }
    public void RegisterTriggerTime(string key, float triggerTime, TimeCallBack call, bool ignorePause = false)
    {
        // A null callback registers nothing, so no timer entry is created.
        if (call == null)
            return;
        // Dictionary.Add throws ArgumentException if the key is already registered; check
        // IsInTriggerEvent or use ResetRegisterTime to restart one.
        m_triggerDic.Add(key,new TTime(key, triggerTime, false, call, ignorePause));
    }
    public void RegisterTriggerTime(float triggerTime, TimeCallBack call, bool ignorePause = false)
    {
        if (call == null)
            return;
        // Keyless timers may share a callback, and nothing here stops duplicates.
        m_triggerList.Add(new TTime(triggerTime, false, call, ignorePause));
    }
    public void RegisterTriggerTime(string key, float triggerTime, bool loop, TimeCallBack call,bool ignorePause = false)
    {
        if (call == null)
            return;
        m_triggerDic.Add(key, new TTime(key, triggerTime, loop, call, ignorePause));
    }
    public void RegisterTriggerTime(float triggerTime,bool loop, TimeCallBack call, bool ignorePause = false)
    {
        if (call == null)
            return;
        m_triggerList.Add(new TTime(triggerTime,loop, call, ignorePause));
    }

    public void ResetRegisterTime(string key, float newTime, TimeCallBack call, bool ignorePause = false)
    {
        TTime timeItem = null;
        m_triggerDic.TryGetValue(key, out timeItem);
        if (timeItem!=null)
        {
            // Only the countdown and trigger time change. The stored callback, loop flag and
            // ignorePause stay, and call and ignorePause are used only when adding.
            timeItem.m_currentTime = 0.0f;
            timeItem.m_triggerTime = newTime;
        }
        else
        {
            m_triggerDic.Add(key, new TTime(key, newTime, false, call, ignorePause));
        }
    }
    public void ResetRegisterTime(float newTime, TimeCallBack call, bool ignorePause = false)
    {
        if (call == null)
            return;
        bool isFind = false;
        for (int i = 0; i < m_triggerList.Count; i++)
        {
            TTime item = m_triggerList[i];
            // Delegates compare equal when they have the same method and target, so a fresh lambda
            // will not match an earlier one.
            if (item.m_callbBack == call)
            {
                item.m_currentTime = 0.0f;
                item.m_triggerTime = newTime;
                isFind = true;
                break;
            }
        }
        if(!isFind)
        {
            m_triggerList.Add(new TTime(newTime, false, call, ignorePause));
        }
    }
    public void UnRegisterTriggerTime(string key)
    {
        TTime timeItem = null;
        m_triggerDic.TryGetValue(key, out timeItem);
        if (timeItem != null)
        {
            m_triggerDic.Remove(key);
        }
    }
    public void UnRegisterTriggerTime(TimeCallBack call)
    {
        // Walks backwards so RemoveAt does not skip the next entry, and removes every entry with
        // that callback.
        for (int i = m_triggerList.Count-1; i >= 0; i--)
        {
            TTime item = m_triggerList[i];
            if (item.m_callbBack == call)
            {
                m_triggerList.RemoveAt(i);
            }
        }
    }
    public bool IsInTriggerEvent(string key)
    {
        TTime timeItem = null;
        m_triggerDic.TryGetValue(key, out timeItem);
        if (timeItem != null)
        {
            return true;
        }
        return false;
    }
    public bool IsInTriggerEvent(TimeCallBack call)
    {
        for (int i = m_triggerList.Count - 1; i >= 0; i--)
        {
            TTime item = m_triggerList[i];
            if (item.m_callbBack == call)
            {
                return true;
            }    
        }
        return false;
    }
    /// <summary>
    /// Drops all timers of both kinds without invoking their callbacks.
    /// </summary>
    public void ClearAllRegisterTriggerTime()
    {
        m_triggerDic.Clear();
        m_triggerList.Clear();
    }
}
