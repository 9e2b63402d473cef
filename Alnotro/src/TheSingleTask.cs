/*
 * Shows one daily-task row. A parent list passes it a TaskData, and it looks up the matching task
 * config entry to fill in the reward, the description and the progress text. It then sets the
 * claim button from the task's fstate. A click only acts when that state allows claiming: it sends
 * the reward request through KBEngine events, reports the task id through the static
 * GetCurrentSelectID delegate, and locks the button at once. The row does not wait for the
 * server's reply; UIDailyTask rebuilds every row when the refreshed task list arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using KBEngine;

public class TheSingleTask : MonoBehaviour
{
    public delegate void GetCurrentSelectIDDelegate(uint selectID);
    /// <summary>
    /// Shared by every row. UIDailyTask subscribes to it while open, and it is invoked without a
    /// null check, so it must have a subscriber whenever a claim is made.
    /// </summary>
    public static GetCurrentSelectIDDelegate GetCurrentSelectID;

    private TaskData m_DailyTaskData;

    private Text text_Award;
    private Text text_Task;
    private Text text_curDone;
    private Button btn_GetAward;
    private Text text_btn_GetAward;
    private GameObject obj_Btn_CanDo;
    private GameObject obj_Btn_CanNot;

    /// <summary>
    /// Written only by ChioceBtnState and ChangeBtnState, and read by Btn_GetAwardDo, so clicks on
    /// rows that are not claimable do nothing.
    /// </summary>
    private bool canDo;
    // Use this for initialization
    void Start()
    {
        // Children are located by path; if a child is renamed, Find returns null and the
        // GetComponent call throws.
        text_Award = transform.Find("Award/Text").GetComponent<Text>();
        text_Task = transform.Find("Text_Task").GetComponent<Text>();
        text_curDone = transform.Find("CurrentDone/Text").GetComponent<Text>();
        btn_GetAward = transform.Find("btn_GetAward").GetComponent<Button>();
        btn_GetAward.onClick.AddListener(Btn_GetAwardDo);
        text_btn_GetAward = transform.Find("btn_GetAward/Label").GetComponent<Text>();
        obj_Btn_CanDo = transform.Find("btn_GetAward/Background/CanDo").gameObject;
        obj_Btn_CanNot = transform.Find("btn_GetAward/Background/CanNot").gameObject;
    }

    public void InitializeSingleList(TaskData m_DailyTaskData)
    {
        this.m_DailyTaskData = m_DailyTaskData;
        // Start is called directly because UIDailyTask adds this component at runtime and calls
        // this method at once, before Unity's own Start has run. Without this call, the text
        // references would still be null when InitilizeFrame writes to them.
        Start();
        InitilizeFrame();
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitilizeFrame()
    {
        // The whole config table is scanned, and any entry whose ID equals taskid fills the row.
        // If nothing matches, the prefab texts stay as they are and the button is left untouched.
        Dictionary<int, D_Task> taskConfigData = UserDataJSONManager.GetManager().LoadJsonD_Task();
        foreach (KeyValuePair<int, D_Task> entry in taskConfigData)
        {
            if (entry.Value.ID == m_DailyTaskData.taskid)
            {
                text_Award.text = "x" + entry.Value.reward;
                text_Task.text = entry.Value.text;
                // Progress is shown as done over target: currentDone 3 with num 5 gives "3/5".
                text_curDone.text = m_DailyTaskData.currentDone + "/" + entry.Value.num;

                Debug.Log("初始化 每日任务：_Award-" + entry.Value.reward + "text_Task:" + entry.Value.text + "text_curDone:" + entry.Value.num + "是否完成："+m_DailyTaskData.fstate);
                ChioceBtnState(m_DailyTaskData.fstate);
            }
        }
    }

    /// <summary>
    /// btn状态
    /// </summary>
    private void ChangeBtnState()
    {
        // Matches the fstate 2 case. It is applied right after a click, so the row looks claimed
        // before the server answers.
        text_btn_GetAward.text = "已领取";
        obj_Btn_CanNot.SetActive(true);
        obj_Btn_CanDo.SetActive(false);
        canDo = false;
    }


    private void ChioceBtnState(int fstate)
    {
        // Only state 1 enables claiming and shows the CanDo background. States 0 and 2 show
        // CanNot, each with its own label. Any other value leaves the label, the backgrounds and
        // canDo unchanged.
        switch (fstate)
        {
            case 0:
                text_btn_GetAward.text = "未完成";
                obj_Btn_CanNot.SetActive(true);
                obj_Btn_CanDo.SetActive(false);
                canDo = false;
                break;
            case 1:
                text_btn_GetAward.text = "领取";
                obj_Btn_CanNot.SetActive(false);
                obj_Btn_CanDo.SetActive(true);
                canDo = true;
                break;
            case 2:
                text_btn_GetAward.text = "已领取";
                obj_Btn_CanNot.SetActive(true);
                obj_Btn_CanDo.SetActive(false);
                canDo = false;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    private void Btn_GetAwardDo()
    {
        if (canDo)
        {        
            // The request goes out first, then the parent records the id, which it uses when
            // logging the reply. The button is locked last, so a second click cannot send the
            // request again.
            KBEngine.Event.fireIn("reqGetTaskReward", m_DailyTaskData.taskid);//服务器撒数据
            GetCurrentSelectID(m_DailyTaskData.taskid);
            ChangeBtnState();
        }
    }
}
