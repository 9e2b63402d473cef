/*
 * Daily-task window. Start hooks up row clicks and KBEngine replies, hides the row template and
 * asks the server for the task list. The first reply builds one TheSingleTask row per entry in
 * HorseMarketDataManager.Instance.m_TasksData, sorted by taskid; later replies destroy and rebuild
 * every row. A reward reply shows a notice and requests the list again, so the claimed state
 * always comes from the server. Closing reports through ResetTaskState whether any task is still
 * claimable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using KBEngine;

public class UIDailyTask : WindowsBase
{
    public delegate void ResetTaskStateDelegate(bool isAllRead);
    /// <summary>
    /// Static, and invoked in Close without a null check, so something must subscribe before the
    /// window is closed.
    /// </summary>
    public static ResetTaskStateDelegate ResetTaskState;
    private Button btn_Close;
    private Button btn_Close2;
    private GameObject obj_SingleTask;
    private RectTransform rectT_ParentLists;

    private List<TaskData> m_DailyTaskLists;
    private List<GameObject> m_Obj_Lists;

    /// <summary>
    /// Holds the id from the last claim click; it is read only by the log lines in
    /// onReqGetTaskReward.
    /// </summary>
    private uint curSelectedID;

    //是否为第一次打开活跃界面
    private bool isFirstTime;

    // Use this for initialization
    void Start()
    {
        base.Start();
        isFirstTime = true;
        m_DailyTaskLists = new List<TaskData>();
        m_Obj_Lists = new List<GameObject>();

        // Removed again in OnDestroy. Because the delegate is static, it would otherwise keep
        // pointing at this destroyed window.
        TheSingleTask.GetCurrentSelectID += GetSelectedTaskID;

        KBEngine.Event.registerOut("onReqGetTaskIdList", this, "onReqGetTaskIdList");
        KBEngine.Event.registerOut("onReqGetTaskReward", this, "onReqGetTaskReward");

        btn_Close = transform.Find("DailyTaskIn/Btn_Close").GetComponent<Button>();
        btn_Close.onClick.AddListener(Close);
        btn_Close2 = transform.Find("Btn_Close2").GetComponent<Button>();
        btn_Close2.onClick.AddListener(Close);
        obj_SingleTask = transform.Find("DailyTaskIn/DailyTask_All/Lists/SingleTaskList").gameObject;
        obj_SingleTask.SetActive(false);
        rectT_ParentLists = transform.Find("DailyTaskIn/DailyTask_All/Lists").GetComponent<RectTransform>();

        // Fired last, after the handlers are registered and the template is found, so the reply
        // can build rows straight away.
        KBEngine.Event.fireIn("reqGetTaskIdList");
    }

    private void Close()
    {
        ResetTaskState(GetCurrentState());
        CloseWin();
    }

    private void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
        TheSingleTask.GetCurrentSelectID -= GetSelectedTaskID;
        CloseWin();

    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitDailyTask()
    {
        Dictionary<ulong, TaskData> Dic_TaskData = HorseMarketDataManager.Instance.m_TasksData;
        foreach (KeyValuePair<ulong, TaskData> entryT in Dic_TaskData)
        {
            // Dictionary order is not defined, which is why the list is sorted before rows are
            // created.
            m_DailyTaskLists.Add(entryT.Value);
        }

        m_DailyTaskLists = OrderByIDForList(m_DailyTaskLists);

        //初始化页面
        for (int i = 0; i < m_DailyTaskLists.Count; i++)
        {
            GameObject newObj = Instantiate(obj_SingleTask, Vector3.zero, Quaternion.identity);
            newObj.SetActive(true);
            newObj.transform.SetParent(rectT_ParentLists);
            newObj.transform.localScale = new Vector3(1, 1, 1);      //变换边框  
            var m_New_RectTransfrom = newObj.GetComponent<RectTransform>();
            Vector3 newPosition = m_New_RectTransfrom.localPosition;
            // Resetting z to 0 keeps each clone in the list's plane after reparenting.
            newPosition.z = 0;
            m_New_RectTransfrom.localPosition = newPosition;
            m_Obj_Lists.Add(newObj);
        }


        for (int i = 0; i < m_Obj_Lists.Count; i++)
        {
            // The component is added at runtime and set up immediately; InitializeSingleList
            // fetches its own child references first.
            TheSingleTask theSingle = m_Obj_Lists[i].AddComponent<TheSingleTask>();
            theSingle.InitializeSingleList(m_DailyTaskLists[i]);
        }
        // The value 5 is the row count at which the list's height starts being set from its rows.
        LimtRectListParent(m_Obj_Lists.Count, 5, obj_SingleTask.GetComponent<RectTransform>(), rectT_ParentLists.GetComponent<VerticalLayoutGroup>(), rectT_ParentLists);
    }

    private void RefreshDailyTaskData()
    {
        // Rows are built again, since a reply may bring fewer or more tasks than the last one.
        foreach (GameObject obj in m_Obj_Lists)
        {
            Destroy(obj);
        }
        m_Obj_Lists.Clear();
        m_DailyTaskLists.Clear();
        InitDailyTask();
    }



    /// <summary>
    /// 按按任务ID排序数组，taskid:从小到大
    /// </summary>
    private List<TaskData> OrderByIDForList(List<TaskData> m_TaskList)
    {
        // Sorts in place with a bubble sort, ascending by taskid, and returns the same list. Equal
        // ids are never swapped. For example, [3,1,2] becomes [1,3,2] and then [1,2,3] in the
        // first pass.
        for (int i = 0; i < m_TaskList.Count - 1; ++i)
        {
            for (int j = 0; j < m_TaskList.Count - i - 1; ++j)
            {
                if (m_TaskList[j].taskid > m_TaskList[j + 1].taskid)//根据任务ID排序
                {
                    TaskData data = m_TaskList[j];
                    m_TaskList[j] = m_TaskList[j + 1];
                    m_TaskList[j + 1] = data;
                }
            }
        }
        return m_TaskList;
    }



    /// <summary>
    /// 限制父节点高度
    /// </summary>
    /// <param name="countT"></param>
    /// <param name="origLines"></param>
    /// <param name="singleRect"></param>
    /// <param name="parentVert"></param>
    /// <param name="parentRect"></param>
    private void LimtRectListParent(int countT, int origLines, RectTransform singleRect, VerticalLayoutGroup parentVert, RectTransform parentRect)
    {
        // With no rows, or fewer than origLines, the parent keeps its height. Otherwise height is
        // (row height + spacing) × count: a row of 100, spacing of 10 and 6 rows give 660.
        if (countT == 0)
        {
            return;
        }
        if (countT < origLines)
        {
            return;
        }
        if (countT >= origLines)
        {
            Vector2 parentSize = parentRect.sizeDelta;
            parentSize.y = (singleRect.sizeDelta.y + parentVert.spacing) * countT;
            parentRect.sizeDelta = parentSize;
        }
    }

    private bool GetCurrentState()
    {
        Dictionary<ulong, TaskData> Dic_TaskData = HorseMarketDataManager.Instance.m_TasksData;
        // Returns true only if at least one task has fstate 1, meaning a reward is still waiting
        // to be claimed; an empty table gives false.
        if (Dic_TaskData.Count == 0)
        {
            return false;
        }
        int k = 0;

        foreach (KeyValuePair<ulong, TaskData> entryT in Dic_TaskData)
        {
            if (entryT.Value.fstate == 1)
            {
                k++;
            }
        }
        return k > 0 ? true : false;
    }

    public void onReqGetTaskIdList()
    {
        // The first reply builds the rows and shows the window, and every later reply rebuilds
        // them from the refreshed data.
        if (isFirstTime)
        {
            InitDailyTask();
            transform.gameObject.SetActive(true);
            isFirstTime = false;
        }
        else
        {
            RefreshDailyTaskData();
        }
    }

    public void onReqGetTaskReward(byte isGet)
    {
        // An isGet of 0 counts as success; any other value is shown as a failure.
        if (isGet == 0)
        {
            NoticeManager.Instance.ShowTipsNotice("领取成功");
            Debug.Log("领取成功:" + curSelectedID);
        }
        else
        {
            Debug.Log("领取失败:" + curSelectedID);
            NoticeManager.Instance.ShowTipsNotice("领取失败");
        }
        // Requesting the list again brings the server's task states, so the row locked on click is
        // replaced by the authoritative state.
        KBEngine.Event.fireIn("reqGetTaskIdList");//刷新页面
    }


    private void GetSelectedTaskID(uint selectID)
    {
        curSelectedID = selectID;
    }
}
