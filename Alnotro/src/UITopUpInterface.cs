/*
 * Builds the recharge screen: a scrollable list of packages from the D_recharge table, a field for
 * a custom amount, a confirmation panel under BJ and an embedded UniWebView for web payment.
 * Choosing a package or a custom amount fills the confirmation panel and the static pricees and
 * topUpysb, which UIPayData reads; the WeChat button then fires reqAddVbc with payway 2. The
 * server's onReqAddVbc reply either assembles HTML for the web view or forwards WeChat data to the
 * Android activity. Start loads the table before InitPay, since Set_Meal reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using KBEngine;
using System.Runtime.InteropServices;
using Event = KBEngine.Event;

public class UITopUpInterface : WindowsBase {
    //滑动板
    private Transform background;
    //滑动板的content
    private Transform content;
    //充值预制体
    private Transform setMeal_Pre;
    //自定义任务输入框
    private InputField taskMoney_Text;
    //确认任务
    private Button task_Button;
    //关闭
    private Button close_Button;

    /// <summary>
    /// Set by package or custom-amount selection; WXPay_Button parses pricees, and UIPayData copies
    /// both into its labels on Start.
    /// </summary>
    public static string pricees;
    public static string topUpysb;

    #region webView
    GameObject obj_PayInterface, obj_webView;
    UniWebView _webView;
    RectTransform rect_Show;
    Button btn_CloseWebView, btn_Close2;
    Text text_ShowMsg;
    public static Action<string> GetUrl;
    /// <summary>
    /// url_QuickPay accumulates the two-part HTML of a web payment reply; both are reset to empty
    /// in InitPay.
    /// </summary>
    string url_Https, url_QuickPay;
    /// <summary>
    /// Guards InitWebView so its lookups and listener registration happen once per window.
    /// </summary>
    bool hadInitWeb;
    #endregion

    Dictionary<int, D_recharge> topUP_dic;



    #region bj
    private Button wxPay_Button;
    public Button webPay_Button;
    private Button closes_Button;
    private Transform bj_trans;
    private Text moneyNum;
    private Text lastMoney;
    private Text userAccount;
    #pragma warning disable // disable warning in this line and beyond
    [DllImport("__Internal")]
    #pragma warning restore // restore warning in upcoming lines
    private static extern void _iosWXPay(string wx_partnerId, string wx_prepayId, string wx_package, string wx_nonceStr, int wx_timeStamp, string wx_sign);
    #endregion
    void Start()
    {
        /*
        加载json配置表中的秒变金币（数量&单位）&人民币
        */
        topUP_dic = new Dictionary<int, D_recharge>();
        topUP_dic = UserDataJSONManager.GetManager().LoadJsonD_recharge();
        //加入监听
        Event.registerOut("onReqAddVbc", this, "onReqAddVbc");
        base.Start();
        InitPay();
        InitWebView();

    }
    /// <summary>
    /// 初始化其他界面;
    /// </summary>
    void InitPay()
    {
        url_Https = string.Empty;
        url_QuickPay = string.Empty;

        background = transform.Find("Bg_Anchors/Background");
        content = background.Find("ScrollView/Viewport/Content");
        setMeal_Pre = content.Find("SetMeal_Button");
        taskMoney_Text = background.Find("InputField").GetComponent<InputField>();
        task_Button = background.Find("Task_Button").GetComponent<Button>();
        task_Button.onClick.AddListener(AffirmTask);
        close_Button = transform.Find("Bg_Anchors/Close_Button").GetComponent<Button>();
        close_Button.onClick.AddListener(CloseWin);

        // Runs after content and setMeal_Pre are found, since it clones the template and parents
        // the clones under content.
        Set_Meal();


        bj_trans = transform.Find("BJ");
        wxPay_Button = transform.Find("BJ/WXPay_Button").GetComponent<Button>();        wxPay_Button.onClick.AddListener(WXPay_Button);
        webPay_Button = transform.Find("BJ/WebPay_Button").GetComponent<Button>();        webPay_Button.onClick.AddListener(WebPay_Button);
        closes_Button = transform.Find("BJ/Close_Button").GetComponent<Button>();        closes_Button.onClick.AddListener(Close_BJ);
        moneyNum = transform.Find("BJ/MoneyNum").GetComponent<Text>();
        lastMoney = transform.Find("BJ/LastMoney").GetComponent<Text>();
        userAccount = transform.Find("BJ/UserAccount").GetComponent<Text>();
        userAccount.text = PlayerPrefs.GetString("stringAccount");
    }
    void Close_BJ()
    {
        bj_trans.gameObject.SetActive(false);
    }
    void InitWebView()
    {
        if (hadInitWeb)
        { 
            return; 
        }
        hadInitWeb = true;//拒绝任何多余的 加载;

        //获取引用;
        obj_PayInterface = transform.Find("PayInterface").gameObject;
        obj_webView = transform.Find("UniWebView").gameObject;

        btn_CloseWebView = transform.Find("PayInterface/btn_CloseWebView").GetComponent<Button>();
        btn_CloseWebView.onClick.AddListener(BtnDo_CloseWeb);


        btn_Close2 = transform.Find("PayInterface/btn_Close2").GetComponent<Button>();
        btn_Close2.onClick.AddListener(BtnDo_CloseWeb);

        text_ShowMsg = transform.Find("PayInterface/btn_Close2").GetComponent<Text>();
        text_ShowMsg.text = "正在加载...";

        obj_webView = transform.Find("UniWebView").gameObject;
        _webView = obj_webView.GetComponent<UniWebView>();

        if (_webView == null)
        {
            _webView = obj_webView.AddComponent<UniWebView>();
        }
        rect_Show = transform.Find("PayInterface/Img_Show").GetComponent<RectTransform>();
        // The web view's frame follows the Img_Show rect, so the page appears inside the
        // PayInterface panel.
        _webView.ReferenceRectTransform = rect_Show;

    }
    void BtnDo_OpenUrl_Https()
    {

        Debug.Log("UpdateUrl");
        InitWebView();
        _webView.CleanCache();
        _webView.Load(url_Https, true);
        ShowOrHide(true);
    }

    void BtnDo_OpenUrlOrig(string pageHtml)
    {
        Debug.Log(pageHtml);
        InitWebView();
        _webView.CleanCache();
        _webView.LoadHTMLString(pageHtml, null);
        ShowOrHide(true);
    }
    private void BtnDo_CloseWeb()
    {

        if (_webView != null)
        {
            _webView.CleanCache();
            _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
            _webView = null;
        }
        CloseWin();
    }

    private void ShowOrHide(bool flag)
    {
        if (flag)
        {
            _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
        else
        {
            _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }
    /// <summary>
    /// 确认冲几维币任务
    /// </summary>
    void AffirmTask()
    {
        Debug.Log(taskMoney_Text.text);
        int money;
        // Non-numeric or out-of-range text leaves the panel unchanged; topUpysb is not updated on
        // this path.
        if (!int.TryParse(taskMoney_Text.text, out money))
        {
            return;
        }
        pricees = taskMoney_Text.text;
        moneyNum.text = taskMoney_Text.text;
        // Ten coins per unit, e.g. input 6 shows 60.
        lastMoney.text = (money * 10).ToString();
        bj_trans.gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置预制体；
    /// </summary>
    void Set_Meal()
    {
        // Indexes from 1 to Count, so the table keys must be exactly 1..Count; a gap throws
        // KeyNotFoundException from the indexer.
        for (int i = 1; i < topUP_dic.Count + 1; i++)
        {
            // Each clone of the template SetMeal_Button is activated and parented under the scroll
            // content.
            GameObject per = Instantiate(setMeal_Pre.gameObject);
            per.SetActive(true);
            per.transform.SetParent(content);
            Text qishibi = per.transform.Find("QSB_Image/QiShiBi_Text").GetComponent<Text>();
            qishibi.text = topUP_dic[i].gold.ToString();
            Text price = per.transform.Find("Price_Text").GetComponent<Text>();
            price.text = topUP_dic[i].rmb.ToString();
            if (GameRunningManager.Instance.isHotFix)
            {
                // The icon name scales with the index: i = 1 gives ui_ta_jb5, i = 3 gives
                // ui_ta_jb15.
                GameFunc.SetSpriteByName("ui_ta_jb" + i * 5, delegate (Sprite sp)
                {
                    per.transform.Find("QiShiBi_Image").GetComponent<Image>().sprite = sp;
                });
            }
            else
            {
                per.transform.Find("QiShiBi_Image").GetComponent<Image>().sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/AtlasMaker", "ui_ta_jb" + i * 5);
            }
            // per, price and qishibi are declared inside the loop, so each closure keeps its own
            // package; the texts are read at click time.
            per.GetComponent<Button>().onClick.AddListener(() => { BtnDo_SetMeal(price.text, qishibi.text); });
        }
    }
    void BtnDo_SetMeal(string price, string ysb)
    {
        pricees = price;
        topUpysb = ysb;
        moneyNum.text = price;
        lastMoney.text = ysb;
        bj_trans.gameObject.SetActive(true);
    }
    #region  keepCode
    public void onReqAddVbc(OrderInfoData infos)
    {
        // Closes the notice opened by UIPayData.WebPay_Button under the same key, whatever the
        // payway.
        NoticeManager.Instance.CloseLoadNotice("ReqAddVbc");

        // Web pay replies: code 0 is failure, 1 delivers page HTML, 2 is success.
        if (infos.payway == 1)//webpay;
        {
            obj_PayInterface.SetActive(true);
            text_ShowMsg.text = "点击关闭支付";
            Debug.Log("onReqAddVbc:;OrderID->" + infos.orderID + ";Code(支付为1)->" + infos.code + ";Count->" + infos.count + ";PageHtml->" + infos.pageHtml);

            if (infos.code == 0)
            {
                Debug.Log("支付失败");
            }
            else if (infos.code == 1)
            {
                // The HTML arrives in two messages: count 1 starts the buffer, count 2 appends the
                // rest and only then loads the joined page.
                if (infos.count == 1)
                {
                    url_QuickPay = infos.pageHtml;
                }
                else if (infos.count == 2)
                {
                    url_QuickPay += infos.pageHtml;
                    obj_PayInterface.SetActive(true);
                    BtnDo_OpenUrlOrig(url_QuickPay);
                }
            }
            else if (infos.code == 2)
            {
                NoticeManager.Instance.ShowTipsNotice("充值成功");
                Debug.Log("已经支付成功");
            }
        }
        // For payway 2, pageHtml is passed unchanged to the Android activity's WxPay method; both
        // Java handles are disposed after use.
        if (infos.payway == 2)
        {
            Debug.Log("WXjson:" + infos.pageHtml);
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jc.Dispose();
            jo.Call("WxPay", infos.pageHtml);
            jo.Dispose();
        }
    }
    #endregion
    #region  bjCode
    void WXPay_Button()
    {
        Debug.Log(pricees);

        // pricees must hold an unsigned integer string or uint.Parse throws; byte 2 selects the
        // WeChat payway that onReqAddVbc routes to Android.
        Event.fireIn("reqAddVbc", uint.Parse(pricees), (byte)2);
    }

    void WebPay_Button()
    {
        NoticeManager.Instance.ShowTipsNotice("暂不开放");
    }

    public void ZhiFu(string s)
    {
        // Rebroadcasts the string as the onServerCode out event for any registered listener.
        Event.fireOut("onServerCode", s);
    }
    private void OnDestroy()
    {
        Event.deregisterOut(this);
    }
    /// <summary>
    /// Coroutine that shows the ReqAddVbc load notice for three seconds, then closes it.
    /// </summary>
    private IEnumerator ShowWaittingLog()
    {
        NoticeManager.Instance.ShowLoadNotice("ReqAddVbc", -1);
        yield return new WaitForSeconds(3f);
        NoticeManager.Instance.CloseLoadNotice("ReqAddVbc");
    }


    #endregion
}
