/*
 * Holds client-side caches of horses, messages, tasks and activities in dictionaries on one lazily
 * created shared instance. Horses are keyed by horseUID, so the same horse can sit in the market,
 * own, breeding and foal tables at once. Each Add method inserts a new entry or overwrites the one
 * with the same id. Each Remove ignores ids that are absent, and the Clear methods empty one or
 * more tables.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;
using System;
public class HorseMarketDataManager
{
    /// <summary>
    /// Keyed by string, unlike the other tables; no method here adds to, removes from or clears it.
    /// </summary>
    public Dictionary<String, GameObject> m_HorseObject = new Dictionary<String, GameObject>();
    public Dictionary<ulong, HorseData> m_MeHorseData = new Dictionary<ulong, HorseData>();
    public Dictionary<ulong, HorseData> m_HorseMarketData = new Dictionary<ulong, HorseData>();
    public Dictionary<ulong, HorseData> breed_HorseMarketData = new Dictionary<ulong, HorseData>();
    public Dictionary<ulong, HorseData> m_CubHorseData = new Dictionary<ulong, HorseData>();
    public Dictionary<ulong, MessageListData> m_MessageListData = new Dictionary<ulong, MessageListData>();
    public Dictionary<ulong, TaskData> m_TasksData = new Dictionary<ulong, TaskData>();
    public Dictionary<uint, ActivityData> m_Activity = new Dictionary<uint, ActivityData>();
    /// <summary>
    /// No method here updates these counters or m_HorseMarketId; whatever sets them elsewhere must
    /// keep them in step with the tables.
    /// </summary>
    public int m_HorseMarketNumber = 0;
    public int breed_HorseMarketNumber = 0;
    public ulong m_HorseMarketId;

    static HorseMarketDataManager instance;

    /// <summary>
    /// Created on first access and never replaced, so the Clear methods empty the tables but every
    /// caller keeps sharing the same object.
    /// </summary>
    public static HorseMarketDataManager Instance
    {
        get{
            if(instance == null)
            {
                instance = new HorseMarketDataManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Empties the market, own and breeding tables only; foals, messages, tasks and activities
    /// remain.
    /// </summary>
    public void ClearHorse()
    {
        m_HorseMarketData.Clear();
        m_MeHorseData.Clear();
        breed_HorseMarketData.Clear();
    }

    public void Init()
    {
        if (GameRunningManager.Instance.m_IsOpenData)
        {
        }
    }
    public void AddHorseMarketData(HorseData horseData)
    {

        // The last write for a horseUID wins; an existing entry is replaced, not merged.
        if (m_HorseMarketData.ContainsKey(horseData.horseUID))
        {
            m_HorseMarketData[horseData.horseUID] = horseData;
        }
        else
        {
            m_HorseMarketData.Add(horseData.horseUID, horseData);
        }
    }

    public void AddMeHorseData(HorseData horseData)
    {
        if (m_MeHorseData.ContainsKey(horseData.horseUID))
        {
            m_MeHorseData[horseData.horseUID] = horseData;
        }
        else
        {
            m_MeHorseData.Add(horseData.horseUID, horseData);
        }
    }

    public void AddBreedMeHorseData(HorseData horseData)
    {
        if (breed_HorseMarketData.ContainsKey(horseData.horseUID))
        {
            breed_HorseMarketData[horseData.horseUID] = horseData;
        }
        else
        {
            breed_HorseMarketData.Add(horseData.horseUID, horseData);
        }
    }
    /// <summary>
    /// 消息队列添加
    /// </summary>
    public void AddMessageListData(MessageListData messageListData)
    {
        if (m_MessageListData.ContainsKey(messageListData.uuid))
        {
            m_MessageListData[messageListData.uuid] = messageListData;
        }
        else
        {
            m_MessageListData.Add(messageListData.uuid, messageListData);
        }
    }
    /// <summary>
    /// 幼驹添加
    /// </summary>
    public void AddCubHorseData(HorseData horseData)
    {
        if (m_CubHorseData.ContainsKey(horseData.horseUID))
        {
            m_CubHorseData[horseData.horseUID] = horseData;
        }
        else
        {
            m_CubHorseData.Add(horseData.horseUID, horseData);
        }
    }
    /// <summary>
    /// 任务添加
    /// </summary>
    public void AddTaskData(TaskData dailyTaskData)
    {
        // The task id is cast to ulong to form the key, so RemoveDailyTaskData must be given that
        // same widened value.
        if (m_TasksData.ContainsKey((ulong)dailyTaskData.taskid))
        {
            m_TasksData[(ulong)dailyTaskData.taskid] = dailyTaskData;
        }
        else
        {

            m_TasksData.Add((ulong)dailyTaskData.taskid, dailyTaskData);
        }
    }
    /// <summary>
    /// 活动添加
    /// </summary>
    public void AddActivity(ActivityData activityData)
    {
        // Activities use a uint key, the only table here not keyed by ulong or string.
        if (m_Activity.ContainsKey(activityData.activityID))
        {
            m_Activity[activityData.activityID] = activityData;
        }
        else
        {
            m_Activity.Add(activityData.activityID, activityData);
        }
    }



    public void RemoveHorseMarketData(ulong horseid)
    {
        if (m_HorseMarketData.ContainsKey(horseid))
        {
            m_HorseMarketData.Remove(horseid);
        }
    }
    public void RemoveMeHorseData(ulong horseid)
    {
        if (m_MeHorseData.ContainsKey(horseid))
        {
            m_MeHorseData.Remove(horseid);
        }
    }

    public void RemovBreedHorseData(ulong horseid)
    {
        if (breed_HorseMarketData.ContainsKey(horseid))
        {
            breed_HorseMarketData.Remove(horseid);
        }
    }
    /// <summary>
    /// 信息队列数据删除
    /// </summary>
    public void RemovMessageListData(ulong uuid)
    {
        if (m_MessageListData.ContainsKey(uuid))
        {
            m_MessageListData.Remove(uuid);
        }
    }
    /// <summary>
    /// 幼驹数据删除
    /// </summary>
    public void RemovCubHorseData(ulong horseid)
    {
        if (m_CubHorseData.ContainsKey(horseid))
        {
            m_CubHorseData.Remove(horseid);
        }
    }
    /// <summary>
    /// 任务数据删除
    /// </summary>
    public void RemoveDailyTaskData(ulong uuid)
    {
        if (m_TasksData.ContainsKey(uuid))
        {
            m_TasksData.Remove(uuid);
        }
    }
    /// <summary>
    /// 活动数据删除
    /// </summary>
    private void RemoveActivityData(uint actvityID)
    {
        // Private, so activities can only be removed one at a time from inside this class; outside
        // callers have ClearActivityData.
        if (m_Activity.ContainsKey(actvityID))
        {
            m_Activity.Remove(actvityID);
        }
    }



    public void ClearMeHorseData()
    {
        m_MeHorseData.Clear();
    }
    public void ClearHorseMarketData()
    {
        m_HorseMarketData.Clear();
    }
        public void ClearBreedHorseMarketData()
    {
        breed_HorseMarketData.Clear();
    }

    public void ClearMessageListData()
    {
        m_MessageListData.Clear();
    }

    public void ClearCubHorseData()
    {
        m_CubHorseData.Clear();
    }
    public void ClearTasksData()
    {
        m_TasksData.Clear();
    }
    public void ClearActivityData()
    {
        m_Activity.Clear();
    }

    public void ClearHorseMarketDataManager()
    {
        // Clears every table except m_Activity and m_HorseObject.
        m_MeHorseData.Clear();
        m_HorseMarketData.Clear();
        breed_HorseMarketData.Clear();
        m_CubHorseData.Clear();
        m_TasksData.Clear();
        m_MessageListData.Clear();
        m_TasksData.Clear();
    }
}
