/*
 * Queries the server for the status of each locally enabled activity when the window starts, and
 * reacts to the replies. InitActivity loads the local activity table and keeps only entries whose
 * effect is 1. It registers onReqActivity for server replies and then fires one action-2 request
 * per kept activity. onReqActivity stores the raw reply and routes activity 3001001 to
 * DoSth_3001001. That handler may open the order window, and it reports through the static
 * resetActivityState delegate whether a reminder should show. The order window receives the stored
 * reply in OpenWinCallBackSetConetn, and OnDestroy drops the event registration.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class UIActivityManage : WindowsBase
{
    public delegate void ResetActivityStateDelegate(bool isAllRead);

    /// <summary>
    /// OpenWinCallBackSetConetn sets this to true after its first hand-off, so from then on
    /// DoSth_3001001 no longer opens the order window on its own.
    /// </summary>
    public bool isFromList = false; //if open the windows  from the list of activity

    /// <summary>
    /// Holds the latest raw reply from onReqActivity. It is set before DoSth_3001001 requests the
    /// window, so OpenWinCallBackSetConetn forwards the reply that triggered the open.
    /// </summary>
    private string str_Temp_Activity = string.Empty;
    /// <summary>
    /// Enabled activities keyed by ID, filled in InitActivity. DoSth_3001001 returns early when
    /// 3001001 is not among them.
    /// </summary>
    private Dictionary<uint, D_Activity> m_Dic_Activity;

    /// <summary>
    /// Called with the result of SetActivityState_3001001 after each status reply for 3001001;
    /// being static, every instance shares the same handler.
    /// </summary>
    public static ResetActivityStateDelegate resetActivityState;
    // Use this for initialization
    void Start()
    {
        base.Start();
        InitActivity();
    }

    /// <summary>
    /// 获取服务器上活动状态
    /// </summary>
    private void InitActivity()
    {
        // Registering before any request is fired lets the replies reach onReqActivity.
        KBEngine.Event.registerOut(ServerManager.onReqActivity, this, ServerManager.onReqActivity);
        Dictionary<string, uint> dic_Activity = new Dictionary<string, uint>();
        dic_Activity.Add("action", 2);
        // One status-query payload is built once and reused for every activity request below.
        string contentJson = ActivityToJson(dic_Activity);

        m_Dic_Activity = ReadLocalActivity();

        /// is read order status
        foreach (KeyValuePair<uint, D_Activity> item in m_Dic_Activity)
        {
            if (item.Value.ID == item.Value.ID)
            {
                // One request per enabled activity; each reply comes back through onReqActivity
                // carrying that activity's ID.
                KBEngine.Event.fireIn(ServerManager.reqActivity, item.Value.ID, contentJson);
            }
        }
    }
    //服务器返回活动的结果
    public void onReqActivity(uint activityID, string content)
    {
        Debug.Log("UIActivityManage:" + "活动ID:" + activityID + "type" + activityID.GetType() + "content:" + content);

        // Parsing happens before the switch, so a malformed reply throws here even for IDs that
        // have no handler.
        JsonData jd = JsonMapper.ToObject(content);
        str_Temp_Activity = content; // activity t0 list content
        switch (activityID)
        {
            case 3001001: //预定马
                DoSth_3001001(jd);
                break;
            default:
                Debug.LogWarning("Unity没有这个活动");
                break;
        }
    }

    /// <summary>
    /// 处理:预定马
    /// </summary>
    /// <param name="jd"></param>
    private void DoSth_3001001(JsonData jd)
    {
        //---------------预定马数据处理---------
        /// Key:1- add (id)(number)//预定马数量-
        /// Key：2- show (id)//查询是否预定一匹马
        /// Key: 3- reward (id)(number)//领取预定马数量-
        //----------------------------
        /// 1. left // 剩余预定数量
        /// 2.status - 1 -预定成功 0- 没有预定
        /// 3.count - 返回客户端已预定数量
        /// 4.curr -当前预定数量
        if (jd["action"].ToString() != "2")
        {
            // Only status replies (action 2) are handled here; order and claim replies are
            // processed by UIActivityOrderHorses.InitTheOnReq.
            return;
        }
        D_Activity temp_D_Activity = new D_Activity();
        if (m_Dic_Activity.ContainsKey(3001001u))
        {
            temp_D_Activity = m_Dic_Activity[3001001u];
        }
        else
        {
            // Without a local config entry for 3001001, neither the window nor the reminder state
            // is touched.
            return;
        }

        string m_StartTime = temp_D_Activity.starttime; // 开始时间
        string m_EndTime = temp_D_Activity.endtime;        // 结束时间

        string m_StartTime_re = temp_D_Activity.receivestarttime; // 开始时间
        string m_EndTime_re = temp_D_Activity.receiveendtime;        // 领取时间

        //open the windows
        string tempDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); // 当前时间

        bool isTimeInActivity = false;
        // Both CompareTwoTimeNumber checks must pass, ordering the current time against start and
        // end, before the window may open automatically.
        if (GameFunc.CompareTwoTimeNumber(tempDate, m_StartTime) && GameFunc.CompareTwoTimeNumber(m_EndTime, tempDate))
        {
            isTimeInActivity = true;
        }

        // Reads the reply's count field. Example: count 0, not opened from the list, inside the
        // period → the window opens; count 1 → only the reminder state is updated.
        int left = Convert.ToInt32(jd["count"].ToString());
        if (left == 0 && !isFromList && isTimeInActivity)
        {
            Debug.Log("打开活动界面： 预定0代马，count:" + left);
            WindowsManager.getManager().openWindows("UI/UIActivity/UIActivityOrderHorse",
                typeof(UIActivityOrderHorses),
                OpenWinCallBackSetConetn, "UIActivityOrderHorse");
        }
        Debug.Log("Activity 是否提醒：" + SetActivityState_3001001(jd, temp_D_Activity));
        // The reminder state is recomputed and passed to whatever handler was assigned to
        // resetActivityState.
        resetActivityState(SetActivityState_3001001(jd, temp_D_Activity));
    }

    /// <summary>
    /// Sets the activity work state.
    /// </summary>
    /// <returns><c>true</c>, if activity state was set, <c>false</c> otherwise.</returns>
    private bool SetActivityState_3001001(JsonData jd, D_Activity temp_D_Activity)
    {
        // Decides whether to remind. Status "1" always gives false. Inside the ordering period,
        // the result is true only when left > 0. Otherwise it is true when the claim period is
        // open and status is "0". Example: status 0, left 0, ordering closed, claim period open →
        // true.
        bool isStartTime = false;    //true - is begin to oder 
        bool isStartTimeToReciver = false; //true - can reciver your order

        string m_StartTime = temp_D_Activity.starttime; // 开始时间
        string m_EndTime = temp_D_Activity.endtime;        // 结束时间

        string m_StartTime_re = temp_D_Activity.receivestarttime; // 开始时间
        string m_EndTime_re = temp_D_Activity.receiveendtime;        // 领取时间

        string tempDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); // 当前时间

        //预定在时间之内
        if (!GameFunc.CompareTwoTimeNumber(m_StartTime, tempDate) && GameFunc.CompareTwoTimeNumber(m_EndTime, tempDate))
        {
            isStartTime = true;
        }

        //领取马在领取时间之内
        if (!GameFunc.CompareTwoTimeNumber(m_StartTime_re, tempDate) && GameFunc.CompareTwoTimeNumber(m_EndTime_re, tempDate))
        {
            isStartTimeToReciver = true;
        }

        //----------------check the state of oder-------------对木有预定的马进行提醒 true
        //--0-没有预定 1-已经预定
        if (jd["status"].ToString() == "1")
        {
            ///已经预定
            return false;
        }

        int left = Convert.ToInt32(jd["left"].ToString());
        if (isStartTime && left > 0)  //预定在时间内，预定尚在进行 true
        {
            return true;
        }
        else if (isStartTime && left == 0)  //预定在时间内但已经被抢光-false
        {
            return false;
        }
        else if (isStartTimeToReciver && jd["status"].ToString() == "0")  //领取时间已经到了 可以领取了 true
        {
            return true;
        }
        return false;
    }

    public void OpenWinCallBackSetConetn(WindowsBase _win)
    {
        // The opened window must be an UIActivityOrderHorses. It gets the stored reply and the
        // current isFromList value before that flag is switched to true.
        UIActivityOrderHorses _myWin = _win as UIActivityOrderHorses;
        //处理消息
        _myWin.ReceiveTheContent(str_Temp_Activity, isFromList);
        isFromList = true;
    }
    

    /// <summary>
    /// 制作二级数据 -  读取有效的本地活动数据
    /// </summary>
    private Dictionary<uint, D_Activity> ReadLocalActivity()
    {
        // Loads the full local table and copies only entries with effect 1, keeping the same keys.
        Dictionary<uint, D_Activity> dic_Activity = UserDataJSONManager.GetManager().LoadJsonD_Activity();
        Dictionary<uint, D_Activity> dic_Activity_read = new Dictionary<uint, D_Activity>(); // 已读消息
        foreach (KeyValuePair<uint, D_Activity> item in dic_Activity)
        {
            //activity state： True is  open
            if (item.Value.effect == 1)
            {
                dic_Activity_read.Add(item.Key, item.Value);
            }
        }

        return dic_Activity_read;
    }


    private string ActivityToJson(Dictionary<string, uint> dic)
    {
        // Null or empty input returns null, not an empty JSON object.
        if (dic == null || dic.Count == 0)
        {
            return null;
        }
        else
        {
            JsonData thekey = new JsonData();
            foreach (KeyValuePair<string, uint> kvp in dic)
            {
                // Each pair becomes one field of a single JSON object, for example action with
                // value 2.
                thekey[kvp.Key] = kvp.Value;
            }
            return thekey.ToJson();
        }
    }


    //--------end------
    void OnDestroy()
    {
        // Removes this object's event registrations so replies stop reaching it once it is
        // destroyed.
        KBEngine.Event.deregisterOut(this);
    }
}
