/*
 * Drives one clickable row of a notice list built from a MessageListData record.
 * InitializeSingleList must be called after instantiation: it finds the row's child objects,
 * copies the record's ids and read state, then InitiNotice sets the read or unread visuals, the
 * remaining days, the title from the local D_Text table keyed by msgId, and the click handler. A
 * click asks the server to mark an unread message read, reports the uuid through the static
 * GetUUIDFromSingleNotice delegate, fills a shared message box, and marks the row read locally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TheSingleNotice : MonoBehaviour
{
    private ulong uuid;
    private MessageListData m_MegeSingleNotice;
    private string notice_Title;
    private string notice_Message;
    /// <summary>
    /// True only when the record's state is 1; every other state counts as unread.
    /// </summary>
    private bool isRead;

    private GameObject obj_LogoUnOpen;
    private GameObject obj_LogoOpened;
    private GameObject obj_BgUnOpen;
    private GameObject obj_BgOpened;
    private UnityEngine.UI.Text text_theTitle;
    private UnityEngine.UI.Text text_theLastTime;
    private GameObject obj_MessageBox ;
    private UnityEngine.UI.Text text_Message;

    private int MSGID;

    public delegate void GetUUIDFromSingleNoticeDelegate(int type, ulong uuid);
    /// <summary>
    /// Static, so every row shares one handler and assigning it replaces the earlier one; it must
    /// be assigned before any row is clicked, because OpenNoticeMessage invokes it without a null
    /// check.
    /// </summary>
    public static GetUUIDFromSingleNoticeDelegate GetUUIDFromSingleNotice;


    private void Start()
    {
        obj_LogoOpened = gameObject.transform.Find("Content/theLogo/Opened").gameObject;
        obj_LogoUnOpen = gameObject.transform.Find("Content/theLogo/UnOpen").gameObject;
        obj_BgUnOpen = gameObject.transform.Find("Content/Background/Opened").gameObject;
        obj_BgOpened = gameObject.transform.Find("Content/Background/UnOpen").gameObject;
        text_theTitle = gameObject.transform.Find("Content/Text_theTitle").GetComponent<UnityEngine.UI.Text>();
        text_theLastTime = gameObject.transform.Find("Content/Text_lastTime").GetComponent<UnityEngine.UI.Text>();
    }

    public void InitializeSingleList(MessageListData m_MegeList, GameObject obj_MessageBox, UnityEngine.UI.Text text_Message)
    {
        // Called directly because this can run right after Instantiate, before Unity's own Start;
        // Unity still calls Start later, which only looks up the same children again.
        Start();

        m_MegeSingleNotice = m_MegeList;

        this.obj_MessageBox = obj_MessageBox;
        this.text_Message = text_Message;

        uuid = m_MegeList.uuid;
        MSGID = m_MegeList.msgId;
        isRead = (m_MegeList.state == 1) ? true : false;

        Debug.Log("MessageListData:"+m_MegeSingleNotice+":isread"+m_MegeList.state);

        InitiNotice();
    }

    private void InitiNotice()
    {
        obj_LogoOpened.SetActive(isRead);
        obj_LogoUnOpen.SetActive(!isRead);
        obj_BgOpened.SetActive(isRead);
        obj_BgUnOpen.SetActive(!isRead);

        // Whole days between instime and now. Example: a message inserted 3 days 20 hours ago
        // gives 3, so the row shows 4 remaining; after 7 days the figure is 0, and then it goes
        // negative.
        int daysLast = DealWithLastTime(m_MegeSingleNotice.instime);
        WriteTextLastTime(7 - daysLast);

        // Linear scan for the entry whose key equals msgId. With no match, the title keeps its
        // prefab text and notice_Title and notice_Message stay null.
        Dictionary<int, D_Text> d_texts = UserDataJSONManager.GetManager().LoadJsonD_Text();
        foreach (KeyValuePair<int, D_Text> itemT in d_texts)
        {
            if (itemT.Key == m_MegeSingleNotice.msgId)
            {
                WriteTextTitle(itemT.Value.title);
                notice_Title = itemT.Value.title;
                notice_Message = itemT.Value.text;
                Debug.Log("state:" + m_MegeSingleNotice.state);
            }
        }

        // Adds a listener on each call, so initializing the same row twice makes one click run
        // OpenNoticeMessage twice.
        AddClick();
    }

    private void AddClick()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OpenNoticeMessage);
    }

    /// <summary>
    /// Convert.ToDateTime uses the current culture and throws FormatException on text it cannot
    /// parse. Duration makes the span absolute, so a future time also gives a positive count, and
    /// Days drops the partial day.
    /// </summary>
    private int DealWithLastTime(string timeOrig)
    {
        DateTime timeT=Convert.ToDateTime(timeOrig);
        DateTime timeNow = DateTime.Now;

        TimeSpan timeSpan=timeNow.Subtract(timeT).Duration();
        return timeSpan.Days;
    }

    private void WriteTextLastTime(int dayLast)
    {
        text_theLastTime.text = "剩余：" + dayLast+"天";
    }

    private void WriteTextTitle(string str)
    {
        text_theTitle.text = str;
    }

    private void OpenNoticeMessage()
    {
        Debug.Log("D_Text"+notice_Message);

        // Only unread rows ask the server; the local flag below changes at once, without waiting
        // for a reply.
        if (!isRead)
        {
            KBEngine.Event.fireIn("reqReadMessageNotify", uuid);
        }
        GetUUIDFromSingleNotice(1,uuid);
        // The box and its Text are shared by all rows, so each click overwrites the previous row's
        // content.
        WriteMessageToText(notice_Message,uuid);
        obj_MessageBox.SetActive(true);
        isRead = true;
        obj_LogoOpened.SetActive(isRead);
        obj_LogoUnOpen.SetActive(!isRead);
        obj_BgOpened.SetActive(isRead);
        obj_BgUnOpen.SetActive(!isRead);
    }

    private void WriteMessageToText(string str,ulong uuid)
    {
        text_Message.text = GetAllMessage(str, m_MegeSingleNotice);
        Debug.Log("state:" + m_MegeSingleNotice.state);
    }

    /// <summary>
    /// Every field is wrapped in a color tag first. msgId then chooses which wrapped fields fill
    /// the D_Text template's placeholders, in order. For 3002003 the template gets {0}=hid,
    /// {1}=race, {2}=stime and {3}=instime. A msgId not listed returns the unknown-id text instead
    /// of the template.
    /// </summary>
    private string GetAllMessage(string messageContent, MessageListData dataSelected)
    {
        string str_AllMessage = string.Empty;
        string str_ID = CombineWithString(dataSelected.hid);
        string str_Race=CombineWithString(dataSelected.race);
        string str_VBC=CombineWithString(dataSelected.vbc.ToString());
        // Spaces in instime become hyphens, so a date and a time separated by a space are shown
        // joined by '-'.
        string str_instime = CombineWithString(ReplaceSpace_Str(dataSelected.instime.ToString()));
        string str_stime= CombineWithString(dataSelected.stime.ToString());
        string str_rank = CombineWithString(dataSelected.rank.ToString());
        string str_buyer = CombineWithString(dataSelected.buyer.ToString());
        string str_num1 = CombineWithString(dataSelected.num1.ToString());
        string str_num2 = CombineWithString(dataSelected.num2.ToString());
        string str_num3 = CombineWithString(dataSelected.num3.ToString());

        switch (dataSelected.msgId)
        {
            case 3001001: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_VBC, str_instime, str_buyer);break;
            case 3001002: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_instime); break;
            case 3001003: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_instime); break;
            case 3002001: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_instime);break;
            case 3002002: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_instime);break;
            case 3002003: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_stime, str_instime);break;
            case 3003001: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_instime);break;
            case 3004001: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_instime);break;
            case 3004002: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_stime); break;
            case 3004003: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_rank, str_VBC); break;
            case 3004004: str_AllMessage = string.Format(messageContent, str_ID, str_Race, str_rank); break;
            case 3005001: str_AllMessage = string.Format(messageContent, str_num1, str_num2, str_num3, str_VBC); break;
            case 3005002: str_AllMessage = string.Format(messageContent, str_num1, str_num2, str_num3); break;
            default: str_AllMessage = "unKnowMessageID:"+dataSelected.msgId;break;
        }

        return str_AllMessage;
    }

    private string ReplaceSpace_Str(string str)
    {
        return str.Replace(" ", "-");
    }

    /// <summary>
    /// Unity UI rich-text color tag. Text renders it in color only when rich text is enabled;
    /// otherwise the tags show literally.
    /// </summary>
    private string CombineWithString(string str)
    {
        return "<color=#00c6f0>"+str+"</color>";
    }

}
