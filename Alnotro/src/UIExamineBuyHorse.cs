/*
 * Drives a paged list of market horses, four per page, using four fixed row objects that each wrap
 * a UIHorseInterfaceData. Start finds the rows and buttons, fills page one from HorseDataManage's
 * local list and registers KBEngine handlers by method name. Later enables, the page buttons and
 * the buy, remove and expiry events all fire reqGetBusinessHorse with a start and end offset, and
 * onReqGetBusinessHorseInfoNext rebuilds horseList from the reply. The page count comes from
 * HorseMarketDataManager.m_HorseMarketNumber, row visibility from a list count modulo 4, and row
 * contents from horseList starting at index 0. Search and single-trade lookups swap horseList for
 * other lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using LitJson;
using Event = KBEngine.Event;

public class UIExamineBuyHorse : MonoBehaviour {
    Button previousPage_Button;//上一页的按钮
    Button nextPage_Button;//下一页的按钮
    Text curPage;//页数

    Transform kong;//空数据的紫色的透明背景
    Transform oneLineTran;//第一行马匹
    Transform towLineTran;//第二行马匹
    Transform threeLineTran;//第三行马匹
    Transform fourLineTran;//第四行马匹

    /// <summary>
    /// Row controllers bound one-to-one to the four row transforms; row N is filled from
    /// horseList[N-1].
    /// </summary>
    UIHorseInterfaceData oneLine;//每一行的数据
    UIHorseInterfaceData towLine;
    UIHorseInterfaceData threeLine;
    UIHorseInterfaceData fourLine;

    Image oneLineImage;//背景界面
    Image towLineImage;
    Image threeLineImage;
    Image fourLineImage;

    /// <summary>
    /// Current page's horses, reassigned in several handlers; it can be the very same object as
    /// HorseDataManage.Instance.horseList or seHorseList, so clearing or adding to it then changes
    /// that list too.
    /// </summary>
    List<HorseData> horseList;//存储马匹的数组

    /// <summary>
    /// Recomputed as the ceiling of a count divided by four and shown after the slash in curPage.
    /// </summary>
    private int sumPage = 1;//总共的页数
    /// <summary>
    /// 1-based page number shown before the slash; request offsets are derived from it as (curNum -
    /// 1) * 4 to curNum * 4.
    /// </summary>
    private int curNum = 1;
    /// <summary>
    /// Set only at the end of Start, so OnEnable, which Unity runs before Start on the first
    /// activation, skips the server request that first time.
    /// </summary>
    private bool isStart = false;

    private int recordNum;


	// Use this for initialization
	void Start () {
        // Examine_Init runs first so the rows and horseList exist before any registered handler
        // can be called.
        Examine_Init();
        init_event();
        isStart = true;
	}

    /// <summary>
    ///  Examine初始化
    /// </summary>
    private void Examine_Init()
    {
        // This empty list is replaced by the shared local list when ShowHorseData runs at the end
        // of this method.
        horseList = new List<HorseData>();
        //按钮
        previousPage_Button = transform.Find("PreviousPage_Button").GetComponent<Button>();
        previousPage_Button.onClick.AddListener(PreviousPage);
        nextPage_Button = transform.Find("NextPage_Button").GetComponent<Button>();
        nextPage_Button.onClick.AddListener(NextPage);

        //空对象
        kong = transform.Find("Kong");

        //第一行
        oneLineTran = transform.Find("OneLine");
        oneLineImage = oneLineTran.GetComponent<Image>();
        // GetInstance adds the row component if it is missing and binds its child widgets once.
        oneLine = UIHorseInterfaceData.GetInstance(oneLineTran);

        //第二行
        towLineTran = transform.Find("TowLine");
        towLineImage = towLineTran.GetComponent<Image>();
        towLine = UIHorseInterfaceData.GetInstance(towLineTran);

        //第三行
        threeLineTran = transform.Find("ThreeLine");
        threeLineImage = threeLineTran.GetComponent<Image>();
        threeLine = UIHorseInterfaceData.GetInstance(threeLineTran);

        //第四行
        fourLineTran = transform.Find("FourLine");
        fourLineImage = fourLineTran.GetComponent<Image>();
        fourLine = UIHorseInterfaceData.GetInstance(fourLineTran);
        //页数
        curPage = transform.Find("CurPage").GetComponent<Text>();

        Debug.Log(HorseDataManage.Instance.horseList.Count);

        ShowHorseData();//显示自己的马匹数据
    }

    /// <summary>
    /// 初始化事件
    /// </summary>
    private void init_event()
    {
        // registerOut binds each handler by its method name string, so these strings must stay
        // equal to the public method names below; OnDestroy removes them with deregisterOut.
        Event.registerOut("onReqGetBusinessHorseInfoNext", this, "onReqGetBusinessHorseInfoNext");
        Event.registerOut("onServerCode12", this, "onServerCode12");
        Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");
        Event.registerOut("onRemoveBusinessHorse", this, "onRemoveBusinessHorse");
        Event.registerOut("onReqPublishBusinessHorse", this, "onReqPublishBusinessHorse");
        Event.registerOut("onReqRemoveBusinessHorse", this, "onReqRemoveBusinessHorse");
        Event.registerOut("noticeTimeOutDropState", this, "noticeTimeOutDropState");
    }

    private void OnEnable()
    {
        if (isStart == true)
        {
            // Reopening always returns to page one and asks for offsets 0 to 4; the leading 0,
            // like -1 and 1 from the page buttons, is the type value the reply handler uses to
            // leave curNum alone, step it back or step it forward.
            curNum = 1;
            UserDataJSONManager.GetManager().m_IsNoList = true;
            Event.fireIn("reqGetBusinessHorse", new object[] { 0, (byte)0, (byte)4 });
            NoticeManager.Instance.ShowLoadNotice("reqGetBusinessHorse", 1f);
        }
    }
    /// <summary>
    /// 上一页
    /// </summary>
    private void PreviousPage()
    {
        // Page one has no predecessor, so nothing is requested.
        if (curNum == 1)
        {
            return;
        }
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // curNum 3 asks for offsets 4 to 8 with type -1; curNum itself only changes when the reply
        // arrives. The byte casts keep only the low 8 bits, so offsets of 256 or more wrap.
        Event.fireIn("reqGetBusinessHorse", new object[] { -1, (byte)((curNum - 2) * 4), (byte)((curNum - 1) * 4) });
        NoticeManager.Instance.ShowInvokeLoading("reqGetBusinessHorse", 1.5f, 4);
    }

    /// <summary>
    /// 下一页
    /// </summary>
    private void NextPage()
    {
        // No upper bound is checked here; if the reply then holds no horses while the market count
        // is nonzero, the reply handler refetches the real last page instead of stepping.
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // curNum 1 asks for offsets 4 to 8 with type 1.
        Event.fireIn("reqGetBusinessHorse", new object[] { 1, (byte)((curNum) * 4), (byte)((curNum + 1) * 4) });
        NoticeManager.Instance.ShowInvokeLoading("reqGetBusinessHorse", 1.5f, 4);
    }


    public void onReqGetBusinessHorseInfoNext(int type, KBEngine.LIST_HORSE_RANGE_INFOS lIST_HORSE_RANGE_INFOS)
    {
        NoticeManager.Instance.CloseLoadNotice("reqGetBusinessHorse");
        
        // Total number of horses in the market, used for the page count and the empty-page
        // recovery.
        int temp = HorseMarketDataManager.Instance.m_HorseMarketNumber;

        //如果当前界面显示空，并且交易市场的数量不为0
        if (lIST_HORSE_RANGE_INFOS.values.Count == 0 && temp != 0)
        {
            // An empty page while the market still has horses means curNum is past the end, so the
            // last page is requested with type 0 and curNum is set to it directly.
            UserDataJSONManager.GetManager().m_IsNoList = true;
            // temp 8 gives offsets 4 to 8 and page 2; temp 10 takes the else branch with (10 / 4)
            // * 4 = 8 to 12 and page 3.
            if (temp % 4 == 0)
            {
                //获取前面一页的数据
                Event.fireIn("reqGetBusinessHorse", new object[] { 0, (byte)(temp - 4), (byte)(temp) });
                NoticeManager.Instance.ShowInvokeLoading("reqGetBusinessHorse", 0.5f, -1);
                curNum = temp / 4;
            }
            else
            {
                Event.fireIn("reqGetBusinessHorse", new object[] { 0, (byte)((temp / 4) * 4), (byte)((temp / 4) * 4 + 4) });
                NoticeManager.Instance.ShowInvokeLoading("reqGetBusinessHorse", 0.5f, -1);
                curNum = temp / 4 + 1;
            }
            // Rendering is skipped here; the rows are redrawn when the refetch is answered.
            return;
        }

        // The page is stepped only once its data has arrived; any type other than -1 or 1 keeps
        // curNum.
        if (type == -1)
        {
            curNum--;
        }
        else if (type == 1)
        {
            curNum++;
        }

        // Rebuilt in place, so when horseList is the shared HorseDataManage list this also
        // replaces that list's contents.
        horseList.Clear();

        for (int i = 0; i < lIST_HORSE_RANGE_INFOS.values.Count; i++)
        {
            // Wire fields map to HorseData under other names: generation to severalGenerations,
            // qua to horseType and vbc to price.
            HORSE_RANGE_INFOS hORSE_RANGE_INFOS = lIST_HORSE_RANGE_INFOS.values[i];
            HorseData horseData = new HorseData();
            horseData.horseUID = hORSE_RANGE_INFOS.uuid;
            horseData.hid = hORSE_RANGE_INFOS.hid;
            horseData.confid = hORSE_RANGE_INFOS.confid;
            horseData.race = hORSE_RANGE_INFOS.race;
            horseData.severalGenerations = hORSE_RANGE_INFOS.generation;
            horseData.horseType = (int)hORSE_RANGE_INFOS.qua;
            horseData.gene = hORSE_RANGE_INFOS.gene;
            horseData.price = hORSE_RANGE_INFOS.vbc;
            horseData.sex = hORSE_RANGE_INFOS.sex;
            horseData.costume = hORSE_RANGE_INFOS.costume;
            horseData.grade = hORSE_RANGE_INFOS.grade;
            horseList.Add(horseData);
        }

        // Because of the early return above, an empty reply can reach here only when temp is 0,
        // which hides every row.
        if (temp > 0)
        {
            LastPageShow();
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }

        // Ceiling of temp / 4, so 10 horses give 3 pages; temp 0 gives 0, which the empty-reply
        // branch below resets to 1.
        if (temp % 4 > 0)
        {
            sumPage = temp / 4 + 1;
        }
        else
        {
            sumPage = temp / 4;
        }
        // A full reply of 4 fills all four rows, 3 fills the first three; an empty reply makes the
        // label read 1/1.
        if (horseList.Count != 0)
        {
            if (horseList.Count % 4 == 0)
            {
                GetLastPageValue(4);
            }
            else
            {
                GetLastPageValue(horseList.Count % 4);
            }
        }
        else
        {
            curNum = 1;
            sumPage = 1;
        }
        curPage.text = curNum.ToString() + "/" + sumPage;

        // The empty backdrop follows the market total rather than this page's count.
        if (temp == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else
        {
            kong.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示马匹数据
    /// </summary>
    private void ShowHorseData()
    {
        // Shares the manager's list object rather than copying it.
        horseList = HorseDataManage.Instance.horseList;
        int temp = HorseMarketDataManager.Instance.m_HorseMarketNumber;
        // Same ceiling as elsewhere, but never below 1, so an empty market still shows 1 page.
        if (temp > 0)
        {
            if (temp % 4 > 0)
            {
                sumPage = temp / 4 + 1;
            }
            else
            {
                sumPage = temp / 4;
            }
        }
        else
        {
            sumPage = 1;
        }

        // Page 1 of a longer local list shows and fills four rows, from the front of the list.
        if (HorseDataManage.Instance.horseList.Count > 4)
        {
            On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }
        else if (HorseDataManage.Instance.horseList.Count > 0)
        {
            LastPageShow();
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }

        // Fills min(count, 4) rows from the start of the list; a count of 0 hits
        // GetLastPageValue's default and fills nothing.
        GetLastPageValue(System.Math.Min(HorseDataManage.Instance.horseList.Count, 4));
        curPage.text = curNum.ToString() + "/" + sumPage;

        Show_Kong();//判断是否没有数据

    }

    //判断空数据显示
    private void Show_Kong()
    {
        // Unlike the reply handler, this checks the local list count, not the market total.
        if (HorseDataManage.Instance.horseList.Count == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else
        {
            kong.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 根据数量获取马匹的数据
    /// </summary>
    /// <param name="num1"></param>
    private void GetLastPageValue(int num1)
    {
        // Maps a row count of 1 to 4 onto the matching filler; any other value, including 0 or 5,
        // changes nothing.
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
            default:
                break;
        }
    }

    /// <summary>
    /// 获取一匹马
    /// </summary>
    /// <param name="_curNum"></param>
    private void GetOneHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine);
    }

    /// <summary>
    /// 获取两匹马
    /// </summary>
    /// <param name="_curNum"></param>
    private void GetTowHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine, towLine);
    }

    /// <summary>
    /// 获取三匹马
    /// </summary>
    /// <param name="_curNum"></param>
    private void GetThreeHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine, towLine, threeLine);
    }

    /// <summary>
    /// 获取四匹马
    /// </summary>
    /// <param name="_curNum"></param>
    private void GetFourHorseValue(int _curNum)
    {
        Set_HorseValue(_curNum, oneLine, towLine, threeLine, fourLine);
    }

    /// <summary>
    /// Each argument must be a UIHorseInterfaceData, and the k-th row gets horseList[k], so
    /// horseList needs at least as many entries as rows passed or indexing throws. The int only
    /// stops the call when it is 0 and never selects a page, so callers passing curNum still fill
    /// from index 0.
    /// </summary>
    private void Set_HorseValue(int curnum, params object[] tran)
    {
        int j = 0;
        if (curnum == 0)
        {
            return;
        }
        foreach(var item in tran)
        {
            // In hot-fix mode sprites are loaded by name through a callback that may run later;
            // each lambda captures its own foreach item, so it sets the row it was created for.
            if (GameRunningManager.Instance.isHotFix)
            {
                int typeName = horseList[j].horseType;
                string spriteName = GameFunc.GetHorseTypeImageName(typeName, horseList[j].sex);
                GameFunc.SetSpriteByName(spriteName, (Sprite sp) =>
                {
                    (item as UIHorseInterfaceData).type_Image.sprite = sp;
                });
            }
            else
            {
                (item as UIHorseInterfaceData).type_Image.sprite = GetTypeImage(horseList[j].horseType, horseList[j].sex);
            }

            (item as UIHorseInterfaceData).price.text = horseList[j].price.ToString();
            (item as UIHorseInterfaceData).hid.text = horseList[j].hid.ToString();
            (item as UIHorseInterfaceData).horseUID.text = horseList[j].horseUID.ToString();
            (item as UIHorseInterfaceData).horseType.text = GetTypeString(horseList[j].horseType,horseList[j].sex);
            (item as UIHorseInterfaceData).race_num.text = horseList[j].race + "·" + horseList[j].severalGenerations + "代";
            Debug.Log("hores num=" + j);

            (item as UIHorseInterfaceData).Show3DModel(horseList[j]);
            if (GameRunningManager.Instance.isHotFix)
            {
                // sex 1 picks the first sprite name and every other value the second.
                string spriteName = (horseList[j].sex == 1 ? "ui_co_mu" : "ui_co_fu");
                GameFunc.SetSpriteByName(spriteName , (Sprite sp) =>
                {
                    (item as UIHorseInterfaceData).sex_Image.sprite = sp;
                });
            }
            else
            {
                (item as UIHorseInterfaceData).sex_Image.sprite = GameFunc.Get_SexImage(horseList[j].sex);
            }
            
            j++;
        }
    }

    /// <summary>
    /// 如果是最后一页则显示效果
    /// </summary>
    private void LastPageShow()
    {
        // Turns all four rows on, then switches off those past count % 4: 1 leaves one row, 2 two,
        // 3 three, and 0 keeps all four, which covers a full page of 4.
        switch (horseList.Count % 4)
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
            default:
                break;
        }
    }

    /// <summary>
    /// GameObject是否显示
    /// </summary>
    /// <param name="off"></param>
    /// <param name="tran"></param>
    private void On_Off(bool off, params object[] tran)
    {
        // Arguments are cast with as Transform; anything else yields null and the SetActive call
        // throws NullReferenceException.
        foreach (var item in tran)
        {
            (item as Transform).gameObject.SetActive(off);
        }
    }

    /// <summary>
    /// 马匹图片
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    private Sprite GetTypeImage(int typeName,byte sex)
    {
        return GameFunc.GetHorseTypeImage(typeName, sex);
    }

    /// <summary>
    /// 马匹种类
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    private string GetTypeString(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }

    /// <summary>
    /// 购买到了马匹
    /// </summary>
    /// <param name="horseID"></param>
    public void onServerCode12(ulong horseID)
    {
        UserDataJSONManager.GetManager().m_IsNoList = true;
        // Refetches the current page in place with type 0, so curNum 2 asks for 4 to 8; if that
        // page has emptied, the reply handler moves to the last page.
        Event.fireIn("reqGetBusinessHorse", new object[] { 0, (byte)((curNum - 1) * 4), (byte)((curNum) * 4) });
        NoticeManager.Instance.ShowLoadNotice("reqGetBusinessHorse", -1);

    }


    /// <summary>
    /// 删除马匹的数据
    /// </summary>
    /// <param name="horseID"></param>
    public void onRemoveBusinessHorse(ulong horseID)
    {
        Debug.Log("总数" + horseList.Count);
        // horseID is not used; a removal refreshes the current page the same way a purchase does.
        onReqBuyBusinessHorse(horseID);
    }


    /// <summary>
    /// 购买马匹
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqBuyBusinessHorse(ulong horseID)
    {
        UserDataJSONManager.GetManager().m_IsNoList = true;
        Event.fireIn("reqGetBusinessHorse", new object[] { 0, (byte)((curNum - 1) * 4), (byte)((curNum) * 4) });
        NoticeManager.Instance.ShowLoadNotice("reqGetBusinessHorse", -1);
    }


    /// <summary>
    ///  发布马匹
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqPublishBusinessHorse(ulong horseID)
    {
        // An id of 0 resets to page one and redraws from the local list through ShowHorseData.
        if (horseID == 0)//如果没有数据，则重新请求数据
        {
            onReqGetBusinessHorseInfo();
        }
        else
        {
            // Uses the local list for rows but the market total for the page count; a total of 0
            // leaves sumPage at 0 here.
            horseList = HorseDataManage.Instance.horseList;
            if (horseList.Count > 0)
            {
                int temp = HorseMarketDataManager.Instance.m_HorseMarketNumber;
                if (temp % 4 > 0)
                {
                    sumPage = temp / 4 + 1;
                }
                else
                {
                    sumPage = temp / 4;
                }
                // With four or more local horses, only a partial last page shows count % 4 rows;
                // every other page fills four rows from the start of the list.
                if (horseList.Count > 3)  //判断还有没有马
                {
                    if (curNum == sumPage && (horseList.Count % 4 != 0))
                    {
                        LastPageShow();
                        GetLastPageValue(horseList.Count % 4);
                    }
                    else
                    {
                        GetFourHorseValue(curNum);
                        On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                    }
                }
                else
                {
                    // One to three horses fill and show exactly that many rows.
                    GetLastPageValue(horseList.Count % 4);
                    LastPageShow();
                }
            }
            else
            {
                On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }
            curPage.text = curNum.ToString() + "/" + sumPage;

            Show_Kong();//判断是否没有数据
        }
    }

    /// <summary>
    /// 服务器端撤销马匹
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqRemoveBusinessHorse(ulong horseID)
    {
        // A withdrawn listing refreshes the current page like a purchase.
        onReqBuyBusinessHorse(horseID);
    }

    /// <summary>
    /// 订单交易过期
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeTimeOutDropState(ulong horseID)
    {
        // An expired order refreshes the current page like a purchase.
        onReqBuyBusinessHorse(horseID);
    }


    /// <summary>
    /// 重新查找马匹的数据
    /// </summary>
    public void onReqGetBusinessHorseInfo()
    {
        // Resets to page one before redrawing, so the label reads 1/n.
        curNum = 1;
        ShowHorseData();
    }


    /// <summary>
    /// 搜索马匹
    /// </summary>
    public void onHorseSearch(byte arg)
    {
        // Only arg 1 is handled; other values do nothing.
        if (arg == 1)
        {
            if (HorseDataManage.Instance.seHorseList.Count == 0)
            {
                // An empty search result reports a message through onServerCode and leaves the
                // current rows as they are.
                Event.fireOut("onServerCode", new object[] { "没有找到对应的马匹" });
            }
            else
            {
                // Switches horseList to the search results and keeps curNum; pages are counted
                // from the result count, so 9 results give 3.
                horseList = HorseDataManage.Instance.seHorseList;
                if (horseList.Count % 4 > 0)
                {
                    sumPage = horseList.Count / 4 + 1;
                }
                else
                {
                    sumPage = horseList.Count / 4;
                }

                // Four or more results fill all rows from the first result; fewer show only that
                // many rows.
                if (horseList.Count > 3)
                {
                    GetFourHorseValue(curNum);
                    On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                }
                else
                {
                    LastPageShow();
                    GetLastPageValue(horseList.Count % 4);
                }
                curPage.text = curNum.ToString() + "/" + sumPage;
            }

        }
    }

    public void onReqFindTradeHorseInfo(HorseDataList horseDataList)
    {
        Debug.Log(horseDataList);
        // Takes the incoming list; only its first entry is displayed.
        horseList = horseDataList.horseDatas;
        if (horseList.Count != 0)
        {
            // The first horse is added to the market dictionary and the local list only if its uid
            // is new, so repeated lookups of the same horse don't duplicate it.
            if (!HorseMarketDataManager.Instance.m_HorseMarketData.ContainsKey(horseDataList.horseDatas[0].horseUID))
            {
                HorseMarketDataManager.Instance.m_HorseMarketData.Add(horseDataList.horseDatas[0].horseUID, horseDataList.horseDatas[0]);
                HorseDataManage.Instance.horseList.Add(horseDataList.horseDatas[0]);
            }
            // Shows a single-row page labelled 1/1.
            curNum = 1;
            sumPage = 1;
            GetLastPageValue(1);
            On_Off(true, oneLineTran);
            On_Off(false, fourLineTran, threeLineTran, towLineTran);
            curPage.text = curNum.ToString() + "/" + sumPage;
        }

    }

    void OnDestroy()
    {
        // Removes every handler that init_event registered for this instance.
        Event.deregisterOut(this);
    }
}
