/*
 * Shows the horse market search results held in HorseDataManage.Instance.seHorseList as a scroll
 * list, building at most 20 row objects per rebuild. Start loads the gene and attribute tables,
 * registers the server event handlers, finds the child objects and builds the first rows from a
 * hidden template. When more than 20 horses are listed, Update reuses the same 20 rows and moves a
 * data window through the list each time the scrollbar reaches an end. Server events either remove
 * a horse from the shared list or replace its contents, and then rebuild the rows and reset the
 * paging state. The static breedOrCity tells the row components which buy flow to open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common;

public class UISearchAllList : MonoBehaviour
{
   

    [HideInInspector]
    public int HorseSum;

    /// <summary>
    /// Arms the scrollbar-end checks in Update. A forward jump clears it, and it is set again once
    /// the scrollbar value lies strictly between 0.01 and 0.99.
    /// </summary>
    bool on_off;
    Transform horse_Content;
    Transform kong;
    Scrollbar scrollbar_Vertical;
    /// <summary>
    /// Row components currently shown, in display order. Update writes new data into list[0..19]
    /// instead of creating objects, so the list must hold 20 entries whenever more than 20 horses
    /// are listed.
    /// </summary>
    List<UISearchOneHorseList> list;

    GameObject horse_MessageModule;

    /// <summary>
    /// Number of 15-item steps the data window has moved from the first page; row i shows item i +
    /// counter * 15, adjusted by the remainder logic in Update.
    /// </summary>
    int counter;
    /// <summary>
    /// Set after the last, shorter step to the end of the list, so that stepping back to counter 0
    /// puts the scrollbar at 1 - remainder / 20 instead of near the bottom.
    /// </summary>
    bool backFristPage;
    /// <summary>
    /// Offset subtracted from every item index after stepping back from the short last step; for 45
    /// horses it is 15 - (25 % 15) = 5.
    /// </summary>
    int end_num;

    /// <summary>
    /// Refers to the same list object as HorseDataManage.Instance.seHorseList, so removals made by
    /// the event handlers are seen here too.
    /// </summary>
    List<HorseData> breed_HorseList;

    /// <summary>
    /// Gene table keyed by gene id, used for the gene slot tooltips.
    /// </summary>
    Dictionary<int, D_gene> gene_Data;
    Dictionary<int, D_attribute> attribute;

    /// <summary>
    /// 1=交易市场,2=交易市场.我的马匹,3=交易市场.我的托管,4=繁殖市场.我在后代,5=繁殖市场.寻找优良的种马,6=繁殖市场.我的托管
    /// </summary>
    public static int breedOrCity;

    // Use this for initialization
    void Start()
    {
        breed_HorseList = new List<HorseData>();

        gene_Data = new Dictionary<int, D_gene>();
        gene_Data = UserDataJSONManager.GetManager().LoadJsonD_gene();

        attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();

        // Copies the mode chosen on UISearchAll only when it is positive; otherwise the static
        // value left by an earlier instance or handler stays. The value is shared with
        // UISearchOneHorseList, which reads it to pick the buy flow.
        if (UISearchAll.breedOrCity > 0)
        {
            
            breedOrCity = UISearchAll.breedOrCity;
        }

        // Horse_init must run before init_data, which uses the row list, the content transform and
        // the template that Horse_init creates or finds.
        init_event();
        Horse_init();
        init_data();
    }
    
    void init_event()
    {
        //系统方面操作
        KBEngine.Event.registerOut("onRemoveBusinessHorse", this, "onRemoveBusinessHorse");
        KBEngine.Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");
        KBEngine.Event.registerOut("noticeTimeOutDropState", this, "noticeTimeOutDropState");
        KBEngine.Event.registerOut("noticeProcreateState", this, "noticeProcreateState");
        KBEngine.Event.registerOut("onReqProcreateHorse", this, "onReqProcreateHorse");
        KBEngine.Event.registerOut("noticeProcreateMsg", this, "noticeProcreateMsg");
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        KBEngine.Event.registerOut("onReqFindTradeHorseInfo", this, "onReqFindTradeHorseInfo");
        KBEngine.Event.registerOut("onReqFindProcreateHorseInfo", this, "onReqFindProcreateHorseInfo");
        KBEngine.Event.registerOut("onReqHorseSort", this, "onReqHorseSort");
    }

    void init_data()
    {
        list.Clear();

        breed_HorseList = HorseDataManage.Instance.seHorseList;

        // Creates one row per horse when there are at most 20; otherwise only the first 20 are
        // created. For 45 horses, the rows show items 0..19 and Update supplies the rest.
        if (breed_HorseList.Count <= 20)
        {
            for (int i = 0; i < breed_HorseList.Count; i++)
            {
                //繁殖市场
                GameObject horse = GameObject.Instantiate(horse_MessageModule);
                // The template is inactive, so the clone is too. Activating it runs the row's
                // Awake, which binds its child fields before GetHorseValue writes to them.
                horse.SetActive(true);
                horse.name = breed_HorseList[i].horseUID.ToString();
                // SetParent keeps the world transform, so the local scale is reset to 1
                // afterwards.
                horse.transform.SetParent(horse_Content);
                horse.transform.localScale = new Vector3(1, 1, 1);
                // The template may not carry the row component; in that case it is added here.
                UISearchOneHorseList hmm = horse.GetComponent<UISearchOneHorseList>();
                if (hmm == null)
                {
                    hmm = horse.AddComponent<UISearchOneHorseList>();
                }
                GetHorseValue(hmm, i);
                list.Add(hmm);
            }
        }
        else
        {
            for (int i = 0; i < 20; i++)
            {
                //繁殖市场
                GameObject horse = GameObject.Instantiate(horse_MessageModule);
                horse.SetActive(true);
                horse.name = breed_HorseList[i].horseUID.ToString();
                horse.transform.SetParent(horse_Content);
                horse.transform.localScale = new Vector3(1, 1, 1);
                UISearchOneHorseList hmm = horse.GetComponent<UISearchOneHorseList>();
                if (hmm == null)
                {
                    hmm = horse.AddComponent<UISearchOneHorseList>();
                }
                GetHorseValue(hmm, i);
                list.Add(hmm);
            }
        }
        Show_Kong();
    }
    // Update is called once per frame
    void Update()
    {
        // With 20 or fewer horses every item has its own row, so no recycling is needed.
        if (breed_HorseList.Count <= 20)
        {
            return;
        }
        // A scrollbar value of 1 is the top of the list, which steps the window back. Nothing
        // happens while the left mouse button is down, so the content is not swapped in the middle
        // of a drag.
        if (scrollbar_Vertical.value == 1 && on_off && !Input.GetMouseButton(0))
        {
            // Already on the first page.
            if (counter <= 0)
            {
                return;
            }
            counter--;
            // Returning to the first page after the short last step puts the scrollbar at 1 -
            // remainder / 20, which for 45 horses is 1 - 10 / 20 = 0.5. Every other backward step
            // puts it near the bottom at 0.02, where the rows now showing the items that were just
            // at the top sit.
            if (backFristPage && counter == 0)
            {
                scrollbar_Vertical.value = 1 - ((breed_HorseList.Count - 20) % 15) / 20f;
            }
            else
            {
                scrollbar_Vertical.value = 0.02f;
            }

            // Leaving the short last step. The windows there were shifted by the remainder, so
            // end_num pulls the indices back to keep the items contiguous. For 45 horses (25 / 15
            // = 1, remainder 10), moving from counter 2 to counter 1 gives end_num 5, and the rows
            // show items 10..29 in place of 25..44.
            if ((breed_HorseList.Count - 20) / 15 == counter)
            {
                end_num = 15 - (breed_HorseList.Count - 20) % 15;
            }
            // The first page lines up exactly again, so the offset and the flag are cleared.
            if (counter == 0)
            {
                end_num = 0;
                backFristPage = false;
            }

            Debug.Log("aaaa" + scrollbar_Vertical.value);
            for (int i = 0; i < 20; i++)
            {
                GetHorseValue(list[i], (i + (counter * 15)) - end_num);
            }
        }


        // A scrollbar value of 0 is the bottom of the list. While a full 15-item step still fits,
        // the window moves forward by 15, and the scrollbar jumps to 0.98 so the rows now showing
        // the previous bottom items sit near the top. For 45 horses, counter goes from 0 to 1 and
        // the rows show items 15..34.
        if ((breed_HorseList.Count - 20) / 15 >= counter + 1)
        {
            if (scrollbar_Vertical.value == 0 && on_off && !Input.GetMouseButton(0))
            {
                counter++;
                scrollbar_Vertical.value = 0.98f;
                on_off = false;
                Debug.Log(on_off);
                Debug.Log("bbbb" + scrollbar_Vertical.value);
                for (int i = 0; i < 20; i++)
                {
                    GetHorseValue(list[i], i + (counter * 15));
                }
            }
        }
        else
        {
            // Otherwise the step moves only by the remainder, so the last row shows the last
            // horse. For 45 horses, counter goes from 1 to 2, the rows show items 25..44, and the
            // scrollbar is set to 10 / 20 = 0.5.
            if (scrollbar_Vertical.value == 0 && on_off && !Input.GetMouseButton(0))
            {
                backFristPage = true;
                // Once counter is one past the number of full steps, the end of the list is
                // already shown, so nothing more is done.
                if ((breed_HorseList.Count - 20) / 15 == counter - 1)
                {
                    return;
                }
                counter++;
                scrollbar_Vertical.value = ((breed_HorseList.Count - 20) % 15) / 20f;
                on_off = false;
                Debug.Log("bbbb" + scrollbar_Vertical.value);
                for (int i = 0; i < 20; i++)
                {
                    GetHorseValue(list[i], (i + ((counter - 1) * 15)) + ((breed_HorseList.Count - 20) % 15));
                }
            }
        }
        // Re-arms the end checks only when the scrollbar is away from both ends.
        if (!on_off)
        {
            if (scrollbar_Vertical.value > 1f / 100f && scrollbar_Vertical.value < 99f / 100f)
            {
                on_off = true;
                Debug.Log(counter);
            }
        }
    }

    //繁殖初始化
    void Horse_init()
    {
        // Finds the content parent, the template row and the vertical scrollbar of the ScrollRect
        // on this object. The template is hidden so that it never shows as a result.
        list = new List<UISearchOneHorseList>();
        kong = transform.Find("Kong");
        horse_Content = transform.Find("Viewport/Horse_Content");

        scrollbar_Vertical = GetComponent<ScrollRect>().verticalScrollbar;

        horse_MessageModule = transform.Find("Viewport/Horse_Content/HorseMessageModule").gameObject;//繁殖市场
        horse_MessageModule.SetActive(false);//繁殖市场
    }
    void Show_Kong()
    {
    }
    //获取赋值
    void GetHorseValue(UISearchOneHorseList hmm, int i)
    {
        // Copies the horse at index i of breed_HorseList into the row's fields, so i must be a
        // valid index of that list. Setting Component.name renames a reused row's GameObject to
        // the UID of the horse it now shows.
        hmm.race_num.text = breed_HorseList[i].race + "·" + breed_HorseList[i].severalGenerations.ToString() + "代";
        hmm.price.text = breed_HorseList[i].price.ToString();
        hmm.horseUID.text = breed_HorseList[i].horseUID.ToString();
        hmm.hid.text = breed_HorseList[i].hid + "";
        hmm.horseType.text = GetTypeString(breed_HorseList[i].horseType, breed_HorseList[i].sex);
        hmm.horseType_Image.sprite = GetTypeImage(breed_HorseList[i].horseType, breed_HorseList[i].sex);
        hmm.headPortrait_Image.sprite = GameFunc.GetIconSprite(breed_HorseList[i]);
        hmm.grade_Text.text = breed_HorseList[i].grade.ToString();
        hmm.breedTime_Text.text = (breed_HorseList[i].horseAllInfo.birthTime / 60) + "m";
        hmm.sex.sprite = GameFunc.Get_SexImage(breed_HorseList[i].sex);
        hmm.name = breed_HorseList[i].horseUID.ToString();
        // The gene text is stripped of braces and single quotes before being split on commas, so
        // {'3','7'} becomes 3,7.
        string genestr = breed_HorseList[i].gene.Replace("{", string.Empty);
        genestr = genestr.Replace("}", string.Empty);
        genestr = genestr.Replace("'", string.Empty);
        List<int> genes = GameFunc.getIntListWithChar(genestr, ",");
        GetGeneImage(hmm, genes.ToArray());
    }

    void GetGeneImage(UISearchOneHorseList hmm, int[] genes)
    {
        // Shows one slot per gene, starting from the first slot, and hides the rest. A list of 0
        // genes, or of more than 4, hides all four slots.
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

    void On_Off(bool off, int[] genes, params object[] tran)
    {
        // When off is true, each passed slot is activated and gets genes[i], so the slot order
        // must match the gene order. The image arrives through a callback when hot fix mode is on;
        // otherwise it is loaded directly from Texture2D/Common.
        if (off)
        {
            for (int i = 0; i < tran.Length; i++)
            {
                Transform tr = tran[i] as Transform;
                tr.gameObject.SetActive(off);
                if (GameRunningManager.Instance.isHotFix)
                {
                    GameFunc.SetSpriteByName("ui_co_gene_" + genes[i], (sp) =>
                    {
                        tr.GetComponent<Image>().sprite = sp;
                    });
                }
                else
                {
                    tr.GetComponent<Image>().sprite = GeneImagePath(genes[i] + "");
                }
                ToolTipsItem tips = ToolTipsItem.GetInstance(tr);
                // The indexer throws KeyNotFoundException for a gene id missing from gene_Data,
                // whereas Gene_Value returns null in that case.
                tips.m_BiaoTi = gene_Data[genes[i]].name;
                tips.m_NeiRong = Gene_Value(genes[i]);
            }
        }
        else
        {
            for (int i = 0; i < tran.Length; i++)
            {
                Transform tr = tran[i] as Transform;
                tr.gameObject.SetActive(off);
            }
        }
    }

    string Gene_Value(int geneNum)
    {
        // Searches the table one entry at a time and returns the description for the matching id,
        // or null when no id matches.
        foreach (KeyValuePair<int, D_gene> pair in gene_Data)
        {
            if (geneNum == pair.Key)
            {
                return pair.Value.introduce;
            }
        }
        return null;
    }

    Sprite GeneImagePath(string g)
    {
        return GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + g);
    }
    string GetHeadImage(uint i)
    {
        // Builds a sprite name from the portrait of attribute entry i; the id must be a key of
        // attribute.
        return "ui_co_" + attribute[(int)i].portrait.ToString();
    }

    //类型背景图
    Sprite GetTypeImage(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeImage(typeName, sex);
    }
    //类型名称转化
    string GetTypeString(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }
    /// <summary>
    /// 删除自己的马
    /// </summary>
    /// <param name="horseID"></param>
    public void onServerCode12(ulong horseID)
    {
        // Removes the horse with this UID from the shared list and then rebuilds the rows.
        // Argument 3 matches none of the mode cases in onReqHorseSort, so breedOrCity keeps its
        // value.
        for (int i = 0; i < HorseDataManage.Instance.seHorseList.Count; i++)
        {
            if (horseID.Equals(HorseDataManage.Instance.seHorseList[i].horseUID))
            {
                HorseDataManage.Instance.seHorseList.RemoveAt(i);
            }
                        
        }
        //刷新
        onReqHorseSort(3);
    }
    /// <summary>
    /// 购买一匹种马
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqBuyBusinessHorse(ulong horseID)
    {
        // Removes the first horse with this UID from the shared list and rebuilds in trade mode,
        // which sets breedOrCity to 1.
        for (int i = 0; i < HorseDataManage.Instance.seHorseList.Count; i++)
        {
            if (horseID.Equals(HorseDataManage.Instance.seHorseList[i].horseUID))
            {
                HorseDataManage.Instance.seHorseList.RemoveAt(i);
                break;
            }

        }
        //更新
        onReqHorseSort(1);
    }

    
    /// <summary>
    /// 通知交易市场里某匹种马的可交易状态
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeTimeOutDropState(ulong horseID)
    {
        // Handled the same way as a purchase: the horse leaves the list.
        onReqBuyBusinessHorse(horseID);
    }
    /// <summary>
    /// 移除交易市场里某匹种马
    /// </summary>
    /// <param name="horseID"></param>
    public void onRemoveBusinessHorse(ulong horseID)
    {
        onReqBuyBusinessHorse(horseID);
    }
    //------------繁殖
    /// <summary>
    /// 通知繁殖市场里某匹种马的可交易状态
    /// </summary>
    /// <param name="horseID"></param>
    public void noticeProcreateState(ulong horseID)
    {
        // Removes the first horse with this UID and rebuilds in breeding mode, which sets
        // breedOrCity to 4.
        for (int i = 0; i < HorseDataManage.Instance.seHorseList.Count; i++)
        {
            if (horseID.Equals(HorseDataManage.Instance.seHorseList[i].horseUID))
            {
                HorseDataManage.Instance.seHorseList.RemoveAt(i);
                break;
            }

        }
        //通知其选择一匹同品种马匹进行繁殖
        onReqHorseSort(2);
    }

    public void onReqProcreateHorse(ulong horseID)
    {
        // Handled the same way as a breeding state notice.
        noticeProcreateState(horseID);

    }
    public void noticeProcreateMsg(ulong horseID)
    {
        noticeProcreateState(horseID);
    }
    /// <summary>
    /// 0=清空列表，1=交易市場,2=繁殖市场
    /// </summary>
    /// <param name="arg"></param>
    public void onReqHorseSort(byte arg)
    {
        if (arg == 0)
        {
            // Destroys every child of the content except child 0, where the template sits, and
            // changes nothing else.
            for (int i = horse_Content.childCount - 1; i >= 1; i--)
            {
                Destroy(horse_Content.GetChild(i).gameObject);
            }
            return;
        }
        if (arg == 1)
        {
            breedOrCity = 1;
        }
        else if (arg == 2)
        {
            breedOrCity = 4;
        }
        // If any horses remain, the paging state is reset so Update starts again at the first
        // page, and the old rows are replaced as in init_data. Destroy takes effect at the end of
        // the frame, so the old rows are still children while the new ones are added. If the list
        // is empty, UIHorseCityMain.insta.collHorseInterface is called instead.
        if (HorseDataManage.Instance.seHorseList.Count != 0)
        {
            list.Clear();

            breed_HorseList = HorseDataManage.Instance.seHorseList;
            on_off = false;
            counter = 0;
            backFristPage = false;
            end_num = 0;
            for (int j = horse_Content.childCount - 1; j >= 1; j--)
            {
                Destroy(horse_Content.GetChild(j).gameObject);
            }
            if (breed_HorseList.Count <= 20)
            {
                for (int i = 0; i < breed_HorseList.Count; i++)
                {
                    //繁殖市场
                    GameObject horse = GameObject.Instantiate(horse_MessageModule);
                    horse.SetActive(true);
                    horse.name = breed_HorseList[i].horseUID.ToString();
                    horse.transform.SetParent(horse_Content);
                    horse.transform.localScale = new Vector3(1, 1, 1);
                    UISearchOneHorseList hmm = horse.GetComponent<UISearchOneHorseList>();
                    if (hmm == null)
                    {
                        hmm = horse.AddComponent<UISearchOneHorseList>();
                    }
                    GetHorseValue(hmm, i);
                    list.Add(hmm);
                }
            }
            else
            {
                for (int i = 0; i < 20; i++)
                {
                    //繁殖市场
                    GameObject horse = GameObject.Instantiate(horse_MessageModule);
                    horse.SetActive(true);
                    horse.name = breed_HorseList[i].horseUID.ToString();
                    horse.transform.SetParent(horse_Content);
                    horse.transform.localScale = new Vector3(1, 1, 1);
                    UISearchOneHorseList hmm = horse.GetComponent<UISearchOneHorseList>();
                    if (hmm == null)
                    {
                        hmm = horse.AddComponent<UISearchOneHorseList>();
                    }
                    GetHorseValue(hmm, i);
                    list.Add(hmm);
                }
            }
        }
        else
        {
            UIHorseCityMain.insta.collHorseInterface();

        }
    }


    void OnDestroy()
    {
        // Deregisters this object's handlers so that KBEngine events no longer reach it after it
        // is destroyed.
        KBEngine.Event.deregisterOut(this);
    }

    public void onReqFindTradeHorseInfo(HorseDataList horseDataList)
    {
        // Shows a single row for a trade search result. The row is filled from seHorseList[0], not
        // from the argument. horseDataList only decides whether the old rows are replaced, and an
        // empty result leaves them in place.
        UISearchAllList.breedOrCity = 1;
        Show_Kong();
        if (horseDataList.horseDatas.Count != 0)
        {
            list.Clear();

            breed_HorseList = HorseDataManage.Instance.seHorseList;

            on_off = false;
            counter = 0;
            backFristPage = false;
            end_num = 0;
            for (int j = horse_Content.childCount - 1; j >= 1; j--)
            {
                Destroy(horse_Content.GetChild(j).gameObject);
            }
            //繁殖市场
            GameObject horse = GameObject.Instantiate(horse_MessageModule);
            horse.SetActive(true);
            horse.name = breed_HorseList[0].horseUID.ToString();
            horse.transform.SetParent(horse_Content);
            horse.transform.localScale = new Vector3(1, 1, 1);
            UISearchOneHorseList hmm = horse.GetComponent<UISearchOneHorseList>();
            if (hmm == null)
            {
                hmm = horse.AddComponent<UISearchOneHorseList>();
            }
            GetHorseValue(hmm, 0);
            list.Add(hmm);

        }

    }

    public void onReqFindProcreateHorseInfo(HorseDataList horseDataList)
    {
        // Same steps as onReqFindTradeHorseInfo, but sets breeding mode, 4.
        UISearchAllList.breedOrCity = 4;
        Show_Kong();
        if (horseDataList.horseDatas.Count != 0)
        {
            list.Clear();

            breed_HorseList = HorseDataManage.Instance.seHorseList;

            on_off = false;
            counter = 0;
            backFristPage = false;
            end_num = 0;
            for (int j = horse_Content.childCount - 1; j >= 1; j--)
            {
                Destroy(horse_Content.GetChild(j).gameObject);
            }
            //繁殖市场
            GameObject horse = GameObject.Instantiate(horse_MessageModule);
            horse.SetActive(true);
            horse.name = breed_HorseList[0].horseUID.ToString();
            horse.transform.SetParent(horse_Content);
            horse.transform.localScale = new Vector3(1, 1, 1);
            UISearchOneHorseList hmm = horse.GetComponent<UISearchOneHorseList>();
            if (hmm == null)
            {
                hmm = horse.AddComponent<UISearchOneHorseList>();
            }
            GetHorseValue(hmm, 0);
            list.Add(hmm);
        }
    }

   
}
