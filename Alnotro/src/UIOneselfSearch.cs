/*
 * Filters the player's own horses in HorseDataManage.Instance.meHorseList by quality, sex,
 * generation, state label and checked race toggles, can order them by grade, and sends the result
 * out through a KBEngine event. Start loads the race attributes, wires the toggles and buttons in
 * Search_init, and then clones one race toggle per entry in CreateRace. The toggle callbacks only
 * store their values in bool fields, and no filtering happens until Affirm calls ScreenData. The
 * num field carries the result count from ScreenData to Affirm. The m_type value, set by InitData,
 * picks which event receives the list.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIOneselfSearch : WindowsBase
{
    private Transform tran_top;
    /// <summary>
    /// Set by the grade order toggles; when both this and j_GradeSwitch are on, ScreenData applies
    /// only the ascending order.
    /// </summary>
    private bool s_GradeSwitch = false;  //升级顺序
    private bool j_GradeSwitch = false;  //降级顺序
    /// <summary>
    /// Read only by ScreenData; when both sex toggles are on, the male check (sex == 2) wins and
    /// female horses are dropped.
    /// </summary>
    private bool manSwitch = false;  //男性
    private bool womanSwitch = false;  //女性
    /// <summary>
    /// ScreenQuality checks the quality switches in the order 普通, 优秀, 卓越, 完美 and uses the first one
    /// that is on, so only one quality filters at a time.
    /// </summary>
    private bool putongSwitch = false;  //普通
    private bool youxiuSwitch = false;  //优秀
    private bool wanmeiSwitch = false;  //完美
    private bool zhuoyueSwitch = false;  //卓越
    /// <summary>
    /// Template toggle under content that CreateRace clones once per race entry.
    /// </summary>
    private Transform toggle1;
    private Toggle gradeAscOrder_Toggle;
    private Toggle gradeDesOrder_Toggle;
    private Toggle man_Toggle;
    private Toggle woman_Toggle;
    private Toggle putong_Toggle;  //普通复选框
    private Toggle youxiu_Toggle;  //优秀
    private Toggle wanmei_Toggle;  //完美
    private Toggle zhuoyue_Toggle; //卓越
    private Transform content;
    private Button minus_Button;  //世代数减
    private Button plus_Button;  //世代数加
    private Button close_Button;
    private Text stateChoose_Text;
    /// <summary>
    /// Result count written by ScreenData and read by Affirm; Affirm resets it to 0 only on the
    /// branch where it was above 0.
    /// </summary>
    private int num;  //算数
    /// <summary>
    /// Holds either 全部 or a number from 0 to 10, as kept by Plus and Minus; ScreenData compares
    /// this text with each horse's severalGenerations.
    /// </summary>
    private Text genera_Num;  //世代数
    private Button affirm_Button;  //确认按钮

    private Dictionary<int, D_attribute> races;  //列表
    /// <summary>
    /// Cloned race toggles; ScreenRace removes the unchecked entries from this list itself, so
    /// after a call it holds only the toggles that were on.
    /// </summary>
    private List<GameObject> listGame;  //找物体数组
    /// <summary>
    /// With any value other than 0 or 1, Affirm fires no event but still destroys the window.
    /// </summary>
    private int m_type = 0; //区分状态 0为马厩的  1 为育种的
    private string quality = string.Empty;

    public UIOneselfSearch()
    {

    }

    void Start() {
        // This empty dictionary is replaced by the one loaded two lines down.
        races = new Dictionary<int, D_attribute>();
        listGame = new List<GameObject>();
        races = UserDataJSONManager.GetManager().LoadJsonD_attribute();

        base.Start();

        // Must run before CreateRace, which needs the toggle1 and content transforms found here.
        Search_init();  //查找界面初始化

        CreateRace();   //创建赛程
    }

    /// <summary>
    /// Call this before Affirm runs; if it is not called, m_type stays 0 and results go to
    /// onStableSearch.
    /// </summary>
    public void InitData(int type = 0) {
        m_type = type;
    }

    /// <summary>
    /// 查找马匹界面初始化函数
    /// </summary>
    private void Search_init() {
        // The Find paths are fixed; if the prefab lacks one, Find returns null and the chained
        // call on the next line throws.
        tran_top = this.transform.Find("Root_Anchors/SearchPage/Top_Anchors");

        gradeAscOrder_Toggle = tran_top.Find("GradeCheck/GradeAscOrder_Toggle").GetComponent<Toggle>(); //升级顺序
        gradeAscOrder_Toggle.onValueChanged.AddListener(GradeAscOrder);

        gradeDesOrder_Toggle = tran_top.Find("GradeCheck/GradeDesOrder_Toggle").GetComponent<Toggle>(); //降级顺序
        gradeDesOrder_Toggle.onValueChanged.AddListener(GradeDesOrder);

        man_Toggle = tran_top.Find("Gender_Text/Man_Toggle").GetComponent<Toggle>(); //男
        man_Toggle.onValueChanged.AddListener(Man_Toggle);

        woman_Toggle = tran_top.Find("Gender_Text/Woman_Toggle").GetComponent<Toggle>(); //女
        woman_Toggle.onValueChanged.AddListener(Woman_Toggle);

        putong_Toggle = tran_top.Find("QualityCheck/PuTong_Toggle").GetComponent<Toggle>(); //普通
        putong_Toggle.onValueChanged.AddListener(PuTong_Toggle);

        youxiu_Toggle = tran_top.Find("QualityCheck/YouXiu_Toggle").GetComponent<Toggle>(); //优秀
        youxiu_Toggle.onValueChanged.AddListener(YouXiu_Toggle);

        wanmei_Toggle = tran_top.Find("QualityCheck/WanMei_Toggle").GetComponent<Toggle>(); //完美
        wanmei_Toggle.onValueChanged.AddListener(WanMei_Toggle);

        zhuoyue_Toggle = tran_top.Find("QualityCheck/ZhuoYue_Toggle").GetComponent<Toggle>(); //卓越
        zhuoyue_Toggle.onValueChanged.AddListener(ZhuoYue_Toggle);

        content = this.transform.Find("Root_Anchors/SearchPage/Bottom_Anchors/ScrollView/Viewport/Content");
        toggle1 = content.Find("Toggle1");

        //世代数减
        minus_Button = tran_top.Find("Minus_Button").GetComponent<Button>();
        minus_Button.onClick.AddListener(Minus);

        //世代数加
        plus_Button = tran_top.Find("Plus_Button").GetComponent<Button>();
        plus_Button.onClick.AddListener(Plus);

        //关闭按钮
        close_Button = this.transform.Find("Root_Anchors/Close_Button").GetComponent<Button>();
        close_Button.onClick.AddListener(CloseWin);

        genera_Num = tran_top.Find("Genera_Image/Genera_Num").GetComponent<Text>();   //世代数;
        stateChoose_Text = tran_top.Find("StateChoose/Label").GetComponent<Text>();

        //确认按钮
        affirm_Button = this.transform.Find("Root_Anchors/SearchPage/Bottom_Anchors/Affirm_Button").GetComponent<Button>();
        affirm_Button.onClick.AddListener(Affirm);
    }

    /// <summary>
    /// 创建赛程
    /// </summary>
    private void CreateRace() {
        foreach (KeyValuePair<int, D_attribute> kvp in races) {
            // Each clone is named by the dictionary key, and the race name goes into both its own
            // Text and its Label child; ScreenData matches horses against the root Text.
            GameObject game = GameObject.Instantiate(toggle1.gameObject);
            game.SetActive(true);
            game.name = kvp.Key.ToString();
            game.transform.SetParent(content);
            game.GetComponent<Text>().text = kvp.Value.race;
            game.transform.Find("Label").GetComponent<Text>().text = kvp.Value.race;
            listGame.Add(game);
        }
    }

    /// <summary>
    /// 筛选物体
    /// </summary>
    private void ScreenRace() {
        // Walks backwards so RemoveAt does not shift entries that have not been visited yet.
        for (int i = listGame.Count - 1; i >= 0; i--) {
            if (listGame[i].GetComponent<Toggle>().isOn == false) {
                listGame.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 根据品质筛选
    /// </summary>
    private void ScreenQuality() {
        if (putongSwitch) {
            this.quality = "普通";
        } else if (youxiuSwitch) {
            this.quality = "优秀";
        } else if (zhuoyueSwitch) {
            this.quality = "卓越";
        } else if (wanmeiSwitch) {
            this.quality = "完美";
        } else {
            // With no quality toggle on, quality is empty and ScreenData keeps horses of every
            // quality.
            this.quality = string.Empty;
        }
    }

    /// <summary>
    /// 筛选数据
    /// </summary>
    /// <returns></returns>
    private List<HorseData> ScreenData() {
        // data2 first collects horses that pass quality and sex; data then keeps those that also
        // pass generation and state; data2 is cleared and reused for race matches.
        List<HorseData> data = new List<HorseData>();
        List<HorseData> data2 = new List<HorseData>();

        this.ScreenQuality();

        //按条件筛选
        for (int i = 0; i < HorseDataManage.Instance.meHorseList.Count; i++) {
            // The quality string comes from GameFunc, and carriage returns are stripped before it
            // is compared with quality.
            string horseType = HorseType(HorseDataManage.Instance.meHorseList[i].horseType, HorseDataManage.Instance.meHorseList[i].sex);
            horseType = horseType.Replace("\r", string.Empty);
            if (this.quality.Equals(string.Empty) || this.quality.Equals(horseType)) {
                if (manSwitch) {
                    if (HorseDataManage.Instance.meHorseList[i].sex == 2) {
                        data2.Add(HorseDataManage.Instance.meHorseList[i]);
                    }
                } else if (womanSwitch) {
                    if (HorseDataManage.Instance.meHorseList[i].sex == 1) {
                        data2.Add(HorseDataManage.Instance.meHorseList[i]);
                    }
                } else {
                    data2.Add(HorseDataManage.Instance.meHorseList[i]);
                }
            }
        }

        for (int i = 0; i < data2.Count; i++) {
            // Generation matches when the label reads 全部 or equals severalGenerations as text, so
            // a label of "3" keeps generation 3; ScreenState must also accept the chosen state
            // label.
            if (genera_Num.text == "全部" && ScreenState(stateChoose_Text.text, data2[i])) {
                data.Add(data2[i]);
            } else if (genera_Num.text.Equals(data2[i].severalGenerations.ToString()) && ScreenState(stateChoose_Text.text, data2[i])) {
                data.Add(data2[i]);
            }
        }

        // From here on, listGame holds only the checked race toggles.
        ScreenRace();
        data2.Clear();

        //如果赛程选项没有勾选
        if (listGame.Count == 0) {
            // With no race checked, data2 and data become the same list and num becomes its count;
            // for example, 5 passing horses give num = 5.
            data2 = data;
            num = data.Count;
        } else {
            for (int i = 0; i < data.Count; i++) {
                for (int j = 0; j < listGame.Count; j++) {
                    // A horse is added once for each checked toggle whose root Text equals its
                    // race, and num counts every such match.
                    if (data[i].race.Equals(listGame[j].GetComponent<Text>().text)) {
                        data2.Add(data[i]);
                        num++;
                    }
                }
            }
        }

        HorseData[] horseDatas = new HorseData[num];

        for (int i = 0; i < data2.Count; i++) {
            horseDatas[i] = data2[i];
        }

        // Back_Result clears data and refills it from horseDatas. When data2 is data, the copy
        // into the array above keeps the horses from being lost by that clear.
        Back_Result(horseDatas, data);

        // With zero matches, data has just been emptied, so an empty list is returned and Affirm
        // takes its fallback path.
        if (num == 0) {
            return data;
        }

        //按成长升序筛选
        if (s_GradeSwitch) {
            // Ascending is checked first, so it wins when both toggles are on; after ArrayHelper
            // is called on the array with grade as the key, Back_Result copies the array into
            // data.
            ArrayHelper.OrderBy<HorseData, uint>(horseDatas, s => s.grade);
            return Back_Result(horseDatas, data);
        } else if (j_GradeSwitch) { //按成长降序筛选
            ArrayHelper.OrderByDescending<HorseData, uint>(horseDatas, s => s.grade);
            return Back_Result(horseDatas, data);
        }

        // With no grade order chosen, data already holds the unsorted result copied above.
        return data;
    }

    /// <summary>
    /// 返回结果
    /// </summary>
    /// <param name="hd">数据 HorseData 类型</param>
    /// <param name="list">返回的数据</param>
    /// <returns></returns>
    private List<HorseData> Back_Result(HorseData[] hd, List<HorseData> list) {
        // Clears and refills the caller's list and returns that same list, so the caller's
        // reference sees the new contents.
        list.Clear();

        for (int i = 0; i < hd.Length; i++) {
            list.Add(hd[i]);
        }
        return list;
    }

    //根据品质筛选马匹
    private string HorseType(int typeName, byte sex) {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }

    //根据品质筛选马匹
    private int HorseInt(int typeName, byte sex) {
        return GameFunc.GetHorseTypeInt(typeName, sex);
    }

    //根据状态筛选马匹
    private bool ScreenState(string stateName, HorseData hd) {
        bool match = false;
        switch (stateName) {
            case "繁殖":
                if (hd.cstate == 1) {
                    match = true;
                }
                break;
            case "交易":
                if (hd.isshangjia == 1) {
                    match = true;
                }
                break;
            case "全部":
                match = true;
                break;
            case "休息":
                if(hd.rstate == 1) {
                    match = true;
                }
                break;
            case "赛马":

                break;
            default:
                match = false;
                break;
        }
        return match;
    }

    /// <summary>
    /// 确认
    /// </summary>
    private void Affirm() {
        Debug.Log("确认");
        HorseDataList horseDataList = new HorseDataList();
        // ScreenData sets num as a side effect, so it must run before num is tested below.
        horseDataList.horseDatas = ScreenData();
        if (num > 0) {
            num = 0;
            Debug.Log("关闭");
            // m_type 0 sends the list to onStableSearch and 1 to BreedingSelection; the window is
            // destroyed 0.2 seconds later.
            if (m_type == 0) {
                KBEngine.Event.fireOut("onStableSearch", horseDataList);
            } else if (m_type == 1) {
                KBEngine.Event.fireOut("BreedingSelection", horseDataList); //查询
            }
            GameObject.Destroy(this.gameObject, 0.2f);
        } else if (num == 0) {
            // When nothing matched, a notice is fired and the full meHorseList is sent instead, so
            // the receiver still gets a list; the window is then destroyed at once.
            if (horseDataList.horseDatas.Count == 0) {
                KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
                horseDataList.horseDatas = HorseDataManage.Instance.meHorseList;
            }
            if (m_type == 0) {
                KBEngine.Event.fireOut("onStableSearch", horseDataList);
            } else if (m_type == 1) {
                KBEngine.Event.fireOut("BreedingSelection", horseDataList); //查询
            }
            GameObject.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 加算
    /// </summary>
    private void Plus() {
        // The label steps 全部 → 0 → 1 … → 10, and presses at 10 do nothing; int.Parse requires the
        // label to hold 全部 or an integer.
        if (genera_Num.text.Equals("全部")) {
            genera_Num.text = "0";
        } else if (int.Parse(genera_Num.text) < 10) {
            genera_Num.text = (int.Parse(genera_Num.text) + 1).ToString();
        }
    }

    /// <summary>
    /// 减算
    /// </summary>
    private void Minus() {
        // From 0 the label goes to 全部, and the second check then skips it, so one press moves one
        // step: 3 → 2, 0 → 全部, and 全部 stays as it is.
        if (genera_Num.text.Equals("0")) {
            genera_Num.text = "全部";
        }
        if (!genera_Num.text.Equals("0")&& !genera_Num.text.Equals("全部")) {
            genera_Num.text = (int.Parse(genera_Num.text) - 1).ToString();
        }
    }

    /// <summary>
    /// 成长顺序
    /// </summary>
    /// <param name="arg"></param>
    void GradeAscOrder(bool arg)
    {
        Debug.Log(arg);
        s_GradeSwitch = arg;
    }

    /// <summary>
    ///成长降序
    /// </summary>
    /// <param name="arg0"></param>
    void GradeDesOrder(bool arg0)
    {
        j_GradeSwitch = arg0;
    }

    void Woman_Toggle(bool arg0) {
        womanSwitch = arg0;
    }

    void Man_Toggle(bool arg0) {
        manSwitch = arg0;
    }

    void ZhuoYue_Toggle(bool arg0) {
        zhuoyueSwitch = arg0;
    }

    void WanMei_Toggle(bool arg0) {
        wanmeiSwitch = arg0;
    }

    void YouXiu_Toggle(bool arg0) {
        youxiuSwitch = arg0;
    }

    void PuTong_Toggle(bool arg0) {
        putongSwitch = arg0;
    }
}
