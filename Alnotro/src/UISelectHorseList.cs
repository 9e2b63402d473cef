/*
 * Lists auction-house horses in a scroll view with no more than 20 row objects. Each row is cloned
 * from a hidden template kept as child 0 of the content. Server events arrive through KBEngine
 * handlers registered by method name in Start and dropped in OnDestroy. When more than 20 entries
 * are loaded, the rows act as a window over the entries and get refilled instead of recreated.
 * Pulling past the bottom asks the server for eight more entries. Pulling past the top trims
 * entries back off the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The drag handlers let the scroll view's pull gestures trigger paging and trimming.
/// </summary>
public class UISelectHorseList : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public string horseMessageModule = "HorseMessageModule";
    [HideInInspector]
    public int HorseSum;
    private bool on_off;
    private Transform horse_Content;
    private Transform horse_shuaxin;
    private Transform kong;
    private Scrollbar scrollbar_Vertical;
    /// <summary>
    /// Holds the row components on screen, no more than 20. In window mode, row j shows
    /// horseList[horseList.Count - 20 + j].
    /// </summary>
    private List<UIHorseMessageModule> list;
    private GameObject horse_MessageModule;
    private int counter;
    private bool backFristPage;
    private int end_num;
    /// <summary>
    /// init_data and onReqGetBusinessHorseInfo assign this by reference to
    /// HorseDataManage.horseList, so RemoveRange in OnEndDrag also shrinks that shared list. The
    /// search callbacks replace it with a different list.
    /// </summary>
    private List<HorseData> horseList;
    private Dictionary<int, D_gene> gene_Data;
    private Dictionary<int, D_attribute> attribute;
    /// <summary>
    /// Unity calls OnEnable before Start, so this flag keeps the first enable from sending a
    /// request while Start builds the rows itself.
    /// </summary>
    private bool isStart = false;  
    // Use this for initialization
    void Start()
    {
        horseList = new List<HorseData>();
        gene_Data = new Dictionary<int, D_gene>();
        gene_Data = UserDataJSONManager.GetManager().LoadJsonD_gene();
        attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        // Horse_init has to run before init_data, because Create_obj uses list, the template, the
        // content transform and the empty marker.
        init_event();
        Horse_init();
        init_data();
        isStart = true;
    }

    void init_event()
    {
        // Each string must match a public method name on this class, because KBEngine dispatches
        // to it by name.
        KBEngine.Event.registerOut("onReqGetBusinessHorseInfo", this, "onReqGetBusinessHorseInfo");
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        KBEngine.Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");
        KBEngine.Event.registerOut("onRemoveBusinessHorse", this, "onRemoveBusinessHorse");
        KBEngine.Event.registerOut("onReqPublishBusinessHorse", this, "onReqPublishBusinessHorse");
        KBEngine.Event.registerOut("onReqRemoveBusinessHorse", this, "onReqRemoveBusinessHorse");
        KBEngine.Event.registerOut("noticeTimeOutDropState", this, "noticeTimeOutDropState");
        KBEngine.Event.registerOut("onGeneCode", this, "onGeneCode");
    }

    void OnEnable()
    {
        if (isStart)
        {
            HorseMarketDataManager.Instance.ClearHorseMarketData();
            UserDataJSONManager.GetManager().m_IsNoList = false;
            // Asks for the first page, offsets 0 to 8, using the same argument layout as the
            // paging request in OnEndDrag.
            KBEngine.Event.fireIn("reqGetBusinessHorse", new object[] { 0, (byte)0, (byte)8 });
            // onReqGetBusinessHorseInfo closes this notice by the same key.
            NoticeManager.Instance.ShowLoadNotice("reqGetBusinessHorseList", 1f);
        }

    }

    void init_data()
    {
        horseList = Common.MonoSingleton<HorseDataManage>.Instance.horseList;
        Create_obj();
    }

    void Create_obj()
    {
        list.Clear();
        // Both branches build min(Count, 20) rows from the first entries. For example, 35 horses
        // give 20 rows, showing entries 0 to 19.
        if (horseList.Count <= 20)
        {
            for (int i = 0; i < horseList.Count; i++)
            {
                GameObject hm = Instantiate(horse_MessageModule);

                hm.SetActive(true);
                // Rows are named by UID so that Remove_horseID and onGeneCode can find them with
                // Transform.Find.
                hm.name = horseList[i].horseUID.ToString();
                hm.transform.SetParent(horse_Content);
                hm.transform.localScale = new Vector3(1, 1, 1);
                UIHorseMessageModule module = UIHorseMessageModule.GetInstance(hm.transform);
                GetHorseValue(module, i);
                list.Add(module);
            }
        }
        else
        {
            for (int i = 0; i < 20; i++)
            {
                GameObject hm = Instantiate(horse_MessageModule);
                hm.SetActive(true);
                hm.name = horseList[i].horseUID.ToString();
                hm.transform.SetParent(horse_Content);
                hm.transform.localScale = new Vector3(1, 1, 1);
                UIHorseMessageModule module = UIHorseMessageModule.GetInstance(hm.transform);
                GetHorseValue(module, i);
                list.Add(module);
            }
        }

        // Show_Kong tests the manager's list, not horseList, so after a search the empty marker
        // still follows the market data.
        Show_Kong();
    }

    string GetHeadImage(uint i)
    {
        return "ui_co_" + attribute[(int)i].portrait;
    }

    void Horse_init()
    {
        list = new List<UIHorseMessageModule>();
        kong = transform.Find("Kong");
        horse_Content = transform.Find("Viewport/Horse_Content");
        scrollbar_Vertical = transform.Find("Viewport/Scrollbar_Vertical").GetComponent<Scrollbar>();
        // The template stays inactive as the first child. set_initValue and OnDisable destroy only
        // the children after it.
        horse_MessageModule = transform.Find("Viewport/Horse_Content/HorseMessageModule").gameObject;
        horse_MessageModule.SetActive(false);
        horse_shuaxin = transform.Find("shuaxin");
    }

    void Show_Kong()
    {
        if (Common.MonoSingleton<HorseDataManage>.Instance.horseList.Count == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else
        {
            kong.gameObject.SetActive(false);
        }
    }

    void GetHorseValue(UIHorseMessageModule hmm, int i)
    {
        //这边是拍卖行的赛次数
        hmm.race_num.text = horseList[i].race + "·" + horseList[i].severalGenerations + "代";
        //这边是价格
        hmm.price.text = horseList[i].price.ToString();
        //这边是马的UID
        hmm.horseUID.text = horseList[i].horseUID.ToString();
        //这个是马ID
        hmm.hid.text = horseList[i].hid.ToString();
        //这边是马的种类
        hmm.horseType.text = GetTypeString(horseList[i].horseType, horseList[i].sex);

        hmm.grade_Text.text = horseList[i].grade.ToString();
        hmm.breedTime_Text.text = (horseList[i].horseAllInfo.birthTime / 60).ToString() + "m";
        //性别
        if (GameRunningManager.Instance.isHotFix)
        {
            GameFunc.SetImageBySex(horseList[i].sex, (Sprite sp) =>
            {
                hmm.sex.sprite = sp;
            });

            string typeImageName = GameFunc.GetHorseTypeImageName(horseList[i].horseType, horseList[i].sex);
            GameFunc.SetSpriteByName(typeImageName, (Sprite sp) => {
                hmm.horseType_Image.sprite = sp;
            });

            GameFunc.GetIconSprite(horseList[i], (Sprite sp) =>
            {
                hmm.headPortrait_Image.sprite = sp;
            });
        }
        else
        {
            hmm.sex.sprite = GameFunc.Get_SexImage(horseList[i].sex);
            hmm.horseType_Image.sprite = GetTypeImage(horseList[i].horseType, horseList[i].sex);
            hmm.headPortrait_Image.sprite = GameFunc.GetIconSprite(horseList[i]);
        }
        hmm.name = horseList[i].horseUID.ToString();
        // Strips braces and quotes before splitting on commas. For example, {'3','7'} becomes 3,7
        // and then [3, 7].
        string genestr = horseList[i].gene.Replace("{", string.Empty);
        genestr = genestr.Replace("}", string.Empty);
        genestr = genestr.Replace("'", string.Empty);
        List<int> genes = GameFunc.getIntListWithChar(genestr, ",");
        GetGeneImage(hmm, genes.ToArray());
    }

    void GetGeneImage(UIHorseMessageModule hmm, int[] genes)
    {
        // Shows one slot per gene for one to four genes. Zero genes, or more than four, hide all
        // four slots.
        switch (genes.Length)
        {
            case 1:
                On_Off(true, genes, hmm.geneImage1);
                On_Off(false, genes, hmm.geneImage2, hmm.geneImage3, hmm.geneImage4);
                break;
            case 2:
                On_Off(true, genes, hmm.geneImage1, hmm.geneImage2);
                On_Off(false, genes, hmm.geneImage3, hmm.geneImage4);
                break;
            case 3:
                On_Off(true, genes, hmm.geneImage1, hmm.geneImage2, hmm.geneImage3);
                On_Off(false, genes, hmm.geneImage4);
                break;
            case 4:
                On_Off(true, genes, hmm.geneImage1, hmm.geneImage2, hmm.geneImage3, hmm.geneImage4);
                break;
            default:
                On_Off(false, genes, hmm.geneImage1, hmm.geneImage2, hmm.geneImage3, hmm.geneImage4);
                break;
        }
    }

    /// <summary>
    /// When off is true, slot i shows gene i with its sprite and tooltip. The switch in
    /// GetGeneImage never passes more slots than genes. When off is false, the genes are ignored
    /// and the slots are only hidden.
    /// </summary>
    void On_Off(bool off, int[] genes, params object[] tran)
    {
        if (off)
        {
            for (int i = 0; i < tran.Length; i++)
            {
                Transform t = tran[i] as Transform;
                t.gameObject.SetActive(off);
                ToolTipsItem temp = ToolTipsItem.GetInstance(t);
                if (GameRunningManager.Instance.isHotFix)
                {
                    GeneImagePath(genes[i].ToString(), t);
                }
                else
                {
                    t.GetComponent<Image>().sprite = GeneImagePath(genes[i].ToString());
                }
                // The tooltip title uses the gene table indexer directly. The description comes
                // from Gene_Value.
                temp.m_BiaoTi = gene_Data[genes[i]].name;
                temp.m_NeiRong = Gene_Value(genes[i]);
            }
        }
        else
        {
            for (int i = 0; i < tran.Length; i++)
            {
                (tran[i] as Transform).gameObject.SetActive(off);
            }
        }
    }

    /// <summary>
    /// Scans the gene table linearly and returns the introduce text of the matching key, or null
    /// when the key is not found.
    /// </summary>
    string Gene_Value(int geneNum)
    {
        foreach (KeyValuePair<int, D_gene> item in gene_Data)
        {
            if (geneNum == item.Key)
            {
                return item.Value.introduce;
            }
        }
        return null;
    }

    Sprite GeneImagePath(string g)
    {
        return GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + g);
    }

    /// <summary>
    /// Hot-fix variant: loads the sprite from the atlas manager and sets it on the Image when the
    /// callback fires.
    /// </summary>
    void GeneImagePath(string g, Transform tran)
    {
        string name = "ui_co_gene_" + g;
        AtlasResManager.Inst.GetSpriteByName(name, delegate (Sprite curSprite)
        {
            tran.GetComponent<Image>().sprite = curSprite;
        }
        );
    }
    Sprite GetTypeImage(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeImage(typeName, sex);
    }

    string GetTypeString(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }


    /// <summary>
    /// 服务器通知拍卖行的马被移除
    /// </summary>
    public void onServerCode12(ulong horseID)
    {
        // Calls Remove_horseID for each entry whose UID matches.
        for (int i = 0; i < horseList.Count; i++)
        {
            if (horseList[i].horseUID.Equals(horseID))
            {
                Remove_horseID(horseID);
            }
        }

    }
    /// <summary>
    /// 移除领取的拍卖行马匹
    /// </summary>
    /// <param name="horseID"></param>
    public void onRemoveBusinessHorse(ulong horseID)
    {
        Remove_horseID(horseID);
    }
    /// <summary>
    /// 购买成功后, 那么从马的列表中移除该马
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqBuyBusinessHorse(ulong horseID)
    {
        Remove_horseID(horseID);
    }
    /// <summary>
    /// 提交拍卖马匹的通知
    /// </summary>
    public void onReqPublishBusinessHorse(ulong horseID)
    {
        // An ID of 0 triggers a full refresh through onReqGetBusinessHorseInfo.
        if (horseID == 0)
        {
            onReqGetBusinessHorseInfo();
        }
        else
        {

            // Fills the new row from the last entry of horseList, named with the given ID.
            if (horseList.Count <= 20)
            {
                GameObject hm = Instantiate(horse_MessageModule);
                hm.SetActive(true);
                hm.name = horseID.ToString();
                hm.transform.SetParent(horse_Content);
                hm.transform.localScale = new Vector3(1, 1, 1);
                UIHorseMessageModule module = UIHorseMessageModule.GetInstance(hm.transform);
                GetHorseValue(module, horseList.Count - 1);
                list.Add(module);
            }
            // Once past 20, the existing rows are refilled from entries 0 to 19 instead of adding
            // another row.
            if (horseList.Count > 20)
            {
                counter = 0;
                backFristPage = false;
                on_off = false;

                for (int i = 0; i < 20; i++)
                {
                    GetHorseValue(list[i], i);
                }


            }
        }
        Show_Kong();
    }

    /// <summary>
    /// 用户被取消拍卖后 移除列表, 且那匹马回到用户的马棚
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqRemoveBusinessHorse(ulong horseID)
    {
        Remove_horseID(horseID);
    }

    /// <summary>
    /// 拍卖行的马 时间超时了, 自动从列表中移除
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeTimeOutDropState(ulong horseID)
    {
        Remove_horseID(horseID);
    }

    private void Remove_horseID(ulong horseID)
    {

        // Below 20 entries, the row is found by its UID name, taken out of list and destroyed.
        if (horseList.Count < 20)
        {
            // Returns before Show_Kong when no row has that name.
            if (transform.Find("Viewport/Horse_Content/" + horseID) == null) return;
            GameObject o = transform.Find("Viewport/Horse_Content/" + horseID).gameObject;
            list.Remove(o.GetComponent<UIHorseMessageModule>());
            Destroy(o);
        }
        // With 20 or more entries, the row objects are kept and all 20 are refilled from entries 0
        // to 19.
        if (horseList.Count >= 20)
        {
            counter = 0;
            backFristPage = false;
            on_off = false;
            for (int i = 0; i < 20; i++)
            {

                GetHorseValue(list[i], i);
            }
        }
        Show_Kong();
    }
    /// <summary>
    /// 把数据还原
    /// </summary>
    private void set_initValue()
    {
        on_off = false;
        counter = 0;
        backFristPage = false;
        end_num = 0;
        // Stops at index 1 to keep the hidden template that Create_obj clones.
        for (int i = horse_Content.childCount - 1; i >= 1; i--)
        {
            Destroy(horse_Content.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 初始化一次  后面再获取数据 调用此函数
    /// </summary>
    public void onReqGetBusinessHorseInfo()
    {
        NoticeManager.Instance.CloseLoadNotice("reqGetBusinessHorseList");

        horseList = Common.MonoSingleton<HorseDataManage>.Instance.horseList;
        // With a full set of 20 rows, they are refilled with the last 20 entries. For example, 28
        // entries put entries 8 to 27 into rows 0 to 19. Setting the bar to 0.4 moves it off the
        // bottom edge that OnEndDrag tests.
        if (list.Count == 20)
        {
            for (int i = horseList.Count - 20; i < horseList.Count; i++)
            {
                GetHorseValue(list[i - (horseList.Count - 20)], i);
            }
            scrollbar_Vertical.value = 0.4f;
        }
        else
        {
            // Otherwise the rows are rebuilt from scratch, as after OnDisable has emptied list.
            set_initValue();
            Create_obj();
        }
    }


    public void OnDrag(PointerEventData eventData)
    {
        // A value at or below 0 means the view is at the end of the list. The refresh hint shows
        // while the drag holds it there.
        if (scrollbar_Vertical.value <= 0)
        {
            horse_shuaxin.gameObject.SetActive(true);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        horse_shuaxin.gameObject.SetActive(false);
        if (scrollbar_Vertical.value <= 0)
        {
            // A new page is requested only while fewer entries are loaded than the market total.
            int HorseMarketNumber = HorseMarketDataManager.Instance.m_HorseMarketNumber;
            //加载数据
            if (horseList.Count < HorseMarketNumber)
            {        
                // 拿服务器的数据
                UserDataJSONManager.GetManager().m_IsNoList = false;
                // Asks for the next page starting at the current count; the offsets are capped at
                // 255, the most a byte holds.
                KBEngine.Event.fireIn("reqGetBusinessHorse", new object[] { 0, (byte)Math.Min(horseList.Count, 255), (byte)Math.Min(horseList.Count + 8, 255) });
                NoticeManager.Instance.ShowLoadNotice("reqGetBusinessHorseList", 1f);
            }

        }
        // A full window dragged to the top (value 1 or more) drops entries off the end.
        if (list.Count == 20 && scrollbar_Vertical.value >= 1)
        {
            // With 28 or more entries, the last eight are removed from horseList and from
            // m_HorseMarketData. For example, 36 becomes 28, and the rows then show entries 8 to
            // 27. With fewer than 28, the list is cut back to exactly 20.
            if (horseList.Count >= 28)
            {
                for (int i = horseList.Count-8 ; i < horseList.Count; i++)
                {
                    if (HorseMarketDataManager.Instance.m_HorseMarketData.ContainsKey(horseList[i].horseUID))
                    {
                        HorseMarketDataManager.Instance.m_HorseMarketData.Remove(horseList[i].horseUID);
                    }
                }
                horseList.RemoveRange(horseList.Count - 8, 8);
                scrollbar_Vertical.value = 0.6f;
            }
            else
            {
                horseList.RemoveRange(20, horseList.Count - 20);
            }
            // Uses the same window mapping as onReqGetBusinessHorseInfo.
            for (int i = horseList.Count - 20; i < horseList.Count; i++)
            {
                GetHorseValue(list[i - (horseList.Count - 20)], i);
            }
        } 
    }


    /// <summary>
    /// 根据ID查找马回来后
    /// </summary>
    /// <param name="horse"></param>
    public void onHorseSearch(HorseDataList horse)
    {
        // Later paging and removal then work on the search result list until
        // onReqGetBusinessHorseInfo points horseList back at the manager's list.
        horseList = horse.horseDatas;


        set_initValue();
        Create_obj();
    }


    public void onReqFindBusinessHorse(HorseDataList horseDataList)
    {
        // An empty result leaves the current rows unchanged.
        if (horseDataList.horseDatas.Count != 0)
        {
            set_initValue();
            horseList = horseDataList.horseDatas;
            Create_obj();
        }
    }
    /// <summary>
    /// Redraws only the gene icons of a row that is on screen. The gene string is read from the
    /// manager's list, not from horseList.
    /// </summary>
    public void onGeneCode(HorseData horse)
    {

        Transform tran = horse_Content.transform.Find(horse.horseUID.ToString());
        if (tran != null)
        {
            UIHorseMessageModule module = UIHorseMessageModule.GetInstance(tran);

            for (int i = 0; i < Common.MonoSingleton<HorseDataManage>.Instance.horseList.Count; i++)
            {
                if (Common.MonoSingleton<HorseDataManage>.Instance.horseList[i].horseUID.Equals(horse.horseUID))
                {

                    string genestr = Common.MonoSingleton<HorseDataManage>.Instance.horseList[i].gene.Replace("{", string.Empty);
                    genestr = genestr.Replace("}", string.Empty);
                    genestr = genestr.Replace("'", string.Empty);
                    List<int> genes = GameFunc.getIntListWithChar(genestr, ",");
                    GetGeneImage(module, genes.ToArray());
                }
            }
        }
    }

    private void OnDisable()
    {
        // Skips cleanup when the object is disabled before Horse_init has set the content
        // transform.
        if (horse_Content == null) return;
        // Destroys the cloned rows and clears list. The next request after OnEnable then finds
        // fewer than 20 rows and rebuilds.
        for (int i = horse_Content.childCount - 1; i >= 1; i--)
        {
            Destroy(horse_Content.GetChild(i).gameObject);
        }
        list.Clear();
    }

    void OnDestroy()
    {
        // Removes every handler that init_event registered for this object.
        KBEngine.Event.deregisterOut(this);
    }

}
