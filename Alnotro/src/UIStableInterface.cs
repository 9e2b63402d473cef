/*
 * Shows the player's own horses four to a page in four fixed card slots, with previous/next
 * buttons and a "current/total" page label. Start registers the KBEngine out-events, then looks up
 * the child objects and draws the current page from HorseDataManage's list. BiaoQian fills a run
 * of slots starting at list index page*4-4, and Last_Page_Show hides the unused trailing slots on
 * a short last page. Server events either redraw the whole view or patch one card's tag and price
 * in place when that horse sits on the current page. The static meHorseList, curNum, sumPage and
 * the label text are shared by every path, and the buttons parse the label back to learn the
 * current page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using Common;

public class UIStableInterface : MonoBehaviour
{

    private Button previousPage_Button; 	                     // 上一页按键
    private Button nextPage_Button;          	                // 下一页按键
    private Text curPage;                                       //当前页码
    private int sumPage = 1;									// 总页码，通在第一次加载完马场后计算总页码
    private int curNum = 1;										// 当前页码计数
    private Transform oneLineTran;									//一号线图片
    private Transform towLineTran;									//二号线图片
    private Transform threeLineTran;									//三号线图片
    private Transform fourLineTran;									//四号线图片
    private UIOneselfHorseData oneLine;							//一号线
    private UIOneselfHorseData towLine;							//二号线
    private UIOneselfHorseData threeLine;							//三号线
    private UIOneselfHorseData fourLine;							//四号线
    private Image oneLineImage;
    private Image towLineImage;
    private Image threeLineImage;
    private Image fourLineImage;
    /// <summary>
    /// Static so Updata_meHorseList can compare it without an instance; it is rebound to the
    /// manager's list by ShowOneselfHorseData and to a search result by onStableSearch, so it does
    /// not always point at the manager's list.
    /// </summary>
    public static List<HorseData> meHorseList;							// 自己马场存放对象
    /// <summary>
    /// Cleared by flushParentsInfo so that the next noticeProcreateState is consumed by setting it
    /// back to true instead of clearing the card's tag.
    /// </summary>
    private bool xiajia_b = true;
    /// <summary>
    /// Made visible only when the horse list is empty.
    /// </summary>
    private Transform kong;

    /// <summary>
    /// init_event runs before Stable_Init, so handlers are registered before the first page is
    /// drawn.
    /// </summary>
    private void Start()
    {
        init_event();
        Stable_Init();
    }

    /// <summary>
    /// 马场UI类初始化
    /// </summary>
    private void Stable_Init()
    {
        meHorseList = new List<HorseData>();
        previousPage_Button = transform.Find("PreviousPage_Button").GetComponent<Button>();
        previousPage_Button.onClick.AddListener(PreviousPage);
        nextPage_Button = transform.Find("NextPage_Button").GetComponent<Button>();
        nextPage_Button.onClick.AddListener(NextPage);
        // Must run before ShowOneselfHorseData, which reads the four slot transforms and card
        // wrappers found here.
        AddMissSprite();
        curPage = transform.Find("CurPage").GetComponent<Text>();
        kong = transform.Find("Kong");
        // The list created above is replaced inside this call by the manager's list.
        ShowOneselfHorseData();
        return;
    }
    /// <summary>
    /// Slot order oneLine, towLine, threeLine, fourLine maps to offsets 0 to 3 within a page; every
    /// index calculation in this class relies on that order.
    /// </summary>
    private void AddMissSprite() {
        oneLineTran = transform.Find("OneLine");
        oneLineImage = oneLineTran.GetComponent<Image>();
        oneLine = UIOneselfHorseData.GetInstance(oneLineTran);
        towLineTran = transform.Find("TowLine");
        towLineImage = towLineTran.GetComponent<Image>();
        towLine = UIOneselfHorseData.GetInstance(towLineTran);
        threeLineTran = transform.Find("ThreeLine");
        threeLineImage = threeLineTran.GetComponent<Image>();
        threeLine = UIOneselfHorseData.GetInstance(threeLineTran);
        fourLineTran = transform.Find("FourLine");
        fourLineImage = fourLineTran.GetComponent<Image>();
        fourLine = UIOneselfHorseData.GetInstance(fourLineTran);
    }

    private void init_event()
    {
        // Each registration binds an event name to the public method of the same name on this
        // object, so renaming one of those methods breaks the binding.
        KBEngine.Event.registerOut("onRemoveBusinessHorse", this, "onRemoveBusinessHorse");
        KBEngine.Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");//修改(购买其他马方成功)
        KBEngine.Event.registerOut("addProcreateHorse", this, "addProcreateHorse");//增加   
        KBEngine.Event.registerOut("onReqPublishBusinessHorse", this, "onReqPublishBusinessHorse");//修改(交易马上架成功)  
        KBEngine.Event.registerOut("onReqRemoveBusinessHorse", this, "onReqRemoveBusinessHorse");//修改(交易马匹撤销、下架)
        KBEngine.Event.registerOut("noticeTimeOutDropState", this, "noticeTimeOutDropState");//删除(交易马超时掉落)  //修改自己交易马列表
        KBEngine.Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");//修改(繁殖马上架成功)  
        KBEngine.Event.registerOut("noticeProcreateState", this, "noticeProcreateState");//修改(繁殖场马让出)   
        KBEngine.Event.registerOut("onReqRemoveProcreateHorse", this, "onReqRemoveProcreateHorse");//修改(繁殖马下架)  
        KBEngine.Event.registerOut("flushParentsInfo", this, "flushParentsInfo");//修改 (加入繁殖场)
        KBEngine.Event.registerOut("flushHorseRestState", this, "flushHorseRestState");//修改(繁殖马让出)
        KBEngine.Event.registerOut("onStableSearch", this, "onStableSearch");
    }

    /// <summary>
    /// 上一页
    /// </summary>
    private void PreviousPage() {
        Debug.Log("上一页");
        // The current page is read from the label text rather than from curNum, so the label must
        // always hold "curNum/sumPage".
        string[] split = curPage.text.Split('/');
        if (!split[0].Equals("1"))//判断是否是第一页
        {
            // The last page may have hidden trailing slots, so all four are shown again before a
            // full page is drawn. Example: 10 horses, label "3/3" becomes "2/3" with indices 4 to
            // 7 in the four slots.
            if (split[0].Equals(sumPage.ToString()))//判断是否是最后一页
            {   //从最后一页返回时显示所有马匹
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }
            curNum -= 1;
            curPage.text = curNum + "/" + sumPage;				//页数显示
            GetFourHorseValue(curNum);
        }
    }

    /// <summary>
    /// 下一页
    /// </summary>
    private void NextPage() {
        int x = 0;
        Debug.Log("下一页");
        string[] split = curPage.text.Split('/');
        // x is 1 when the last page is short. Example: 10 horses on page 2 gives 10/4 = 2 > 2-1,
        // so the move to page 3 is allowed; with 8 horses on page 2, 2 > 2 fails and the page
        // stays.
        if (meHorseList.Count % 4 != 0)//判断是否是最后一页马匹不够四个
        {
            x = 1;
        }
        if (meHorseList.Count / 4 > curNum - x && !split[0].Equals(sumPage.ToString()))//判断马匹显示是否超出总数总页数和页数是否相等
        {
            // Before stepping onto the last page, its slots are shown or hidden to match Count %
            // 4; with 10 horses slots three and four are hidden.
            if (split[0].Equals((sumPage - 1).ToString()))
            {
                Last_Page_Show();
            }
            curNum += 1;
            curPage.text = curNum + "/" + sumPage;				//页数显示
            if (curNum != sumPage)
            {
                GetFourHorseValue(curNum);
            }
            else
            {	//最后一页
                // With 10 horses this fills oneLine and towLine from indices 8 and 9; a remainder
                // of 0 fills all four.
                GetLastPageValue(meHorseList.Count % 4);
            }
        }
    }

    /// <summary>
    /// 显示自己马场数据
    /// </summary>
    void ShowOneselfHorseData() {

        // All slots are shown first so a redraw starts from a full page; the last-page branch then
        // hides what is not needed.
        On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);				//显示所有马匹
        // Rebinds the shared list to the manager's list. curNum is kept, so a redraw stays on the
        // same page.
        meHorseList = HorseDataManage.Instance.meHorseList;
        if (meHorseList.Count > 0) {
            // sumPage is the ceiling of Count/4: 9 horses give 3 pages and 8 give 2. With an empty
            // list sumPage and curNum keep their earlier values.
            if (meHorseList.Count % 4 > 0)
            {
                sumPage = meHorseList.Count / 4 + 1;
            }
            else {
                sumPage = meHorseList.Count / 4;
            }
            // A page before the last is drawn full. The last page fills and shows only its
            // Count % 4 cards (all four when the remainder is 0).
            if (curNum < sumPage)
            {
                GetFourHorseValue(curNum);
            }
            else {
                GetLastPageValue(meHorseList.Count % 4);
                Last_Page_Show();
            }
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }
       
        curPage.text = curNum + "/" + sumPage;
        if (HorseDataManage.Instance.meHorseList.Count == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else {
            kong.gameObject.SetActive(false);
        }
    }

    /**
	 * 获取查出来的最后一页的马匹数据 显示
	 * num1：马匹匹数
	 */
    void GetLastPageValue(int num1) {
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
            default:
                break;
        }
    }


    void GetOneHorseValue(int _curNum) {
        BiaoQian(_curNum, oneLine);
    }

    void GetTowHorseValue(int _curNum) {
        BiaoQian(_curNum, oneLine, towLine);
    }

    void GetThreeHorseValue(int _curNum)
    {
        BiaoQian(_curNum, oneLine, towLine, threeLine);
    }

    void GetFourHorseValue(int _curNum) {
        BiaoQian(_curNum, oneLine, towLine, threeLine, fourLine);
    }

    /// <summary>
    /// Fills the given cards in order from list index curnum*4-4; for example page 3, second card
    /// (i = 1) reads index 9. The params array holds UIOneselfHorseData objects and is cast element
    /// by element in the foreach.
    /// </summary>
    void BiaoQian(int curnum, params object[] tran) {
        int i = 0;
        foreach (UIOneselfHorseData uhd in tran)
        {
            // Only the first matching state gets a tag: isshangjia wins over cstate, which wins
            // over rstate. The trade and breeding tags also show the price; the rest tag hides it.
            if (meHorseList[curnum * 4 - 4 + i].isshangjia == 1)
            {
                Set_Image(uhd, true, "Texture2D/Stableicon", "ui_st_mftishi", "交易");
                Set_Price(uhd, true, curnum * 4 - 4 + i);
            }
            else if (meHorseList[curnum * 4 - 4 + i].cstate == 1)
            {
                Set_Image(uhd, true, "Texture2D/Stableicon", "ui_st_mftishi", "繁殖");
                Set_Price(uhd, true, curnum * 4 - 4 + i);
            }
            else if (meHorseList[curnum * 4 - 4 + i].rstate == 1)
            {
                Set_Image(uhd, true, "Texture2D/Stableicon", "ui_st_mftishi", "休息");
                Set_Price(uhd, false);
            }
            else {
                Set_Image(uhd, false, string.Empty, string.Empty, string.Empty);
                Set_Price(uhd, false);
            }

            // The bukejiaoyi marker is shown only when isTrade is 1, independently of the tag
            // above.
            if (meHorseList[curnum * 4 - 4 + i].isTrade == 1)
            {
                uhd.bukejiaoyi.gameObject.SetActive(true);
            }
            else {
                uhd.bukejiaoyi.gameObject.SetActive(false);
            }

            // In hot-fix mode sprites are fetched by name and assigned inside the callback;
            // otherwise they are fetched directly and assigned at once.
            if (GameRunningManager.Instance.isHotFix)
            {
                int t = meHorseList[curnum * 4 - 4 + i].horseType;
                byte sex = meHorseList[curnum * 4 - 4 + i].sex;
                string typename = GameFunc.GetHorseTypeImageName(t, sex);
                GameFunc.SetSpriteByName(typename, delegate (Sprite sp) {
                    uhd.type_Image.sprite = sp;
                });
            }
            else
            {
                uhd.type_Image.sprite = GetTypeImage(meHorseList[curnum * 4 - 4 + i].horseType, meHorseList[curnum * 4 - 4 + i].sex);
            }
            uhd.horseUID.text = meHorseList[curnum * 4 - 4 + i].horseUID.ToString();
            uhd.hid.text = meHorseList[curnum * 4 - 4 + i].hid.ToString();
            uhd.horseType.text = GetTypeString(meHorseList[curnum * 4 - 4 + i].horseType, meHorseList[curnum * 4 - 4 + i].sex);
            uhd.race_num.text = meHorseList[curnum * 4 - 4 + i].race + "·" + meHorseList[curnum * 4 - 4 + i].severalGenerations + "代";//race地区        
            uhd.Show3DModel(meHorseList[curnum * 4 - 4 + i]);
            if (GameRunningManager.Instance.isHotFix)
            {
                byte sex1 = meHorseList[curnum * 4 - 4 + i].sex;
                // Sex 1 selects "ui_co_mu"; any other value selects "ui_co_fu".
                string typename1 = sex1 == 1 ? "ui_co_mu" : "ui_co_fu";
                GameFunc.SetSpriteByName(typename1, delegate (Sprite sp) {
                    uhd.sex_Image.sprite = sp;
                }); //马儿马匹性别
            }
            else
            {
                uhd.sex_Image.sprite = GameFunc.Get_SexImage(meHorseList[curnum * 4 - 4 + i].sex);//马儿马匹性别
            }
            i += 1;
        }
    }

    /// <summary>
    /// With b false only the tag object is hidden; its sprite and text keep their old values. In
    /// hot-fix mode ImagePath is not used, only ImageName.
    /// </summary>
    void Set_Image(UIOneselfHorseData uhm, bool b, string ImagePath, string ImageName, string NeiRong)
    {
        uhm.biaoQian.gameObject.SetActive(b);
        if (b)
        {
            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetSpriteByName(ImageName, delegate (Sprite sp) {
                    uhm.biaoQian.GetComponent<Image>().sprite = sp;
                });
            }
            else
            {
                uhm.biaoQian.GetComponent<Image>().sprite = GameFunc.GetSpriteByTypeAndName(ImagePath, ImageName);
            }
            uhm.tiShi_Text.text = NeiRong;
        }
    }

    /// <summary>
    /// The optional num_Price is a list index, not a price. The price text is rewritten only when
    /// an index is passed; hiding without one leaves the old text behind the hidden object.
    /// </summary>
    void Set_Price(UIOneselfHorseData uhm, bool b, params int[] num_Price)
    {
        uhm.priceGame.gameObject.SetActive(b);

        if (num_Price.Length > 0)
        {
            uhm.priceText.text = meHorseList[num_Price[0]].price.ToString();
        }
    }

    /// <summary>
    /// 最后一页显示
    /// </summary>
    void Last_Page_Show() {
        // Every case first shows all four slots and then hides the trailing ones beyond Count % 4:
        // remainder 1 keeps only oneLine, 2 keeps two, 3 keeps three, and 0 keeps all four.
        switch (meHorseList.Count % 4)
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
                On_Off(false, fourLineTran);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 控制马儿显示和隐藏
    /// </summary>
    /// <param name="off"></param>
    /// <param name="tran"></param>
    void On_Off(bool off, params object[] tran) {
        // Each argument is cast to Transform and its GameObject switched on or off.
        foreach (object _tran in tran)
        {
            (_tran as Transform).gameObject.SetActive(off);
        }
    }

    /// <summary>
    /// 获取马儿类型图片
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    Sprite GetTypeImage(int typeName, byte sex) {
        return GameFunc.GetHorseTypeImage(typeName, sex);
    }

    /// <summary>
    /// 获得马儿类型的名字
    /// </summary>
    /// <param name="typeName"></param>
    /// <returns></returns>
    string GetTypeString(int typeName, byte sex) {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }

    /// <summary>
    /// 服务端事件
    /// </summary>
    /// <param name="horseID"></param>
    public void onRemoveBusinessHorse(ulong horseID)   //删除
    {
        // The empty placeholder follows meHorseList's count, which is checked after the removal
        // has already reached the list.
        if (meHorseList.Count == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else
        {
            kong.gameObject.SetActive(false);
        }
        if (meHorseList.Count > 0)
        {
            if (meHorseList.Count % 4 > 0)
            {
                sumPage = meHorseList.Count / 4 + 1;
            }
            else
            {
                sumPage = meHorseList.Count / 4;
            }
            if (meHorseList.Count > 3)
            {
                // When the removal shrinks the page count below the current page, the view steps
                // back one page. Example: 9 horses on page 3 become 8, so sumPage is 2, curNum
                // becomes 2, and the branch below redraws it as the full last page.
                if (curNum > sumPage)
                {
                    curNum--;
                    GetFourHorseValue(curNum);
                }
                if (curNum == sumPage)
                {
                    GetLastPageValue(meHorseList.Count % 4);
                    Last_Page_Show();
                }
                if (curNum < sumPage)
                {
                    GetFourHorseValue(curNum);
                    On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
                }
            }
            else
            {
                // With 3 or fewer horses there is one page; it is drawn from sumPage, while curNum
                // is left as it was and goes into the label below.
                GetLastPageValue(meHorseList.Count % 4);
                Last_Page_Show();
            }
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }
        curPage.text = curNum + "/" + sumPage;
    }

    public void onReqBuyBusinessHorse(ulong horseID)   //修改
    {
        // A purchase changes the list, so the whole page is rebuilt from the manager's list.
        ShowOneselfHorseData();
    }

    public void onReqPublishBusinessHorse(ulong horseID) {
        // A horseID of 0 is ignored.
        if (horseID.Equals(0))
        {
            return;
        }
        UIOneselfHorseData[] uhd = new UIOneselfHorseData[] { oneLine, towLine, threeLine, fourLine };
        for (int i = 0; i < meHorseList.Count; i++)
        {
            // Only a horse on the current page is patched; its slot is i % 4. Example: index 6
            // with curNum 2 gives 6/4 = 1 = curNum-1, so threeLine gets the trade tag and price.
            if (meHorseList[i].horseUID == horseID && i / 4 == curNum - 1)
            {
                Set_Image(uhd[i % 4], true, "Texture2D/Stableicon", "ui_st_mftishi", "交易");
                Set_Price(uhd[i % 4], true, i);
            }
        }
    }

    public void onReqRemoveBusinessHorse(ulong horseID) {
        UIOneselfHorseData[] uhd = new UIOneselfHorseData[] { oneLine, towLine, threeLine, fourLine };
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID == horseID)
            {
                // Both branches hide the tag and price of the matching card on the current page;
                // slot 0 is oneLine, the same object as uhd[0].
                if (i % 4 == 0 && i / 4 == curNum - 1)
                {
                    oneLine.biaoQian.gameObject.SetActive(false);
                    Set_Price(oneLine, false);
                }
                if (i % 4 != 0 && i / 4 == curNum - 1)
                {
                    uhd[i % 4].biaoQian.gameObject.SetActive(false);
                    Set_Price(uhd[i % 4], false);
                }
            }
        }
    }

    public void noticeTimeOutDropState(ulong horseID)    //删除
    {
        // A timed-out trade clears the card the same way as a withdrawn listing.
        onReqRemoveBusinessHorse(horseID);
    }

    public void onReqPublishProcreateHorse(ulong horseID)   //修改
    {
        if (horseID == 0)
        {
            return;
        }
        UIOneselfHorseData[] uhd = new UIOneselfHorseData[] { oneLine, towLine, threeLine, fourLine };
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID == horseID && i / 4 == curNum - 1)
            {
                Set_Image(uhd[i % 4], true, "Texture2D/Stableicon", "ui_st_mftishi", "繁殖");
                Set_Price(uhd[i % 4], true, i);
            }
        }
    }

    public void noticeProcreateState(ulong horseID)                    //修改
    {
        // A notice arriving while the flag is false only re-arms the flag, so one notice after
        // flushParentsInfo leaves the rest tag in place.
        if (xiajia_b)
        {
            onReqRemoveBusinessHorse(horseID);
        }
        else
        {
            xiajia_b = true;
        }
    }

    public void onReqRemoveProcreateHorse(ulong horseID)               //修改
    {
        onReqRemoveBusinessHorse(horseID);
    }


    public void addProcreateHorse(ulong horseID)                        //修改
    {
        ShowOneselfHorseData();
    }

    public void onStableSearch(HorseDataList horse)                    //修改
    {
        // A search result always starts at page 1 and replaces the shared list with the event's
        // list; the empty placeholder is not updated here.
        curNum = 1;
        meHorseList = horse.horseDatas;
        if (meHorseList.Count > 0)
        {
            if (meHorseList.Count % 4 > 0)
            {
                sumPage = meHorseList.Count / 4 + 1;
            }
            else
            {
                sumPage = meHorseList.Count / 4;
            }
            // More than 3 horses means page 1 is full; otherwise page 1 is the only page and is
            // drawn as the last page with its trailing slots hidden.
            if (meHorseList.Count > 3)
            {
                GetFourHorseValue(curNum);
                On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
            }
            else
            {
                GetLastPageValue(meHorseList.Count % 4);
                Last_Page_Show();
            }
        }
        else
        {
            On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
        }
        curPage.text = curNum + "/" + sumPage;
    }

    public void flushParentsInfo(ulong horseID)                        //修改
    {
        // Cleared before the scan so the next noticeProcreateState is consumed even when the horse
        // is not on the current page.
        xiajia_b = false;
        UIOneselfHorseData[] uhd = new UIOneselfHorseData[] { oneLine, towLine, threeLine, fourLine };
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID == horseID && i / 4 == curNum - 1)
            {
                // Shows the rest tag on the matching card of the current page without changing its
                // price display.
                Set_Image(uhd[i % 4], true, "Texture2D/Stableicon", "ui_st_mftishi", "休息");
            }
        }
    }

    public void flushHorseRestState(ulong horseID)
    {
        UIOneselfHorseData[] uhd = new UIOneselfHorseData[] { oneLine, towLine, threeLine, fourLine };
        for (int i = 0; i < meHorseList.Count; i++)
        {
            if (meHorseList[i].horseUID.Equals(horseID))
            {
                // Both branches hide the tag of the matching card on the current page; its price
                // object is left as it is.
                if (i % 4 == 0 && i / 4 == curNum - 1)
                {
                    Set_Image(uhd[i % 4], false, string.Empty, string.Empty, string.Empty);
                }
                if (i % 4 != 0 && i / 4 == curNum - 1)
                {
                    Set_Image(uhd[i % 4], false, string.Empty, string.Empty, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Requires meHorseList to have been set by Stable_Init. Only the counts are compared, so a
    /// change that keeps the count triggers nothing; a mismatch fires onStableSearch with the
    /// manager's list, which resets the view to page 1.
    /// </summary>
    public static void Updata_meHorseList() {
        if (meHorseList.Count != HorseDataManage.Instance.meHorseList.Count)
        {
            HorseDataList hdl = new HorseDataList();
            hdl.horseDatas = HorseDataManage.Instance.meHorseList;
            KBEngine.Event.fireOut("onStableSearch", hdl );
        }
    }

    void OnDestroy()
    {
        // Removes every registration made in init_event so the event bus stops calling into this
        // destroyed component.
        KBEngine.Event.deregisterOut(this);
    }
}
