/*
 * Controls one expandable horse card in the player's stable list. GetInstance attaches the
 * component to a transform, or reuses the one already there, and runs Horse_init, which resolves
 * the child widgets and wires the header toggle, the portrait button and four shortcut buttons.
 * OpenHorseMessage switches the card between a tall layout with the shortcut row shown and a short
 * one with the row hidden, and swaps the arrow sprite to match. Sell, Breed and Sophistication
 * each look up the horse in HorseMarketDataManager by the id in horseUID.text. Each shows a notice
 * when the horse's status flags forbid the action; otherwise it opens a window whose callback
 * passes the id on.
 */
using UnityEngine;
using KBEngine;
using UnityEngine.UI;
using Common;


public class UIOneselfHorseModule : MonoBehaviour {
    //打开按钮
    private Button open_Button;//打开更多显示按钮
    private Image open_ButtonImage;
    private Button horse_HeadPortraitButton;                                  //按钮赛马个人头像详细信息

    public Image headPortrait_Image;           //头像
    public Text race_num;                      //次数
	public Text grade_Text;                    //评分
	public Text breedTime_Text;				   //繁殖日期
	public Transform biaoQian;
	public Text tiShi_Text;
	public Transform bukejiaoyi;               //不可交易
    public Text horseUID;                      //马匹id
    public Text hid;                           //马匹元数据id
    public Text horseType;                     //马匹品质
    public Image horseType_Image;              //马匹品质图片

    //快捷方式行为
    private RectTransform rect_tran;           //物体形状
    private Transform shortcut;                //快粗方式的transform
    private Transform racing_trans;
    private Button racing_Button;              //赛马按键
    private Button sophistication_Button;      //洗练按键
    private Button breed_Button;               //繁殖按键
    private Button sell_Button;                //出售
    public Text shangJia_Text;
    public Text breed_Text;
    public Text racing_Text;
    public Text sophistication_Text;

    //底色
    public Transform geneImage1;                 //黑色
    public Transform geneImage2;                 //白色
    public Transform geneImage3;                 //黄色
    public Transform geneImage4;                 //红色
    public Image background_image;              //背景图片
    public Image sex;                           //性别图片

	//价值类型
	public Transform priceGame;
	public Text priceText;

    //自己本身脚本
    private static UIOneselfHorseModule instance;

    //记录快捷方式的状态
    private bool on_off = true;
    //记录是是否被上架
    private bool shangJia = true;
    /// <summary>
    /// Set on the first Horse_init, so listeners are added only once even when GetInstance runs
    /// repeatedly on the same card.
    /// </summary>
    bool hadInit = false;
    
    /// <summary>
    /// The static instance field is overwritten on every call, so it refers only to the card
    /// fetched most recently.
    /// </summary>
    public static UIOneselfHorseModule GetInstance(Transform tran)
    {
        instance = tran.GetComponent<UIOneselfHorseModule>();
        if (null == instance)
        {
            instance = tran.gameObject.AddComponent<UIOneselfHorseModule>();
        }

        instance.Horse_init();

        return instance;
    }

    private void Horse_init()
    {
        if (hadInit)
        {
            return;
        }

        hadInit = true;
        //打开最外层显示信息
        open_Button = transform.Find("Open_Button").GetComponent<Button>();
        open_Button.onClick.AddListener(OpenHorseMessage);
        // Kept so that OpenHorseMessage can swap the arrow sprite on the toggle button.
        open_ButtonImage = open_Button.GetComponent<Image>();

        //框内外状态分别设置
        race_num = transform.Find("Race_num").GetComponent<Text>();
        grade_Text = transform.Find("Grade/Grade_Text").GetComponent<Text>();
		breedTime_Text = transform.Find("BreedTime/BreedTime_Text").GetComponent<Text>();
		biaoQian = transform.Find("BiaoQian");
		tiShi_Text = biaoQian.Find("TiShi_Text").GetComponent<Text>();
		bukejiaoyi = transform.Find ("BuKeJiaoYi");
        horseUID = transform.Find("HorseID").GetComponent<Text>();
        hid = transform.Find("hid").GetComponent<Text>();
        horseType = transform.Find("Horse_HeadPortrait/Type_Image/HorseType").GetComponent<Text>();
        headPortrait_Image = transform.Find("Horse_HeadPortrait/HeadPortrait_Image").GetComponent<Image>();
        horseType_Image = transform.Find("Horse_HeadPortrait/Type_Image").GetComponent<Image>();
        //预留给个人详细信息的按钮
        horse_HeadPortraitButton = transform.Find("Horse_HeadPortrait").GetComponent<Button>();
        horse_HeadPortraitButton.onClick.AddListener(Horse_Message);

        // Holds the card's height, which OpenHorseMessage toggles.
        rect_tran = this.gameObject.transform.GetComponent<RectTransform>();
        shortcut = transform.Find("Shortcut");
        // Same child as racing_Button, kept as a Transform so the racing button can be shown or
        // hidden as a whole according to GameRunningManager's m_IsHorseRacing flag.
        racing_trans = shortcut.transform.Find("Racing_Button");

        //快捷栏指示符
        racing_Button = shortcut.transform.Find("Racing_Button").GetComponent<Button>();
        racing_Button.onClick.AddListener(Racing);
        racing_Text = shortcut.Find("Racing_Button/Racing_Text").GetComponent<Text>();

        sophistication_Button = shortcut.transform.Find("Sophistication_Button").GetComponent<Button>();
        sophistication_Button.onClick.AddListener(Sophistication);
        sophistication_Text = shortcut.transform.Find("Sophistication_Button/Sophistication_Text").GetComponent<Text>();

        breed_Button = shortcut.transform.Find("Breed_Button").GetComponent<Button>();
        breed_Button.onClick.AddListener(Breed);
        breed_Text = shortcut.Find("Breed_Button/Breed_Text").GetComponent<Text>();

        sell_Button = shortcut.transform.Find("Sell_Button").GetComponent<Button>();
        sell_Button.onClick.AddListener(Sell);
        shangJia_Text = shortcut.transform.Find("Sell_Button/ShangJia_Text").GetComponent<Text>();

        //底色图片设置
        geneImage1 = transform.Find("GeneImage1");
        geneImage2 = transform.Find("GeneImage2");
        geneImage3 = transform.Find("GeneImage3");
        geneImage4 = transform.Find("GeneImage4");
        // The card's own Image component, not a child's.
        background_image = transform.GetComponent<Image>();
        sex = transform.Find("Sex").GetComponent<Image>();
        //赛马开关
        racing_trans.gameObject.SetActive(GameRunningManager.Instance.m_IsHorseRacing);

		//价值类型
		priceGame = transform.Find ("PriceGame");
		priceText = priceGame.Find ("PriceText").GetComponent<Text>();

    }
    /// <summary>
    /// 打开马匹快捷点击方式
    /// </summary>
    void OpenHorseMessage()
    {
        // on_off starts true, so the first click expands the card: it grows to 430 units tall and
        // shows the shortcut row. The next click shrinks it to 329 and hides the row. Only the
        // height changes; the width keeps the current sizeDelta.x.
        if (on_off)
        {

            rect_tran.sizeDelta = new Vector2(rect_tran.sizeDelta.x, 430);
            shortcut.gameObject.SetActive(true);

            //改变箭头改变方向向上
            on_off = false;

            // In hot-fix mode the arrow sprite comes from AtlasResManager through a callback, so
            // it may change after this method returns. Otherwise it is loaded directly from the
            // StableList textures.
            if (GameRunningManager.Instance.isHotFix)
            {
                AtlasResManager.Inst.GetSpriteByName("ui_st1_shang", (Sprite spr) => {
                    open_ButtonImage.sprite = spr;
                });
            }
            else
            {
                open_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/StableList", "ui_st1_shang");
            }
            Debug.Log("打开4个功能选择");

        }
        else
        {
            rect_tran.sizeDelta = new Vector2(rect_tran.sizeDelta.x, 329);
            shortcut.gameObject.SetActive(false);

            //改变箭头改变方向向下
            on_off = true;

            // Collapsing uses the same two loading paths as expanding, with the down arrow.
            if (GameRunningManager.Instance.isHotFix)
            {
                AtlasResManager.Inst.GetSpriteByName("ui_st1_xia", (Sprite spr) => {
                    open_ButtonImage.sprite = spr;
                });
            }
            else
            {
                open_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/StableList", "ui_st1_xia");
            }
            Debug.Log("关闭4个功能选择");
        }

    }

    /// <summary>
    /// 马匹信息
    /// </summary>
    void Horse_Message()
    {
        Debug.Log(race_num.text + horseUID.text + horseType.text);

        // The HorseInfo window is configured in the callback below, once it has been created.
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows), OpenWinCallBackHorseInfo, "HorseInfo");
    }

    private void OpenWinCallBackHorseInfo(WindowsBase _win)
    {
        HorseInfoWindows horseInfoWindows = _win as HorseInfoWindows;
        // Parses the label when the window arrives; empty or non-numeric text throws there.
        horseInfoWindows.InitData(ulong.Parse(horseUID.text), (int)HorseInfoWindows.TargetPanelName.遍历其他);
    }

    /// <summary>
    /// 交易
    /// </summary>
    void Sell()
    {
        // ulong.Parse throws on empty or non-numeric horseUID.text before the lookup happens. The
        // checks below run in order and the first match wins: not tradeable blocks, a market
        // listing is withdrawn, a breeding listing is withdrawn, rest state blocks. For example, a
        // horse with isshangjia 1 and rstate 1 is delisted rather than blocked.
        HorseData horseData = HorseMarketDataManager.Instance.m_MeHorseData[ulong.Parse(horseUID.text)];

        //判断是否可交易
        if (horseData.isTrade == 1)
        {
            NoticeManager.Instance.ShowTipsNotice("不可交易！");
            return;
        }

        //上架状态
        if (horseData.isshangjia == 1)
        {
            // The same button acts as delist. The request goes out as a KBEngine event, and no
            // window opens.
            KBEngine.Event.fireIn("reqRemoveBusinessHorse", ulong.Parse(horseUID.text));
            Debug.Log("马市下架");
            return;
        }

        //繁殖上架状态
        if (horseData.cstate == 1)
        {
            KBEngine.Event.fireIn("reqRemoveProcreateHorse", ulong.Parse(horseUID.text));
            Debug.Log("繁殖下架");
            return;
        }

        //休息状态才能上架
        if (horseData.rstate == 1)
        {
            NoticeManager.Instance.ShowTipsNotice("休息状态中，无法上架！");
            return;
        }

        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseSell", typeof(HorseSellWindows), OpenWinCallBack, "HorseSell");
    }

    private void OpenWinCallBack(WindowsBase _win)
    {
        HorseSellWindows horseSellWindows = _win as HorseSellWindows;
        // The id is parsed again from the label when the sell window is ready.
        horseSellWindows.InitData(ulong.Parse(horseUID.text));
    }

    /// <summary>
    /// 繁殖
    /// </summary>
    void Breed()
    {
        //是否开启繁殖窗口
        if(!GameRunningManager.Instance.m_IsFanZhi)
        {
            // m_IsFanZhi gates breeding. While it is false, only a notice appears and the horse is
            // never looked up.
            NoticeManager.Instance.ShowTipsNotice("敬请期待");
            return;
        }

        // A market listing, a breeding listing or rest state blocks breeding. They are checked in
        // that order, so the notice shown is the first one that matches.
        HorseData horseData = HorseMarketDataManager.Instance.m_MeHorseData[ulong.Parse(horseUID.text)];

        //马市上架状态
        if (horseData.isshangjia == 1)
        {
            NoticeManager.Instance.ShowTipsNotice("马市上架中，无法繁殖！");
            return;
        }

        //已上架
        if (horseData.cstate == 1)
        {
            NoticeManager.Instance.ShowTipsNotice("繁殖上架中，无法繁殖！");
            return;
        }

        //休息状态才可繁殖
        if(horseData.rstate == 1)
        {
            NoticeManager.Instance.ShowTipsNotice("休息状态中，无法繁殖！");
            return;
        }
        
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingSelection", typeof(HorseBreedingSelectionWindows), OpenWinCallHorseBreedingSelection0, "HorseBreedingSelection");
    }

    private void OpenWinCallHorseBreedingSelection0(WindowsBase _win)
    {
        HorseBreedingSelectionWindows horseBreedingSelectionWindows = _win as HorseBreedingSelectionWindows;
        // The second argument, 0, is passed unchanged to HorseBreedingSelectionWindows.InitData.
        horseBreedingSelectionWindows.InitData(ulong.Parse(horseUID.text), 0);
    }

    /// <summary>
    /// 洗练
    /// </summary>
    void Sophistication()
    {
        Debug.Log("洗练");

        // Parsed once here for the lookup. The window callback later passes the raw label text,
        // not this value.
        ulong uid = ulong.Parse(horseUID.text);

        HorseData horseData = HorseMarketDataManager.Instance.m_MeHorseData[uid];
        //母马无法喂养
        if (horseData.sex == 1) // 母
        {
            // Checked first, so a mare that is also listed gets this notice rather than a listing
            // notice.
            NoticeManager.Instance.ShowTipsNotice("母马无法喂养！");
            return;
        }

        //已上架
        if (horseData.isshangjia == 1)
        {
            NoticeManager.Instance.ShowTipsNotice("马市上架中，无法喂养！");
            return;
        }

        //已上架
        if (horseData.cstate == 1)
        {
            NoticeManager.Instance.ShowTipsNotice("繁殖上架中，无法喂养！");
            return;
        }

        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseAttribute", typeof(HorseAttributeWindows), OpenWinCallBackAttribute, "HorseAttribute");
    }

    private void OpenWinCallBackAttribute(WindowsBase _win)
    {
        HorseAttributeWindows horseAttributeWindows = _win as HorseAttributeWindows;
        // Unlike the sell and breeding windows, this one receives the id as the unparsed string.
        horseAttributeWindows.InitData(horseUID.text);
    }

    //赛马
    private void Racing()
    {
        Debug.Log("赛马");
        // Always shows the notice; no racing request is sent.
        NoticeManager.Instance.ShowTipsNotice("敬请期待");
        return;
    }

    private void OnDestroy()
    {
        // Drops any KBEngine out-event registrations held for this object when the card is
        // destroyed.
        KBEngine.Event.deregisterOut(this);
    }
}
