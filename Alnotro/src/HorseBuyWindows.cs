/*
 * A Unity window that shows one market horse and lets the player request to buy it. InitData must
 * set the horse id before Start runs, because Start sends that id in its info request. Start
 * registers server handlers, hides the panel and shows a loading notice. SingleHorseInfo4 fills
 * the panel, works out the tax and starts a countdown. BuyHorse sends the purchase request, and
 * each reply handler closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HorseBuyWindows : WindowsBase
{
    ulong m_horseUId = 0;
    CountDownManager m_CountBuffTime = null;
    Text m_time;
    public HorseBuyWindows() : base()
    {

    }
    /// <summary>
    /// Handlers are registered by method-name strings, so each string must match a public method
    /// below.
    /// </summary>
    void AwakeInit()
    {
        KBEngine.Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");
        KBEngine.Event.registerOut("onBuyNot", this, "onBuyNot");
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        KBEngine.Event.registerOut("SingleHorseInfo4", this, "SingleHorseInfo4");
        // The panel stays hidden until SingleHorseInfo4 supplies the data.
        gameObject.transform.Find("return").gameObject.SetActive(false);
        gameObject.transform.Find("bg").gameObject.SetActive(false);
        InitBtnEvent();
    }
    void InitBtnEvent()
    {
        Button returnbtn = gameObject.transform.Find("return").GetComponent<Button>();
        returnbtn.onClick.AddListener(CloseWin);

        Button buybtn = gameObject.transform.Find("bg/Button").GetComponent<Button>();
        buybtn.onClick.AddListener(BuyHorse);
    }
    void OnDestroy()
    {
        // Removes every registration for this object, so later events do not reach a destroyed
        // window.
        KBEngine.Event.deregisterOut(this);

        if (m_CountBuffTime != null)
        {
            m_CountBuffTime.UnRegisterTriggerTime();
        }
    }
    void Start()
    {
        base.Start();
        AwakeInit();

        // If InitData was not called, this asks about id 0.
        KBEngine.Event.fireIn("reqGetSingleTradeHorseInfo", m_horseUId, 4);

        NoticeManager.Instance.ShowLoadNotice("HorseBuyWindows");
    }

    public void SingleHorseInfo4(int type, HorseData horseData)
    {
        NoticeManager.Instance.CloseLoadNotice("HorseBuyWindows");
        gameObject.transform.Find("return").gameObject.SetActive(true);
        gameObject.transform.Find("bg").gameObject.SetActive(true);
        //马的资料
        HorseData tradeHorseDataBag = horseData;
        gameObject.transform.Find("bg/name").GetComponent<Text>().text = tradeHorseDataBag.race + " " + tradeHorseDataBag.severalGenerations + "代";
        gameObject.transform.Find("bg/id").GetComponent<Text>().text = tradeHorseDataBag.hid.ToString();
        gameObject.transform.Find("bg/vbc").GetComponent<Text>().text = tradeHorseDataBag.price.ToString();

        // The tax is price times the percentage rate, truncated and at least 1. With price 250 and
        // rate 3, 7.5 becomes 7. With price 20 and rate 3, 0.6 truncates to 0 and is raised to 1.
        int tax = (int)(tradeHorseDataBag.price * UserDataJSONManager.GetManager().LoadJsonD_globaldata().transactiontax / 100d);
        if (tax < 1)
            tax = 1;
        gameObject.transform.Find("bg/shui").GetComponent<Text>().text = tax.ToString();
        //上架时间
        m_time = gameObject.transform.Find("bg/time").GetComponent<Text>();
        string HorsePTime = tradeHorseDataBag.ptime;
        // Spaces and colons become dashes so one split yields year, month, day, hour, minute and
        // second. Fewer than six parts makes the indexing below throw.
        HorsePTime = HorsePTime.Replace(" ", "-");
        HorsePTime = HorsePTime.Replace(":", "-");
        List<int> HorsePTimelist = GameFunc.getIntListWithChar(HorsePTime, "-");
        DateTime HorsePTimeNow = new DateTime(HorsePTimelist[0], HorsePTimelist[1], HorsePTimelist[2], HorsePTimelist[3], HorsePTimelist[4], HorsePTimelist[5]);
        DateTime time3 = DateTime.Now;           //获取当前时间
        TimeSpan ts1 = new TimeSpan(time3.Ticks);
        TimeSpan ts2 = new TimeSpan(HorsePTimeNow.Ticks);
        // Duration() makes the elapsed time positive even if the listing time is in the future.
        TimeSpan ts3 = ts1.Subtract(ts2).Duration();
        HorseTextureRotate model = HorseTextureRotate.GetInstance(this.transform.Find("bg/HorseImage"));
        model.Show3DModel(tradeHorseDataBag, false, false);

        // Remaining seconds are backtime minus the elapsed time. With backtime 3600 and 600.5
        // seconds elapsed, this gives 2999.
        int time = (int)((int)tradeHorseDataBag.backtime - ts3.TotalSeconds);
        if (time > 0)
        {
            m_CountBuffTime = new CountDownManager(time, m_time, TimeFormat.None_H_M_S, new TimeCallBack(CoutTomeCall), 0);
            m_CountBuffTime.RegisterTriggerTime(1);
        }
        else
        {
            m_time.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// This method is passed to the countdown as its callback. It hides the timer text and
    /// bg/buttonGou.
    /// </summary>
    public void CoutTomeCall()
    {
        m_time.gameObject.SetActive(false);
        gameObject.transform.Find("bg/buttonGou").gameObject.SetActive(false);

    }
    public void InitData(ulong horseID)
    {
        m_horseUId = horseID;
    }
    public void BuyHorse()
    {
        // Zero means no horse id was set.
        if (m_horseUId == 0)
        {
            return;
        }

        // Horses in the player's own listings cannot be bought.
        if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(m_horseUId))
        {
            NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
            return;
        }

        // Stores the id on the shared market manager before sending the request.
        HorseMarketDataManager.Instance.m_HorseMarketId = m_horseUId;
        KBEngine.Event.fireIn("reqBuyBusinessHorse", m_horseUId);
    }
    public void onBuyNot(string horseid)
    {
        // Any other code closes the window without opening another.
        if (horseid == "50")
        {//库容不足
            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBuyNot", typeof(HorseBuyNotWindows), "HorseBuyNot");
        }
        CloseWin();
    }

    public void onReqBuyBusinessHorse(UInt64 horseid)
    {
        CloseWin();
    }    
    public void onServerCode12(UInt64 horseid)
    {
        // The loading notice may still be open if this code arrives before the horse info.
        NoticeManager.Instance.CloseLoadNotice("HorseBuyWindows");
        CloseWin();
    }
}
