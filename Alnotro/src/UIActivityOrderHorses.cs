/*
 * Runs a three-step booking window for activity 3001001. Step one is an info panel with a claim
 * button, step two picks a quantity and pays, and step three confirms. Setup runs once, from Start
 * or from ReceiveTheContent, with isInit guarding against a repeat. InitButton binds the UI,
 * InitD_Activity fills in price and limits from the local table, and the window then registers for
 * server replies. Requests are JSON payloads carrying an action code (1 order, 2 status, 3 claim)
 * fired through KBEngine. Replies for this activity pass through onReqActivity into InitTheOnReq,
 * which updates m_OrderLeft, m_Status and m_CurAllOrder, the counters the step checks rely on.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
//预定马
public class UIActivityOrderHorses : WindowsBase
{
    /// <summary>
    /// Local config entry for this activity, found in InitD_Activity; it supplies end time,
    /// maxcount, reserve, price and description text.
    /// </summary>
    private D_Activity m_D_Activity;

    /// <summary>
    /// Server total from the last action-2 reply; ordering is refused when it equals the configured
    /// maxcount.
    /// </summary>
    private int m_CurAllOrder = 0;   //已定的总数
    /// <summary>
    /// Server status from action 2, forced to 1 after a successful claim; while 1,
    /// OpendScendInterface refuses to open step two.
    /// </summary>
    private int m_Status = 0;

    //背景关闭按钮
    private Button btn_BG_Close;

    //第一界面
    private GameObject obj_OrderFirstStep; // 第一个界面
    private Button btn_first_Sure;  //进入第二个界面的确定按钮
    private Button btn_first_Close;//关闭按钮
    private Button btn_first_BgClose;//关闭按钮
    private Text text_First_MaxOrderNum;  //可定最大数量
    private Text text_First_CurOrderNum; //剩余总数量
    //领取按钮部分
    private GameObject obj_First_GetOrder;
    private GameObject obj_First_MsgShow;

    private Button btn_GetOrder;// 背景领取按钮
    private Text text_GetOrder;// 领取文字
    private GameObject img_GetOrder;// 已领取图片
    /// <summary>
    /// Remaining orders allowed for the player, 2 until an action-2 reply overwrites it; it is also
    /// the upper bound in AddHorseNum.
    /// </summary>
    private int m_OrderLeft = 2;  

    //预定价格
    private Text text_First_PayVbc;       //钻石数量
    /// <summary>
    /// Default price, replaced by the configured gold value in InitD_Activity.
    /// </summary>
    private int m_price = 1280; //预定马的价格

    //预定个数
    private Text text_First_SelfOrderNum;//自己已经订的马数量
    /// <summary>
    /// Every request and the reply filter in onReqActivity use this ID.
    /// </summary>
    private uint m_ID_Activity = 3001001u;

    //提示信息
    private Button btn_Frist_MsgShow;// 消息显示
    private Text text_First_MsgShow;// 消息显示

    //内容列表
    private Text text_first_Content;
    private Text text_First_Order;
    private Text text_First_OrderContent;

    //第二界面
    private GameObject obj_OrderSecendStep; // 第二个界面
    private Button btn_Secend_Sure;
    private Button btn_Secend_Close;
    private Button btn_Secend_Less;
    private Button btn_Secend_Add;
    private Text text_Scened_NumCount;  // 第二个界面数量
    private Text text_Secend_PlayerID; // 玩家ID
    private Text text_Secend_BtnSure; // 确定按钮-数量

    //提示信息层
    private GameObject obj_Secend_msgShow;  // 消息显示
    private Text text_msg_Show; // 消息显示
    private Button btn_Secend_CloseMsg;
    private Button btn_Secend_ReCharge;

    //第三个界面
    private GameObject obj_OrderThirdStep;    // 第三个界面
    private Button btn_Third_Sure;  //第三个界面的确定按钮

    /// <summary>
    /// Shared by Start and ReceiveTheContent so whichever runs second does not repeat setup.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Kept equal to the shown quantity by AddHorseNum and ReduceHorseNum and reset to 1 when step
    /// two opens. SetTheSelfOrderNum overwrites it with the server count. It is the number sent
    /// with both orders and claims.
    /// </summary>
    private int currSeletNum = 1; //选择的数量-
    /// <summary>
    /// Cleared and set by SetBtnState_Order; ReqGetOrderHorse sends nothing while this is false.
    /// </summary>
    private bool isCanGetOrder = true; // 是否可以领取
    /// <summary>
    /// Set through SetIsFromTheSingleList before setup. It decides whether InitAllData requests
    /// status and whether InitButton shows the claim section.
    /// </summary>
    private bool isFromList = false; //是否从列表打开的

    // Use this for initialization
    void Start()
    {
        base.Start();
        // Setup is skipped when ReceiveTheContent has already run it.
        if (isInit)
        {
            return;
        }
        else
        {
            isInit = true;
            InitAllData();
        }
    }

    //初始化按钮
    private void InitButton()
    {
        //背景关闭按钮
        btn_BG_Close = transform.Find("background").GetComponent<Button>();
        // The background, both step-one close buttons, the step-two close and the step-three
        // confirm all lead to Close.
        btn_BG_Close.onClick.AddListener(Close);

        //界面
        obj_OrderFirstStep = transform.Find("Order_FirstStep").gameObject;
        obj_OrderSecendStep = transform.Find("Order_SecendStep").gameObject;
        obj_OrderThirdStep = transform.Find("Order_ThirdStep").gameObject;

        //第一个界面
        btn_first_Sure = transform.Find("Order_FirstStep/btn_Sure").GetComponent<Button>();
        btn_first_Sure.onClick.AddListener(OpendScendInterface);

        obj_First_GetOrder = transform.Find("Order_FirstStep/GetTheOrder").gameObject;
        obj_First_GetOrder.SetActive(isFromList);  // 打开的时候判断，如果从列表打开，可以领取，如果是直接打开不可领马

        btn_first_Close = transform.Find("Order_FirstStep/btn_Close").GetComponent<Button>();
        btn_first_Close.onClick.AddListener(Close);
        btn_first_BgClose = transform.Find("Order_FirstStep/Bg_Close").GetComponent<Button>();
        btn_first_BgClose.onClick.AddListener(Close);
        //--预定马初始化部分为--
        btn_GetOrder = transform.Find("Order_FirstStep/GetTheOrder/btn_GetOrder").GetComponent<Button>(); //领取
        btn_GetOrder.onClick.AddListener(ReqGetOrderHorse);
        img_GetOrder = transform.Find("Order_FirstStep/GetTheOrder/btn_GetOrder/Img_Done").gameObject; // 已领取
        // Hidden until SetBtnState_Order marks the order as claimed or unavailable.
        img_GetOrder.SetActive(false);
        text_GetOrder = transform.Find("Order_FirstStep/GetTheOrder/btn_GetOrder/Text").GetComponent<Text>(); // 领取状态提示

        text_First_PayVbc = transform.Find("Order_FirstStep/Content/PayVbc/Text").GetComponent<Text>();  // 钻石价格
        text_First_MaxOrderNum = transform.Find("Order_FirstStep/Content/MaxNum/Text_Num").GetComponent<Text>(); // 最大预定数量
        text_First_CurOrderNum = transform.Find("Order_FirstStep/Content/CurrentNum/Text_Num").GetComponent<Text>(); // 当前的预定数量
        text_First_SelfOrderNum = transform.Find("Order_FirstStep/GetTheOrder/text_SelfOrder").GetComponent<Text>(); // 已预定数量

        obj_First_MsgShow = transform.Find("Order_FirstStep/MsgShow").gameObject; // 消息显示背景
        btn_Frist_MsgShow = transform.Find("Order_FirstStep/MsgShow").GetComponent<Button>(); // 按钮
        text_First_MsgShow = transform.Find("Order_FirstStep/MsgShow/Text").GetComponent<Text>(); // 消息显示

        //提交领取时候，提示
        text_first_Content = transform.Find("Order_FirstStep/GetTheOrder/text_Content").GetComponent<Text>();

        text_First_Order = transform.Find("Order_FirstStep/Content/text_First_Order").GetComponent<Text>();

        // Cleared so the refusal messages written by OpendScendInterface start from blank.
        text_First_Order.text = string.Empty;


        //从配置文件中读取
        text_First_OrderContent = transform.Find("Order_FirstStep/Content/TextShow").GetComponent<Text>();

        //-----二级界面部分-为马订
        //--二级界面
        //二级界面按钮
        btn_Secend_Sure = transform.Find("Order_SecendStep/btn2_Sure").GetComponent<Button>();
        btn_Secend_Sure.onClick.AddListener(PayTheHorse);
        text_Secend_BtnSure = transform.Find("Order_SecendStep/btn2_Sure/Text").GetComponent<Text>();
        btn_Secend_Close = transform.Find("Order_SecendStep/btn_Close").GetComponent<Button>();
        btn_Secend_Close.onClick.AddListener(Close);
        btn_Secend_Less = transform.Find("Order_SecendStep/SetNum/btn_less").GetComponent<Button>();
        btn_Secend_Less.onClick.AddListener(ReduceHorseNum);
        btn_Secend_Add = transform.Find("Order_SecendStep/SetNum/btn_Add").GetComponent<Button>();
        btn_Secend_Add.onClick.AddListener(AddHorseNum);

        text_Scened_NumCount = transform.Find("Order_SecendStep/SetNum/text_Num").GetComponent<Text>();
        // Starts at 1 to match the initial currSeletNum.
        text_Scened_NumCount.text = currSeletNum.ToString();
        text_Secend_PlayerID = transform.Find("Order_SecendStep/PlayerIDShow/Text_ID").GetComponent<Text>();

        //充值界面
        obj_Secend_msgShow = transform.Find("Order_SecendStep/MsgShow").gameObject; // 消息显示
        // The recharge prompt stays hidden until PayTheHorse finds the total out of range.
        obj_Secend_msgShow.SetActive(false);

        btn_Secend_CloseMsg = transform.Find("Order_SecendStep/MsgShow/btn_Cancle").GetComponent<Button>(); // 按钮
        btn_Secend_CloseMsg.onClick.AddListener(CloseSecendMesShow);

        btn_Secend_ReCharge = transform.Find("Order_SecendStep/MsgShow/btn_Recharge").GetComponent<Button>(); // 按钮
        btn_Secend_ReCharge.onClick.AddListener(GoToRecharge);

        // Shows the stored account string; PlayerPrefs returns an empty string when the key does
        // not exist.
        text_Secend_PlayerID.text = PlayerPrefs.GetString("stringAccount");

        //第三个界面
        btn_Third_Sure = transform.Find("Order_ThirdStep/btn_Sure").GetComponent<Button>();
        btn_Third_Sure.onClick.AddListener(Close);
    }

    //初始化所有的数据
    public void InitAllData()
    {
        // InitButton must run first, because InitD_Activity writes into Text fields that
        // InitButton looks up.
        InitButton(); // 初始化按钮
        InitD_Activity(); // 初始化价格
        if (isFromList)  //如果是列表打开 则可以请求数据 - 并填充界面
        {
            // Without the list flag no status is requested here, so the counters keep their
            // defaults until some action-2 reply arrives.
            ReqTheOrderInfos();   // 请求预定数量
        }
        OpenTheFirsInterface_0(); // 打开第一个界面
        // Server replies then reach onReqActivity, which passes on only those for m_ID_Activity.
        KBEngine.Event.registerOut(ServerManager.onReqActivity, this, ServerManager.onReqActivity);
    }
    #region 界面切换
    private void OpenTheFirsInterface_0()
    {
        OpendInterface(0);
    }

    private void OpenTheFirsInterface_1()
    {
        OpendInterface(1);
    }

    //---------------打开二级界面------------
    private void OpendScendInterface()
    {
        Debug.Log("btn:立即预定：" + m_OrderLeft);
        string tempDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); // 当前时间

        // The checks run in order, and the first failure writes its message and hides the confirm
        // button. They test: booking period over, batch total reached, already claimed, then
        // personal limit reached.
        if (GameFunc.CompareTwoTimeNumber(tempDate, m_D_Activity.endtime))
        {
            text_First_Order.text = "(亲爱的用户，本次预定已结束，敬请期待下次)";
            btn_first_Sure.gameObject.SetActive(false);
            return;
        }

        // This is an exact equality test, and m_CurAllOrder stays 0 until a status reply arrives.
        if (m_CurAllOrder == m_D_Activity.maxcount)
        {
            text_First_Order.text = "(亲爱的用户，该批次预定已结束，敬请期待下次)";
            btn_first_Sure.gameObject.SetActive(false);
            return;
        }

        if (m_Status == 1)
        {
            text_First_Order.text = "(亲爱的用户，您已经领取了预定马，不能再预定了)";
            btn_first_Sure.gameObject.SetActive(false);
            return;
        }
        if (m_OrderLeft > 0)
        {
            // Each time step two opens, the selected quantity goes back to 1.
            currSeletNum = 1; // 开启界面重置1
            OpendInterface(2);
        }
        else
        {
            text_First_Order.text = "(亲爱的用户，你已经成功预定到可预定的最大上限)";
            btn_first_Sure.gameObject.SetActive(false);
            return;
        }
    }

    //---------------打开第三个界面------------
    private void OpendThirdinterface()
    {
        OpendInterface(3);
    }

    //-----------------发送请求马类数据------------
    private void AddHorseNum()
    {
        // Reads the shown number, not currSeletNum, and caps it at m_OrderLeft. Example with left
        // 2: shown 1 → 2; shown 2 stays 2; shown 3 → 2.
        int m_numOrder = Convert.ToInt32(text_Scened_NumCount.text);

        if (m_numOrder >= m_OrderLeft)
        {
            m_numOrder = m_OrderLeft;
        }
        else
        {
            m_numOrder = m_numOrder + 1;
        }

        text_Scened_NumCount.text = m_numOrder.ToString();
        currSeletNum = m_numOrder;
        ChangeBtnText(m_numOrder);
    }


    private void ReduceHorseNum()
    {
        int m_numOrder = Convert.ToInt32(text_Scened_NumCount.text);

        // Floors at 0: shown 1 → 0, and 0 stays 0. A quantity of 0 gives a zero total, which
        // PayTheHorse refuses.
        if (m_numOrder <= 0)
        {
            m_numOrder = 0;
        }
        else
        {
            m_numOrder = m_numOrder - 1;
        }

        text_Scened_NumCount.text = m_numOrder.ToString();
        currSeletNum = m_numOrder;
        ChangeBtnText(m_numOrder);
    }

    //添加之后 修改按钮价格 prie*count
    private void ChangeBtnText(int count)
    {
        // Shows the total cost, e.g. 2 × 1280 = 2560 at the default price.
        text_Secend_BtnSure.text = (count * m_price).ToString();
    }
    #endregion

    //初始化价格
    private void InitD_Activity()
    {

        // Scans the whole local table for m_ID_Activity; dictionary keys are unique, so at most
        // one entry matches.
        Dictionary<uint, D_Activity> dic_D_Activity = UserDataJSONManager.GetManager().LoadJsonD_Activity();
        foreach (KeyValuePair<uint, D_Activity> item in dic_D_Activity)
        {
            if (item.Key == m_ID_Activity)
            {
                m_D_Activity = item.Value;
            }
        }
        Debug.Log(m_D_Activity.endtime);
        // reserve only sets the displayed maximum; OpendScendInterface checks against maxcount
        // instead.
        SetTheMaxCount(m_D_Activity.reserve);
        SetThePrice(m_D_Activity.gold);
        text_First_OrderContent.text = m_D_Activity.text;
    }

    private void SetThePrice(int priceTemp)
    {
        m_price = priceTemp;
        text_First_PayVbc.text = "支付骑士币 " + m_price.ToString() + "币";
    }

    public void ReceiveTheContent(string str, bool isFromList)
    {
        // If this is called before setup has run, setup happens here first so the UI references
        // exist.
        if (!isInit)
        {
            InitAllData();
        }
        isInit = true;

        obj_First_GetOrder.SetActive(isFromList);  // 打开的时候判断，如果从列表打开，可以领取，如果是直接打开不可领马

        // The forwarded reply is processed exactly like a live server reply.
        InitTheOnReq(str);
    }

    //-------被打开时设置是否被打开--------
    public void SetIsFromTheSingleList(bool isFromList)
    {
        // Only matters for setup that has not run yet, because InitAllData and InitButton read the
        // flag during setup.
        this.isFromList = isFromList;
    }

    private void SetTheMaxCount(int num)
    {
        Debug.Log("UIActivityOrderHorses-最大预定数量:" + num);
        text_First_MaxOrderNum.text = num.ToString();
    }

    private void SetTheCurrCount(string num)
    {
        text_First_CurOrderNum.text = num.ToString();
    }

    private void SetTheSelfOrderNum(string num)
    {
        text_First_SelfOrderNum.text = num.ToString();
        // Also makes the player's own booked count the quantity for the next claim; non-numeric
        // text makes Convert.ToInt32 throw a FormatException.
        currSeletNum = Convert.ToInt32(num);
    }

    //点击按钮 支付
    private void PayTheHorse()
    {
        Debug.Log("点击事件：支付");
        //在钱范围之内
        int tempNumOrder = Convert.ToInt32(text_Scened_NumCount.text);
        int allMoney = (int)UserDataJSONManager.GetManager().m_Gold;
        if ((tempNumOrder * m_price) <= allMoney && (tempNumOrder * m_price) > 0)
        {
            Debug.Log("通知服务器购买：" + currSeletNum);
            // Sends currSeletNum, which the +/- buttons keep equal to the shown number.
            ReqOrderHorses((uint)currSeletNum);
        }
        else
        {
            obj_Secend_msgShow.SetActive(true);
        }
    }

    private void SetBtnState_Order(string temp_left, string temp_state)
    {
        // The branches are checked in sequence, and later ones override earlier ones. For example,
        // left "0" with state "0" first disables claiming, then the third branch enables it again.
        if (temp_left == "0" || temp_state != "0")  //剩余为0 或者 已经预定了
        {
            img_GetOrder.SetActive(true); //已经领取
            isCanGetOrder = false;
        }

        if (temp_state == "1")  //已领取
        {
            img_GetOrder.SetActive(true); //已经领取
            text_GetOrder.text = "已领取";
            text_first_Content.text = "您已经领取过了";
            isCanGetOrder = false;
        }

        if (temp_state == "0")  //未领取
        {
            img_GetOrder.SetActive(false);
            isCanGetOrder = true;
        }
        Debug.Log("the order State:" + temp_state);
    }

    private string ActivityToJson(Dictionary<string, uint> dic)
    {
        // Null or empty input returns null. Otherwise every pair becomes a field of one JSON
        // object, and the result is logged before returning.
        if (dic == null || dic.Count == 0)
        {
            return null;
        }
        else
        {
            JsonData thekey = new JsonData();
            foreach (KeyValuePair<string, uint> kvp in dic)
            {
                thekey[kvp.Key] = kvp.Value;
            }
            string json = thekey.ToJson();
            Debug.Log("Json:" + json);
            return json;
        }
    }


    #region 充值
    private void CloseSecendMesShow()
    {
        obj_Secend_msgShow.SetActive(false);
    }

    private void GoToRecharge()
    {
        Debug.Log("IActivityOrderHorses-开始充值:" + currSeletNum * m_price);
        CloseSecendMesShow();
        // Closes the prompt first, then opens the top-up window, which is handed to
        // OpenWinCallBackSetMoney.
        WindowsManager.getManager().openWindows("UI/TopUp/UITopUp", typeof(UITopUpInterface), OpenWinCallBackSetMoney, "UITopUp");
    }

    public void OpenWinCallBackSetMoney(WindowsBase _win)
    {
        int tempPirce = currSeletNum * m_price;
        UITopUpInterface _myWin = _win as UITopUpInterface;
    }
    #endregion
    //打开对应的界面
    private void OpendInterface(int m_Next)
    {
        // Cases 0 and 1 both show only step one, while 2 and 3 each show only their own step. Any
        // other value leaves the panels unchanged.
        switch (m_Next)
        {
            case 0:
                obj_OrderFirstStep.SetActive(true);
                obj_OrderSecendStep.SetActive(false);
                obj_OrderThirdStep.SetActive(false);
                break;
            case 1: //关闭界面
                obj_OrderFirstStep.SetActive(true);
                obj_OrderSecendStep.SetActive(false);
                obj_OrderThirdStep.SetActive(false);
                break;
            case 2:
                obj_OrderFirstStep.SetActive(false);
                obj_OrderSecendStep.SetActive(true);
                obj_OrderThirdStep.SetActive(false);
                break;
            case 3:
                obj_OrderFirstStep.SetActive(false);
                obj_OrderSecendStep.SetActive(false);
                obj_OrderThirdStep.SetActive(true);
                break;
            default:
                break;
        }
    }

    //关闭窗口
    private void Close()
    {
        CloseWin();
    }


    //--------end------
    void OnDestroy()
    {
        // Drops the reply registration made in InitAllData.
        KBEngine.Event.deregisterOut(this);
    }
    //-------------------请求定马-
    #region 请求定马部分
    private void ReqOrderHorses(uint m_NumOrder)
    {
        //---------------预定马数据处理---------
        /// Key:1- reserve (id)(number)//预定马数量-
        /// Key：2- show (id)//查询是否预定一匹马
        /// Key: 3- reward (id)(number)//领取预定马数量-
        //----------------------------
        Dictionary<string, uint> dic_Activity = new Dictionary<string, uint>();
        dic_Activity.Add("action", 1); //预定马action=1
        dic_Activity.Add("count", m_NumOrder); //预定马数量
        string contentJson = ActivityToJson(dic_Activity);
        // The reply comes back as action 1, which opens step three through InitTheOnReq.
        KBEngine.Event.fireIn(ServerManager.reqActivity, m_ID_Activity, contentJson);
    }

    /// <summary>
    ///具体的请求发送-请求所有预定马的信息
    /// </summary>
    private void ReqTheOrderInfos()
    {
        Dictionary<string, uint> dic_Activity = new Dictionary<string, uint>();
        dic_Activity.Add("action", 2); //预定马查看状态一匹
        string contentJson = ActivityToJson(dic_Activity);
        // The action-2 reply refreshes the counters and the claim button state.
        KBEngine.Event.fireIn(ServerManager.reqActivity, m_ID_Activity, contentJson);
    }

    /// <summary>
    /// 请求领取
    /// </summary>
    private void ReqGetOrderHorse()
    {
        // Guarded by isCanGetOrder. The count sent is currSeletNum, which after a status reply
        // equals the player's own booked count.
        if (isCanGetOrder)
        {
            //发送行为--预定马领取
            Debug.Log("UIActivityOrderHorses-开始领取");
            uint m_NumOrder = (uint)currSeletNum;
            Dictionary<string, uint> dic_Activity = new Dictionary<string, uint>();
            dic_Activity.Add("action", 3); //预定马领取
            dic_Activity.Add("count", m_NumOrder); //领取数量
            string contentJson = ActivityToJson(dic_Activity);
            KBEngine.Event.fireIn(ServerManager.reqActivity, m_ID_Activity, contentJson);
        }
        else
        {
            Debug.Log("UIActivityOrderHorses-不嫩领取");
        }
    }
    #endregion
    //处理服务器请求数据
    ///--------0-没有预定 1- 预定成功
    public void InitTheOnReq(string content)
    {
        JsonData jd = JsonMapper.ToObject(content);
        // Dispatches on the reply's action field compared as text; unknown actions are ignored.
        switch (jd["action"].ToString())
        {
            case "1":  // 请求预定订马 数据
                // After an order, the reply's count becomes both the displayed own total and the
                // next claim quantity.
                SetTheSelfOrderNum(jd["count"].ToString());

                OpendThirdinterface();//在开启界面3
                Debug.Log("UIActivityOrderHorses-请求预定1 回复：" + content);

                break;
            case "2":  // 请求预定数量时
                SetTheCurrCount(jd["curr"].ToString());
                SetTheSelfOrderNum(jd["count"].ToString());
                //检查按钮是否可以被领取
                SetBtnState_Order(jd["left"].ToString(), jd["status"].ToString());
                // These values are stored after the UI update; they feed the checks in
                // OpendScendInterface and the cap in AddHorseNum.
                m_OrderLeft = Convert.ToInt32(jd["left"].ToString());
                m_Status = Convert.ToInt32(jd["status"].ToString());
                m_CurAllOrder = Convert.ToInt32(jd["curr"].ToString());
                Debug.Log("UIActivityOrderHorses-请求预定2 回复：" + content);
                break;
            case "3": //请求领取数据

                // A claim reply marks the order as claimed and sets m_Status to 1, which from then
                // on blocks ordering in OpendScendInterface.
                NoticeManager.Instance.ShowTipsNotice("成功领取" + jd["count"].ToString() + "匹马");
                obj_First_MsgShow.SetActive(true);
                SetBtnState_Order(m_OrderLeft.ToString(), "1");
                m_Status = 1;
                Debug.Log("UIActivityOrderHorses-3-领取成功");

                break;
            default:
                break;
        }
    }

    //服务器返回活动的结果
    public void onReqActivity(UInt32 activityID, string content)
    {
        // Only this activity's replies go into InitTheOnReq.
        Debug.Log("UIActivityOrderHorse:" + "活动ID:" + activityID + "type" + activityID.GetType() + "content:" + content);
        if (activityID != m_ID_Activity) return;
        InitTheOnReq(content);
    }
}
