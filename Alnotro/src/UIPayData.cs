/*
 * Shows a payment confirmation panel and starts a recharge order through KBEngine events. Start
 * fills the amount and coin labels from the static values UITopUpInterface set before this window
 * opened, then subscribes to onReqAddVbc. Each pay button fires reqAddVbc, and the server's reply
 * arrives in onReqAddVbc, which hands WeChat orders to the Android activity. OnDestroy removes the
 * subscription.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using Event = KBEngine.Event;

public class UIPayData : WindowsBase
{
    private Button wxPay_Button;
    private Button webPay_Button;
    private Button close_Button;
    private Transform bj_trans;
    private Text moneyNum;
    private Text lastMoney;
    private Text userAccount;
    [DllImport("__Internal")]
    private static extern void _iosWXPay(string wx_partnerId, string wx_prepayId, string wx_package, string wx_nonceStr, int wx_timeStamp, string wx_sign);
    void Start()
    {
        base.Start();
        bj_trans = transform.Find("BJ");
        wxPay_Button = bj_trans.Find("WXPay_Button").GetComponent<Button>();        wxPay_Button.onClick.AddListener(WXPay_Button);
        webPay_Button = bj_trans.Find("WebPay_Button").GetComponent<Button>();        webPay_Button.onClick.AddListener(WebPay_Button);
        close_Button = bj_trans.Find("Close_Button").GetComponent<Button>();        close_Button.onClick.AddListener(CloseWin);
        moneyNum = bj_trans.Find("MoneyNum").GetComponent<Text>();        moneyNum.text = UITopUpInterface.pricees;
        lastMoney = bj_trans.Find("LastMoney").GetComponent<Text>();        lastMoney.text = UITopUpInterface.topUpysb;
        userAccount = bj_trans.Find("UserAccount").GetComponent<Text>();        userAccount.text = PlayerPrefs.GetString("stringAccount");
        Event.registerOut("onReqAddVbc", this, "onReqAddVbc");
    }

    void WXPay_Button()
    {
        Debug.Log(moneyNum.text);
        // moneyNum.text must be an unsigned integer string or uint.Parse throws; the byte 2 marks
        // the WeChat payway that onReqAddVbc checks for.
        Event.fireIn("reqAddVbc", uint.Parse(moneyNum.text), (byte)2);
    }

    void WebPay_Button()
    {
        // The "ReqAddVbc" key matches the CloseLoadNotice call in UITopUpInterface.onReqAddVbc.
        NoticeManager.Instance.ShowLoadNotice("ReqAddVbc", -1);
        Event.fireIn("reqAddVbc", uint.Parse(moneyNum.text));
    }

    public void onReqAddVbc(OrderInfoData od)
    {
        // Only payway 2 replies are handled here; pageHtml is passed unchanged to the activity's
        // WxPay method.
        if (od.payway == 2)
        {
            Debug.Log("WXjson:" + od.pageHtml);
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("WxPay", od.pageHtml);
        }
    }
    private void OnDestroy()
    {
        Event.deregisterOut(this);
    }
    public void ZhiFu(string s)
    {
        Event.fireOut("onServerCode", s);
    }
}
