/*
 * Shows one entry in the message list and opens its text. InitializeSingleList caches the child
 * objects and copies uuid, message ID and read state from the MessageListData. It then sets the
 * read or unread logo and background, writes the remaining days, and looks up title and body in
 * the D_Text table by message ID. A click asks the server to mark an unread message read, reports
 * the uuid through the static GetUUIDFromSingleNotice delegate, and fills the shared text with the
 * body, its fields inserted in color. Finally it shows the shared message box.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LitJson;
using KBEngine;

public class TheSingleMessage : MonoBehaviour
{
    ulong uuid;
    private MessageListData m_MegeSingleNotice;
    private string notice_Title;
    private string notice_Message;
    private bool isRead = false;

    public delegate void GetUUIDFromSingleNoticeDelegate(int type, ulong uuid);
    /// <summary>
    /// Shared by every entry; OpenNoticeMessage calls it with type 1 on each click, so it must be
    /// assigned before any click.
    /// </summary>
    public static GetUUIDFromSingleNoticeDelegate GetUUIDFromSingleNotice;

    private GameObject obj_LogoUnOpen;
    private GameObject obj_LogoOpened;
    private GameObject obj_BgUnOpen;
    private GameObject obj_BgOpened;
    private Text text_theTitle;
    private Text text_theLastTime;
    private GameObject obj_MessageBox;
    private Text text_Message;
    private int MSGID;
    void Start()
    {
        obj_LogoOpened = transform.Find("Content/theLogo/Opened").gameObject;
        obj_LogoUnOpen = transform.Find("Content/theLogo/UnOpen").gameObject;
        // obj_BgUnOpen holds the Background/Opened child and obj_BgOpened the UnOpen child, so a
        // read entry shows Background/UnOpen.
        obj_BgUnOpen = transform.Find("Content/Background/Opened").gameObject;
        obj_BgOpened = transform.Find("Content/Background/UnOpen").gameObject;
        text_theTitle = transform.Find("Content/Text_theTitle").GetComponent<Text>();
        text_theLastTime = transform.Find("Content/Text_lastTime").GetComponent<Text>();
    }
    /// <summary>
    /// 单条数据初始化
    /// </summary>
    public void InitializeSingleList(MessageListData m_MegeList, GameObject obj_MessageBox, Text text_Message)
    {
        // Called directly so the child references exist before InitiNotice uses them, even if
        // Unity has not yet run Start; a later Start only finds the same children again.
        Start();
        m_MegeSingleNotice = m_MegeList;
        this.obj_MessageBox = obj_MessageBox;
        this.text_Message = text_Message;
        uuid = m_MegeList.uuid;
        MSGID = m_MegeList.msgId;
        // State 1 means read; any other value counts as unread.
        isRead = m_MegeList.state == 1 ? true : false;
        Debug.Log("MessageListData:" + m_MegeSingleNotice + ":isread" + m_MegeList.state);
        InitiNotice();
    }



    void InitiNotice()
    {
        obj_LogoOpened.SetActive(isRead);
        obj_LogoUnOpen.SetActive(!isRead);
        obj_BgOpened.SetActive(isRead);
        obj_BgUnOpen.SetActive(!isRead);
        //获取剩余时间
        int dayLast = DealWithLastTime(m_MegeSingleNotice.instime);
        // Remaining days are 7 minus the whole days since instime, so 2 days gives "剩余：5天" and
        // more than 7 days gives a negative number.
        WriteTextLastTime(7 - dayLast);

        Dictionary<int, D_Text> m_DT = new Dictionary<int, D_Text>();
        m_DT = UserDataJSONManager.GetManager().LoadJsonD_Text();
        // The scan matches the key equal to msgId; if none matches, the title text is left as it
        // was and notice_Title and notice_Message stay null.
        foreach (KeyValuePair<int, D_Text> item in m_DT)
        {
            if (item.Key == m_MegeSingleNotice.msgId)
            {
                WriteTextTitle(item.Value.title);
                notice_Title = item.Value.title;
                notice_Message = item.Value.text;
            }
        }
        AddClick();
    }

    void AddClick()
    {
        transform.GetComponent<Button>().onClick.AddListener(OpenNoticeMessage);
    }
    int DealWithLastTime(string timeOrig)
    {

        DateTime time = Convert.ToDateTime(timeOrig);
        
        DateTime nowtimefun = DateTime.Now;

        TimeSpan ts = nowtimefun.Subtract(time).Duration();
        return ts.Days;
    }
    /// <summary>
    /// 写消息的剩余时间
    /// </summary>
    void WriteTextLastTime(int dayLast)
    {
        text_theLastTime.text = "剩余：" + dayLast.ToString() + "天";
    }
    /// <summary>
    /// 写标题
    /// </summary>
    void WriteTextTitle(string str)
    {
        text_theTitle.text = str;
    }



    void OpenNoticeMessage()
    {
        Debug.Log("D_Text" + notice_Message);
        // Only an unread message sends reqReadMessageNotify; isRead is set true below, so later
        // clicks do not send it again.
        if (!isRead)
        {
            KBEngine.Event.fireIn("reqReadMessageNotify", uuid);

        }
        // Throws if no handler is assigned to the static delegate.
        GetUUIDFromSingleNotice(1, uuid);
        WriteMessageToText(notice_Message, uuid);
        // obj_MessageBox and text_Message come from the caller and are shared by all entries, so
        // each click overwrites the same box.
        obj_MessageBox.SetActive(true);
        isRead = true;
        obj_LogoOpened.SetActive(isRead);
        obj_LogoUnOpen.SetActive(!isRead);
        obj_BgOpened.SetActive(isRead);
        obj_BgUnOpen.SetActive(!isRead);
    }

    void WriteMessageToText(string str, ulong uuid)
    {
        text_Message.text = GetAllMessage(str, m_MegeSingleNotice);
        Debug.Log("state:" + m_MegeSingleNotice.state);
    }

    /// <summary>
    /// /读取message表中的提示内容，挨着写
    /// </summary>
    string GetAllMessage(string messageContent, MessageListData dataSelected)
    {
        // Each field is wrapped in a color tag. The msgId then decides which fields fill the
        // template's placeholders and in what order; for 3002001, {0} is the horse, {1} the race,
        // {2} the vbc and {3} the time. string.Format throws FormatException if the template names
        // a placeholder beyond those supplied.
        string allWord = string.Empty;
        string comb_Horse = CombineWithString(dataSelected.hid);
        string comb_Race = CombineWithString(dataSelected.race);
        string comb_VBC = CombineWithString(dataSelected.vbc.ToString());
        // Spaces in the time strings become hyphens, so text with one space between its date and
        // clock parts gets a hyphen there.
        string comb_Time = CombineWithString(ReplaceSpace_Str(dataSelected.instime.ToString()));
        string comb_stime = CombineWithString(ReplaceSpace_Str(dataSelected.stime.ToString()));
        string comb_rank = CombineWithString(dataSelected.rank.ToString());
        string comb_buyer = CombineWithString(dataSelected.buyer.ToString());

        string comb_num1 = CombineWithString(dataSelected.num1.ToString());
        string comb_num2 = CombineWithString(dataSelected.num2.ToString());
        string comb_num3 = CombineWithString(dataSelected.num3.ToString());
        switch (dataSelected.msgId)
        {
            case 3001001:
                Debug.Log("dataSelected.msgId:" + dataSelected.msgId + ":messageContent:" + messageContent + ";time:" + comb_Time + ";comb_buyer:" + dataSelected.buyer);
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_VBC, comb_Time, comb_buyer);
                break;
            case 3001002:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_Time);
                break;
            case 3001003:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_Time);
                break;
            case 3002001:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_VBC, comb_Time);
                break;
            case 3002002:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_Time);
                break;
            case 3002003:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_stime, comb_Time);
                break;
            case 3002004:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_stime, comb_VBC);

                break;
            case 3003001:

                Debug.Log("TheSingleMessage:已经废除了" );
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_Time);
                break;
            case 3004001:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_Time);

                break;
            case 3004002:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_stime);

                break;
            case 3004003:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_rank, comb_VBC);
                break;
            case 3004004:
                allWord = string.Format(messageContent, comb_Horse, comb_Race, comb_rank);
                break;
            case 3005001:
                allWord = string.Format(messageContent, comb_num1, comb_num2, comb_num3, comb_VBC);
                break;
            case 3005002:
                allWord = string.Format(messageContent, comb_num1, comb_num2, comb_num3);
                break;
            case 3006001:
                allWord = string.Format(messageContent, comb_Horse);
                break;
            default:
                // An ID without a case returns this marker text instead of the template.
                allWord = "unKnowMessageID:" + dataSelected.msgId;
                break;
        }
        return allWord;
    }
    string ReplaceSpace_Str(string str)
    {
        return str.Replace(" ", "-");
    }

    string CombineWithString(string str)
    {
        return "<color=#00c6f0>" + str + "</color>";
    }

}
