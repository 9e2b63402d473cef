/*
 * Keeps list copies of the horse records held in HorseMarketDataManager's keyed collections:
 * market horses, the player's own horses, breeding-market horses and the player's cubs, plus a
 * filter result list. Awake creates the lists, registers the KBEngine out-event handlers and then
 * copies the current collection values in. After that, each handler adjusts one or more lists by
 * horseUID. Handlers that add an entry read it from the collection by horseID, so the server side
 * must store the record before the event fires. The gene and rest-state handlers change the list
 * entries in place instead of replacing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using KBEngine;

/// <summary>
/// Singleton MonoBehaviour, so every screen reads the same lists through Instance.
/// </summary>
public class HorseDataManage : MonoSingleton<HorseDataManage>
{
    /// <summary>
    /// Mirrors HorseMarketDataManager.m_HorseMarketData, the horses on sale.
    /// </summary>
    public List<HorseData> horseList;
    /// <summary>
    /// Mirrors m_MeHorseData, the player's own horses.
    /// </summary>
    public List<HorseData> meHorseList;
    /// <summary>
    /// Mirrors breed_HorseMarketData.
    /// </summary>
    public List<HorseData> breed_HorseList;
    /// <summary>
    /// Mirrors m_CubHorseData.
    /// </summary>
    public List<HorseData> meCubHorseData;
    /// <summary>
    /// Filter result list; this class only reads its Count, in onReqHorseSort.
    /// </summary>
    public List<HorseData> seHorseList;
    public int sel_Num;//筛选马匹个数
    private void Awake()
    {
        // Keeps the lists and the event registrations alive across scene loads.
        DontDestroyOnLoad(gameObject);
        horseList = new List<HorseData>();
        meHorseList = new List<HorseData>();
        breed_HorseList = new List<HorseData>();
        meCubHorseData = new List<HorseData>();
        seHorseList = new List<HorseData>();
        // The lists are created first because the handlers registered here write into them.
        Init_Event();
        Init_GetData();
    }


    /// <summary>
    /// Appends without clearing, so a second call would duplicate every entry; the onReq*Info and
    /// onReqBusinessHorseList handlers clear before they copy.
    /// </summary>
    public void Init_GetData()
    {
        foreach (ulong key in HorseMarketDataManager.Instance.m_HorseMarketData.Keys)
        {
            horseList.Add(HorseMarketDataManager.Instance.m_HorseMarketData[key]);
        }
        foreach (ulong key in HorseMarketDataManager.Instance.m_MeHorseData.Keys)
        {
            meHorseList.Add(HorseMarketDataManager.Instance.m_MeHorseData[key]);
        }
        foreach (ulong key in HorseMarketDataManager.Instance.breed_HorseMarketData.Keys)
        {
            breed_HorseList.Add(HorseMarketDataManager.Instance.breed_HorseMarketData[key]);
        }
        foreach (ulong key in HorseMarketDataManager.Instance.m_CubHorseData.Keys)
        {
            meCubHorseData.Add(HorseMarketDataManager.Instance.m_CubHorseData[key]);
        }
       
    }
    /// <summary>
    /// Each event is bound by string to the method of the same name on this object, so renaming a
    /// handler means changing its string too.
    /// </summary>
    private void Init_Event()
    {
        KBEngine.Event.registerOut("onRemoveBusinessHorse", this, "onRemoveBusinessHorse");
        KBEngine.Event.registerOut("onReqBuildBusinessHorse", this, "onReqBuildBusinessHorse");
        KBEngine.Event.registerOut("onReqPublishBusinessHorse", this, "onReqPublishBusinessHorse");
        KBEngine.Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");
        KBEngine.Event.registerOut("onReqRemoveBusinessHorse", this, "onReqRemoveBusinessHorse");
        KBEngine.Event.registerOut("noticeTimeOutDropState", this, "noticeTimeOutDropState");
        KBEngine.Event.registerOut("noticeProcreateState", this, "noticeProcreateState");
        KBEngine.Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");
        KBEngine.Event.registerOut("onReqRemoveProcreateHorse", this, "onReqRemoveProcreateHorse");
        KBEngine.Event.registerOut("addProcreateHorse", this, "addProcreateHorse");
        KBEngine.Event.registerOut("onReqGetBusinessHorseInfo", this, "onReqGetBusinessHorseInfo");
        KBEngine.Event.registerOut("onReqGetProcreateHorseInfo", this, "onReqGetProcreateHorseInfo");
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        KBEngine.Event.registerOut("noticeProcreateMsg", this, "noticeProcreateMsg");
        KBEngine.Event.registerOut("flushParentsInfo", this, "flushParentsInfo");
        KBEngine.Event.registerOut("flushHorseRestState", this, "flushHorseRestState");
        KBEngine.Event.registerOut("onReqProcreateHorseCub", this, "onReqProcreateHorseCub");
        KBEngine.Event.registerOut("onGeneCode", this, "onGeneCode");
        KBEngine.Event.registerOut("onReqProcreateHorse", this, "onReqProcreateHorse");
        KBEngine.Event.registerOut("onReqBusinessHorseList", this, "onReqBusinessHorseList");
        KBEngine.Event.registerOut("onServerCode75", this, "onServerCode75");
        KBEngine.Event.registerOut("onReqHorseSort", this, "onReqHorseSort");
    }

    public void onRemoveBusinessHorse(UInt64 horseID)
    {
        // The i-- after RemoveAt re-checks index i, which now holds the next element, so every
        // entry with this horseUID is removed.
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID.Equals(horseID))
            {
                meHorseList.RemoveAt(i);
                i--;
            }
        }
    }
    public void onReqBuildBusinessHorse(UInt64 horseID)
    {
        meHorseList.Add(HorseMarketDataManager.Instance.m_MeHorseData[horseID]);
    }
    public void onReqPublishBusinessHorse(UInt64 horseID)
    {
        // An id of 0 is skipped; the horse is added to the market list but stays in meHorseList.
        if (!horseID.Equals(0ul) && HorseMarketDataManager.Instance.m_MeHorseData[horseID] != null)
        {
            horseList.Add(HorseMarketDataManager.Instance.m_MeHorseData[horseID]);
        }
    }
    /// <summary>
    /// A bought horse is added to the player's list and dropped from the market list.
    /// </summary>
    public void onReqBuyBusinessHorse(UInt64 horseID)
    {
        meHorseList.Add(HorseMarketDataManager.Instance.m_MeHorseData[horseID]);
        for (int i = 0; i < horseList.Count; i++)
        {
            if (horseList[i].horseUID.Equals(horseID))
            {
                horseList.RemoveAt(i);
            }
        }
    }
    public void onReqRemoveBusinessHorse(UInt64 horseID)
    {
        for (int i = 0; i < horseList.Count; i++)
        {
            if (horseList[i].horseUID.Equals(horseID))
            {
                horseList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Empty handlers give the registered events a receiver without changing any list.
    /// </summary>
    public void noticeTimeOutDropState(UInt64 horseID)
    {
    }
    public void noticeProcreateState(UInt64 horseID)
    {
    }
    public void onReqPublishProcreateHorse(UInt64 horseID)
    {
        if (!horseID.Equals(0ul) && HorseMarketDataManager.Instance.breed_HorseMarketData[horseID] !=null)
        {
            breed_HorseList.Add(HorseMarketDataManager.Instance.breed_HorseMarketData[horseID]);
        }
    }
    public void onReqRemoveProcreateHorse(UInt64 horseID)
    {
        for (int i = 0; i < breed_HorseList.Count; i++)
        {
            if (breed_HorseList[i].horseUID.Equals(horseID))
            {
                breed_HorseList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// A cub that has grown in is moved from the cub list into the player's horse list.
    /// </summary>
    public void addProcreateHorse(UInt64 horseID)
    {
        meHorseList.Add(HorseMarketDataManager.Instance.m_MeHorseData[horseID]);
        for (int i = 0; i < meCubHorseData.Count; i++)
        {
            if (meCubHorseData[i].horseUID.Equals(horseID))
            {
                meCubHorseData.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Full resync: clears the list and copies every value from the collection again.
    /// </summary>
    public void onReqBusinessHorseList()
    {
        meHorseList.Clear();
        foreach (ulong key in HorseMarketDataManager.Instance.m_MeHorseData.Keys)
        {
            meHorseList.Add(HorseMarketDataManager.Instance.m_MeHorseData[key]);
        }
    }
    public void onReqGetBusinessHorseInfo()
    {
        horseList.Clear();
        foreach (ulong key in HorseMarketDataManager.Instance.m_HorseMarketData.Keys)
        {
            horseList.Add(HorseMarketDataManager.Instance.m_HorseMarketData[key]);
        }
    }
    public void onReqGetProcreateHorseInfo()
    {
        breed_HorseList.Clear();
        foreach (ulong key in HorseMarketDataManager.Instance.breed_HorseMarketData.Keys)
        {
            breed_HorseList.Add(HorseMarketDataManager.Instance.breed_HorseMarketData[key]);
        }
    }
    /// <summary>
    /// Drops the horse from both the breeding list and the market list.
    /// </summary>
    public void onServerCode12(UInt64 horseID)
    {
        for (int i = 0; i < breed_HorseList.Count; i++)
        {
            if (breed_HorseList[i].horseUID.Equals(horseID))
            {
                breed_HorseList.RemoveAt(i);
            }
        }
        for (int i = 0; i < horseList.Count; i++)
        {
            if (horseList[i].horseUID.Equals(horseID))
            {
                horseList.RemoveAt(i);
            }
        }
    }
    public void onReqProcreateHorse(UInt64 horseID)
    {
        for (int i = 0; i < breed_HorseList.Count; i++)
        {
            if (breed_HorseList[i].horseUID.Equals(horseID))
            {
                breed_HorseList.RemoveAt(i);
            }
        }
    }
    public void noticeProcreateMsg(UInt64 horseID)
    {
    }
    /// <summary>
    /// Sets rstate to 1 on the matching own horse; flushHorseRestState sets it back to 0.
    /// </summary>
    public void flushParentsInfo(UInt64 horseID)
    {
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID.Equals(horseID))
            {
                meHorseList[i].rstate = 1;
            }
        }
    }
    public void flushHorseRestState(UInt64 horseID)
    {
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID.Equals(horseID))
            {
                meHorseList[i].rstate = 0;
            }
        }
    }
    /// <summary>
    /// Copies only the gene from the incoming record onto matching entries in three lists; the cub
    /// list is not updated.
    /// </summary>
    public void onGeneCode(HorseData horse)
    {
        for (int i = 0; i < horseList.Count; i++)
        {
            if (horseList[i].horseUID.Equals(horse.horseUID))
            {
                horseList[i].gene = horse.gene;
            }
        }
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID.Equals(horse.horseUID))
            {
                meHorseList[i].gene = horse.gene;
            }
        }
        for (int i = 0; i < breed_HorseList.Count; i++)
        {
            if (breed_HorseList[i].horseUID.Equals(horse.horseUID))
            {
                breed_HorseList[i].gene = horse.gene;
            }
        }
    }
    public void onReqProcreateHorseCub(UInt64 horseID)
    {
        meCubHorseData.Add(HorseMarketDataManager.Instance.m_CubHorseData[horseID]);
    }
    /// <summary>
    /// Deregisters every handler of this object so the event system stops calling it after
    /// destruction.
    /// </summary>
    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }

    /// <summary>
    /// The argument is ignored; the event only closes the horse interface.
    /// </summary>
    public void onServerCode75(ulong s)
    {
        UIHorseCityMain.insta.collHorseInterface();
    }

    /// <summary>
    /// 筛选马匹后返回的操作
    /// </summary>
    /// <param name="arg"></param>
    public void onReqHorseSort(byte arg)
    {
        if (seHorseList.Count==0&&arg!=0)
        {
            KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
        }
    }
}
