/*
 * Collects search criteria for horses on sale and sends them to the server through KBEngine,
 * either as a sort and filter request or as a lookup by a seven-character horse ID. Start loads
 * the race attributes, wires the controls in Search_init and clones one race toggle per entry. The
 * toggle callbacks store bool flags, and Affirm turns them into the byte, sbyte and string
 * arguments of reqHorseSort. The search button checks the typed ID, then fires
 * reqFindTradeHorseInfo. Both request paths clear HorseDataManage.Instance.seHorseList before
 * firing and destroy the window shortly after.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class UISearch : WindowsBase {
    /// <summary>
    /// Set by the price order toggles; sel_Condition gives ascending priority when both price
    /// switches are on.
    /// </summary>
    private bool s_priceSwitch = false;  //升价顺序
    private bool j_priceSwitch = false;  //降价顺序
    private bool s_GradeSwitch = false;  //升级顺序
    private bool j_GradeSwitch = false;  //降级顺序
    /// <summary>
    /// Female is checked first in sel_Condition, so with both sex switches on, sexNum becomes 1.
    /// </summary>
    private bool manSwitch = false;  //男性
    private bool womanSwitch = false;  //女性
    /// <summary>
    /// sel_Condition checks the quality switches in the order 普通, 优秀, 完美, 卓越 and sends the first
    /// one that is on.
    /// </summary>
    private bool putongSwitch = false;  //普通
    private bool youxiuSwitch = false;  //优秀
    private bool wanmeiSwitch = false;  //完美
    private bool zhuoyueSwitch = false;  //卓越
    private Text inputHorse_ID;  //马匹编号
    private Toggle priceAscOrder_Toggle;  //价格升价顺序开关
    private Toggle priceDesOrder_Toggle;  //价格降价顺序开关
    private Toggle gradeAscOrder_Toggle; //成长升序开关
    private Toggle gradeDesOrder_Toggle;  //成长降序开关
    private Toggle man_Toggle;  //男
    private Toggle woman_Toggle; //女
    private Toggle putong_Toggle;  //普通复选框
    private Toggle youxiu_Toggle;  //优秀
    private Toggle wanmei_Toggle;  //完美
    private Toggle zhuoyue_Toggle; //卓越
    private Transform toggle1;
    private Button search_Button;  //搜索按钮
    private Button minus_Button;  //世代数减
    private Button plus_Button;  //世代数加
    private Button close_Button;  //关闭按钮
    private Text stateChoose_Text;
    private int num;  //算数
    private Text genera_Num;  //世代数
    private Button affirm_Button;  //确认按钮

    private Dictionary<int, D_attribute> races;  //列表
    private Transform content; //竞赛种类
    private Transform tran_centre;  //中间锚点
    private List<GameObject> listGame;  //找物体数组
    /// <summary>
    /// curTime grows each frame in Update. Search accepts a click only when lastTime &lt;= curTime,
    /// then sets lastTime to 10 and curTime to 0, so the next accepted click needs 10 more seconds.
    /// </summary>
    float curTime = 0;  //检查点击查询的时间
    float lastTime = 0;  //检查间距时间
    private byte gradeOrder;    //种马成长排序 0不排序 1升序 2降序
    /// <summary>
    /// Uses the same 0, 1 and 2 codes as gradeOrder and stays 0 when neither price toggle is on.
    /// </summary>
    private byte priceOrder;    //种马价格排序
    /// <summary>
    /// 0 when no sex toggle is on, 1 for female, 2 for male.
    /// </summary>
    private byte sexNum;
    /// <summary>
    /// -1 stands for the 全部 label; otherwise it holds the number from 0 to 10 parsed from
    /// genera_Num.
    /// </summary>
    private sbyte generaNum = -1;    //代数
    private string raceName = string.Empty;    //赛程名
    /// <summary>
    /// Stays empty when no quality toggle is on, which sends an empty quality string with the
    /// request.
    /// </summary>
    private string quality = string.Empty;    //品质

    public UISearch()
    {

    }

    void Start() {
        races = new Dictionary<int, D_attribute>();
        listGame = new List<GameObject>();
        races = UserDataJSONManager.GetManager().LoadJsonD_attribute();

        base.Start();

        // Must run before CreateRace, which uses the toggle1 and content transforms found here.
        Search_init();  //查找界面初始化

        CreateRace();   //创建赛程
    }

    void Update() {
        curTime += Time.deltaTime;
    }

    /// <summary>
    /// 查找马匹界面初始化函数
    /// </summary>
    private void Search_init() {
        tran_centre = this.transform.Find("Root_Anchors/SearchPage/Centre_Anchors");
        // Reads the Text child of the input field, so Search sees the text as displayed.
        inputHorse_ID = this.transform.Find("Root_Anchors/SearchPage/Top_Anchors/InputField/Horse_ID").GetComponent<Text>();  //输入马匹编号

        search_Button = this.transform.Find("Root_Anchors/SearchPage/Top_Anchors/Search_Button").GetComponent<Button>();  //搜索按钮
        search_Button.onClick.AddListener(Search);

        priceAscOrder_Toggle = tran_centre.Find("PriceCheck/PriceAscOrder_Toggle").GetComponent<Toggle>(); //价格升价顺序开关 
        priceAscOrder_Toggle.onValueChanged.AddListener(PriceAscOrder);

        priceDesOrder_Toggle = tran_centre.Find("PriceCheck/PriceDesOrder_Toggle").GetComponent<Toggle>(); //价格降价顺序开关
        priceDesOrder_Toggle.onValueChanged.AddListener(PriceDesOrder);

        gradeAscOrder_Toggle = tran_centre.Find("GradeCheck/GradeAscOrder_Toggle").GetComponent<Toggle>(); //升级顺序
        gradeAscOrder_Toggle.onValueChanged.AddListener(GradeAscOrder);

        gradeDesOrder_Toggle = tran_centre.Find("GradeCheck/GradeDesOrder_Toggle").GetComponent<Toggle>(); //降级顺序
        gradeDesOrder_Toggle.onValueChanged.AddListener(GradeDesOrder);

        man_Toggle = tran_centre.Find("Gender_Text/Man_Toggle").GetComponent<Toggle>(); //男
        man_Toggle.onValueChanged.AddListener(Man_Toggle);

        woman_Toggle = tran_centre.Find("Gender_Text/Woman_Toggle").GetComponent<Toggle>(); //女
        woman_Toggle.onValueChanged.AddListener(Woman_Toggle);

        putong_Toggle = tran_centre.Find("QualityCheck/PuTong_Toggle").GetComponent<Toggle>(); //普通
        putong_Toggle.onValueChanged.AddListener(PuTong_Toggle);

        youxiu_Toggle = tran_centre.Find("QualityCheck/YouXiu_Toggle").GetComponent<Toggle>(); //优秀
        youxiu_Toggle.onValueChanged.AddListener(YouXiu_Toggle);

        wanmei_Toggle = tran_centre.Find("QualityCheck/WanMei_Toggle").GetComponent<Toggle>(); //完美
        wanmei_Toggle.onValueChanged.AddListener(WanMei_Toggle);

        zhuoyue_Toggle = tran_centre.Find("QualityCheck/ZhuoYue_Toggle").GetComponent<Toggle>(); //卓越
        zhuoyue_Toggle.onValueChanged.AddListener(ZhuoYue_Toggle);

        stateChoose_Text = tran_centre.Find("StateChoose/Label").GetComponent<Text>();

        content = this.transform.Find("Root_Anchors/SearchPage/Bottom_Anchors/ScrollView/Viewport/Content");
        toggle1 = content.Find("Toggle1");

        //世代数减
        minus_Button = this.transform.Find("Root_Anchors/SearchPage/Centre_Anchors/Minus_Button").GetComponent<Button>();
        minus_Button.onClick.AddListener(Minus);

        //世代数加
        plus_Button = this.transform.Find("Root_Anchors/SearchPage/Centre_Anchors/Plus_Button").GetComponent<Button>();
        plus_Button.onClick.AddListener(Plus);

        //关闭按钮
        close_Button = this.transform.Find("Root_Anchors/Close_Button").GetComponent<Button>();
        close_Button.onClick.AddListener(CloseWin);
       
        genera_Num = this.transform.Find("Root_Anchors/SearchPage/Centre_Anchors/Genera_Image/Genera_Num").GetComponent<Text>();   //世代数;

        //确认按钮
        affirm_Button = this.transform.Find("Root_Anchors/SearchPage/Bottom_Anchors/Affirm_Button").GetComponent<Button>();
        affirm_Button.onClick.AddListener(Affirm);
    }

    public void CloseWin()
    {
        // The close button registered in Search_init calls this method, which runs the base close
        // and then calls collHorseInterface on UIHorseCityMain.insta.
        base.CloseWin();
        UIHorseCityMain.insta.collHorseInterface();
    }

    /// <summary>
    /// 创建赛程
    /// </summary>
    private void CreateRace() {
        foreach (KeyValuePair<int, D_attribute> kvp in races) {
            // Each clone is named by the race key, and its root Text holds the race name that
            // sel_Condition later joins into raceName.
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
        // The backwards walk keeps RemoveAt from skipping entries; afterwards listGame holds only
        // the checked race toggles.
        for(int i = listGame.Count - 1; i >= 0; i--) {
            if(listGame[i].GetComponent<Toggle>().isOn == false) {
                listGame.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 确认
    /// </summary>
    private void Affirm() {
        // sel_Condition does all the work, including sending the request and closing the window.
        sel_Condition();
    }

    /// <summary>
    /// 加算
    /// </summary>
    private void Plus()
    {
        // The label steps 全部, then 0 up to 10, and stays at 10; int.Parse needs the label to be 全部
        // or an integer.
        if (genera_Num.text.Equals("全部"))
        {
            genera_Num.text = "0";
        }else if (int.Parse(genera_Num.text) < 10) {
            genera_Num.text = (int.Parse(genera_Num.text)+1).ToString();
        }
    }

    /// <summary>
    /// 减算
    /// </summary>
    private void Minus() {
        // One press moves one step: 0 → 全部 (the second check then skips), 5 → 4, and 全部 stays as
        // it is.
        if (genera_Num.text.Equals("0"))
        {
            genera_Num.text = "全部";
        }
        if (!genera_Num.text.Equals("0") && !genera_Num.text.Equals("全部")) {
            genera_Num.text = (int.Parse(genera_Num.text) - 1).ToString();
        }
    }

    private void sel_Condition() {
        // Trims listGame to the checked toggles before their names are joined.
        ScreenRace();
        raceName = string.Empty;

        // Checked race names are joined with commas and no trailing comma, for example "A,B,C".
        if (listGame.Count > 0) {
            for (int i = 0; i < listGame.Count; i++) {
                if ((i + 1) < listGame.Count) {
                    raceName = raceName + listGame[i].GetComponent<Text>().text + ",";
                } else {
                    raceName = raceName + listGame[i].GetComponent<Text>().text;
                }
            }
        } else {
            raceName = string.Empty;
        }

        // Ascending wins when both grade toggles are on; when neither is on, gradeOrder keeps its
        // current value, which is 0 on a fresh window.
        if (s_GradeSwitch) {
            gradeOrder = 1;
        } else if (j_GradeSwitch) {
            gradeOrder = 2;
        }

        if (s_priceSwitch) {
            priceOrder = 1;
        } else if (j_priceSwitch) {
            priceOrder = 2;
        }

        if (womanSwitch) {
            sexNum = 1;
        } else if (manSwitch) {
            sexNum = 2;
        }

        if (genera_Num.text.Equals("全部")) {
            generaNum = -1;
        } else {
            // sbyte.Parse works here because Plus and Minus keep the label within 0 to 10.
            generaNum = sbyte.Parse(genera_Num.text);
        }

        if (putongSwitch) {
            quality = "普通";
        } else if (youxiuSwitch) {
            quality = "优秀";
        } else if (wanmeiSwitch) {
            quality = "完美";
        } else if (zhuoyueSwitch) {
            quality = "卓越";
        }

        HorseDataManage.Instance.seHorseList.Clear();
        // Argument order is a constant 1, priceOrder, gradeOrder, sexNum, generaNum, raceName,
        // quality; seHorseList is cleared first so the response fills an empty list.
        KBEngine.Event.fireIn("reqHorseSort", (byte)1, priceOrder, gradeOrder, sexNum, generaNum, raceName, quality);
        GameObject.Destroy(this.gameObject, 0.2f);
    }

    /// <summary>
    /// 成长升序
    /// </summary>
    /// <param name="arg"></param>
    void GradeAscOrder(bool arg)
    {
        Debug.Log(arg);
        s_GradeSwitch = arg;
    }

    /// <summary>
    /// 成长降序
    /// </summary>
    /// <param name="arg0"></param>
    void GradeDesOrder(bool arg0)
    {
        j_GradeSwitch = arg0;
    }

    void PriceAscOrder(bool arg)
    {
        Debug.Log(arg);
        s_priceSwitch = arg;
    }

    void PriceDesOrder(bool arg0)
    {
        j_priceSwitch = arg0;
    }

    void Woman_Toggle(bool arg0) {
        womanSwitch = arg0;
    }

    void Man_Toggle(bool arg0) {
        manSwitch = arg0;
    }

    void ZhuoYue_Toggle(bool arg0){
        zhuoyueSwitch = arg0; 
    }

    void WanMei_Toggle(bool arg0){
        wanmeiSwitch = arg0;  
    }

    void YouXiu_Toggle(bool arg0){
        youxiuSwitch = arg0;  
    }

    void PuTong_Toggle(bool arg0){
        putongSwitch = arg0; 
    }

    /// <summary>
    /// 查询
    /// </summary>
    private void Search() {
        Debug.Log(curTime);
        // A click that fails this throttle check does nothing at all.
        if (lastTime <= curTime) {
            lastTime = 10f;
            curTime = 0;
            Debug.Log(inputHorse_ID.text);
            char[] arrayLetter = inputHorse_ID.text.ToCharArray();
            // An ID must be exactly 7 characters, with 2 letters followed by 5 digits; for
            // example, ab12345 passes and is sent as AB12345, and any failure fires a notice and
            // closes the window at once.
            if(arrayLetter.Length != 7) {
                KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
                UIHorseCityMain.insta.collHorseInterface();
                Destroy(this.gameObject);
                return;
            }
            // char.IsLetter accepts any Unicode letter; the lowercased characters in arrayLetter
            // are only checked and are never sent.
            if (char.IsLetter(arrayLetter[0]) && char.IsLetter(arrayLetter[1])) {
                arrayLetter[0] = char.ToLower(arrayLetter[0]);
                arrayLetter[1] = char.ToLower(arrayLetter[1]);

                //正则表达式

                Regex regex = new Regex(@"^[0-9]");
                // On a one-character string, ^[0-9] checks that the character is an ASCII digit.
                for (int i = 2; i < arrayLetter.Length; i++) {
                    if (regex.IsMatch(arrayLetter[i].ToString())) {
                        Debug.Log(arrayLetter[i]);
                    } else {
                        KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
                        UIHorseCityMain.insta.collHorseInterface();
                        Destroy(this.gameObject);
                        return;
                    }
                }
                // The request uses the original text in upper case, so the case of the typed
                // letters does not matter.
                string iu = inputHorse_ID.text.ToUpper();
                HorseDataManage.Instance.seHorseList.Clear();
                KBEngine.Event.fireIn("reqFindTradeHorseInfo", iu);
                // On success the window closes after 0.4 seconds, and collHorseInterface is not
                // called here as it is on the failure paths.
                Destroy(this.gameObject, 0.4f);
            } else {
                KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
                Destroy(this.gameObject);
                UIHorseCityMain.insta.collHorseInterface();
                return;
            }
            // Reached only after a request has been sent.
            Debug.Log(arrayLetter.Length);
            Debug.Log(inputHorse_ID.text.ToLower());          
        }     
    }
}
