/*
 * Runs a three-tab window for notices, messages and activities. On Start it caches UI references
 * and wires handlers, registers KBEngine callbacks, clears the shared message data and requests
 * the message list. The reply, onReqMessageNotifyList, builds one cloned row per message from
 * HorseMarketDataManager's dictionary, sorted unread first and then newest first. Activities come
 * from local JSON filtered to effect 1 and are cloned the same way. Selecting the messages tab
 * reconciles the rows with the current data. Closing reports through the static ResetNoticeState
 * whether any message is still unread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class UINotice : WindowsBase
{
    private Button btn_Readed;
    private Text text_Message;
    private Button close_Button;

    /// <summary>
    /// Last uuid reported by a clicked message row with type 1.
    /// </summary>
    private ulong uuIDSelected;

    private GameObject obj_MessageBox;
    private Button editor_Button;
    private Button head_Button;
    private Text iD_Num;
    private Text play_Name;
    private RawImage head_RawImage;

    private Toggle toggle_Notice;
    private Toggle toggle_Message;
    private Toggle toggle_Activity;

    private GameObject obj_Messages;
    private GameObject obj_Notices;
    private GameObject obj_Activity;

    private RectTransform msgList_Parent;
    private GameObject obj_Msg_SingleList;
    private List<GameObject> mObj_MsgList;
    /// <summary>
    /// Parallel to mObj_MsgList: row i is initialized with m_MessageList[i]. It stays null until
    /// InitMsgInfoLists runs, and RefreshMsgInfoLists uses that as its not-ready check.
    /// </summary>
    private List<MessageListData> m_MessageList;

    private RectTransform actList_Parent;
    private GameObject obj_Activity_SingleList;
    private List<GameObject> mObj_ActList;

    public delegate void ResetNoticeStateDelegate(bool isAllRead);
    /// <summary>
    /// Invoked on Close with true when unread messages remain. It must be assigned before the
    /// window closes, because Close calls it without a null check.
    /// </summary>
    public static ResetNoticeStateDelegate ResetNoticeState;
    private int countTT;

    private void Start()
    {
        // Order matters: callbacks are registered in init_event before init_Data sends the
        // request, so the server reply reaches onReqMessageNotifyList.
        base.Start();
        initGame();
        init_event();
        init_Data();
        
        // Builds rows from whatever message data exists at this moment; the server reply later
        // calls InitMsgInfoLists again.
        InitMsgInfoLists();
        InitActivityInfoLists();
    }
    
    private void initGame()
    {
        obj_Notices = gameObject.transform.Find("content/Notices").gameObject;
        obj_Messages = gameObject.transform.Find("content/Messages").gameObject;
        obj_Activity = gameObject.transform.Find("content/Activity").gameObject;

        toggle_Notice = gameObject.transform.Find("Root_Anchors/toggleGroup_Notice/toggleGroup/toggle_Notice").GetComponent<Toggle>();
        toggle_Notice.onValueChanged.AddListener((bool value) =>
        {
            Toggle_NoticeShow(toggle_Notice, value);
        });

        toggle_Message = gameObject.transform.Find("Root_Anchors/toggleGroup_Notice/toggleGroup/toggle_Message").GetComponent<Toggle>();
        toggle_Message.onValueChanged.AddListener((bool value) =>
        {
            Toggle_MessageShow(toggle_Message, value);
        });
        toggle_Activity = gameObject.transform.Find("Root_Anchors/toggleGroup_Notice/toggleGroup/toggle_Activity").GetComponent<Toggle>();
        toggle_Activity.onValueChanged.AddListener((bool value) =>
        {
            Toggle_ActivityShow(toggle_Activity, value);
        });

        close_Button = gameObject.transform.Find("Root_Anchors/Close_Button").GetComponent<Button>();
        close_Button.onClick.AddListener(Close);
        editor_Button = gameObject.transform.Find("Root_Anchors/Editor_Button").GetComponent<Button>();
        editor_Button.onClick.AddListener(Editor_Name);
        head_Button = gameObject.transform.Find("Root_Anchors/Head").GetComponent<Button>();
        head_Button.onClick.AddListener(Editor_Name);
        iD_Num = gameObject.transform.Find("Root_Anchors/ID_Num").GetComponent<Text>();
        iD_Num.text = UserDataJSONManager.GetManager().m_Id;
        play_Name = gameObject.transform.Find("Root_Anchors/Play_Name").GetComponent<Text>();
        play_Name.text = UserDataJSONManager.GetManager().m_playName;
        head_RawImage = gameObject.transform.Find("Root_Anchors/Head/Head_RawImage").GetComponent<RawImage>();

        msgList_Parent = gameObject.transform.Find("content/Messages/Lists").GetComponent<RectTransform>();
        obj_Msg_SingleList = gameObject.transform.Find("content/Messages/Lists/List_Msg").gameObject;
        // The template gets the row component before any cloning, so every Instantiate copy
        // carries it.
        obj_Msg_SingleList.AddComponent<TheSingleMessage>();

        actList_Parent = gameObject.transform.Find("content/Activity/Lists").GetComponent<RectTransform>();
        obj_Activity_SingleList = gameObject.transform.Find("content/Activity/Lists/List_Msg").gameObject;
        obj_Activity_SingleList.AddComponent<TheSingleActivity>();

        List<GameObject> mList_Obj = new List<GameObject>();
        List<ActivityData> mList_Activity = new List<ActivityData>();

        btn_Readed = gameObject.transform.Find("MessageBox/btn_Done").GetComponent<Button>();
        btn_Readed.onClick.AddListener(Btn_CloseMessage);
        text_Message= gameObject.transform.Find("MessageBox/text_Message").GetComponent<Text>();
        obj_MessageBox = gameObject.transform.Find("MessageBox").gameObject;
        obj_MessageBox.SetActive(false);

        // Setting isOn raises onValueChanged only when the value changes. If the messages toggle
        // was off, Toggle_MessageShow runs here, and RefreshMsgInfoLists returns early because
        // m_MessageList is still null.
        toggle_Message.isOn = true;
        toggle_Notice.isOn = false;
        toggle_Activity.isOn = false;

        ShowOneInThree(obj_Notices, obj_Messages, obj_Activity, 2);

        // Plain assignment replaces any handler already on the shared static delegate; OnDestroy
        // removes it again.
        TheSingleMessage.GetUUIDFromSingleNotice = new TheSingleMessage.GetUUIDFromSingleNoticeDelegate(GetUUIDFromSingleNotice);

        AndriodGetImage.head_Action += set_Head;
        // Shows the stored head texture at once; later changes arrive through head_Action.
        head_RawImage.texture = AndriodGetImage.texture;
    }

    private void init_event()
    {
        // Callbacks are bound by method name, so these strings must match the public methods
        // below. deregisterOut in OnDestroy removes all of them.
        KBEngine.Event.registerOut("onReqMessageNotifyList", this, "onReqMessageNotifyList");
        KBEngine.Event.registerOut("onReqModifyNickName", this, "onReqModifyNickName");
        KBEngine.Event.registerOut("onReqReadMessageNotify", this, "onReqReadMessageNotify");
    }

    private void init_Data()
    {
        HorseMarketDataManager.Instance.ClearMessageListData();
        KBEngine.Event.fireIn("reqMessageNotifyList");
    }

    /// <summary>
    /// Keeps only activities whose effect is 1, with the same keys as the loaded dictionary. An
    /// empty result means no activity rows are built.
    /// </summary>
    private Dictionary<uint, D_Activity> ReadLocalActivity()
    {
        Dictionary<uint, D_Activity> mList_ActSave= UserDataJSONManager.GetManager().LoadJsonD_Activity();
        Dictionary<uint, D_Activity> mList_D_ActSave = new Dictionary<uint, D_Activity>();
        foreach(var itemActivity in mList_ActSave)
        {
            if (itemActivity.Value.effect == 1)
            {
                mList_D_ActSave.Add(itemActivity.Key, itemActivity.Value);
            }
        }

        return mList_D_ActSave;
    }

    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
        TheSingleMessage.GetUUIDFromSingleNotice -= GetUUIDFromSingleNotice;
        AndriodGetImage.head_Action -= set_Head;
    }

    private void Close()
    {
        // Reported before CloseWin, so the listener sees the read state of the shared data as the
        // window closes.
        ResetNoticeState(GetCurrentState());

        CloseWin();
    }

    private void set_Head()
    {
        head_RawImage.texture = AndriodGetImage.texture;
    }

    private void set_Head(Texture2D texture)
    {
        head_RawImage.texture = texture;
    }

    private void Editor_Name()
    {
        WindowsManager.getManager().openWindows("UI/Stable/UIHeadPortrait", typeof(UIHeadPortraitMessage), "UIHeadPortrait");
    }

    /// <summary>
    /// Counts entries with state 0. Example: states {1,0,0} give 2, so it returns true; an empty
    /// dictionary returns false.
    /// </summary>
    private bool GetCurrentState()
    {
        Dictionary<ulong, MessageListData> mList_MsgData = HorseMarketDataManager.Instance.m_MessageListData;

        int ints = 0;
        foreach (var item in mList_MsgData)
        {
            if (item.Value.state == 0)
            {
                ints += 1;
            }
        }

        return (ints > 0) ? true : false;
    }

    #region Notice
    /// <summary>
    /// Copies the dictionary values, sorts them, clones one row per message, then initializes row i
    /// with message i. With no messages it returns without rows. The parent is resized once there
    /// are 6 or more rows.
    /// </summary>
    private void InitMsgInfoLists()
    {
        Dictionary<ulong, MessageListData> mList_MsgData = HorseMarketDataManager.Instance.m_MessageListData;

        Debug.Log("当前数据MsgInfo：" + mList_MsgData.Count);

        mObj_MsgList = new List<GameObject>();
        m_MessageList = new List<MessageListData>();

        foreach (var item in mList_MsgData)
        {
            m_MessageList.Add(item.Value);
        }
        m_MessageList = OrderByTimeForList(m_MessageList);

        if (m_MessageList.Count == 0)
        {
            return;
        }
        else
        {
            for (int i = 0; i < m_MessageList.Count; i++)
            {
                CreatCloneSingleList(obj_Msg_SingleList, msgList_Parent, mObj_MsgList);
            }
        }

        for (int i = 0; i < mObj_MsgList.Count; i++)
        {
            mObj_MsgList[i].GetComponent<TheSingleMessage>().InitializeSingleList(m_MessageList[i], obj_MessageBox, text_Message);
        }


        LimtRectListParent(mObj_MsgList.Count, 6, obj_Msg_SingleList.GetComponent<RectTransform>(),
            msgList_Parent.GetComponent<VerticalLayoutGroup>(), msgList_Parent);
    }

    /// <summary>
    /// Reconciles the existing rows instead of rebuilding them. Extra messages get new clones,
    /// surplus rows are destroyed from the end, and then every remaining row is reinitialized in
    /// sorted order, so a message may move to a different row object. Example: 2 rows and 5
    /// messages clone 3 rows; 5 rows and 3 messages destroy 2.
    /// </summary>
    private void RefreshMsgInfoLists()
    {
        Dictionary<ulong, MessageListData> mList_MsgData = HorseMarketDataManager.Instance.m_MessageListData;

        Debug.Log("当前数据MsgInfo：" + mList_MsgData.Count);

        List<MessageListData> m_MessageListNew = new List<MessageListData>();
        foreach (var item in mList_MsgData)
        {
            m_MessageListNew.Add(item.Value);
        }
        m_MessageListNew = OrderByTimeForList(m_MessageListNew);

        if (m_MessageList == null) { Debug.Log("当前没有消息！"); return; }
        if (m_MessageListNew.Count == 0)
        {
            if (m_MessageList.Count > 0)
            {
                // When all messages are gone, the difference equals the old count, so every row is
                // destroyed.
                DeleteSingleList(m_MessageList.Count - m_MessageListNew.Count, mObj_MsgList);
            }
        }
        else if (m_MessageList.Count < m_MessageListNew.Count)
        {
            for (int i = 0; i < m_MessageListNew.Count; i++)
            {
                if (i >= m_MessageList.Count)
                {
                    CreatCloneSingleList(obj_Msg_SingleList, msgList_Parent, mObj_MsgList);
                }
            }
        }
        else if (m_MessageList.Count > m_MessageListNew.Count)
        {
            DeleteSingleList(m_MessageList.Count - m_MessageListNew.Count, mObj_MsgList);
        }

        for (int i = 0; i < mObj_MsgList.Count; i++)
        {
            mObj_MsgList[i].GetComponent<TheSingleMessage>().InitializeSingleList(m_MessageListNew[i], obj_MessageBox, text_Message);
        }

        // Kept as the baseline for the next refresh.
        m_MessageList = m_MessageListNew;

        LimtRectListParent(mObj_MsgList.Count, 6, obj_Msg_SingleList.GetComponent<RectTransform>(),
            msgList_Parent.GetComponent<VerticalLayoutGroup>(), msgList_Parent);
    }

    /// <summary>
    /// SetParent keeps the world transform by default, so scale and local z are reset to make the
    /// clone sit flat in the list's local space. The parent's layout group places the clone within
    /// the list.
    /// </summary>
    private void CreatCloneSingleList(GameObject objClone, RectTransform rectParent,
        List<GameObject> mList_Obj)
    {
        var obj = Instantiate(objClone);
        obj.SetActive(true);
        obj.transform.SetParent(rectParent);
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        var rect = obj.GetComponent<RectTransform>();

        var tempPos = rect.localPosition;
        tempPos.z = 0;
        rect.localPosition = tempPos;

        mList_Obj.Add(obj);
    }

    /// <summary>
    /// Removes num rows from the end, destroying each one. Example: with 5 rows and num 2 it
    /// removes index 4 and then index 3. num must not exceed the row count. Unity's Destroy takes
    /// effect at the end of the frame.
    /// </summary>
    private void DeleteSingleList(int num, List<GameObject> mList_Obj)
    {
        int itemT = mList_Obj.Count;
         for (int i = 0; i < num; i++)
         {
            GameObject objT = mList_Obj[itemT - 1 - i];
            mList_Obj.RemoveAt(itemT - 1 - i);
            Destroy(objT);
         }
    }
    #endregion

    #region Activity
    /// <summary>
    /// Activity rows are built only here. With no active activities it returns before mObj_ActList
    /// is created. Rows follow the dictionary's value order, and the parent grows once there are 4
    /// or more rows.
    /// </summary>
    private void InitActivityInfoLists()
    {
        var mList_Activity= ReadLocalActivity();
        if (mList_Activity.Count == 0) { return; }

        var datas = new List<D_Activity>(mList_Activity.Values);

        mObj_ActList = new List<GameObject>();
        
        Debug.Log("当前数据Activity：" + datas.Count);
        for (int i = 0; i < datas.Count; i++)
        {
            CreatCloneSingleList(obj_Activity_SingleList, actList_Parent, mObj_ActList);
        }

        for (int i = 0; i < datas.Count; i++)
        {
            mObj_ActList[i].GetComponent<TheSingleActivity>().InitializeSingleList(datas[i]);
        }

        LimtRectListParent(datas.Count, 4, obj_Activity_SingleList.GetComponent<RectTransform>(),
             actList_Parent.GetComponent<VerticalLayoutGroup>(), actList_Parent);
    }


    #endregion

    private void PrintList(List<MessageListData> listTT)
    {
        for (int i = 0; i < listTT.Count; i++)
        {
            Debug.Log("hid:" + listTT[i].hid + "-"+listTT[i].instime
                +"-msgId:"+listTT[i].msgId+"-"+listTT[i].num1+"-"+listTT[i].num2
                +"-"+ listTT[i].race+"-rank:"+listTT[i].rank+"-stime:"
                +listTT[i].stime);
        }
    }

    /// <summary>
    /// Sorts in place and returns the same list. The first bubble pass puts the newest instime
    /// first. The second pass moves lower states ahead and swaps only on a strict difference, so it
    /// is stable and keeps the time order within each state. Result: state 0 newest to oldest, then
    /// higher states newest to oldest. Every instime must parse with Convert.ToDateTime, or it
    /// throws.
    /// </summary>
    private List<MessageListData> OrderByTimeForList(List<MessageListData> m_MessageList)
    {
        for (int i = 0; i < m_MessageList.Count-1; i++)
        {
            for (int j = 0; j < m_MessageList.Count -i- 1; j++)
            {
                DateTime dateTime1 = Convert.ToDateTime(m_MessageList[j].instime);
                DateTime dateTime2 = Convert.ToDateTime(m_MessageList[j + 1].instime);
                if (DateTime.Compare(dateTime1, dateTime2) < 0)
                {
                    MessageListData temp = m_MessageList[j];
                    m_MessageList[j] = m_MessageList[j + 1];
                    m_MessageList[j + 1] = temp;
                }
            }
        }

        //按读取状态
        for (int i = 0; i < m_MessageList.Count - 1; i++)
        {
            for (int j = 0; j < m_MessageList.Count - i - 1; j++)
            {
                int beforeValue = m_MessageList[j].state;
                int afterValue = m_MessageList[j + 1].state;
                if (beforeValue>afterValue)
                {
                    MessageListData temp = m_MessageList[j];
                    m_MessageList[j] = m_MessageList[j + 1];
                    m_MessageList[j + 1] = temp;
                }
            }
        }

        return m_MessageList;
    }

    /// <summary>
    /// Acts only when there are more than countRight rows; an equal count does nothing. The height
    /// becomes height_singleLine times the count, and the parent moves down by the same amount.
    /// Example: 8 rows of 100 give a height of 800 and a y of -800.
    /// </summary>
    private void LimtRectListParent(int countT, int countRight,float height_singleLine,RectTransform m_Parent)
    {
        if (countT == 0) { return; }
        if (countT < countRight) { return; }

        if (countT>countRight)
        {
            Vector2 sizeDe = m_Parent.sizeDelta;
            sizeDe.y = height_singleLine * countT;
            m_Parent.sizeDelta = sizeDe;

            Vector3 m_localPosition = m_Parent.GetComponent<Transform>().localPosition;
            m_localPosition.y = -height_singleLine * countT;
            m_Parent.GetComponent<Transform>().localPosition = m_localPosition;
        }
    }

    /// <summary>
    /// Acts from origLines rows upward. Each row takes its own height plus the layout spacing.
    /// Example: 7 rows of 120 with spacing 10 and origLines 6 give a height of 910 and a local y of
    /// -910. Below origLines, the parent keeps its current size and position.
    /// </summary>
    private void LimtRectListParent(int countT,int origLines,RectTransform singleRect,VerticalLayoutGroup parentVert,RectTransform parentRect)
    {
        if (countT == 0) { return; }
        if (countT < origLines) { return; }

        if (countT >= origLines)
        {
            Vector2 sizeDe = parentRect.sizeDelta;
            sizeDe.y = (singleRect.sizeDelta.y + parentVert.spacing) * countT;
            parentRect.sizeDelta = sizeDe;

            Vector3 m_localPosition = parentRect.localPosition;
            m_localPosition.y = -(singleRect.sizeDelta.y + parentVert.spacing) * countT;
            parentRect.GetComponent<Transform>().localPosition = m_localPosition;
        }
    }

    private void Btn_CloseMessage()
    {
        obj_MessageBox.SetActive(false);
    }

    /// <summary>
    /// onValueChanged also fires when a toggle switches off; each tab handler acts only on true.
    /// </summary>
    private void Toggle_NoticeShow(Toggle toggle, bool value)
    {
        if (value)
        {
            toggle.isOn = value;
            Debug.Log("UINotice选择：" + toggle.name + ";value:" + (value) + ";ison:" + toggle.isOn);
            ShowOneInThree(obj_Notices, obj_Messages, obj_Activity, 1);
        }
    }

    private void Toggle_MessageShow(Toggle toggle, bool value)
    {
        if (value)
        {
            Debug.Log("UINotice选择：" + toggle.name + ";value:" + (value) + ";ison:" + toggle.isOn);
            ShowOneInThree(obj_Notices,obj_Messages,obj_Activity, 2);
            // Each selection of the messages tab reconciles the rows with the latest shared data.
            RefreshMsgInfoLists();
        }
    }

    private void Toggle_ActivityShow(Toggle toggle, bool value)
    {
        if (value)
        {
            Debug.Log("UINotice选择：" + toggle.name + ";value:" + (value) + ";ison:" + toggle.isOn);
            ShowOneInThree(obj_Notices, obj_Messages, obj_Activity, 3);
        }
    }

    /// <summary>
    /// 1 shows the first object, 2 the second and 3 the third, hiding the other two; any other
    /// value only logs a warning.
    /// </summary>
    private void ShowOneInThree(GameObject obj1, GameObject obj2, GameObject obj3, int selected)
    {
        switch (selected)
        {
            case 1: obj1.SetActive(true); obj2.SetActive(false); obj3.SetActive(false); break;
            case 2: obj1.SetActive(false); obj2.SetActive(true); obj3.SetActive(false); break;
            case 3: obj1.SetActive(false); obj2.SetActive(false); obj3.SetActive(true); break;
            default: Debug.LogWarning("UINotice:error:ShowOneInThree"); break;
        }
    }

    /// <summary>
    /// Only type 1 is stored; other types are ignored.
    /// </summary>
    public void GetUUIDFromSingleNotice(int Type,ulong uuIDSelected)
    {
        if (Type == 1)
        {
            this.uuIDSelected = uuIDSelected;
        }
    }

    /// <summary>
    /// Server reply to reqMessageNotifyList; rebuilds the message rows from the shared data as it
    /// stands now.
    /// </summary>
    public void onReqMessageNotifyList()
    {
        InitMsgInfoLists();
    }

    /// <summary>
    /// Only logs the result; no list refresh happens here.
    /// </summary>
    public void onReqReadMessageNotify(byte isDone)
    {
        Debug.Log("消息读取，State:" + isDone+":并且重新请求数据");
    }

    /// <summary>
    /// Rereads the name from UserDataJSONManager instead of using the byte argument.
    /// </summary>
    public void onReqModifyNickName(byte arg)
    {
        play_Name.text = UserDataJSONManager.GetManager().m_playName;
    }
}
