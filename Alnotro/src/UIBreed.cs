/*
 * Shows the player's breeding horses four per page in four slots (top-left, top-right,
 * bottom-left, bottom-right) and keeps them in step with server events. The paging buttons and
 * several server notices fire reqGetProcreateHorse with a direction flag and a start and end
 * index. The reply comes to onReqGetProcreateHorseInfoNext, which rebuilds the static
 * breed_HorseList, moves curNum and takes sumPage from HorseMarketDataManager's total. Other
 * handlers redraw the list already held: GetLastPageValue or GetFourHorseValue fill slots through
 * Set_HorseValue, LastPageShow and On_Off hide the unused ones, and Show_Kong toggles the empty
 * marker.
 */
using Common;
using KBEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIBreed : MonoBehaviour {

    private Button previousPage_Button;                 //上一页
    private Button nextPage_Button;                     //下一页
    private Text curPage;                               //页码
    /// <summary>
    /// Page count is the market total divided by four, rounded up; it is set to 1 when a page reply
    /// holds no horses.
    /// </summary>
    private int sumPage = 1;                            //总页数
    /// <summary>
    /// One-based page number. Paging requests leave it alone; it moves only when the server's reply
    /// arrives.
    /// </summary>
    private int curNum = 1;                             //当前页码
    /// <summary>
    /// Object shown when there is nothing to list and hidden otherwise.
    /// </summary>
    private Transform kong;

    private Transform oneLineTran;                      //左上
    private Transform towLineTran;                      //右上
    private Transform threeLineTran;                    //左下
    private Transform fourLineTran;                     //右下

    /// <summary>
    /// Slot components filled in the fixed order one, tow, three, four. List index 0 goes to the
    /// first slot passed to Set_HorseValue.
    /// </summary>
    private UIBreedInterfaceData oneLine = null;        //左上
    private UIBreedInterfaceData towLine = null;        //右上
    private UIBreedInterfaceData threeLine = null;      //左下
    private UIBreedInterfaceData fourLine = null;       //右下

    private Image oneLineImage;
    private Image towLineImage;
    private Image threeLineImage;
    private Image fourLineImage;

    public static List<HorseData> breed_HorseList;
    /// <summary>
    /// Set at the end of Start. Unity calls OnEnable before Start the first time, so the first
    /// display comes from ShowHorseData's cached data and later enables ask the server.
    /// </summary>
    private bool isStart = false;

    void Start()
    {
        Examine_Init();
        init_event();

        isStart = true;
    }

    /// <summary>
    /// Finds the child widgets by fixed names. A missing child makes the lookup or GetComponent
    /// call throw, so the prefab hierarchy must match these names.
    /// </summary>
    void Examine_Init()
    {
        // Replaced by ShowHorseData's assignment at the end of this method.
        breed_HorseList = new List<HorseData>();
        previousPage_Button = transform.Find("PreviousPage_Button").GetComponent<Button>();
        previousPage_Button.onClick.AddListener(PreviousPage);

        nextPage_Button = transform.Find("NextPage_Button").GetComponent<Button>();
        nextPage_Button.onClick.AddListener(NextPage);
        kong = transform.Find("Kong");

        oneLineTran = transform.Find("OneLine");
        oneLineImage = oneLineTran.GetComponent<Image>();
        oneLine = UIBreedInterfaceData.GetInstance(oneLineTran);

        towLineTran = transform.Find("TowLine");
        towLineImage = towLineTran.GetComponent<Image>();
        towLine = UIBreedInterfaceData.GetInstance(towLineTran);

        threeLineTran = transform.Find("ThreeLine");
        threeLineImage = threeLineTran.GetComponent<Image>();
        threeLine = UIBreedInterfaceData.GetInstance(threeLineTran);


        fourLineTran = transform.Find("FourLine");
        fourLineImage = fourLineTran.GetComponent<Image>();
        fourLine = UIBreedInterfaceData.GetInstance(fourLineTran);

        curPage = transform.Find("CurPage").GetComponent<Text>();

        Debug.Log(MonoSingleton<HorseDataManage>.Instance.horseList.Count);

        Debug.Log(MonoSingleton<HorseDataManage>.Instance.horseList.Count);

        // Draws page 1 from the data already held locally, without asking the server.
        ShowHorseData();
    }

    void init_event()
    {
        // Each event name is bound to a public method of this class with the same name, passed as
        // a string. Renaming a handler without changing its string stops it from being called.
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        KBEngine.Event.registerOut("onReqGetProcreateHorseInfoNext", this, "onReqGetProcreateHorseInfoNext");
        KBEngine.Event.registerOut("onReqProcreateHorse", this, "onReqProcreateHorse");
        KBEngine.Event.registerOut("noticeProcreateState", this, "noticeProcreateState");
        KBEngine.Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");
        KBEngine.Event.registerOut("onReqRemoveProcreateHorse", this, "onReqRemoveProcreateHorse");
    }

    void OnEnable()
    {
        if (isStart)
        {
            // Each time the panel opens again it shows page 1. It asks for range 0 to 4 with
            // direction 0, so the reply leaves curNum at 1.
            curNum = 1;//设置当前页面为第一页
                       //请求新页数据
            UserDataJSONManager.GetManager().m_IsNoList = true;
            // The arguments are the direction flag (-1 back, 0 stay, 1 forward) that the reply
            // handler applies to curNum, then the start and end index of the page.
            KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)0, (byte)4);
            NoticeManager.Instance.ShowLoadNotice("reqGetProcreateHorse", 1);
        }
    }

    /// <summary>
    /// 上一页
    /// </summary>
    void PreviousPage()
    {
        // Nothing is sent from the first page.
        if (curNum == 1)
        {
            return;
        }
        //请求新页数据
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // On page 3 this asks for 4 to 8, which is page 2. The reply's -1 then lowers curNum to 2.
        KBEngine.Event.fireIn("reqGetProcreateHorse", -1, (byte)((curNum - 2) * 4), (byte)((curNum - 1) * 4));
        NoticeManager.Instance.ShowInvokeLoading("reqGetProcreateHorse", 0.5f, 4);
    }

    /// <summary>
    /// 下一页
    /// </summary>
    void NextPage()
    {
        //请求新页数据
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // On page 2 this asks for 8 to 12. There is no upper bound here; an empty reply past the
        // end is redirected to the last page by the reply handler.
        KBEngine.Event.fireIn("reqGetProcreateHorse", 1, (byte)(curNum * 4), (byte)((curNum + 1) * 4));
        NoticeManager.Instance.ShowInvokeLoading("reqGetProcreateHorse", 1.5f, 4);
    }

    /// <summary>
    /// 改变页面属性
    /// </summary>
    public void onReqGetProcreateHorseInfoNext(int type, LIST_HORSE_RANGE_INFOS lIST_HORSE_RANGE_INFOS)
    {
        NoticeManager.Instance.CloseLoadNotice("reqGetProcreateHorse");

        // Server-side total of listed horses. It drives the page count and the empty marker, while
        // the reply itself holds one page.
        int num = HorseMarketDataManager.Instance.breed_HorseMarketNumber;
        //如果服务器传来的数据为空，又存在已上架的马匹
        if (lIST_HORSE_RANGE_INFOS.values.Count == 0 && num != 0)
        {
            // An empty reply while horses exist means the page asked for lies past the end, so the
            // last page is asked for instead with direction 0. With 8 horses it asks for 4 to 8
            // and sets page 2; with 10 it asks for 8 to 12 and sets page 3.
            if (num % 4 == 0)
            {
                //请求新页数据
                UserDataJSONManager.GetManager().m_IsNoList = true;
                KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)(num - 4), (byte)num);
                NoticeManager.Instance.ShowInvokeLoading("reqGetProcreateHorse", 0.5f,-1);
                curNum = num / 4;
            }
            else
            {
                //请求新页数据
                UserDataJSONManager.GetManager().m_IsNoList = true;
                KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)((num / 4) * 4), (byte)((num / 4) * 4 + 4));
                NoticeManager.Instance.ShowInvokeLoading("reqGetProcreateHorse", 0.5f, -1);
                curNum = num / 4 + 1;
            }
        }
        else
        {
            // The direction is applied only here, when the reply is used; the re-request above
            // sends 0 so curNum is not shifted a second time.
            if (type == -1)
            {
                curNum--;
            }
            else if (type == 1)
            {
                curNum++;
            }

            // The list is rebuilt from the reply, so it holds only the current page.
            breed_HorseList.Clear();

            for (int i = 0; i < lIST_HORSE_RANGE_INFOS.values.Count; i++)
            {
                HORSE_RANGE_INFOS horse_range_infos = lIST_HORSE_RANGE_INFOS.values[i];
                HorseData horseData = new HorseData();
                horseData.horseUID = horse_range_infos.uuid;
                horseData.hid = horse_range_infos.hid;
                horseData.confid = horse_range_infos.confid;
                horseData.race = horse_range_infos.race;
                horseData.severalGenerations = horse_range_infos.generation;
                horseData.horseType = (int)horse_range_infos.qua;
                horseData.gene = horse_range_infos.gene;
                horseData.price = horse_range_infos.vbc;
                horseData.sex = horse_range_infos.sex;
                horseData.costume = horse_range_infos.costume;
                horseData.grade = horse_range_infos.grade;
                breed_HorseList.Add(horseData);
            }

            // LastPageShow chooses the visible slots from the list count modulo 4; a zero total
            // hides all four.
            if (num > 0)
            {
                LastPageShow();
            }
            else
            {
                On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }

            // Rounds up: 9 horses give 3 pages, 8 give 2, and 0 gives 0 until the empty-list
            // branch below sets 1.
            if (num % 4 > 0)
            {
                sumPage = num / 4 + 1;
            }
            else
            {
                sumPage = num / 4;
            }

            // A full page of 4 fills every slot; 2 horses fill only the first two.
            if (breed_HorseList.Count != 0)
            {
                if (breed_HorseList.Count % 4 == 0)
                {
                    GetLastPageValue(4);
                }
                else
                {
                    GetLastPageValue(breed_HorseList.Count % 4);
                }
            }
            else
            {
                curNum = 1;
                sumPage = 1;
            }

            curPage.text = curNum + "/" + sumPage;

            // The marker follows the server total here, whereas Show_Kong follows the list count.
            if (num == 0)
            {
                kong.gameObject.SetActive(true);
            }
            else
            {
                kong.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Redraws from HorseDataManage's cached list and the current curNum without a server request.
    /// </summary>
    void ShowHorseData()
    {
        //全开
        On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);

        breed_HorseList = MonoSingleton<HorseDataManage>.Instance.breed_HorseList;

        int num = HorseMarketDataManager.Instance.breed_HorseMarketNumber;

        if (num > 0)
        {
            if (num % 4 > 0)
            {
                sumPage = num / 4 + 1;
            }
            else
            {
                sumPage = num / 4;
            }

            // Four or more cached horses fill all four slots from the start of the list, because
            // Set_HorseValue always reads from index 0. Fewer fill that many slots and hide the
            // rest.
            if (breed_HorseList.Count > 3)
            {
                GetFourHorseValue(curNum);
            }
            else
            {
                GetLastPageValue(breed_HorseList.Count % 4);
                LastPageShow();
            }
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }

        curPage.text = curNum + "/" + sumPage;
        Show_Kong();
    }

    void Show_Kong()
    {
        // This checks breed_HorseList, the list the slots show, which onBreedSearch may have
        // replaced.
        if (breed_HorseList.Count == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else
        {
            kong.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The argument is how many slots to fill, from 1 to 4. Any other value, such as 0, matches no
    /// case and leaves the slots unchanged.
    /// </summary>
    void GetLastPageValue(int num1)
    {
        //显示最后一页马匹数据
        switch (num1)
        {
            case 4:
                GetFourHorseValue(4);
                break;
            case 1:
                GetOneHorseValue(1);
                break;
            case 2:
                GetTowHorseValue(2);
                break;
            case 3:
                GetThreeHorseValue(3);
                break;
        }
    }

    /// <summary>
    /// These four wrappers differ only in how many slots they pass. The number they receive matters
    /// only to Set_HorseValue's zero check.
    /// </summary>
    void GetOneHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine);
    }

    void GetTowHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine, towLine);
    }

    void GetThreeHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine, towLine, threeLine);
    }

    void GetFourHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine, towLine, threeLine, fourLine);
    }

    /// <summary>
    /// 设置马匹数据
    /// </summary>
    void Set_HorseValue(int curnum, params object[] tran)
    {
        int index = 0;
        // A zero count leaves every slot unchanged.
        if (curnum == 0)
        {
            return;
        }
        foreach (object uhd in tran)
        {
            (uhd as UIBreedInterfaceData).price.text = breed_HorseList[index].price.ToString();
            (uhd as UIBreedInterfaceData).horseUID.text = breed_HorseList[index].horseUID.ToString();
            (uhd as UIBreedInterfaceData).hid.text = breed_HorseList[index].hid.ToString();
            (uhd as UIBreedInterfaceData).horseType.text = GetTypeString(breed_HorseList[index].horseType, breed_HorseList[index].sex);
            (uhd as UIBreedInterfaceData).race_num.text = breed_HorseList[index].race + "·" + breed_HorseList[index].severalGenerations + "代";
            (uhd as UIBreedInterfaceData).Show3DModel(breed_HorseList[index]);
            // In this mode the sprites are looked up by name and assigned in callbacks. Each
            // lambda captures its own loop's slot, so late callbacks still write to the right
            // slot. Otherwise the sprites are assigned at once.
            if (GameRunningManager.Instance.isHotFix)
            {
                string name = GameFunc.GetHorseTypeImageName(breed_HorseList[index].horseType, breed_HorseList[index].sex);
                GameFunc.SetSpriteByName(name, (Sprite sp) =>
                {
                    (uhd as UIBreedInterfaceData).type_Image.sprite = sp;
                });

                GameFunc.SetImageBySex(breed_HorseList[index].sex, (Sprite sp) =>
                {
                    (uhd as UIBreedInterfaceData).sex_Image.sprite = sp;
                });
            }
            else
            {
                (uhd as UIBreedInterfaceData).type_Image.sprite = GetTypeImage(breed_HorseList[index].horseType, breed_HorseList[index].sex);
                (uhd as UIBreedInterfaceData).sex_Image.sprite = GameFunc.Get_SexImage(breed_HorseList[index].sex);
            }
            // Keeps the list index in step with the slot being written.
            index++;
        }
    }

    /// <summary>
    /// Turns every slot on, then hides the tail. With 6 horses, 6 % 4 = 2 leaves the first two
    /// slots visible; with 8, the remainder 0 shows all four.
    /// </summary>
    void LastPageShow()
    {
        //显示右侧信息
        switch (breed_HorseList.Count % 4)
        {
            case 0:
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                break;
            case 1:
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                On_Off(false, fourLineTran, threeLineTran, towLineTran);
                break;
            case 2:
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                On_Off(false, fourLineTran, threeLineTran);
                break;
            case 3:
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                fourLineTran.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Despite its name, the flag is the active state: true shows the slots. Each argument must be
    /// a Transform, since any other object becomes null and throws.
    /// </summary>
    void On_Off(bool off, params object[] tran)
    {
        foreach (object t in tran)
        {
            (t as Transform).gameObject.SetActive(off);
        }
    }

    Sprite GetTypeImage(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeImage(typeName, sex);
    }

    string GetTypeString(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }

    /*
     * 返回交配失败信息（12号失败信息执行）
     */
    public void onServerCode12(UInt64 horseID)
    {
        //请求新页数据
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // Asks again for the current page with direction 0, so curNum stays; on page 2 this is the
        // range 4 to 8.
        KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)((curNum - 1) * 4), (byte)(curNum * 4));
        NoticeManager.Instance.ShowLoadNotice("reqGetProcreateHorse", -1);
    }

    /// <summary>
    /// 发布配种结果通知
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeProcreateMsg(string horseID)
    {
        //请求新页数据
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // Same refresh as for server code 12: the current page again, with curNum unchanged.
        KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)((curNum - 1) * 4), (byte)(curNum * 4));
        NoticeManager.Instance.ShowLoadNotice("reqGetProcreateHorse", -1);
    }

    /*
    * 配种
    */
    public void noticeProcreateState(UInt64 horseID)
    {
        //对当前页码显示处理
        if (breed_HorseList.Count > 0)
        {
            // Redraws the list held after a change, with the page count taken again from the
            // market total and no new request.
            int num = HorseMarketDataManager.Instance.breed_HorseMarketNumber;
            if (num % 4 > 0)
            {
                sumPage = num / 4 + 1;
            }
            else
            {
                sumPage = num / 4;
            }

            // The three page checks run one after another, so after stepping back the last-page or
            // middle-page check can also apply.
            if (breed_HorseList.Count > 3)
            {
                // Page count here comes from the server total, as in the page reply, since the
                // list holds one page. If the current page no longer exists, step back one.
                if (curNum > sumPage)
                {
                    curNum--;
                    GetFourHorseValue(curNum);
                }

                // On the last page only count % 4 slots are filled and shown.
                if (curNum == sumPage)
                {
                    GetLastPageValue(breed_HorseList.Count % 4);
                    LastPageShow();
                }

                // A page before the last is full, so all four slots are shown.
                if (curNum < sumPage)
                {
                    GetFourHorseValue(curNum);
                    On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                }
            }
            else
            {
                // With fewer than four horses, only that many slots are filled and shown.
                GetLastPageValue(breed_HorseList.Count % 4);
                LastPageShow();
            }
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }

        curPage.text = curNum + "/" + sumPage;
        Show_Kong();
    }

    /**
    * 申请马匹配种成功（配种执行）
    */
    public void onReqPublishProcreateHorse(UInt64 horseID)
    {
        // A zero id resets to page 1 and redraws from the local cache. Other ids redraw the
        // current page and, unlike noticeProcreateState, never step back a page.
        if (horseID == 0)
        {
            onReqGetProcreateHorseInfo();
        }
        else
        {
            //对当前页码显示处理
            if (breed_HorseList.Count > 0)
            {
                int num = HorseMarketDataManager.Instance.breed_HorseMarketNumber;
                if (num % 4 > 0)
                {
                    sumPage = num / 4 + 1;
                }
                else
                {
                    sumPage = num / 4;
                }

                if (breed_HorseList.Count > 3)
                {
                    
                    // A partial last page shows count % 4 slots; every other case shows all four.
                    // Visibility and data are set separately, so their order here does not matter.
                    if (curNum == sumPage && breed_HorseList.Count % 4 != 0)
                    {
                        LastPageShow();
                        GetLastPageValue(breed_HorseList.Count % 4);
                    }
                    else
                    {
                        GetFourHorseValue(curNum);
                        On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                    }
                }
                else
                {
                    GetLastPageValue(breed_HorseList.Count % 4);
                    LastPageShow();
                }
            }
            else
            {
                On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }

            curPage.text = curNum + "/" + sumPage;
            Show_Kong();
        }
    }

    /**
    * 下架马匹配种成功（下架执行）
    */
    public void onReqRemoveProcreateHorse(UInt64 horseID)
    {
        //对当前页码显示处理
        noticeProcreateState(horseID);
    }

    /**
   * 申请马匹配种成功更新
   */
    public void onReqProcreateHorse(UInt64 horseID)
    {
        //请求新页数据
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // Asks again for the current page with direction 0, so the page number holds.
        KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)((curNum - 1) * 4), (byte)(curNum * 4));
        NoticeManager.Instance.ShowLoadNotice("reqGetProcreateHorse", -1);
    }

    /// <summary>
    /// 初始化数据条目
    /// </summary>
    public void onReqGetProcreateHorseInfo()
    {
        // Goes back to page 1 and redraws from the cached list.
        curNum = 1;
        ShowHorseData();
    }

    /// <summary>
    /// 筛选马匹
    /// </summary>
    /// <param name="horse"></param>
    public void onBreedSearch(HorseDataList horse)
    {
        // Search results are paged locally: the page count comes from the result count rather than
        // the server total. Five results give 2 pages, and the first four are shown.
        curNum = 1;
        breed_HorseList = horse.horseDatas;

        if (breed_HorseList.Count > 0)
        {
            if (breed_HorseList.Count % 4 > 0)
            {
                sumPage = breed_HorseList.Count / 4 + 1;
            }
            else
            {
                sumPage = breed_HorseList.Count / 4;
            }

            if (breed_HorseList.Count > 3)
            {
                GetFourHorseValue(curNum);
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }
            else
            {
                GetLastPageValue(breed_HorseList.Count % 4);
                LastPageShow();
            }
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }

        curPage.text = curNum + "/" + sumPage;
        Show_Kong();
    }

    void OnDestroy()
    {
        // Removes all registerOut handlers so events no longer reach this destroyed object.
        KBEngine.Event.deregisterOut(this);
    }
}
