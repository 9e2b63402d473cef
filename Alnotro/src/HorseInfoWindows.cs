/*
 * Shows one horse's detail screen. A caller opens the window and passes a horse id and a
 * TargetPanelName value to InitData; Start then asks the server for that horse through KBEngine
 * events. The SingleHorseInfo1 reply stores the HorseData, reveals the hidden panels and fills the
 * header, info, race-record and lineage tabs. The value given to InitData decides which buttons
 * appear, which request is sent and whether a listing countdown runs, and the window closes itself
 * if no reply arrives within two seconds. All action buttons go through ButtonGou with a numeric
 * code, which checks listing and rest flags before opening a child window or firing delist
 * requests.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text;
using Event = KBEngine.Event;

/// <summary>
/// 马的信息界面
/// </summary>
public class HorseInfoWindows : WindowsBase
{
    /// <summary>
    /// Holds the TargetPanelName value passed to InitData as an int; GetSeleteData, ShowDisplay and
    /// ButtonGou branch on it.
    /// </summary>
    int m_type;
    /// <summary>
    /// Id of the horse shown, set by InitData. It is sent in the data request, handed to child
    /// windows, and used as the key into the player's own horses in ButtonGou.
    /// </summary>
    UInt64 m_horseUId;

    /// <summary>
    /// InitData's type: where the info screen was opened from.
    /// </summary>
    public enum TargetPanelName
    {
        马市 = 1,      // 交易：显示购买按钮
        其他 = 2,      // 不显示倒计时
        遍历其他 = 3,  // 自己的马：显示出售、下架、赛马
        繁殖 = 4,      // 繁殖市场：显示购买按钮
    }
    //选择的马
    HorseData m_SeleteData;

    /// <summary>
    /// The three tab toggles under bg/info/toggleAll in hierarchy order: index 0 is the info tab, 1
    /// the race-record tab and 2 the lineage tab, matching the listeners added in AwakeInit.
    /// </summary>
    Toggle[] m_gos;
    Transform m_xinxin;
    Transform m_saiScroll;
    Transform m_Image;
    Transform m_xueyuan;

    /// <summary>
    /// Countdown label. InitData turns it off for 其他, and ShowDisplay, CloseWin and CoutTomeCall
    /// test or change its active state to decide whether a countdown runs.
    /// </summary>
    Text m_CoudowntText;
    Text m_toggleXinText, m_toggleSaiText, m_toggleXueText;

    /// <summary>
    /// Guards AwakeInit so registration and lookups happen once, even though both InitData and
    /// Start call it.
    /// </summary>
    private bool hadInit;

    /// <summary>
    /// Set true by SingleHorseInfo1 when the horse data arrives; DeleteHorseInfoWindows closes the
    /// window if it is still false two seconds after Start.
    /// </summary>
    bool WangLuo;

    /// <summary>
    /// Countdown started by ShowDisplay. It is stopped when ShowDisplay redraws, and when the
    /// window closes while the countdown label is active.
    /// </summary>
    CountDownManager m_CountBuffTime;

    public HorseInfoWindows()
    {
    }

    /// <summary>
    /// Does the one-time setup: registers the server-reply handlers, wires the tabs, caches the
    /// panel transforms, hides the top bar and main bg until data arrives, then wires the buttons.
    /// InitData may run before Start, so it calls this itself to have m_CoudowntText ready.
    /// </summary>
    private void AwakeInit()
    {
        if (hadInit)
            return;
        hadInit = true;
        // Each registerOut names a public method of this class, so the string must match the
        // method name exactly; OnDestroy removes them all with deregisterOut.
        Event.registerOut("onReqPublishBusinessHorse", this, "onReqPublishBusinessHorse");
        Event.registerOut("onReqRemoveBusinessHorse", this, "onReqRemoveBusinessHorse");
        Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");
        Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");
        Event.registerOut("onReqRemoveProcreateHorse", this, "onReqRemoveProcreateHorse");
        Event.registerOut("onReqProcreateHorse", this, "onReqProcreateHorse");
        Event.registerOut("onServerCode12", this, "onServerCode12");
        Event.registerOut("onGeneCode", this, "onGeneCode");
        Event.registerOut("SingleHorseInfo1", this, "SingleHorseInfo1");

        m_gos = transform.Find("bg/info/toggleAll").GetComponentsInChildren<Toggle>();
        m_gos[0].onValueChanged.AddListener(toggleXin);
        m_gos[1].onValueChanged.AddListener(toggleSai);
        m_gos[2].onValueChanged.AddListener(toggleXue);

        m_toggleXinText = m_gos[0].transform.Find("Text").GetComponent<Text>();
        m_toggleSaiText = m_gos[1].transform.Find("Text").GetComponent<Text>();
        m_toggleXueText = m_gos[2].transform.Find("Text").GetComponent<Text>();

        m_xinxin = transform.Find("bg/info/xinXi");
        m_saiScroll = transform.Find("bg/info/saiScroll");
        m_Image = transform.Find("bg/info/Image");
        m_xueyuan = transform.Find("bg/info/xueYuan");
        m_xinxin.gameObject.SetActive(true);

        m_CoudowntText = transform.Find("Image/countdown").GetComponent<Text>();
        // Image and bg stay hidden until SingleHorseInfo1 shows them, so the window displays
        // nothing before the reply is drawn.
        transform.Find("Image").gameObject.SetActive(false);
        transform.Find("bg").gameObject.SetActive(false);

        InitBtnEvent();
    }

    /// <summary>
    /// Binds every action button to ButtonGou with a fixed code: 1 buy, 2 breed, 3 race, 4 feed, 5
    /// sell, 6 delist. These codes must stay in step with the cases in ButtonGou.
    /// </summary>
    private void InitBtnEvent()
    {
        Button btnGoBack = transform.Find("Image/return").GetComponent<Button>();
        btnGoBack.onClick.AddListener(CloseWin);

        //购买按钮
        GameObject obj = transform.Find("bg/buttonGou").gameObject;
        EventTriggerListener.Get(obj, 1).onClickInt += delegate (GameObject go, int type)
        {
            ButtonGou(type);
        };

      // Both branches bind the same codes. They differ only for the race button: outside hotfix
      // mode it passes 3 in an object array through onClickParams, and the value is cast back to
      // Int32 before calling ButtonGou.
      if ( GameRunningManager.Instance.isHotFix)
        {
            //赛马
            obj = transform.Find("bg/xxGrid/saima").gameObject;
            EventTriggerListener.Get(obj, 3).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
            //喂养按钮
            obj = transform.Find("bg/xxGrid/xilian").gameObject;
            EventTriggerListener.Get(obj, 4).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
            //繁殖
            obj = transform.Find("bg/xxGrid/fanzhi").gameObject;
            EventTriggerListener.Get(obj, 2).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
            //出售
            obj = transform.Find("bg/xxGrid/chushou").gameObject;
            EventTriggerListener.Get(obj, 5).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
            // 下架
            obj = transform.Find("bg/xxGrid/xiajia").gameObject;
            EventTriggerListener.Get(obj, 6).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
        }
        else
        {
            //赛马
            obj = transform.Find("bg/xxGrid/saima").gameObject;
            EventTriggerListener.Getobject(obj, new object[] { 3 }).onClickParams += delegate (GameObject go, object[] type)
            {
                 ButtonGou((Int32)type[0]);
            };
            //喂养按钮
            obj = transform.Find("bg/xxGrid/xilian").gameObject;
            EventTriggerListener.Get(obj, 4).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
            //繁殖
            obj = transform.Find("bg/xxGrid/fanzhi").gameObject;
            EventTriggerListener.Get(obj, 2).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
            //出售
            obj = transform.Find("bg/xxGrid/chushou").gameObject;
            EventTriggerListener.Get(obj, 5).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
            // 下架
            obj = transform.Find("bg/xxGrid/xiajia").gameObject;
            EventTriggerListener.Get(obj, 6).onClickInt += delegate (GameObject go, int type)
            {
                ButtonGou(type);
            };
        }
    }

    /// <summary>
    /// Removes every KBEngine out-event handler this window registered, so replies after
    /// destruction no longer reach it.
    /// </summary>
    private void OnDestroy()
    {
        Event.deregisterOut(this);
    }

    // Use this for initialization
    private new void Start()
    {
        // AwakeInit must run before GetSeleteData sends the request. The two-second timer then
        // closes the window unless SingleHorseInfo1 has set WangLuo in the meantime.
        base.Start();
        AwakeInit();
        GetSeleteData();
        Invoke("DeleteHorseInfoWindows", 2f);
        WangLuo = false;
    }

    void DeleteHorseInfoWindows()
    {
        if (WangLuo == false)
        {
            CloseWin();
        }
    }

    /// <summary>
    /// 向服务端获取数据
    /// </summary>
    private void GetSeleteData()
    {
        /*            1 为交易所跳转   2为个人信息  3, 为境内 4 为繁殖  */
        if (m_type == (int)TargetPanelName.马市)
        {
            // Types 1, 3 and 4 each send their own request with the horse id. 其他 sends no request
            // here.
            Event.fireIn("reqGetSingleTradeHorseInfo", m_horseUId, 1);
        }
        else if (m_type == (int)TargetPanelName.遍历其他)
        {
            Event.fireIn("reqGetSingleBusinessHorseInfo", m_horseUId, 1);
        }
        else if (m_type == (int)TargetPanelName.繁殖)
        {
            Event.fireIn("reqGetSingleProcreateHorseInfo", m_horseUId, 1);
        }
    }

    /// <summary>
    /// Reply handler for the data request: it marks the reply as received and stores the data. It
    /// shows bg before drawing, because ShowDisplay checks bg/xxGrid's activeInHierarchy, which
    /// stays false while bg is hidden.
    /// </summary>
    public void SingleHorseInfo1(int type, HorseData horseData)
    {
        WangLuo = true;
        m_SeleteData = horseData;
        transform.Find("Image").gameObject.SetActive(true);
        transform.Find("bg").gameObject.SetActive(true);
        ShowDisplay();
        XinXiDisplay();
        SaiScrollDisplay();
        XueYuanDisplay();
    }

    //没有权限查看
    public void onServerCode12(UInt64 arg2)
    {
        // Closes straight away when this server code arrives; the argument isn't read.
        CloseWin();
    }

    /// <summary>
    /// 初始化数据战绩数据
    /// </summary>
    public void InitData(UInt64 horseid, int type)
    {
        // Sets which parts are visible: the buy button for 马市 and 繁殖, the own-horse action grid
        // for 遍历其他, and the countdown for every type except 其他. AwakeInit comes first because this
        // can run before Start, while m_CoudowntText is still unset.
        AwakeInit();
        m_horseUId = horseid;
        m_type = type;
        transform.Find("bg/buttonGou").gameObject.SetActive(type == (int)TargetPanelName.马市 || type == (int)TargetPanelName.繁殖 ? true : false);
        transform.Find("bg/xxGrid").gameObject.SetActive(type == (int)TargetPanelName.遍历其他 ? true : false);
        m_CoudowntText.gameObject.SetActive(type != (int)TargetPanelName.其他 ? true: false);
    }

    //信息
    public void toggleXin(bool _obj)
    {
        // Each tab handler shows or hides its own panel using the toggle value. It paints its own
        // label brown and the other two white, for both text and outline.
        m_xinxin.gameObject.SetActive(_obj);
        m_toggleXinText.color = GameFunc.BrownColor;
        m_toggleXinText.GetComponent<Outline>().effectColor = GameFunc.BrownColor;

        m_toggleSaiText.color = Color.white;
        m_toggleSaiText.GetComponent<Outline>().effectColor = Color.white;
        m_toggleXueText.color = Color.white;
        m_toggleXueText.GetComponent<Outline>().effectColor = Color.white;
    }

    //赛
    public void toggleSai(bool _obj)
    {
        m_saiScroll.gameObject.SetActive(_obj);
        // The race tab also drives bg/info/Image together with the record scroll.
        m_Image.gameObject.SetActive(_obj);

        m_toggleXinText.color = Color.white;
        m_toggleXinText.GetComponent<Outline>().effectColor = Color.white;
        m_toggleSaiText.color = GameFunc.BrownColor;
        m_toggleSaiText.GetComponent<Outline>().effectColor = GameFunc.BrownColor;
        m_toggleXueText.color = Color.white;
        m_toggleXueText.GetComponent<Outline>().effectColor = Color.white;
    }

    //学
    public void toggleXue(bool _obj)
    {
        m_xueyuan.gameObject.SetActive(_obj);

        m_toggleXinText.color = Color.white;
        m_toggleXinText.GetComponent<Outline>().effectColor = Color.white;
        m_toggleSaiText.color = Color.white;
        m_toggleSaiText.GetComponent<Outline>().effectColor = Color.white;
        m_toggleXueText.color = GameFunc.BrownColor;
        m_toggleXueText.GetComponent<Outline>().effectColor = GameFunc.BrownColor;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void CloseWin()
    {
        // The countdown is unregistered only when its label is active and a countdown exists.
        // ShowDisplay already stops any earlier countdown before it may hide the label.
        base.CloseWin();
        if (m_CoudowntText.IsActive() && m_CountBuffTime != null)
        {
            this.m_CountBuffTime.UnRegisterTriggerTime();
        }
    }

    /// <summary>
    /// 打开Layout菜单
    /// </summary>
    public void OpenParent(GameObject _obj)
    {
        // Opens a fresh copy of this window under the HorseInfoParent key; the _obj argument isn't
        // read.
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows), OpenWinCallBack, "HorseInfoParent");
    }

    private void OpenWinCallBack(WindowsBase _win)
    {
        HorseInfoWindows win = _win as HorseInfoWindows;
        // Passes the fixed id 1001 with type 其他, so the new window sends no request and shows no
        // countdown.
        win.InitData(1001ul, (int)TargetPanelName.其他);
    }

    //基本的显示
    private void ShowDisplay()
    {
        #region 倒计时
        // Spaces and colons in ptime become dashes, so one split on '-' gives year, month, day,
        // hour, minute and second in order. Fewer than six fields skips the countdown.
        string l_ptimeStr = m_SeleteData.ptime;
        l_ptimeStr = l_ptimeStr.Replace(" ", "-");
        l_ptimeStr = l_ptimeStr.Replace(":", "-");
        List<int> time = GameFunc.getIntListWithChar(l_ptimeStr, "-");
        // A redraw (onGeneCode) stops the countdown it started before.
        if (m_CountBuffTime != null)
            m_CountBuffTime.UnRegisterTriggerTime();
        // For any type except 遍历其他, the countdown runs whenever the label is active. For 遍历其他 it
        // runs only while the horse is listed (cstate == 1 or isshangjia == 1). Otherwise the
        // label is hidden.
        if (m_type != (int)TargetPanelName.遍历其他)
        {
            if (m_CoudowntText.IsActive() && time.Count >= 6)
            {
                DateTime mDatetime = new DateTime(time[0], time[1], time[2], time[3], time[4], time[5]); //开始时间
                DateTime tDatetime = DateTime.Now;
                TimeSpan tTimeSpan = new TimeSpan(tDatetime.Ticks);
                TimeSpan mTimeSpan = new TimeSpan(mDatetime.Ticks);
                // Duration makes the elapsed time positive, whichever of now and the start time is
                // later.
                TimeSpan dTimeSpan = tTimeSpan.Subtract(mTimeSpan).Duration();
                Image timeJin = transform.Find("Image/countdown/timeJin").GetComponent<Image>();

                // Remaining seconds are backtime minus elapsed. Example: backtime 7200 with 1800 s
                // elapsed gives 5400. That is above 60, so a countdown in TimeFormat.H_M starts
                // with interval 1f, and the bar fills to 5400/7200 = 0.75.
                int substractSeconds = (int)((int)m_SeleteData.backtime - dTimeSpan.TotalSeconds);
                if (substractSeconds > 60)
                {
                    m_CountBuffTime = new CountDownManager(substractSeconds, m_CoudowntText, TimeFormat.H_M, CoutTomeCall, 0);
                    m_CountBuffTime.RegisterTriggerTime(1f);
                    timeJin.fillAmount = substractSeconds / (float)m_SeleteData.backtime;
                }
                else
                {
                    // At 60 seconds or less, including negative values once time has run out, no
                    // countdown starts. The label is fixed at the one-minute text and the bar
                    // shows a 0.05 sliver.
                    m_CoudowntText.text = "0时1分";
                    timeJin.fillAmount = 0.05f;
                }
            }
            else
            {
                m_CoudowntText.gameObject.SetActive(false);
            }
        }
        else
        {
            if (m_CoudowntText.IsActive() && time.Count >= 6
                && (m_SeleteData.cstate == 1 || m_SeleteData.isshangjia == 1))
            {
                DateTime mDatetime = new DateTime(time[0], time[1], time[2], time[3], time[4], time[5]); //开始时间
                DateTime tDatetime = DateTime.Now;
                TimeSpan tTimeSpan = new TimeSpan(tDatetime.Ticks);
                TimeSpan mTimeSpan = new TimeSpan(mDatetime.Ticks);
                TimeSpan dTimeSpan = tTimeSpan.Subtract(mTimeSpan).Duration();
                Image timeJin = transform.Find("Image/countdown/timeJin").GetComponent<Image>();

                // Same calculation as the branch above; a change to one should be made to both.
                int substractSeconds = (int)((int)m_SeleteData.backtime - dTimeSpan.TotalSeconds);
                if (substractSeconds > 60)
                {
                    m_CountBuffTime = new CountDownManager(substractSeconds, m_CoudowntText, TimeFormat.H_M, CoutTomeCall, 0);
                    m_CountBuffTime.RegisterTriggerTime(1f);
                    timeJin.fillAmount = substractSeconds / (float)m_SeleteData.backtime;
                }
                else
                {
                    m_CoudowntText.text = "0时1分";
                    timeJin.fillAmount = 0.05f;
                }
            }
            else
            {
                m_CoudowntText.gameObject.SetActive(false);
            }
        }
        #endregion

        //编号
        Text bianhao = transform.Find("bg/show/bianhao").GetComponent<Text>();
        bianhao.text = m_SeleteData.hid;
        //血统
        Text name = transform.Find("bg/show/dk/name").GetComponent<Text>();
        // The lineage line is race, a middle dot, then the generation count followed by 代.
        name.text = m_SeleteData.race + "·" + m_SeleteData.severalGenerations + "代";
        //赏
        Text shangs = transform.Find("bg/show/dk/shangs").GetComponent<Text>();
        shangs.text = m_SeleteData.grade.ToString();
        //性别
        Image xinbie = transform.Find("bg/show/dk/xinbie").GetComponent<Image>();
        //等级
        Image dengji = transform.Find("bg/show/dengji").GetComponent<Image>();
        // In hotfix mode, sprites load through SetSpriteByName callbacks and may be assigned after
        // this method returns. Otherwise they are taken at once from Texture2D/Common.
        if (GameRunningManager.Instance.isHotFix)
        {
            // sex 2 picks ui_co_fu; any other value picks ui_co_mu.
            GameFunc.SetSpriteByName(m_SeleteData.sex == 2 ? "ui_co_fu" : "ui_co_mu", (curSprite) =>
            {
                xinbie.sprite = curSprite;
            });
            string typeName = GameFunc.GetHorseTypeImageName(m_SeleteData.horseType, m_SeleteData.sex);
            GameFunc.SetSpriteByName(typeName, (sp) =>
            {
                dengji.sprite = sp;
            });
        }
        else
        {
            dengji.sprite = GameFunc.GetHorseTypeImage(m_SeleteData.horseType, m_SeleteData.sex);
            //性别
            xinbie.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", m_SeleteData.sex == 2 ? "ui_co_fu" : "ui_co_mu");
        }
        //文本
        Text banding = transform.Find("bg/show/dengji/Text").GetComponent<Text>();
        banding.text = GameFunc.GetHorseTypeString(m_SeleteData.horseType, m_SeleteData.sex);
        //等级
        Text fen = transform.Find("bg/show/dengji/fen").GetComponent<Text>();
        fen.text = m_SeleteData.horseType.ToString();
        //价格
        Text jiage = transform.Find("bg/buttonGou/number").GetComponent<Text>();
        jiage.text = m_SeleteData.price.ToString();

        // bg/xxGrid is active only for 遍历其他 (see InitData) and only after bg is shown. Sell
        // appears when the horse is neither on the market nor listed for breeding; delist appears
        // when either flag is set.
        if (transform.Find("bg/xxGrid").gameObject.activeInHierarchy) //如果为马市交易的时候
        {
            transform.Find("bg/xxGrid/chushou").gameObject.SetActive(m_SeleteData.isshangjia == 0 && m_SeleteData.cstate == 0 ? true : false);
            transform.Find("bg/xxGrid/xiajia").gameObject.SetActive(m_SeleteData.isshangjia == 0 && m_SeleteData.cstate == 0 ? false : true);
        }

        // The race button's visibility comes from the global m_IsHorseRacing flag. It is set for
        // every type, even while xxGrid is hidden.
        transform.Find("bg/xxGrid/saima").gameObject.SetActive(GameRunningManager.Instance.m_IsHorseRacing);

        Transform rawImageTransform = transform.Find("bg/show/RawImage");
        // The horse's 3D model renders into the RawImage through the HorseTextureRotate instance
        // fetched for that transform.
        HorseTextureRotate m_MyHorseTextureRotate = HorseTextureRotate.GetInstance(rawImageTransform);
        m_MyHorseTextureRotate.Show3DModel(m_SeleteData, isyouzai: false, qieHuan: true);
    }

    //回调函数
    public void CoutTomeCall()
    {
        // Callback handed to CountDownManager in ShowDisplay; it hides the countdown label and the
        // buy button.
        m_CoudowntText.gameObject.SetActive(false);
        transform.Find("bg/buttonGou").gameObject.SetActive(false);
    }

    //信息界面的显示
    private void XinXiDisplay()
    {
        // Loads the gene, attribute and starting-horse tables. The gene ids, confid and talent
        // used below index these dictionaries directly, so each one must be a key in its table.
        Dictionary<int, D_gene> D_geneDate = UserDataJSONManager.GetManager().LoadJsonD_gene();
        Dictionary<int, D_attribute> D_atttributeDate = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        Dictionary<string, d_init_horses> D_horsesDate = UserDataJSONManager.GetManager().LoadJsond_init_horses();

        Transform XinXi = transform.Find("bg/info/xinXi");
        //繁育
        if (m_SeleteData.sex == 2)
        {
            XinXi.Find("fynum").gameObject.SetActive(false);
        }
        else
        {
            Text num = XinXi.Find("fynum/number").GetComponent<Text>();
            // The row key joins sex and generation as text: sex 1 and generation 3 give "13". The
            // label shows brcount over that row's prcreatecount. For sex 2 the whole row is hidden
            // instead.
            string tIndex = m_SeleteData.sex.ToString() + m_SeleteData.severalGenerations.ToString();
            num.text = m_SeleteData.brcount + "/" + D_horsesDate[tIndex].prcreatecount;
        }


        //休息
        Text xiuxi = XinXi.Find("xiuxi/number").GetComponent<Text>();
        //休息时间 下线时间到现在的时间间隔
        if (m_SeleteData.rstate == 0)
        {
            // With rstate 0, restTime is shown in hours by dividing by 3600.
            xiuxi.text = (m_SeleteData.restTime / 3600).ToString() + "h";
            xiuxi.color = Color.white;
        }
        else
        {
            // Appending "" turns procreate_time into a string. It is empty only when
            // procreate_time is null or already empty, and then restTime is shown plainly with one
            // decimal.
            string l_procreateStr = m_SeleteData.procreate_time + "";
            if (l_procreateStr == string.Empty)
            {
                xiuxi.text = (m_SeleteData.restTime / 3600).ToString("f1") + "h";
                xiuxi.color = Color.white;
            }
            else
            {
                TimeSpan topLimitTime = GameFunc.CoutTimeNumber(l_procreateStr);
                // restTime is in seconds, as in the branches above; the elapsed time since
                // procreate_time is subtracted. The result is shown in hours and never goes below
                // 0.1h.
                int substractSeconds = (int)((int)m_SeleteData.restTime - topLimitTime.TotalSeconds);
                // Example: restTime 7200 with 3600 s since procreate_time leaves 3600 s, shown in
                // green as 1.0h. With 7500 s elapsed it leaves −300 s, which is clamped to 0.1h.
                float restHours = 0.1f;
                restHours = (substractSeconds / 3600f);
                xiuxi.color = Color.green;
                if (restHours <= 0.1f)
                {
                    restHours = 0.1f;
                }
                xiuxi.text = restHours.ToString("f1") + "h";
            }
        }

        Transform jiyingClone = XinXi.Find("jiyingClone");
        Transform jiyingGrid = XinXi.Find("jiyingGrid");
        Transform loneGo = null;
        // Clears gene icons from an earlier draw, since onGeneCode redraws this tab. Unity defers
        // Destroy to the end of the frame, after the new icons are added.
        for (int i = jiyingGrid.childCount - 1; i >= 0; i--)
        {
            GameObject childObj = jiyingGrid.GetChild(i).gameObject;
            Destroy(childObj);
        }
        // gene is stripped of braces and single quotes, then split on commas. For example,
        // {'3','7'} becomes 3,7, giving the ids 3 and 7.
        string tgeneStr = m_SeleteData.gene;
        tgeneStr = tgeneStr.Replace("{", string.Empty);
        tgeneStr = tgeneStr.Replace("}", string.Empty);
        tgeneStr = tgeneStr.Replace("'", string.Empty);
        List<int> jieyIds = GameFunc.getIntListWithChar(tgeneStr, ",");
        // Five bonus shares, one per stat slot: 0 tili, 1 chongci, 2 zhuangtai, 3 baofa, 4 jiqiao
        // (iniski). Genes add to slot genre − 1, so a gene's genre must be 1 to 5.
        double[] Percentage = new double[] { 0, 0, 0, 0, 0 };
        for (int i = 0; i < jieyIds.Count; i++)
        {
            // Each id gets a clone of the hidden jiyingClone template, named by the id, with its
            // icon and a tooltip built from the gene's name and introduce text.
            loneGo = Instantiate<Transform>(jiyingClone, jiyingGrid);
            loneGo.gameObject.SetActive(true);
            loneGo.name = jieyIds[i].ToString();
            //Image基因
            Image jiying = loneGo.GetComponent<Image>();
            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetSpriteByName("ui_co_gene_" + jieyIds[i], (sp) =>
                {
                    jiying.sprite = sp;
                });
            }
            else
            {
                jiying.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + jieyIds[i]);
            }

            //提示
            ToolTipsItem tips = loneGo.GetComponent<ToolTipsItem>();
            // Instantiate copies the template's components, so a ToolTipsItem is added only when
            // the clone lacks one.
            if (tips == null)
            {
                tips = loneGo.gameObject.AddComponent<ToolTipsItem>();
            }
            tips.m_BiaoTi = D_geneDate[jieyIds[i]].name;
            tips.m_NeiRong = D_geneDate[jieyIds[i]].introduce;
            // Percentage1 is a whole percent: a value of 15 adds 0.15 to its slot. Genes of the
            // same genre add up.
            Percentage[D_geneDate[jieyIds[i]].genre - 1] += D_geneDate[jieyIds[i]].Percentage1 / 100d;
        }

        // confid picks an attribute row whose talent is itself a gene id. The talent's share goes
        // into slot genre − 6, so talent genres must be 6 to 10.
        int confid = (int)m_SeleteData.confid;
        //学童
        Image xuetong = XinXi.Find("xuetong/Image").GetComponent<Image>();
        if (GameRunningManager.Instance.isHotFix)
        {
            GameFunc.SetSpriteByName("ui_co_gene_" + D_atttributeDate[confid].talent, (sp) =>
            {
                xuetong.sprite = sp;
            });
        }
        else
        {
            xuetong.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + D_atttributeDate[confid].talent);
        }
        //提示
        ToolTipsItem tips1 = XinXi.Find("xuetong/Image").GetComponent<ToolTipsItem>();
        if (tips1 == null)
        {
            tips1 = XinXi.Find("xuetong/Image").gameObject.AddComponent<ToolTipsItem>();
        }
        tips1.m_BiaoTi = D_geneDate[D_atttributeDate[confid].talent].name;
        tips1.m_NeiRong = D_geneDate[D_atttributeDate[confid].talent].introduce;
        Percentage[D_geneDate[D_atttributeDate[confid].talent].genre - 6] += D_geneDate[D_atttributeDate[confid].talent].Percentage1 / 100d;

		Text tili = XinXi.Find("tili/number").GetComponent<Text>();
        tili.text = m_SeleteData.horseAllInfo.tili.ToString();
        // Each stat row shows the base value, and the add label shows the bonus ceil(share ×
        // value). Example: tili 200 with a share of 0.15 gives 30, formatted through
        // L_XinXiNumber. A bonus of 0 leaves the add label empty.
        string talent1 = Math.Ceiling(Convert.ToDecimal(Percentage[0] * m_SeleteData.horseAllInfo.tili)).ToString();
        Text tili_num = XinXi.Find("tili/add").GetComponent<Text>();
        if (talent1 == "0")
        {
            tili_num.text = string.Empty;
        }
        else
        {
            string blueString = string.Format(LocalizationManager.GetValue("L_XinXiNumber"), talent1);
            tili_num.text = blueString;
        }

        Text zhuangtai = XinXi.Find("zhuangtai/number").GetComponent<Text>();
        zhuangtai.text = m_SeleteData.horseAllInfo.zhuangtai.ToString();
        // Slots are not used in row order here: zhuangtai reads slot 2, while chongci below reads
        // slot 1.
        talent1 = Math.Ceiling(Convert.ToDecimal(Percentage[2] * m_SeleteData.horseAllInfo.zhuangtai)).ToString();
        Text zhuangtai_num = XinXi.Find("zhuangtai/add").GetComponent<Text>();
        if (talent1 == "0")
        {
            zhuangtai_num.text = string.Empty;
        }
        else
        {
            string blueString = string.Format(LocalizationManager.GetValue("L_XinXiNumber"), talent1);
            zhuangtai_num.text = blueString;
        }

        Text chongci = XinXi.Find("chongci/number").GetComponent<Text>();
        chongci.text = m_SeleteData.horseAllInfo.chongci.ToString();
        talent1 = Math.Ceiling(Convert.ToDecimal(Percentage[1] * m_SeleteData.horseAllInfo.chongci)).ToString();
        Text chongci_num = XinXi.Find("chongci/add").GetComponent<Text>();
        if (talent1 == "0")
        {
            chongci_num.text = string.Empty;
        }
        else
        {
            string blueString = string.Format(LocalizationManager.GetValue("L_XinXiNumber"), talent1);
            chongci_num.text = blueString;
        }

        Text jiqiao = XinXi.Find("jiqiao/number").GetComponent<Text>();
        jiqiao.text = m_SeleteData.horseAllInfo.iniski.ToString();
        talent1 = Math.Ceiling(Convert.ToDecimal(Percentage[4] * m_SeleteData.horseAllInfo.iniski)).ToString();
        Text jiqiao_num = XinXi.Find("jiqiao/add").GetComponent<Text>();
        if (talent1 == "0")
        {
            jiqiao_num.text = string.Empty;
        }
        else
        {
            string blueString = string.Format(LocalizationManager.GetValue("L_XinXiNumber"), talent1);
            jiqiao_num.text = blueString;
        }

        Text baofa = XinXi.Find("baofa/number").GetComponent<Text>();
        baofa.text = m_SeleteData.horseAllInfo.baofa.ToString();
        talent1 = Math.Ceiling(Convert.ToDecimal(Percentage[3] * m_SeleteData.horseAllInfo.baofa)).ToString();
        Text baofa_num = XinXi.Find("baofa/add").GetComponent<Text>();
        if (talent1 == "0")
        {
            baofa_num.text = string.Empty;
        }
        else
        {
            string blueString = string.Format(LocalizationManager.GetValue("L_XinXiNumber"), talent1);
            baofa_num.text = blueString;
        }

    }

    //战绩展示
    private void SaiScrollDisplay()
    {
        List<GameRecordData> RecordData = m_SeleteData.horseAllInfo.gameRecordDatas;
        Transform saiScroll = transform.Find("bg/info/saiScroll");
        Transform clone_go = saiScroll.Find("clone");
        Transform grid_go = saiScroll.Find("grid");
        Transform loneGo = null;
        // One row per race record, cloned from the hidden template, named by its index and showing
        // the record's time and rank.
        for (int i = 0; i < RecordData.Count; i++)
        {
            loneGo = Instantiate<Transform>(clone_go, grid_go);
            loneGo.gameObject.SetActive(true);
            loneGo.name = i.ToString();
            loneGo.Find("time").GetComponent<Text>().text = RecordData[i].RecordTime;
            loneGo.Find("rank").GetComponent<Text>().text = RecordData[i].ranking.ToString();
            loneGo.Find("time").GetComponent<Text>().text = RecordData[i].RecordTime;
        }
    }

    //血缘
    private void XueYuanDisplay()
    {
        List<ConsanguinityData> ConsanguinityDate = m_SeleteData.horseAllInfo.consanguinityDatas;
        Dictionary<int, D_attribute> D_atttributeDate = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        Transform xueyuan = transform.Find("bg/info/xueYuan");
        // An empty father hid shows the 'wu' placeholder and hides both parent slots. The mother
        // is read only when a father exists, and both names come from the attribute table's race
        // (by confid) plus generation and 代.
        if (m_SeleteData.fhorseid.hid == string.Empty)//无
        {
            xueyuan.Find("wu").gameObject.SetActive(true);
            xueyuan.Find("fu").gameObject.SetActive(false);
            xueyuan.Find("mu").gameObject.SetActive(false);
        }
        else
        {
            //父
            Text fu = xueyuan.Find("fu/name").GetComponent<Text>();
            fu.text = D_atttributeDate[(int)m_SeleteData.fhorseid.confid].race + " " + m_SeleteData.fhorseid.generation + "代";
            Text mu = xueyuan.Find("mu/name").GetComponent<Text>();
            mu.text = D_atttributeDate[(int)m_SeleteData.mhorseid.confid].race + " " + m_SeleteData.mhorseid.generation + "代";
        }

        Transform ziScroll = xueyuan.Find("ziScroll/clone");
        Transform grid = xueyuan.Find("ziScroll/grid");
        Transform loneGo = null;
        // Adds one row per entry of consanguinityDatas, cloned from the ziScroll template and
        // named by index.
        for (int i = 0; i < ConsanguinityDate.Count; i++)
        {
            loneGo = Instantiate<Transform>(ziScroll, grid);
            loneGo.gameObject.SetActive(true);
            loneGo.name = i.ToString();
            // Each row reads like the parents above, race then generation, e.g. "阿拉伯马 2代".
            StringBuilder tStrBuilder = new StringBuilder(ConsanguinityDate[i].race).Append(" ").Append(ConsanguinityDate[i].severalGenerations).Append("代");
            loneGo.Find("name").GetComponent<Text>().text = tStrBuilder.ToString();
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void ButtonGou(int type)
    {
        // Handles the codes bound in InitBtnEvent. Each failed check shows a tip and returns
        // without opening anything.
        switch (type)
        {
            //购买
            case 1:
                {
                    // Buying is handled only for 马市 and 繁殖, and a horse found in the player's own
                    // m_MeHorseData is refused. In 繁殖 a resting horse is also refused, and the
                    // breeding selection opens in mode 1 instead of the buy window.
                    if (m_type == (int)TargetPanelName.马市)
                    {
                        if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(m_horseUId))
                        {
                            NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
                            return;
                        }
                        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBuy", typeof(HorseBuyWindows), OpenWinCallBackBuy, "HorseBuy");
                    }
                    else if (m_type == (int)TargetPanelName.繁殖)
                    {
                        if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(m_horseUId))
                        {
                            NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
                            return;
                        }
                        if (m_SeleteData.rstate == 1)
                        {
                            NoticeManager.Instance.ShowTipsNotice("休息状态中，无法繁殖！");
                            return;
                        }
                        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingSelection", typeof(HorseBreedingSelectionWindows), OpenWinCallHorseBreedingSelection1, "HorseBreedingSelection");
                    }

                }
                break;
            //繁殖
            case 2:
                {
                    // Breeding one's own horse is blocked when the m_IsFanZhi flag is off, when
                    // the horse is listed on the market or for breeding, or when it is resting.
                    // Otherwise mode 0 goes to the selection window.
                    if (!GameRunningManager.Instance.m_IsFanZhi)
                    {
                        NoticeManager.Instance.ShowTipsNotice("敬请期待");
                        return;
                    }
                    if (m_SeleteData.isshangjia == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("马市上架中，无法繁殖！");
                        return;
                    }
                    if (m_SeleteData.cstate == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("繁殖上架中，无法繁殖！");
                        return;
                    }
                    if (m_SeleteData.rstate == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("休息状态中，无法繁殖！");
                        return;
                    }
                    WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingSelection", typeof(HorseBreedingSelectionWindows), OpenWinCallHorseBreedingSelection0, "HorseBreedingSelection");
                }

                break;
            //赛
            case 3:
                {
                    // Racing always shows the coming-soon tip.
                    NoticeManager.Instance.ShowTipsNotice("敬请期待");
                }
                break;
            //喂养
            case 4:
                {
                    // Feeding is refused for sex 1 and for a horse with either listing flag set.
                    // Otherwise the attribute window receives the whole m_SeleteData.
                    if (m_SeleteData.sex == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("母马无法喂养！");
                        return;
                    }
                    if (m_SeleteData.isshangjia == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("马市上架中，无法喂养！");
                        return;
                    }
                    if (m_SeleteData.cstate == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("繁殖上架中，无法喂养！");
                        return;
                    }
                    WindowsManager.getManager().openWindows("UI/HorseInfo/HorseAttribute", typeof(HorseAttributeWindows), OpenWinCallBackAttribute, "HorseAttribute");
                }

                break;
            //出售
            case 5:
                {
                    //出售
                    HorseData mHorseData = HorseMarketDataManager.Instance.m_MeHorseData[m_horseUId];
                    // Sell reads the player's own entry from m_MeHorseData, so m_horseUId must be
                    // a key there. That entry's isTrade and rstate decide the outcome, not those
                    // of m_SeleteData.
                    if (mHorseData.isTrade == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("不可交易！");
                        return;
                    }
                    if (mHorseData.rstate == 1)
                    {
                        NoticeManager.Instance.ShowTipsNotice("休息状态中，无法上架！");
                        return;
                    }
                    WindowsManager.getManager().openWindows("UI/HorseInfo/HorseSell", typeof(HorseSellWindows), OpenWinCallBackHorseSell, "HorseSell");
                }

                break;
            //下架
            case 6:
                {
                    //下架
                    if (m_SeleteData.isshangjia == 1)
                    {
                        // Delisting fires one remove request for each listing flag that is set, so
                        // both fire if both are set. The window then closes without waiting for
                        // the replies.
                        Event.fireIn("reqRemoveBusinessHorse", m_horseUId);
                    }
                    if (m_SeleteData.cstate == 1)
                    {
                        Event.fireIn("reqRemoveProcreateHorse", m_horseUId);
                    }
                    CloseWin();

                }
                break;
            default:
                break;
        }
    }
    private void OpenWinCallBackBuy(WindowsBase _win)
    {
        HorseBuyWindows win = _win as HorseBuyWindows;
        // Each child-window callback hands over m_horseUId. The breeding-selection ones also close
        // this window once the new window is set up.
        win.InitData(m_horseUId);
    }
    private void OpenWinCallBackHorseSell(WindowsBase _win)
    {
        HorseSellWindows win = _win as HorseSellWindows;
        win.InitData(m_horseUId);
    }

    private void OpenWinCallBackSelect(WindowsBase _win)
    {
        HorseselectWindows win = _win as HorseselectWindows;
        win.InitData(m_horseUId);
    }
    private void OpenWinCallHorseBreedingSelection0(WindowsBase _win)
    {
        HorseBreedingSelectionWindows win = _win as HorseBreedingSelectionWindows;
        // Mode 0 comes from the breed button on an own horse; mode 1 comes from the buy button in
        // the 繁殖 market.
        win.InitData(m_horseUId, 0);
        CloseWin();
    }
    private void OpenWinCallHorseBreedingSelection1(WindowsBase _win)
    {
        HorseBreedingSelectionWindows win = _win as HorseBreedingSelectionWindows;
        win.InitData(m_horseUId, 1);
        CloseWin();
    }

    //发布马市马
    public void onReqPublishBusinessHorse(UInt64 arg1)
    {
        // Each server reply handler from here down closes the window; the id argument isn't read.
        CloseWin();
    }
    //下架马市交易
    public void onReqRemoveBusinessHorse(UInt64 arg1)
    {
        CloseWin();
    }
    //发布繁殖马
    public void onReqPublishProcreateHorse(UInt64 arg1)
    {
        CloseWin();
    }
    //下架繁殖马
    public void onReqRemoveProcreateHorse(UInt64 arg1)
    {
        CloseWin();
    }

    //购买马市马
    public void onReqBuyBusinessHorse(UInt64 arg1)
    {
        CloseWin();
    }

    //购买繁殖马匹
    public void onReqProcreateHorse(UInt64 horse)
    {
        CloseWin();
    }

    /// <summary>
    /// 属性打开回调
    /// </summary>
    /// <param name="_win"></param>
    private void OpenWinCallBackAttribute(WindowsBase _win)
    {
        HorseAttributeWindows win = _win as HorseAttributeWindows;
        // The attribute window receives the HorseData object itself, not the id.
        win.InitData(this.m_SeleteData);
    }

    //基因
    public void onGeneCode(HorseData horse)
    {
        // Redraws only the header and info tab with the new data. ShowDisplay stops the old
        // countdown and XinXiDisplay clears the old gene icons, so repeated calls don't stack
        // them. The race-record and lineage tabs keep their earlier content.
        m_SeleteData = horse;
        ShowDisplay();
        XinXiDisplay();
    }
}
