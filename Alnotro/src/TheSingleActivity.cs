/*
 * Shows one activity entry. InitializeSingleList stores the activity, writes its start and end
 * dates, loads the sprite on Android and hooks the entry's Button. A click on activity 3001001
 * opens the order-horse window through WindowsManager, and its callback marks that window as
 * opened from this list. OnDestroy deregisters this object from KBEngine events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LitJson;
using KBEngine;

public class TheSingleActivity : MonoBehaviour
{
    private D_Activity m_SingleActivity;
    private bool isRead = false;

    private Image theSingleSprite;
    private Text text_theStartTime;
    private Text text_theEndTime;

    private int MSGID;
    void Start()
    {

    }



    private void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }

    public void InitializeSingleList(D_Activity activityData)
    {
        m_SingleActivity = activityData;

        text_theStartTime = transform.Find("Text_Start").GetComponent<Text>();
        text_theEndTime = transform.Find("Text_End").GetComponent<Text>();
        // Convert.ToDateTime parses with the current culture and throws FormatException on text it
        // cannot read.
        text_theStartTime.text = Convert.ToDateTime(m_SingleActivity.starttime).ToString("yyyy年MM月dd日");
        text_theEndTime.text = Convert.ToDateTime(m_SingleActivity.endtime).ToString("yyyy年MM月dd日");


        InitiActivity();
    }

    void InitiActivity()
    {


        // The sprite is only loaded on Android, into the entry's own image.
        if (Application.platform == RuntimePlatform.Android)
        {
            theSingleSprite = transform.GetComponent<Image>();
            // The callback sets the sprite whenever GameFunc hands it over, not necessarily before
            // InitiActivity returns.
            GameFunc.SetSpriteByName(GetTheListSpriteName(), sp =>
            {
                theSingleSprite.sprite = sp;
            });
        }
        //注册点击弹出监听事件
        AddClick();
    }

    /// <summary>
    /// 根据消息类型ID,获取背景图和日志图
    /// </summary>
    string GetTheListSpriteName()
    {
        // For ID 3001001 this gives "ui_ac_3001001_singleList".
        return "ui_ac_" + m_SingleActivity.ID.ToString() + "_singleList";
    }
    void AddClick()
    {
        transform.GetComponent<Button>().onClick.AddListener(OpenNoticeMessage);
    }

    int DealWithLastTime(string timeOrig)
    {

        DateTime time = Convert.ToDateTime(timeOrig);

        DateTime nowtimefun = DateTime.Now;

        // Duration makes the span positive, so a time in the future counts the same as one in the
        // past; Days keeps whole days only.
        TimeSpan ts = nowtimefun.Subtract(time).Duration();
        return ts.Days;
    }



    void OpenNoticeMessage()
    {
        Debug.Log("TheSingleActivity:点击消息事件:" + m_SingleActivity.ID);
        uint thID = m_SingleActivity.ID;
        // Only ID 3001001 opens a window; any other ID just logs the click.
        switch (thID)
        {
            case 3001001:
                //设置打开动态加载预设体:UIActivityOrderHorses并且获取到脚本
                WindowsManager.getManager().openWindows("UI/UIActivity/UIActivityOrderHorse", typeof(UIActivityOrderHorses), OpendCallBackSetIsFromTheList, "UIActivityOrderHorse");

                break;
        }
    }
    void OpendCallBackSetIsFromTheList(WindowsBase _win)
    {
        // Expects the opened window to be a UIActivityOrderHorses; the as cast yields null for any
        // other WindowsBase.
        UIActivityOrderHorses scriptActivityOrderHorses = _win as UIActivityOrderHorses;
        scriptActivityOrderHorses.SetIsFromTheSingleList(true);
    }


    string CombineWithString(string str)
    {
        // Wraps the text in a rich-text color tag for a UI Text.
        return "<color=#00c6f0>" + str + "</color>";
    }



    string ActivityToJson(Dictionary<string, uint> dic)
    {

        // A null or empty dictionary gives null rather than an empty JSON object; each uint value
        // is stored as long in the JsonData.
        if (dic == null || dic.Count == 0)
        {
            return null;
        }

        JsonData gjson = new JsonData();

        foreach (var _ticket in dic)
        {
            gjson[_ticket.Key] = (long)_ticket.Value;
        }
        return gjson.ToJson();
    }
}
