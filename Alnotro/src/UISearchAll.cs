/*
 * Shows a paged list of horses, four per page, in four fixed row objects, and keeps that view in
 * step with server events. On start it finds the page buttons, the page label and the rows, then
 * lays out the horse list held by the HorseDataManage singleton. The page buttons move curNum, and
 * Set_HorseValue fills rows from horseList starting at index (page-1)*4. Server events registered
 * with KBEngine either remove a horse from that shared list and redraw from page one, or replace
 * horseList with a search result, of which only the first entry is shown. The static breedOrCity
 * is set to 1 on the trade paths and 4 on the breeding paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UISearchAll : MonoBehaviour {

    private Button previousPage_Button;
    private Button nextPage_Button;
    private Text curPage;

    private Transform kong;

    private Transform oneLineTran;
    private Transform towLineTran;
    private Transform threeLineTran;
    private Transform fourLineTran;

    private UISearchOneHorse oneLine;
    private UISearchOneHorse towLine;
    private UISearchOneHorse threeLine;
    private UISearchOneHorse fourLine;

    private Image oneLineImage;
    private Image towLineImage;
    private Image threeLineImage;
    private Image fourLineImage;

    /// <summary>
    /// Total page count, rounded up from count / 4: 10 horses give 10/4+1 = 3 pages, and 8 give
    /// exactly 2.
    /// </summary>
    private int sumPage = 1;
    /// <summary>
    /// Current 1-based page. A value of 0 makes Set_HorseValue draw nothing.
    /// </summary>
    private int curNum = 1;
    /// <summary>
    /// Horses being displayed. After ShowHorseData and the removal handlers it is the same List
    /// object as the manager's seHorseList, while the search handlers point it at the search result
    /// instead.
    /// </summary>
    private List<HorseData> horseList;

    /// <summary>
    /// Static, so it outlives this panel and is shared. The code here sets it to 1 on trade paths
    /// and 4 on breeding paths.
    /// </summary>
    public static int breedOrCity;

    void Start () {
        // Only a positive value from UISearchAllList overrides what this field already holds.
        if(UISearchAllList.breedOrCity > 0)
        {
            breedOrCity = UISearchAllList.breedOrCity;
        }
        
        // Rows and labels are looked up before any event is registered, because every handler
        // writes to them.
        Examine_Init();
        init_event();
    }
	
	void Examine_Init () {

        horseList = new List<HorseData>();
        // Each Find expects these exact child names under this object. A missing child makes Find
        // return null, and the GetComponent call on it throws.
        previousPage_Button = transform.Find("PreviousPage_Button").GetComponent<Button>();
        previousPage_Button.onClick.AddListener(PreviousPage);
        nextPage_Button = transform.Find("NextPage_Button").GetComponent<Button>();
        nextPage_Button.onClick.AddListener(NextPage);

        kong = transform.Find("Kong");

        // For each row, the Transform is toggled for visibility and the UISearchOneHorse instance
        // holds the text fields and images that Set_HorseValue fills.
        oneLineTran = transform.Find("OneLine");
        oneLineImage = oneLineTran.GetComponent<Image>();
        oneLine = UISearchOneHorse.GetInstance(oneLineTran);

        towLineTran = transform.Find("TowLine");
        towLineImage = towLineTran.GetComponent<Image>();
        towLine = UISearchOneHorse.GetInstance(towLineTran);

        threeLineTran = transform.Find("ThreeLine");
        threeLineImage = threeLineTran.GetComponent<Image>();
        threeLine = UISearchOneHorse.GetInstance(threeLineTran);

        fourLineTran = transform.Find("FourLine");
        fourLineImage = fourLineTran.GetComponent<Image>();
        fourLine = UISearchOneHorse.GetInstance(fourLineTran);

        curPage = transform.Find("CurPage").GetComponent<Text>();

        Debug.Log(Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count);

        // The first layout reads the manager's list as it is at this moment.
        ShowHorseData();

    }
    void init_event()
    {
        // The third argument names the public method on this object that KBEngine invokes for the
        // event, so the handlers below must keep these exact names and parameter types.
        KBEngine.Event.registerOut("onRemoveBusinessHorse", this, "onRemoveBusinessHorse");
        KBEngine.Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");
        KBEngine.Event.registerOut("noticeTimeOutDropState", this, "noticeTimeOutDropState");
        KBEngine.Event.registerOut("noticeProcreateState", this, "noticeProcreateState");
        KBEngine.Event.registerOut("onReqProcreateHorse", this, "onReqProcreateHorse");
        KBEngine.Event.registerOut("noticeProcreateMsg", this, "noticeProcreateMsg");
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        // 条件搜索
        KBEngine.Event.registerOut("onReqFindTradeHorseInfo", this, "onReqFindTradeHorseInfo");
        KBEngine.Event.registerOut("onReqFindProcreateHorseInfo", this, "onReqFindProcreateHorseInfo");
        KBEngine.Event.registerOut("onReqHorseSort", this, "onReqHorseSort");
    }
    #region 按钮

    void PreviousPage()
    {
        Debug.Log("上一页");
        // The page is read back from the label text, so the label and curNum must stay in
        // agreement. Every place that changes curNum rewrites the label.
        string[] nums = curPage.text.Split('/');
        if (nums[0].Equals("1"))
        {
            return;
        }
        // Leaving the last page, which may have hidden trailing rows, so all four rows are shown
        // again before the full page curNum-1 is drawn.
        if (nums[0].Equals(sumPage.ToString()))
        {
            On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }
        curNum--;
        curPage.text = curNum.ToString() + "/" + sumPage;
        GetFourHorseValue(curNum);
    }
    void NextPage()
    {
        int sub = 0;
        Debug.Log("下一页");
        string[] nums = curPage.text.Split('/');
        // sub is 1 when the last page is partial, which allows one more step. With 10 horses, 10/4
        // = 2 and sub = 1, so moving on is allowed from pages 1 and 2 (2 <= 0 and 2 <= 1 are
        // false). With 8 horses, sub = 0, and on page 2 the test 2 <= 2 stops it.
        if(Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count % 4 != 0)
        {
            sub = 1;
        }
        // Also stops when the label already shows the last page. The bound uses the manager's list
        // count rather than horseList, and the two differ after a search.
        if ((Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count / 4) <= (curNum - sub) || nums[0].Equals(sumPage.ToString()))
        {
            return;
        }
        // Moving onto the last page: rows it will not fill are hidden before it is drawn.
        if (nums[0].Equals((sumPage - 1).ToString()))
        {
            LastPageShow();
        }
        curNum++;
        curPage.text = curNum.ToString() + "/" + sumPage;
        // The last page is drawn through GetLastPageValue so that only count % 4 rows are read.
        // Drawing four rows on a partial last page would index past the end of horseList.
        if (curNum != sumPage)
        {
            GetFourHorseValue(curNum);
            return;
        }
        GetLastPageValue(Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count % 4);
    }
    #endregion
    /// <summary>
    /// 一开始数据的显示
    /// </summary>
    void ShowHorseData()
    {
        // All rows start visible. The empty branch below hides them all again.
        On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        // Shares the manager's List object rather than holding a copy, so removals made through
        // seHorseList also change horseList.
        horseList = Common.MonoSingleton<HorseDataManage>.Instance.seHorseList;
        if (horseList.Count > 0)
        {
            if (horseList.Count % 4 > 0)
            {
                sumPage = horseList.Count / 4 + 1;
            }
            else
            {
                sumPage = horseList.Count / 4;
            }
            // With four or more horses, page curNum (1 at start) is a full page and all rows stay
            // visible. With fewer, the single page is partial, so only count % 4 rows are filled
            // and the rest are hidden: 3 horses fill rows one to three and hide row four.
            if (horseList.Count > 3)
            {
                GetFourHorseValue(curNum);
            }
            else
            {
                GetLastPageValue(horseList.Count % 4);
                LastPageShow();
            }
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }
        curPage.text = curNum.ToString() + "/" + sumPage;
        Show_Kong();
    }
    void Show_Kong()
    {
    }
    /// <summary>
    /// 设置后一页的社却，防止最后一页有的没有内容(显示后一页内容)
    /// </summary>
    /// <param name="num1"></param>
    void GetLastPageValue(int num1)
    {
        // num1 is the number of horses on the last page, count % 4, where 0 means a full page of
        // four. Rows are always read from page sumPage, whatever page is current.
        switch (num1) {
            case 0:
                GetFourHorseValue(sumPage);
                break;
            case 1:
                GetOneHorseValue(sumPage);
                break;
            case 2:
                GetTowHorseValue(sumPage);
                break;
            case 3:
                GetThreeHorseValue(sumPage);
                break;
        }
    }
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
        // Rows are passed top to bottom, so the i-th row gets list index (page-1)*4 + i.
        Set_HorseValue(_curNum, oneLine, towLine, threeLine, fourLine);
    }
    /// <summary>
    /// 设置马匹的显示
    /// </summary>
    /// <param name="curnum"></param>
    void Set_HorseValue(int curnum, params object[] tran)
    {
        int i = 0;
        // Page 0 would give a negative index, so nothing is drawn.
        if (curnum == 0)
        {
            return;
        }
        // Each item must be a UISearchOneHorse, or the as casts below give null. The index is
        // curnum*4-4+i: on page 3 the second row (i = 1) reads horseList[9]. The caller must pass
        // only as many rows as the page holds, or the index runs past the list.
        foreach (var item in tran)
        {
            string imgName = GameFunc.GetHorseTypeImageName(horseList[curnum * 4 - 4 + i].horseType, horseList[curnum * 4 - 4 + i].sex);
            // In hot-fix mode the sprite is obtained through a callback that assigns it to this
            // row. Otherwise it is looked up and assigned directly.
            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetSpriteByName(imgName, (sp) =>
                {
                    (item as UISearchOneHorse).type_Image.sprite = sp;
                });
            }
            else
            {
                (item as UISearchOneHorse).type_Image.sprite = GetTypeImage(horseList[curnum * 4 - 4 + i].horseType, horseList[curnum * 4 - 4 + i].sex);
            }
            (item as UISearchOneHorse).price.text = horseList[curnum * 4 - 4 + i].price.ToString();
            (item as UISearchOneHorse).horseUID.text = horseList[curnum * 4 - 4 + i].horseUID.ToString();
            (item as UISearchOneHorse).hid.text = horseList[curnum * 4 - 4 + i].hid.ToString();
            (item as UISearchOneHorse).horseType.text = GetTypeString(horseList[curnum * 4 - 4 + i].horseType, horseList[curnum * 4 - 4 + i].sex);
            (item as UISearchOneHorse).race_num.text = horseList[curnum * 4 - 4 + i].race + "·" + horseList[curnum * 4 - 4 + i].severalGenerations + "代";
            (item as UISearchOneHorse).Show3DModel(horseList[curnum * 4 - 4 + i]);
            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetImageBySex(horseList[curnum * 4 - 4 + i].sex, (sp) =>
                {
                    (item as UISearchOneHorse).sex_Image.sprite = sp;
                });
            }
            else
            {
                (item as UISearchOneHorse).sex_Image.sprite = GameFunc.Get_SexImage(horseList[curnum * 4 - 4 + i].sex);
            }
            // i advances only after every field of this row is set, keeping the list index in step
            // with the row order.
            i++;
        }
    }
    /// <summary>
    /// 处理最有一页数据显示
    /// </summary>
    void LastPageShow()
    {
        // Each case first shows all four rows and then hides the trailing ones, so the result does
        // not depend on which rows were visible before. Remainder 1 leaves only row one, 2 leaves
        // rows one and two, 3 hides only row four, and 0 leaves all four.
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
        }
    }
    /// <summary>
    /// 总开关
    /// </summary>
    /// <param name="off">打开（true）或关闭（false）</param>
    /// <param name="tran">具体内容</param>
    void On_Off(bool off, params object[] tran)
    {
        // off is the active state to set, so true shows the objects. Each argument must be a
        // Transform.
        foreach (var transs in tran)
        {
            (transs as Transform).gameObject.SetActive(off);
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
    #region 删除马匹方法

    /// <summary>
    /// 删除掉列表页中的马匹
    /// </summary>
    /// <param name="horseID"></param>
    public void onServerCode12(UInt64 horseID)
    {
        // Removes only the first entry with a matching horseUID. If none matches, the list is
        // unchanged and the view is still redrawn.
        for(int i =  0; i < Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count; i++)
        {
            if (horseID.Equals(Common.MonoSingleton<HorseDataManage>.Instance.seHorseList[i].horseUID))
            {
                Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.RemoveAt(i);
                break;
            }
        }
        // When nothing is left, the panel is closed through UIHorseCityMain and a message event is
        // fired instead of drawing an empty page.
        if (Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count == 0)
        {
            KBEngine.Event.fireOut("onServerCode", "已无相应马匹");
            UIHorseCityMain.insta.collHorseInterface();
            return;
        }
        // Redraws from page one, recomputing sumPage the same way as ShowHorseData. This path
        // leaves breedOrCity unchanged.
        curNum = 1;
        horseList = Common.MonoSingleton<HorseDataManage>.Instance.seHorseList;
        if (horseList.Count % 4 > 0)
        {
            sumPage = horseList.Count / 4 + 1;
        }
        else
        {
            sumPage = horseList.Count / 4;
        }
        if (horseList.Count > 3)
        {
            GetFourHorseValue(curNum);
            On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }
        else
        {
            GetLastPageValue(horseList.Count % 4);
            LastPageShow();
        }
        curPage.text = curNum.ToString() + "/" + sumPage;
    }
    public void onReqBuyBusinessHorse(UInt64 horseID)
    {
        for (int i = 0; i < Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count; i++)
        {
            if (horseID.Equals(Common.MonoSingleton<HorseDataManage>.Instance.seHorseList[i].horseUID))
            {
                Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.RemoveAt(i);
                break;
            }
        }
        // Redraws as the trade list, which also sets breedOrCity to 1.
        onReqHorseSort(1);
    }
    /// <summary>
    /// 马匹超时未转要删除
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeTimeOutDropState(UInt64 horseID)
    {
        // Handled the same as a purchase: the horse is removed and the trade list is redrawn.
        onReqBuyBusinessHorse(horseID);
    }

    /// <summary>
    /// 马匹已经被购买要删除
    /// </summary>
    /// <param name="horseID"></param>
    public void onRemoveBusinessHorse(UInt64 horseID)
    {
        onReqBuyBusinessHorse(horseID);
    }
    /// <summary>
    /// 马匹已经开始交配要删除掉
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeProcreateState(UInt64 horseID)
    {
        for (int i = 0; i < Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count; i++)
        {
            if (horseID.Equals(Common.MonoSingleton<HorseDataManage>.Instance.seHorseList[i].horseUID))
            {
                Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.RemoveAt(i);
                break;
            }
        }
        // Redraws through the breeding path, which sets breedOrCity to 4.
        onReqHorseSort(2);
    }

    /// <summary>
    /// 给自己的马匹机选配种删除（配满）
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqProcreateHorse(UInt64 horseID)
    {
        noticeProcreateState(horseID);
    }
    /// <summary>
    /// 交配消息（配满）
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeProcreateMsg(UInt64 horseID)
    {
        noticeProcreateState(horseID);
    }
    /// <summary>
    /// arg selects the mode. 1 redraws the manager's list for trading, 2 does the same for
    /// breeding, and 0 resets to an empty 1/1 page with every row hidden. Any other value changes
    /// nothing.
    /// </summary>
    public void onReqHorseSort(byte arg)
    {
        if (arg == 1)
        {
            breedOrCity = 1;
            // An empty list closes the panel instead of showing a page.
            if (Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count == 0)
            {
                UIHorseCityMain.insta.collHorseInterface();
                return;
            }
            curNum = 1;
            horseList = Common.MonoSingleton<HorseDataManage>.Instance.seHorseList;
            if (horseList.Count % 4 > 0)
            {
                sumPage = horseList.Count / 4 + 1;
            }
            else
            {
                sumPage = horseList.Count / 4;
            }
            if (horseList.Count > 3)
            {
                GetFourHorseValue(curNum);
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }
            else
            {
                GetLastPageValue(horseList.Count % 4);
                LastPageShow();
            }
            curPage.text = curNum.ToString() + "/" + sumPage;
        }
        else if (arg == 0)
        {
            // Clears the view without touching horseList or breedOrCity.
            curNum = 1;
            sumPage = 1;
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            curPage.text = curNum.ToString() + "/" + sumPage;
        }
        else if (arg == 2)
        {
            breedOrCity = 4;
            if (Common.MonoSingleton<HorseDataManage>.Instance.seHorseList.Count == 0)
            {
                UIHorseCityMain.insta.collHorseInterface();
                return;
            }
            curNum = 1;
            horseList = Common.MonoSingleton<HorseDataManage>.Instance.seHorseList;
            if (horseList.Count % 4 > 0)
            {
                sumPage = horseList.Count / 4 + 1;
            }
            else
            {
                sumPage = horseList.Count / 4;
            }
            if (horseList.Count > 3)
            {
                GetFourHorseValue(curNum);
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }
            else
            {
                GetLastPageValue(horseList.Count % 4);
                LastPageShow();
            }
            curPage.text = curNum.ToString() + "/" + sumPage;
        }
    }
    #endregion

    #region 模糊条件搜索
    public void onReqFindTradeHorseInfo(HorseDataList horseDataList)
    {
        breedOrCity = 1;
        Show_Kong();
        Debug.Log(horseDataList);
        // horseList now points at the search result rather than the manager's list. A later
        // removal handler points it back at the manager's list when it redraws.
        horseList = horseDataList.horseDatas;
        if (horseList.Count != 0)
        {
            // Only one page and one row are set up: GetLastPageValue(1) with sumPage 1 fills row
            // one from the first result, and the other rows are hidden.
            curNum = 1;
            sumPage = 1;
            GetLastPageValue(1);
            On_Off(true, oneLineTran);
            On_Off(false, fourLineTran, threeLineTran, towLineTran);
            curPage.text = curNum.ToString() + "/" + sumPage;
        }
        else
        {
            // An empty result closes the panel and fires a message event.
            UIHorseCityMain.insta.collHorseInterface();
            KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
        }
    }
    public void onReqFindProcreateHorseInfo(HorseDataList horseDataList)
    {
        // Same as the trade search but for breeding, so breedOrCity is set to 4.
        breedOrCity = 4;
        Show_Kong();
        Debug.Log(horseDataList);
        horseList = horseDataList.horseDatas;
        if (horseList.Count != 0)
        {
            curNum = 1;
            sumPage = 1;
            GetLastPageValue(1);
            On_Off(true, oneLineTran);
            On_Off(false, fourLineTran, threeLineTran, towLineTran);
            curPage.text = curNum.ToString() + "/" + sumPage;
        }
        else
        {
            UIHorseCityMain.insta.collHorseInterface();
            KBEngine.Event.fireOut("onServerCode", "没有找到对应的马匹");
        }
    }
    #endregion
    private void OnDestroy()
    {
        // Removes every KBEngine handler registered for this object, so events that arrive after
        // the panel is destroyed are not delivered to it.
        KBEngine.Event.deregisterOut(this);
    }
}
