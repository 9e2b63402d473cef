/*
 * Lists the player's horses that can be paired with a given horse. Once one is picked, it gathers
 * both horses' details from the server and then opens HorseBreedingDetermineWindows. InitData sets
 * the target horse and the mode before Start. In mode 0 the target is read at once from
 * HorseMarketDataManager.m_MeHorseData; otherwise it is requested and arrives on SingleHorseInfo5.
 * UpdataMeHorse builds the rows, either from the player's own horses or from a list pushed through
 * BreedingSelection. Clicking a row fires two detail requests, and SingleHorseInfo2 collects their
 * replies, opening the next window only when both are in.
 */
using System.Collections.Generic;
using System.Text;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class HorseBreedingSelectionWindows : WindowsBase
{
    /// <summary>
    /// Grid that receives one row per eligible horse.
    /// </summary>
    private Transform m_group;
    /// <summary>
    /// Hidden row template that is copied for each listed horse.
    /// </summary>
    private Transform m_clone;

    private Transform m_toplift;

    /// <summary>
    /// UID of the horse being bred. It is left out of the list and requested first when a mate is
    /// picked.
    /// </summary>
    private ulong m_horseUId;

    /// <summary>
    /// The target horse's data. It must be set before UpdataMeHorse runs, because that method
    /// compares sexes against it.
    /// </summary>
    private HorseData m_horseUIdData;
    /// <summary>
    /// UID of the picked mate, parsed from the name of the clicked object.
    /// </summary>
    private ulong m_horseUIdMe;
    /// <summary>
    /// In mode 0 the target is read from the player's horses, and both horses are fetched with the
    /// business request. Other modes fetch the target with the procreate request. The mode is
    /// passed on to the determine window.
    /// </summary>
    private byte m_type;

    /// <summary>
    /// Reply slots filled by SingleHorseInfo2. SelectHorse resets both to null on each pick, so the
    /// next window opens only once fresh replies for the new pair are in.
    /// </summary>
    private HorseData m_horseData;
    private HorseData m_horseDataMe;

    public HorseBreedingSelectionWindows()
    {
 
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void AwakeInit()
    {
        //注册游戏接口事件
        KBEngine.Event.registerOut("BreedingSelection", this, "BreedingSelection");
        KBEngine.Event.registerOut("SingleHorseInfo2", this, "SingleHorseInfo2");
        KBEngine.Event.registerOut("SingleHorseInfo5", this, "SingleHorseInfo5");
        // The determine window registers onServerCode12 too, so a single such reply closes both
        // windows.
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        //界面初始化
        m_group = transform.Find("bg/HorseList/group");
        m_clone = transform.Find("bg/HorseList/clone");
        m_toplift = transform.Find("image/toplift");
        //初始化UI事件
        InitBtnEvent();
    }
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    private void InitBtnEvent()
    {
        Button btnClose = transform.Find("image/return").GetComponent<Button>();
        // Binds to this class's CloseWin, which also reopens the city main interface.
        btnClose.onClick.AddListener(CloseWin);

        Button btnSouXuan = transform.Find("image/CutInterface/Search_Button").GetComponent<Button>();
        btnSouXuan.onClick.AddListener(SauXuan);
    }


    /// <summary>
    /// 卸载组件
    /// </summary>
    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        AwakeInit();
        // Mode 0 already has the target locally, so the list shows at once. Other modes wait for
        // SingleHorseInfo5 behind a load notice keyed by this window's name.
        if (this.m_type == 0)
        {
            // Throws if the UID is not among the player's horses.
            m_horseUIdData = HorseMarketDataManager.Instance.m_MeHorseData[this.m_horseUId];
            InitUserData();
            UpdataMeHorse(HorseMarketDataManager.Instance.m_MeHorseData);
            // The city main interface stays closed until this class's CloseWin reopens it.
            UIHorseCityMain.insta.CloseInterface();
        }
        else
        {
            NoticeManager.Instance.ShowLoadNotice("HorseBreedingSelectionWindows", 1f);
            KBEngine.Event.fireIn("reqGetSingleProcreateHorseInfo", this.m_horseUId, 5);
        }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    /// <param name="horseid"></param>
    public void InitData(ulong horseid, byte type = 0)
    {
        // Must run before Start, which reads both fields.
        m_horseUId = horseid;
        m_type = type;
    }

    /// <summary>
    /// 详细信息（第五号）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="horseData"></param>
    public void SingleHorseInfo5(int type, HorseData horseData)
    {
        NoticeManager.Instance.CloseLoadNotice("HorseBreedingSelectionWindows");
        m_horseUIdData = horseData;
        // Renders the same way mode 0 does in Start, once the target data has arrived.
        InitUserData();
        UpdataMeHorse(HorseMarketDataManager.Instance.m_MeHorseData);
        UIHorseCityMain.insta.CloseInterface();
    }

    /// <summary>
    /// 想要繁殖的马
    /// </summary>
    private void InitUserData()
    {
        transform.Find("image").gameObject.SetActive(true);
        transform.Find("bg").gameObject.SetActive(true);
        //初始化马数据
        HorseData _horse = m_horseUIdData;
        m_toplift.Find("name").GetComponent<Text>().text = _horse.hid;
        transform.Find("bg/horseid").GetComponent<Text>().text = _horse.hid;
        //配种选择点击马模型
        HorseTextureRotate _t = null;
        // In hot-fix mode the rotate component is added if the prefab lacks it; otherwise it must
        // already be on the prefab.
        if (GameRunningManager.Instance.isHotFix)
        {
            Transform horseModel = transform.Find("bg/HorseImage");
            _t = horseModel.GetComponent<HorseTextureRotate>();
            if (_t == null)
            {
                _t = horseModel.gameObject.AddComponent<HorseTextureRotate>();
            }
        }
        else
        {
            _t = transform.Find("bg/HorseImage").GetComponent<HorseTextureRotate>();
        }
        _t.Show3DModel(_horse);
        //读取本人id
        transform.Find("image/toplift/id").GetComponent<Text>().text = UserDataJSONManager.GetManager().m_Id;
    }

    /// <summary>
    /// 筛选按钮---配种
    /// </summary>
    public void SauXuan()
    {
        // Once the search window opens, the callback passes it 1 through InitData.
        WindowsManager.getManager().openWindows("UI/HorseSearch/UIOneselfSearchInterface",
            typeof(UIOneselfSearch), this.OpenWinCallOneselfSearch, "UIOneselfSearchInterface");
    }

    /// <summary>
    /// 查询框的回调
    /// </summary>
    private void OpenWinCallOneselfSearch(WindowsBase _win)
    {
        UIOneselfSearch win=_win as UIOneselfSearch;
        win.InitData(1);
        
    }

    /// <summary>
    /// 弹出界面设置
    /// </summary>
    public void BreedingSelection(HorseDataList horseDatas)
    {
        //清0少存储空间
        for (int i = m_group.childCount - 1; i >= 0; i--)
        {
            GameObject Child = m_group.GetChild(i).gameObject;
            Object.Destroy(Child);
        }
        // Add throws if the pushed list holds the same horseUID twice.
        Dictionary<ulong, HorseData> keyValuePairs = new Dictionary<ulong, HorseData>();
        for (int i = 0; i < horseDatas.horseDatas.Count; i++)
        {
            keyValuePairs.Add(horseDatas.horseDatas[i].horseUID, horseDatas.horseDatas[i]);
        }
       
        UpdataMeHorse(keyValuePairs);

    }

    /// <summary>
    /// 数据刷新
    /// </summary>
    private void UpdataMeHorse(Dictionary<ulong, HorseData> keyValuePairs)
    {
        Dictionary<int, D_gene> m_D_geneList = UserDataJSONManager.GetManager().LoadJsonD_gene();
        Dictionary<int, D_attribute> D_AttributeJson = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        Dictionary<ulong, HorseData> myhorsebreeding = keyValuePairs;
        // A horse is listed only if it is not the target, its sex differs from the target's, and
        // isshangjia, cstate and rstate are all something other than 1.
        foreach (HorseData _horse in myhorsebreeding.Values)
        {
            if (m_horseUId == _horse.horseUID)
            {
                continue;
            }

            if (m_type == 0)
            {
                if (_horse.sex == m_horseUIdData.sex)
                {
                    continue; //同性不可以配
                }
            }
            else
            {
                if (_horse.sex == m_horseUIdData.sex)
                {
                    continue; //同性不可以配
                }
            }

            //上架
            if (_horse.isshangjia == 1)
            {
                continue;
            }

            //等待产出
            if (_horse.cstate == 1)
            {
                continue;
            }

            //辛苦
            if (_horse.rstate == 1)
            {
                continue;
            }

            Transform t = Instantiate(m_clone, m_group);
            t.gameObject.SetActive(true);
            // The row and its SelectHorse child are both named by UID, and SelectHorse parses that
            // name back into a ulong.
            t.name = _horse.horseUID.ToString();
            t.Find("HorseID").GetComponent<Text>().text = _horse.hid.ToString();
            //头像设置
            Image imageHead = t.Find("HeadPortrait_Image").GetComponent<Image>();
            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.GetIconSprite(_horse, (Sprite sp) => { imageHead.sprite = sp; });
            }
            else
            {
                imageHead.sprite = GameFunc.GetIconSprite(_horse);
            }


            //设置马的类型
            Image Type_Image = t.Find("Type_Image").GetComponent<Image>();
            if (GameRunningManager.Instance.isHotFix)
            {
                string imageName = GameFunc.GetHorseTypeImageName(_horse.horseType, _horse.sex);
                GameFunc.SetSpriteByName(imageName, (Sprite sp) => { Type_Image.sprite = sp; });
            }
            else
            {
                Type_Image.sprite = GameFunc.GetHorseTypeImage(_horse.horseType, _horse.sex);
            }

            Text Type_Text = t.Find("Type_Image/HorseType").GetComponent<Text>();
            Type_Text.text = GameFunc.GetHorseTypeString(_horse.horseType, _horse.sex);
            //设置马的重族和第几代
            StringBuilder sb = new StringBuilder();
            sb.Append(_horse.race);
            // Writes the race text, then the generation count, then 代. For example, race A at
            // generation 3 gives A3代.
            sb.Append(_horse.severalGenerations);
            sb.Append("代");
            t.Find("Race_num").GetComponent<Text>().text = sb.ToString();
            //设置马的评分
        
           t.Find("pinfen/number").GetComponent<Text>().text = _horse.grade.ToString();
            GameObject selectHorse = t.Find("SelectHorse").gameObject;
            // The handler fires on pointer down, not on a full click.
            EventTriggerListener.Get(selectHorse.gameObject).onDown += (GameObject go) =>
            {
                SelectHorse(go);
            };
            // Renames the object that the handler receives, which is how SelectHorse learns the
            // horse's UID.
            t.Find("SelectHorse").gameObject.name = _horse.horseUID.ToString();
            Transform jiyingClone = t.Find("jiyingGrid/jiyingClone");
            Transform jiyingGrid = t.Find("jiyingGrid");
            Transform jiying = null;
            string jiying1 = _horse.gene;
            jiying1 = jiying1.Replace("{", string.Empty);
            jiying1 = jiying1.Replace("}", string.Empty);
            jiying1 = jiying1.Replace("'", string.Empty);
            // The gene string is stripped the same way as in the determine window, but here every
            // gene ID gets its own icon, with no merging by tier.
            List<int> jiying1List = GameFunc.getIntListWithChar(jiying1, ",");
            for (int i = 0; i < jiying1List.Count; i++)
            {
                jiying = Instantiate(jiyingClone, jiyingGrid);
                jiying.gameObject.SetActive(true);
                jiying.name = jiying1List[i].ToString();
                Image image = jiying.GetComponent<Image>();
                //加载基因
                if (GameRunningManager.Instance.isHotFix)
                {
                    string spriteName = "ui_co_gene_" + jiying1List[i];
                    AtlasResManager.Inst.GetSpriteByName(spriteName, (Sprite sp) =>
                    {
                        image.sprite = sp;
                    });
                }

                if (GameRunningManager.Instance.isHotFix)
                {
                    GameFunc.SetSpriteByName("ui_co_gene_" + jiying1List[i], (Sprite sp) =>
                    {
                        image.sprite = sp;
                    });
                }
                else
                {
                    image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + jiying1List[i]);
                }
                ToolTipsItem _tips = ToolTipsItem.GetInstance(jiying);
                // Every gene ID must be a key in the gene table, or the indexer throws.
                _tips.m_BiaoTi = m_D_geneList[jiying1List[i]].name;
                _tips.m_NeiRong = m_D_geneList[jiying1List[i]].introduce;
            }
            //加载头顶图标
            int eikaryonId = (int)_horse.confid; //根据核型呢id读取表的数据
            Image xuetong = t.Find("xuetong/Image").GetComponent<Image>();
            //加载基因

            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetSpriteByName("ui_co_gene_" + D_AttributeJson[eikaryonId].talent, (Sprite sp) =>
                {
                    xuetong.sprite = sp;
                });
            }
            else
            {
                xuetong.sprite =
                    GameFunc.GetSpriteByTypeAndName("Texture2D/Common",
                        "ui_co_gene_" + D_AttributeJson[eikaryonId].talent);
            }
            ToolTipsItem _tips1 = ToolTipsItem.GetInstance(t.Find("xuetong/Image"));
            _tips1.m_BiaoTi = m_D_geneList[D_AttributeJson[eikaryonId].talent].name;
            _tips1.m_NeiRong = m_D_geneList[D_AttributeJson[eikaryonId].talent].introduce;
        }
    }

    /// <summary>
    /// 点击选择的马
    /// </summary>
    /// <param name="gameObject"></param>
    public void SelectHorse(GameObject gameObject)
    {
        // Parses the name set when the row was built.
        m_horseUIdMe = ulong.Parse(gameObject.name);
        m_horseData = null;
        m_horseDataMe = null;

        // Mode 0 fetches both horses with the business request. Other modes fetch the target with
        // the procreate request and the mate with the business request. SingleHorseInfo2 gathers
        // both replies.
        if (this.m_type == 0)
        {
            KBEngine.Event.fireIn("reqGetSingleBusinessHorseInfo", this.m_horseUId, 2);
            KBEngine.Event.fireIn("reqGetSingleBusinessHorseInfo", this.m_horseUIdMe, 2);
        }
        else
        {
            KBEngine.Event.fireIn("reqGetSingleProcreateHorseInfo", this.m_horseUId, 2);
            KBEngine.Event.fireIn("reqGetSingleBusinessHorseInfo", this.m_horseUIdMe, 2);
        }
        // The notice is closed once both replies are in, or by onServerCode12.
        NoticeManager.Instance.ShowLoadNotice("HorseBreedingSelectionWindows", -1f);
    }

    /// <summary>
    /// 详细信息（第二号）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="horseData"></param>
    public void SingleHorseInfo2(int type, HorseData horseData)
    {
        // Replies are matched by UID, so they may arrive in either order. A reply for any other
        // UID fills nothing but still rechecks the pair.
        if (horseData.horseUID == this.m_horseUId)
        {
            this.m_horseData = horseData;
        }
        else if (horseData.horseUID == this.m_horseUIdMe)
        {
            this.m_horseDataMe = horseData;
        }

        // Once both slots are filled, the determine window opens and OpenWinCallBackBuy hands it
        // both horses, the mode and this window.
        if (m_horseData != null && m_horseDataMe != null)
        {
            NoticeManager.Instance.CloseLoadNotice("HorseBreedingSelectionWindows");
            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingDetermine",
                typeof(HorseBreedingDetermineWindows), this.OpenWinCallBackBuy, "HorseBreedingDetermine");
        }
    }

    /// <summary>
    /// 交配金币不足
    /// </summary>
    public void onServerCode12(ulong horseid)
    {
        NoticeManager.Instance.CloseLoadNotice("HorseBreedingSelectionWindows");
        this.CloseWin();
    }

    private void OpenWinCallBackBuy(WindowsBase _win)
    {
        HorseBreedingDetermineWindows win = _win as HorseBreedingDetermineWindows;
        win.InitData(this.m_horseData, this.m_horseDataMe, this.m_type, this);
    }

    /// <summary>
    /// When called on this class, it also reopens the city main interface that Start and
    /// SingleHorseInfo5 closed.
    /// </summary>
    public void CloseWin()
    {
        base.CloseWin();
        UIHorseCityMain.insta.OpenInterface();
    }
}
//代币不足不能配种回调
public class HorseBuyNotWindows : WindowsBase
{
    private void Start()
    {
        base.Start();
        this.InitBtnEvent();
    }

    /// <summary>
    /// The cancel button only closes this prompt. The other button opens the top-up window and then
    /// closes this prompt.
    /// </summary>
    private void InitBtnEvent()
    {
        Button btnClost = transform.Find("bg/quxiao").GetComponent<Button>();
        btnClost.onClick.AddListener(this.CloseWin);
        Button btnButton = transform.Find("bg/chongzhi").GetComponent<Button>();
        btnButton.onClick.AddListener(this.Chongzhi);
    }

    /// <summary>
    /// 充值
    /// </summary>
    public void Chongzhi()
    {
        WindowsManager.getManager().openWindows("UI/TopUp/UITopUp", typeof(UITopUpInterface),
            "UITopUp");
        CloseWin();
    }
}
