/*
 * Drives a window for putting one horse up for sale or for breeding. The caller sets the horse's
 * id with InitData, Start wires the controls and fills the duration dropdown from a fee table, and
 * the fee label follows the chosen duration. Choosing a type in SellType checks the price, stores
 * the type and swaps the input panel for a confirmation panel. SellHorse then copies price, fee
 * and duration onto the horse's cached record and fires the matching server request. A one-second
 * coroutine blocks repeat submits, and either server reply destroys the window.
 */
using UnityEngine;
using System.Collections;
using KBEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HorseSellWindows : WindowsBase
{
    /// <summary>
    /// Key into HorseMarketDataManager.Instance.m_MeHorseData; while it is still zero (InitData not
    /// called) SellHorse returns without doing anything.
    /// </summary>
    private ulong m_horseUId;
    private InputField m_jiageInput;
    private Text m_feiyongInput;
    private Dropdown m_shijianInput;
    /// <summary>
    /// Fee table whose entries are looked up by listing time in seconds, always as hours * 3600, so
    /// each key must equal its entry's time in whole hours.
    /// </summary>
    private Dictionary<int, D_Sell> m_D_Sell;
    /// <summary>
    /// Stays 0 until SellType runs, so Start builds the dropdown from LoadJsonD_Sell.
    /// </summary>
    private int m_Type;
    /// <summary>
    /// Submit gate: cleared when SellHorse starts a request and set again by YanShi one second
    /// later.
    /// </summary>
    bool shangjia_onoff = true;
    void AwakeInit()
    {
        // Both replies destroy this window; OnDestroy removes these registrations.
        KBEngine.Event.registerOut("onReqPublishBusinessHorse", this, "onReqPublishBusinessHorse");
        KBEngine.Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");
        m_jiageInput = transform.Find("bg/jiage/InputField").GetComponent<InputField>();
        m_feiyongInput = transform.Find("bg/feiyong/InputField/Text").GetComponent<Text>();
        m_shijianInput = transform.Find("bg/shijian/Dropdown").GetComponent<Dropdown>();
        InitBtnEvent();
    }

    void InitBtnEvent()
    {
        m_shijianInput.onValueChanged.AddListener(DropdownCall);

        GameObject mashi = transform.Find("bg/mashi").gameObject;
        // The second argument of EventTriggerListener.Get comes back as type, so mashi calls
        // SellType(0) and fanzhi calls SellType(1).
        EventTriggerListener.Get(mashi, 0).onDownInt += (go, type) =>
        {
            SellType(type);
        };
        GameObject fanzhi = transform.Find("bg/fanzhi").gameObject;
        EventTriggerListener.Get(fanzhi, 1).onDownInt += (go, type) =>
        {
            SellType(type);
        };

        Button quxiao = transform.Find("jiying/quxiao").GetComponent<Button>();
        quxiao.onClick.AddListener(CloseWin);
        Button shangjia = transform.Find("jiying/shangjia").GetComponent<Button>();
        shangjia.onClick.AddListener(SellHorse);

        Button close = transform.Find("bg/Image").GetComponent<Button>();
        if (close != null)
        {
            close.onClick.AddListener(CloseWin);
        }
    }
    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }
    void Start()
    {
        base.Start();
        // AwakeInit has to run before UpdateDropdownView, which uses the dropdown that AwakeInit
        // looks up.
        AwakeInit();
        UpdateDropdownView();
    }
    void UpdateDropdownView()
    {
        if (m_Type == 0)
        {
            m_D_Sell = UserDataJSONManager.GetManager().LoadJsonD_Sell();
        }
        else if (m_Type == 1)
        {
            m_D_Sell = UserDataJSONManager.GetManager().LoadJsonD_Rep_Sell();

        }

        m_shijianInput.options.Clear();
        foreach (KeyValuePair<int, D_Sell> dSell in m_D_Sell)
        {
            Dropdown.OptionData TempData = new Dropdown.OptionData();
            // Option text is the time in whole hours by integer division, e.g. 7200 seconds shows
            // "2".
            TempData.text = (dSell.Value.time / 3600).ToString();
            m_shijianInput.options.Add(TempData);
        }
        List<int> allKeys = new List<int>(m_D_Sell.Keys);

        // The caption is set to the first entry's hours and the fee is shown for it at once,
        // without waiting for a selection change.
        m_shijianInput.captionText.text = (m_D_Sell[allKeys[0]].time / 3600).ToString();
        DropdownCall(0);
    }
    /// <summary>
    /// 初始化马匹ID
    /// </summary>
    /// <param name="horseId"></param>
    public void InitData(ulong horseId)
    {
        m_horseUId = horseId;
    }

    public void DropdownCall(int type)
    {
        // The argument is ignored; the hours are read back from the caption, so a caption of "2"
        // looks up key 7200.
        int time = int.Parse(m_shijianInput.captionText.text);
        m_feiyongInput.text = m_D_Sell[time * 3600].price.ToString();
    }


    public void SellType(int type)
    {
        // A breeding listing is refused with a notice unless
        // GameRunningManager.Instance.m_IsFanZhi is set.
        if (type == 1 && GameRunningManager.Instance.m_IsFanZhi == false)
        {
            NoticeManager.Instance.ShowTipsNotice("敬请期待");
            return;
        }
        if (m_jiageInput.text == string.Empty)
        {
            NoticeManager.Instance.ShowTipsNotice("请输入价格");
            return;
        }
        // Text that is not a number, and any price below 10, is rejected.
        float price;
        if (!float.TryParse(m_jiageInput.text, out price) || price < 10)
        {
            NoticeManager.Instance.ShowTipsNotice("价格不能少于10");
            return;
        }

        // The chosen type is stored here and decides which request SellHorse sends and which fee
        // table applies.
        m_Type = type;
        m_D_Sell = type == 1 ? UserDataJSONManager.GetManager().LoadJsonD_Rep_Sell() : UserDataJSONManager.GetManager().LoadJsonD_Sell();
        // Hides the input panel and shows the confirmation panel, whose shangjia button calls
        // SellHorse and quxiao closes the window.
        transform.Find("bg").gameObject.SetActive(false);
        transform.Find("jiying").gameObject.SetActive(true);
        HorseData data = HorseMarketDataManager.Instance.m_MeHorseData[m_horseUId];

        int time = int.Parse(m_shijianInput.captionText.text);
        string jiage = float.Parse(m_jiageInput.text).ToString("f2");
        int fei = m_D_Sell[time * 3600].price;
        // The localized format "text00" or "text01" gets hid, race, hours, the price with two
        // decimals ("12.5" becomes "12.50") and the fee.
        string str = string.Format(LocalizationManager.GetValue("text0" + type), data.hid, data.race, time, jiage, fei);
        transform.Find("jiying/Text").GetComponent<Text>().text = str;
    }
    public void SellHorse()
    {
        if (m_horseUId == 0)
        {
            return;
        }
        // Repeats SellType's minimum-price check before anything is sent.
        if (float.Parse(m_jiageInput.text) < 10)
        {
            NoticeManager.Instance.ShowTipsNotice("价格不能少于10");
            return;
        }
        if (shangjia_onoff)
        {
            shangjia_onoff = false;
            if (m_Type == 0)
            {
                HorseData data = HorseMarketDataManager.Instance.m_MeHorseData[m_horseUId];
                int time = int.Parse(m_shijianInput.captionText.text);
                // The cached record is changed before the listed check, so these values stay on it
                // even when nothing is sent; backtime is in seconds, e.g. 2 hours gives 7200.
                data.price = float.Parse(m_jiageInput.text);
                data.pvbc = m_D_Sell[time * 3600].price;
                data.backtime = (ulong)time * 3600;
                if (data.isshangjia == 1)
                {
                    // An already listed horse returns here before YanShi starts, so submitting is
                    // turned back on here.
                    shangjia_onoff = true;
                    return;
                }
                KBEngine.Event.fireIn("reqPublishBusinessHorse", data);
            }
            else if (m_Type == 1)
            {
                HorseData data = HorseMarketDataManager.Instance.m_MeHorseData[m_horseUId];
                int time = int.Parse(m_shijianInput.captionText.text);
                data.price = float.Parse(m_jiageInput.text);
                data.pvbc = m_D_Sell[time * 3600].price;
                data.backtime = (ulong)time * 3600;
                if (data.isshangjia == 1)
                {
                    shangjia_onoff = true;
                    return;
                }
                KBEngine.Event.fireIn("reqPublishProcreateHorse", data);
            }
            // Reached only after a request was fired; the early returns above have already
            // reopened the gate.
            StartCoroutine(YanShi());
        }
    }
    private IEnumerator YanShi()
    {
        yield return new WaitForSeconds(1);
        shangjia_onoff = true;
    }

    public void onReqPublishBusinessHorse(ulong horseid)
    {
        // The business reply closes silently, while the breeding reply below also shows a notice.
        Destroy(gameObject);
    }
    public void onReqPublishProcreateHorse(ulong horseid)
    {
        NoticeManager.Instance.ShowTipsNotice("已上架！");
        Destroy(gameObject);
    }
    public void CloseWin()
    {
        base.CloseWin();
    }
}
