/*
 * Runs a search window for breeding horses with two paths. Affirm gathers the sort and filter
 * toggles, the selected race and the generation counter into one reqHorseSort request, while
 * Search checks a typed horse id and sends reqFindProcreateHorseInfo. Toggle listeners only copy
 * their state into bool fields, which sel_Condition reads when the request is built. Both paths
 * empty HorseDataManage's seHorseList before firing and destroy the window after a short delay. A
 * rejected id is reported through onServerCode, the horse city main interface is restored and the
 * window is destroyed at once.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using System.Linq;

public class UIBreedSearch : WindowsBase
{
    /// <summary>
    /// Each switch mirrors one toggle's isOn through its listener; the s_ fields follow the
    /// ascending toggles and the j_ fields the descending ones.
    /// </summary>
    private bool s_priceSwitch;
    private bool j_priceSwitch;

    private bool s_GradeSwitch;
    private bool j_GradeSwitch;

    private bool s_BirthSwitch;
    private bool j_BirthSwitch;
    /// <summary>
    /// Quality switches; sel_Condition uses the first one set, checking putong, youxiu, wanmei,
    /// then zhuoyue, and leaves quality empty when none is set.
    /// </summary>
    private bool putongSwitch;
    private bool youxiuSwitch;
    private bool wanmeiSwitch;
    private bool zhuoyueSwitch;

    private bool tog1;
    private bool tog2;
    private bool tog3;
    private bool tog4;
    private bool tog5;
    private bool tog6;

    private string quality =string.Empty;

    private Toggle priceAscOrder_Toggle;
    private Toggle priceDesOrder_Toggle;
    private Toggle gradeAscOrder_Toggle;
    private Toggle gradeDesOrder_Toggle;
    private Toggle giveBirthAscOrder_Toggle;
    private Toggle giveBirthDesOrder_Toggle;

    private Toggle putong_Toggle;
    private Toggle youxiu_Toggle;
    private Toggle wanmei_Toggle;
    private Toggle zhuoyue_Toggle;

    private Transform toggle1;
    private Toggle toggle2;
    private Toggle toggle3;
    private Toggle toggle4;
    private Toggle toggle5;
    private Toggle toggle6;

    private string race1_text;
    private string race2_text;
    private string race3_text;
    private string race4_text;
    private string race5_text;
    private string race6_text;

    private Text inputHorse_ID;
    private Button search_Button;

    private Button minus_Button;
    private Button plus_Button;
    private Button close_Button;

    private Text stateChoose_Text;

    private Text genera_Num;
    private Button affirm_Button;

    private Transform content;
    private Transform tran_centre;

    private int num;

    private Dictionary<int, D_attribute> races;

    /// <summary>
    /// Holds one clone per race; ScreenRace removes the unchecked ones from this list, while the
    /// objects stay in the scene.
    /// </summary>
    private List<GameObject> listGame;

    /// <summary>
    /// Sent as -1 when the counter shows "全部", otherwise as the counter's number.
    /// </summary>
    sbyte generaNum =-1;
    string raceName = string.Empty;
   
    /// <summary>
    /// Search throttle: Update adds frame time to curTime, and a search runs only once curTime has
    /// reached lastTime.
    /// </summary>
    float curTime=0;
    float lastTime=0;

    /// <summary>
    /// Codes sent to the server: 1 for the ascending toggle, 2 for the descending one, and 0 on a
    /// fresh window when neither was set.
    /// </summary>
    byte gradeOrder;
    byte priceOrder;
    byte sexNum;
    void Start()
    {
        races = new Dictionary<int, D_attribute>();
        listGame = new List<GameObject>();

        races = UserDataJSONManager.GetManager().LoadJsonD_attribute();

        base.Start();
        // Search_init must run before CreateRace, which clones the toggle1 template that
        // Search_init finds.
        Search_init();
        CreateRace();
    }
   

    void Update()
    {
        curTime +=Time.deltaTime;
    }

    public void Search_init()
    {
        tran_centre = transform.Find("Root_Anchors/SearchPage/Centre_Anchors");

        inputHorse_ID = transform.Find("Root_Anchors/SearchPage/Top_Anchors/InputField/Horse_ID").GetComponent<Text>();
        search_Button = transform.Find("Root_Anchors/SearchPage/Top_Anchors/Search_Button").GetComponent<Button>();
        search_Button.onClick.AddListener(Search);

        priceAscOrder_Toggle =tran_centre.Find("PriceCheck/PriceAscOrder_Toggle").GetComponent<Toggle>();
        priceAscOrder_Toggle.onValueChanged.AddListener(PriceAscOrder);

        priceDesOrder_Toggle = tran_centre.Find("PriceCheck/PriceDesOrder_Toggle").GetComponent<Toggle>();
        priceDesOrder_Toggle.onValueChanged.AddListener(PriceDesOrder);

        gradeAscOrder_Toggle = tran_centre.Find("GradeCheck/GradeAscOrder_Toggle").GetComponent<Toggle>();
        gradeAscOrder_Toggle.onValueChanged.AddListener(GradeAscOrder);

        gradeDesOrder_Toggle = tran_centre.Find("GradeCheck/GradeDesOrder_Toggle").GetComponent<Toggle>();
        gradeDesOrder_Toggle.onValueChanged.AddListener(GradeDesOrder);

        giveBirthAscOrder_Toggle = tran_centre.Find("GiveBirth/GiveBirthAscOrder_Toggle").GetComponent<Toggle>();
        giveBirthAscOrder_Toggle.onValueChanged.AddListener(GiveBirthAscOrder);

        giveBirthDesOrder_Toggle = tran_centre.Find("GiveBirth/GiveBirthDesOrder_Toggle").GetComponent<Toggle>();
        giveBirthDesOrder_Toggle.onValueChanged.AddListener(GiveBirthDesOrder);

        content = transform.Find("Root_Anchors/SearchPage/Bottom_Anchors/ScrollView/Viewport/Content");
        toggle1 = content.Find("Toggle1");

        putong_Toggle = tran_centre.Find("QualityCheck/PuTong_Toggle").GetComponent<Toggle>();
        putong_Toggle.onValueChanged.AddListener(PuTong_Toggle);

        youxiu_Toggle = tran_centre.Find("QualityCheck/YouXiu_Toggle").GetComponent<Toggle>();
        youxiu_Toggle.onValueChanged.AddListener(YouXiu_Toggle);

        wanmei_Toggle = tran_centre.Find("QualityCheck/WanMei_Toggle").GetComponent<Toggle>();
        wanmei_Toggle.onValueChanged.AddListener(WanMei_Toggle);

        zhuoyue_Toggle = tran_centre.Find("QualityCheck/ZhuoYue_Toggle").GetComponent<Toggle>();
        zhuoyue_Toggle.onValueChanged.AddListener(ZhuoYue_Toggle);

        stateChoose_Text = tran_centre.Find("StateChoose/Label").GetComponent<Text>();

        minus_Button = transform.Find("Root_Anchors/SearchPage/Centre_Anchors/Minus_Button").GetComponent<Button>();
        minus_Button.onClick.AddListener(Minus);

        plus_Button = transform.Find("Root_Anchors/SearchPage/Centre_Anchors/Plus_Button").GetComponent<Button>();
        plus_Button.onClick.AddListener(Plus);

        close_Button = transform.Find("Root_Anchors/Close_Button").GetComponent<Button>();
        close_Button.onClick.AddListener(CloseWin);

        genera_Num = transform.Find("Root_Anchors/SearchPage/Centre_Anchors/Genera_Image/Genera_Num").GetComponent<Text>();

        affirm_Button = transform.Find("Root_Anchors/SearchPage/Bottom_Anchors/Affirm_Button").GetComponent<Button>();
        affirm_Button.onClick.AddListener(Affirm);
    }
    public new void CloseWin()
    {
        base.CloseWin();
        // Also restores the horse city main interface; the close button is wired to this version.
        UIHorseCityMain.insta.collHorseInterface();
    }
    #region 动态添加品种Toggle
    /// <summary>
    /// 创建品种
    /// </summary>
    void CreateRace()
    {
        foreach (KeyValuePair<int, D_attribute> race in races)
        {
            // Each clone of the toggle1 template is named by the race key and shows the race name
            // in its own Text, which sel_Condition reads, and in its Label.
            GameObject toggle = Instantiate(toggle1.gameObject);
            toggle.SetActive(true);
            toggle.name = race.Key.ToString();
            toggle.transform.SetParent(content);
            toggle.GetComponent<Text>().text = race.Value.race;
            toggle.transform.Find("Label").GetComponent<Text>().text = race.Value.race;
            // All race toggles share the content ToggleGroup, so at most one of them is on at a
            // time.
            toggle.GetComponent<Toggle>().group = content.GetComponent<ToggleGroup>();
            listGame.Add(toggle);
        }
    }
    /// <summary>
    /// 筛选当前选中的品种
    /// </summary>
    void ScreenRace()
    {
        // Walks backwards so RemoveAt does not shift entries that are still to be checked.
        for (int i = listGame.Count - 1; i >= 0; i--)
        {
            if (listGame[i].GetComponent<Toggle>().isOn == false)
                listGame.RemoveAt(i);
        }

    }
    #endregion

    /// <summary>
    /// 点击进入确认所选条件界面
    /// </summary>
    void Affirm()
    {
        sel_Condition();
    }
    /// <summary>
    /// 点击增加几代马
    /// </summary>
    void Plus()
    {
        // The counter steps "全部" → 0 → 1 … up to 10, and further clicks leave it at 10.
        if (genera_Num.text.Equals("全部"))
            genera_Num.text = "0";
        else if (int.Parse(genera_Num.text) < 10)
            genera_Num.text = (int.Parse(genera_Num.text) + 1).ToString();
    }
    /// <summary>
    /// 点击减少几代马
    /// </summary>
    void Minus()
    {
        // At 0 the text becomes "全部"; the second check then sees "全部" and does nothing, so one
        // click moves one step, e.g. 3 → 2 and 0 → "全部".
        if (genera_Num.text.Equals("0"))
        {
            genera_Num.text = "全部";
        }
        if (!genera_Num.text.Equals("0") && !genera_Num.text.Equals("全部"))
        {
            genera_Num.text = (int.Parse(genera_Num.text) - 1).ToString();
        }
    }
    /// <summary>
    /// 确认选择的条件发送给服务器
    /// </summary>
    void sel_Condition()
    {

       

        // ScreenRace shrinks listGame for good, so the race list is read once; the window is
        // destroyed at the end of this method.
        ScreenRace();
        raceName = string.Empty;
        // Names are joined with commas and no trailing comma, e.g. races A and B give "A,B"; with
        // no race on, an empty string is sent.
        if (listGame.Count > 0)
        {
            for (int i = 0; i < listGame.Count; i++)
            {
                if (i + 1 < listGame.Count)
                {
                    raceName = raceName + listGame[i].GetComponent<Text>().text + ",";
                }
                else
                {
                    raceName = raceName + listGame[i].GetComponent<Text>().text;
                }
            }
        }
        else
        {
            raceName = string.Empty;
        }


        // Ascending wins when both toggles are on; with neither, the field keeps its earlier
        // value.
        if (s_GradeSwitch)
        {
            gradeOrder = (byte)1;
        }
        else if (j_GradeSwitch)
        {
            gradeOrder = (byte)2;
        }

        if (s_priceSwitch)
        {
            priceOrder = (byte)1;
        }
        else if (j_priceSwitch)
        {
            priceOrder = (byte)2;
        }
       


        // Here the descending birth toggle is checked first and maps to 1 and the ascending one to
        // 2, the reverse of the price and grade codes.
        if (j_BirthSwitch)
        {
            sexNum = (byte)1;
        }
        else if (s_BirthSwitch)
        {
            sexNum = (byte)2;
        }

        if (genera_Num.text.Equals("全部"))
        {
            generaNum = -1;
        }
        else
        {
            // The counter only ever shows "全部" or 0–10, so the parsed value fits an sbyte.
            generaNum = sbyte.Parse(genera_Num.text);
        }

        if(putongSwitch)
        {
            quality="普通";
        }
        else if(youxiuSwitch)
        {
            quality="优秀";
        }
        else if(wanmeiSwitch)
        {
            quality="完美";
        }
        else if(zhuoyueSwitch)
        {
            quality="卓越";
        }

        Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Clear();
        // Every sort request from this window starts with (byte)2, followed by the price, grade
        // and birth codes, generation, race names and quality.
        KBEngine.Event.fireIn("reqHorseSort", (byte)2, priceOrder, gradeOrder, sexNum, generaNum, raceName,quality);

        Destroy(gameObject, 0.2f);
    }

    void GiveBirthAscOrder(bool arg)
    {
        Debug.Log(arg);
        s_BirthSwitch = arg;
    }

    void GiveBirthDesOrder(bool arg)
    {
        Debug.Log(arg);
        j_BirthSwitch = arg;
    }

    void GradeAscOrder(bool arg)
    {
        Debug.Log(arg);
        s_GradeSwitch = arg;
    }

    void GradeDesOrder(bool arg0)
    {
        j_GradeSwitch= arg0;
    }

    void PriceAscOrder(bool arg)
    {
        Debug.Log(arg);
        s_priceSwitch=arg;
    }

    void PriceDesOrder(bool arg0)
    {
        j_priceSwitch = arg0;
    }

    void ZhuoYue_Toggle(bool arg0)
    {
        zhuoyueSwitch = arg0;
    }

    void WanMei_Toggle(bool arg0)
    {
        wanmeiSwitch = arg0;
    }

    void YouXiu_Toggle(bool arg0)
    {
        youxiuSwitch = arg0;
    }

    void PuTong_Toggle(bool arg0)
    {
        putongSwitch = arg0;
    }
    void Search()
    {
        Debug.Log(curTime);
        // The first click passes because both values start at 0; after that, 10 seconds of Update
        // time must build up before the next search runs.
        if (lastTime <= curTime)
        {
            lastTime = 10;
            curTime = 0;
            Debug.Log(inputHorse_ID.text);
            char[] horseID = inputHorse_ID.text.ToCharArray();

            // An accepted id has exactly seven characters: two letters followed by five digits,
            // e.g. "ab12345".
            if (horseID.Length != 7)
            {
                KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");

                UIHorseCityMain.insta.collHorseInterface();
                Destroy(gameObject);
                return;
            }

            // Lowercasing changes only the local array; the request is built from the field text
            // in upper case.
            if (char.IsLetter(horseID[0]) && char.IsLetter(horseID[1]))
            {
                horseID[0] = char.ToLower(horseID[0]);
                horseID[1] = char.ToLower(horseID[1]);
                // On a one-character string, ^[0-9] tests that the character is an ASCII digit.
                Regex rx = new Regex(@"^[0-9]");

                for (int i = 2; i < horseID.Length; i++)
                {
                    if (rx.IsMatch(horseID[i].ToString()))
                    {
                        Debug.Log(horseID[i]);
                    }
                    else
                    {
                        KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");

                        UIHorseCityMain.insta.collHorseInterface();
                        Destroy(gameObject);
                        return;
                    }
                }
                // e.g. "ab12345" is sent as "AB12345".
                string inputText = inputHorse_ID.text.ToUpper();
                Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Clear();
                KBEngine.Event.fireIn("reqFindProcreateHorseInfo", inputText);

                Destroy(gameObject, 0.4f);
            }
            else
            {
                KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
                
                UIHorseCityMain.insta.collHorseInterface();
                Destroy(gameObject);
                return;
            }
            // Reached only after a successful send, since every rejection returns first.
            Debug.Log(horseID.Length);
            Debug.Log(inputHorse_ID.text.ToLower());
        }
    }

}
