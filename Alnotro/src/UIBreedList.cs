/*
 * Shows breeding-market horses in a scroll list that holds at most 20 rows; when more horses are
 * loaded, the rows act as a window over 20 entries. Start loads the gene and attribute tables,
 * registers server callbacks, caches the hidden row template and fills the rows. Server callbacks
 * then add, remove or rebind rows. OnEndDrag asks for 8 more horses at the bottom and trims the
 * loaded list at the top. GetHorseValue writes one HorseData into one row, including gene icons
 * and their tooltips.
 */
using System.Collections.Generic;
using System.Linq;
using KBEngine;
using Common;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//繁殖查看
public class UIBreedList : MonoBehaviour, IEndDragHandler
{
    [HideInInspector]
    public int HorseSum = 0;

    /// <summary>
    /// on_off, counter, backFristPage and end_num are reset together on every path that rebuilds or
    /// rebinds the rows.
    /// </summary>
    bool on_off = false;
    private Transform horse_Content;
    private Transform kong;
    private Scrollbar scrollbar_Vertical;

    /// <summary>
    /// Row components in display order. Row k shows breed_HorseList entry k, or entry k + dnum when
    /// the rows cover the last 20 entries.
    /// </summary>
    List<UIBreedMessageModule> list;
    GameObject horse_MessageModule;
    private int counter = 0;
    private bool backFristPage = false;
    int end_num = 0;
    bool isStart = false;
    List<HorseData> breed_HorseList;
    //基因
    Dictionary<int, D_gene> gene_Data;
    Dictionary<int, D_attribute> attribute;

    void Start()
    {
        breed_HorseList = new List<HorseData>();
        gene_Data = new Dictionary<int, D_gene>();
        gene_Data = UserDataJSONManager.GetManager().LoadJsonD_gene();
        attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        // Horse_init must run before init_data, which uses list and the row template.
        init_event();

        Horse_init();
        init_data();
        // Unity calls OnEnable before the first Start, so isStart keeps that first call from
        // sending a request; the list is built from data already held.
        isStart = true;
    }

    void init_event()
    {
        // Each handler is bound by its method name as a string, so renaming a public handler below
        // needs the string changed too. OnDestroy removes all of them.
        KBEngine.Event.registerOut("onReqGetProcreateHorseInfo", this, "onReqGetProcreateHorseInfo");
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        //重新请求数据
        KBEngine.Event.registerOut("onReqProcreateHorse", this, "onReqProcreateHorse");
        KBEngine.Event.registerOut("noticeProcreateState", this, "noticeProcreateState");
        KBEngine.Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");
        KBEngine.Event.registerOut("onReqRemoveProcreateHorse", this, "onReqRemoveProcreateHorse");
        KBEngine.Event.registerOut("onGeneCode", this, "onGeneCode");
    }
    void OnEnable()
    {
        if (isStart)
        {
            HorseMarketDataManager.Instance.ClearBreedHorseMarketData();
            UserDataJSONManager.GetManager().m_IsNoList = false;
            // Asks for the first page using the same offset pair that OnEndDrag builds from the
            // loaded count, here 0 to 8.
            KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)0, (byte)8);
            // Closed under the same key in onReqGetProcreateHorseInfo.
            NoticeManager.Instance.ShowLoadNotice("reqGetProcreateHorseList");
        }
    }

    void init_data()
    {
        // Rows are clones of the hidden template. Each clone is named with its horse UID so Find
        // can reach it later in Remove_horseID, noticeProcreateState and onGeneCode.
        list.Clear();
        breed_HorseList = MonoSingleton<HorseDataManage>.Instance.breed_HorseList;

        // With 25 loaded horses only entries 0 to 19 get rows; the others are reached by rebinding
        // in onReqGetProcreateHorseInfo and OnEndDrag.
        if (breed_HorseList.Count <= 20)
        {
            for (int i = 0; i < breed_HorseList.Count; i++)
            {
                GameObject game = GameObject.Instantiate(horse_MessageModule);
                game.SetActive(true);
                game.name = breed_HorseList[i].horseUID.ToString();
                game.transform.SetParent(horse_Content);
                game.transform.localScale = new Vector3(1f, 1f, 1f);
                UIBreedMessageModule hmm = UIBreedMessageModule.GetInstance(game.transform);
                if (hmm == null)
                {
                    game.AddComponent<UIBreedMessageModule>();
                    hmm = game.GetComponent<UIBreedMessageModule>();
                }
                GetHorseValue(hmm, i);
                list.Add(hmm);
            }
        }
        else
        {
            for (int i = 0; i < 20; i++)
            {
                GameObject game = GameObject.Instantiate(horse_MessageModule);
                game.SetActive(true);
                game.name = breed_HorseList[i].horseUID.ToString();
                game.transform.SetParent(horse_Content);
                game.transform.localScale = new Vector3(1f, 1f, 1f);
                UIBreedMessageModule hmm = UIBreedMessageModule.GetInstance(game.transform);
                GetHorseValue(hmm, i);
                list.Add(hmm);
            }
        }
        // The empty marker follows the HorseDataManage list, not the local breed_HorseList.
        Show_Kong();
    }


    void Horse_init()
    {
        list = new List<UIBreedMessageModule>();
        kong = transform.Find("Kong");
        horse_Content = transform.Find("Viewport/Horse_Content");
        scrollbar_Vertical = transform.GetComponent<ScrollRect>().verticalScrollbar;
        horse_MessageModule = transform.Find("Viewport/Horse_Content/HorseMessageModule").gameObject;
        // The template stays hidden inside horse_Content. Every destroy loop stops at index 1 so
        // the first child, expected to be this template, survives.
        horse_MessageModule.SetActive(false);
    }

    void Show_Kong()
    {
        if (MonoSingleton<HorseDataManage>.Instance.breed_HorseList.Count == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else
        {
            kong.gameObject.SetActive(false);
        }
    }

    void GetHorseValue(UIBreedMessageModule hmm, int i)
    {
        // For race "A" and severalGenerations 3 the row reads "A·3代".
        hmm.race_num.text = breed_HorseList[i].race + "·" + breed_HorseList[i].severalGenerations + "代";
        hmm.price.text = breed_HorseList[i].price.ToString();
        hmm.horseUID.text = breed_HorseList[i].horseUID.ToString();
        hmm.hid.text = breed_HorseList[i].hid.ToString();
        hmm.horseType.text = GetTypeString(breed_HorseList[i].horseType, breed_HorseList[i].sex);

        // The hot-fix path sets the type and portrait sprites from callbacks. The other path
        // assigns them directly.
        if (GameRunningManager.Instance.isHotFix)
        {
            string _name = GameFunc.GetHorseTypeImageName(breed_HorseList[i].horseType, breed_HorseList[i].sex);
            GameFunc.SetSpriteByName(_name, delegate (Sprite sp)
            {
                hmm.horseType_Image.sprite = sp;
            });
            GameFunc.GetIconSprite(breed_HorseList[i], delegate (Sprite sp)
            {
                hmm.headPortrait_Image.sprite = sp;
            });

        }
        else
        {
            hmm.horseType_Image.sprite = GetTypeImage(breed_HorseList[i].horseType, breed_HorseList[i].sex);
            hmm.headPortrait_Image.sprite = GameFunc.GetIconSprite(breed_HorseList[i]);
        }
        hmm.grade_Text.text = breed_HorseList[i].grade.ToString();
        hmm.breedTime_Text.text = (breed_HorseList[i].horseAllInfo.birthTime / 60).ToString() + "m";

        if (GameRunningManager.Instance.isHotFix)
        {
            GameFunc.SetImageBySex(breed_HorseList[i].sex, delegate (Sprite sp)
            {
                hmm.sex.sprite = sp;
            });
        }
        else
        {
            hmm.sex.sprite = GameFunc.Get_SexImage(breed_HorseList[i].sex);
        }
        // Renames the row's GameObject, so a rebound row can be found by the UID of the horse it
        // now shows.
        hmm.name = breed_HorseList[i].horseUID.ToString();
        // Strips braces and quotes, then splits on commas. For example "{'3','7'}" becomes "3,7"
        // and then [3, 7].
        string geneStr = breed_HorseList[i].gene.Replace("{", string.Empty);
        geneStr = geneStr.Replace("}", string.Empty);
        geneStr = geneStr.Replace("'", string.Empty);
        List<int> gene = GameFunc.getIntListWithChar(geneStr, ",");
        GetGeneImage(hmm, gene.ToArray());
    }

    void GetGeneImage(UIBreedMessageModule hmm, int[] genes)
    {
        // Up to four gene slots. With N genes the first N slots are shown and filled and the rest
        // hidden. Zero genes, or more than four, hide all four.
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
    /// Slot i pairs with genes[i], so the shown slots must be passed first and in order. The hide
    /// branch never reads genes.
    /// </summary>
    void On_Off(bool off, int[] genes, params object[] tran)
    {
        if (off)
        {
            for (int i = 0; i < tran.Length; i++)
            {
                Transform _tra = tran[i] as Transform;
                _tra.gameObject.SetActive(off);
                if (GameRunningManager.Instance.isHotFix)
                {
                    // Same sprite name as GeneImagePath builds for the direct path.
                    string _path = "ui_co_gene_" + genes[i];
                    GameFunc.SetSpriteByName(_path, delegate (Sprite sp)
                    {
                        _tra.GetComponent<Image>().sprite = sp;
                    });
                }
                else
                {
                    _tra.GetComponent<Image>().sprite = GeneImagePath(genes[i].ToString());
                }
                ToolTipsItem toolTips = _tra.GetComponent<ToolTipsItem>();
                if (toolTips == null)
                {
                    toolTips = _tra.gameObject.AddComponent<ToolTipsItem>();
                }
                // The gene id must be a key of gene_Data, or the indexer throws. Gene_Value
                // instead returns null for an unknown id.
                toolTips.m_BiaoTi = gene_Data[genes[i]].name;
                // This fetches the same ToolTipsItem again, so title and content end up on one
                // component.
                ToolTipsItem toolTips2 = _tra.GetComponent<ToolTipsItem>();
                if (toolTips2 == null)
                {
                    toolTips2 = _tra.gameObject.AddComponent<ToolTipsItem>();
                }
                toolTips2.m_NeiRong = Gene_Value(genes[i]);
            }
        }
        else
        {
            for (int i = 0; i < tran.Length; i++)
            {
                Transform tra = tran[i] as Transform;
                tra.gameObject.SetActive(off);
            }
        }
    }

    /// <summary>
    /// A linear scan over the table; it returns null when no key matches.
    /// </summary>
    string Gene_Value(int geneNum)
    {
        foreach (var item in gene_Data)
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

    string GetHeadImage(uint i)
    {
        return "ui_co_" + attribute[(int)i].portrait;
    }
    Sprite GetTypeImage(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeImage(typeName, sex);
    }

    string GetTypeString(int typeName, byte sex)
    {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }
    #region

    public void onServerCode12(ulong horseID)
    {
        Remove_horseID(horseID);
    }

    public void noticeProcreateMsg(ulong horseID)
    {
        Remove_horseID(horseID);
    }

    void Remove_horseID(ulong horseID)
    {
        // Below 20 entries every horse has its own row, so the row named by horseID is destroyed.
        // From 20 entries upward the rows are rebound to entries 0 to 19 and the paging state is
        // reset.
        if (breed_HorseList.Count < 20)
        {
            if (transform.Find("Viewport/Horse_Content/" + horseID) == null)
            {
                return;
            }
            GameObject game = transform.Find("Viewport/Horse_Content/" + horseID).gameObject;
            list.Remove(game.GetComponent<UIBreedMessageModule>());
            GameObject.Destroy(game);
        }
        if (breed_HorseList.Count >= 20)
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
    /// Like Remove_horseID, a horseID without a row destroys nothing.
    /// </summary>
    public void noticeProcreateState(ulong horseID)
    {
        UpdataHorseList(0, horseID);

        if (breed_HorseList.Count < 20 && transform.Find("Viewport/Horse_Content/" + horseID) != null)
        {
            GameObject game = transform.Find("Viewport/Horse_Content/" + horseID).gameObject;
            list.Remove(game.GetComponent<UIBreedMessageModule>());
            GameObject.Destroy(game);
        }
        if (breed_HorseList.Count >= 20)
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

    //有的上架品被删除了，但是还有下架的
    //更新下架的
    void UpdataHorseList(byte arg, ulong horseID)
    {
        // Sets cstate to arg on every entry whose UID matches. noticeProcreateState passes 0.
        for (int i = 0; i < breed_HorseList.Count; i++)
        {
            if (breed_HorseList[i].horseUID.Equals(horseID))
            {
                breed_HorseList[i].cstate = arg;
                Debug.Log("更新上下架消息" + arg);
            }
        }
    }

    public void onReqPublishProcreateHorse(ulong horseID)
    {//刷新列表，
        // A horseID of 0 triggers a full refresh instead of an insert.
        if (horseID == 0)
        {
            onReqGetProcreateHorseInfo();
        }
        else
        {
            // The new horse is taken to be the last entry. At a count of 20 a row is appended and
            // bound to index 19. Above 20, the existing rows are rebound to the first 20 entries.
            if (breed_HorseList.Count <= 20)
            {
                GameObject game = GameObject.Instantiate(horse_MessageModule);
                game.SetActive(true);
                game.name = horseID.ToString();
                game.transform.SetParent(horse_Content);
                game.transform.localScale = new Vector3(1f, 1f, 1f);
                UIBreedMessageModule hmm = UIBreedMessageModule.GetInstance(game.transform);
                GetHorseValue(hmm, breed_HorseList.Count - 1);
                list.Add(hmm);
            }
            if (breed_HorseList.Count > 20)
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

    public void onReqRemoveProcreateHorse(ulong horseID)
    {
        Remove_horseID(horseID);
    }
    /// <summary>
    /// 结算获得马匹
    /// </summary>
    /// <param name="horseID"></param>
    public void onReqProcreateHorse(ulong horseID)
    {
        Remove_horseID(horseID);
    }
    public void onReqGetProcreateHorseInfo()
    {
        NoticeManager.Instance.CloseLoadNotice("reqGetProcreateHorseList");
        // A full window with at least 20 entries binds the rows to the last 20. With 28 entries
        // dnum is 8, so rows 0 to 19 show entries 8 to 27, and the scrollbar moves off the bottom
        // edge to 0.4.
        if (list.Count == 20 && MonoSingleton<HorseDataManage>.Instance.breed_HorseList.Count >= 20)
        {
            breed_HorseList = MonoSingleton<HorseDataManage>.Instance.breed_HorseList;
            int dnum = breed_HorseList.Count - 20;
            for (int i = dnum; i < breed_HorseList.Count; i++)
            {
                GetHorseValue(list[i - dnum], i);
            }
            scrollbar_Vertical.value = 0.4f;
        }
        else
        {
            on_off = false;
            counter = 0;
            backFristPage = false;
            end_num = 0;
            // Otherwise all rows except the template are destroyed and rebuilt. Destroy takes
            // effect at the end of the frame, so old and new children exist side by side until
            // then.
            for (int i = horse_Content.childCount - 1; i >= 1; i--)
            {
                GameObject.Destroy(horse_Content.GetChild(i).gameObject);
            }
            init_data();
        }
    }


    #endregion

    public void OnEndDrag(PointerEventData eventData)
    {
        //底部请求
        if (scrollbar_Vertical.value <= 0)
        {
            // breed_HorseMarketNumber is the total the market reports. A request goes out only
            // while fewer than that many are loaded, and asks for the next 8 after the current
            // count.
            int globeNumber = HorseMarketDataManager.Instance.breed_HorseMarketNumber;
            if (breed_HorseList.Count < globeNumber)
            {
                UserDataJSONManager.GetManager().m_IsNoList = false;
                // The offsets are capped at 255, the most a byte holds.
                KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)System.Math.Min(breed_HorseList.Count, 255), (byte)System.Math.Min(breed_HorseList.Count + 8, 255));
                NoticeManager.Instance.ShowLoadNotice("reqGetProcreateHorseList");
            }
        }
        //顶部请求
        if (list.Count == 20 && scrollbar_Vertical.value >= 1)
        {
            // With 28 or more loaded, the last 8 entries are dropped from the list and from
            // breed_HorseMarketData. From 36 entries this leaves 28, dnum becomes 8, and rows show
            // entries 8 to 27.
            if (breed_HorseList.Count >= 28)
            {
                for (int i = breed_HorseList.Count - 8; i < breed_HorseList.Count; i++)
                {
                    if (HorseMarketDataManager.Instance.breed_HorseMarketData.ContainsKey(breed_HorseList[i].horseUID))
                    {
                        HorseMarketDataManager.Instance.breed_HorseMarketData.Remove(breed_HorseList[i].horseUID);
                    }
                }

                breed_HorseList.RemoveRange(breed_HorseList.Count - 8, 8);
                //让滚动条回归到之前的位置
                scrollbar_Vertical.value = 0.6f;
            }
            else
            {
                // From 20 to 27 entries the list is cut back to exactly 20, so dnum is 0 and rows
                // show entries 0 to 19.
                breed_HorseList.RemoveRange(20, breed_HorseList.Count - 20);
            }

            int dnum = breed_HorseList.Count - 20;
            for (int i = dnum; i < breed_HorseList.Count; i++)
            {
                GetHorseValue(list[i - dnum], i);
            }
        }

    }

    /// <summary>
    /// Replaces the shown entries with search results without going through HorseDataManage, and
    /// resets paging the same way a full refresh does.
    /// </summary>
    public void onBreedSearch(HorseDataList horse)
    {
        list.Clear();
        breed_HorseList = horse.horseDatas;
        on_off = false;
        counter = 0;
        backFristPage = false;
        end_num = 0;
        for (int i = horse_Content.childCount - 1; i >= 1; i--)
        {
            GameObject.Destroy(horse_Content.GetChild(i).gameObject);
        }
        if (breed_HorseList.Count <= 20)
        {
            for (int i = 0; i < breed_HorseList.Count; i++)
            {
                GameObject game = GameObject.Instantiate(horse_MessageModule);
                game.SetActive(true);
                game.name = breed_HorseList[i].horseUID.ToString();
                game.transform.SetParent(horse_Content);
                game.transform.localScale = new Vector3(1f, 1f, 1f);
                UIBreedMessageModule hmm = UIBreedMessageModule.GetInstance(game.transform);
                GetHorseValue(hmm, i);
                list.Add(hmm);
            }
        }
        else
        {
            for (int i = 0; i < 20; i++)
            {
                GameObject game = GameObject.Instantiate(horse_MessageModule);
                game.SetActive(true);
                game.name = breed_HorseList[i].horseUID.ToString();
                game.transform.SetParent(horse_Content);
                game.transform.localScale = new Vector3(1f, 1f, 1f);
                UIBreedMessageModule hmm = UIBreedMessageModule.GetInstance(game.transform);
                GetHorseValue(hmm, i);
                list.Add(hmm);
            }
        }
        Show_Kong();
    }


    /// <summary>
    /// 隐性基因
    /// </summary>
    /// <param name="horse"></param>
    public void onGeneCode(HorseData horse)
    {
        // Finds the row by its UID name, does nothing if there is none, and redraws gene icons
        // from the HorseDataManage horseList entry with the same UID.
        Transform GeneImage = horse_Content.transform.Find(horse.horseUID.ToString());
        if (GeneImage != null)
        {
            UIBreedMessageModule hmm = UIBreedMessageModule.GetInstance(GeneImage);
            for (int i = 0; i < MonoSingleton<HorseDataManage>.Instance.horseList.Count; i++)
            {
                if (MonoSingleton<HorseDataManage>.Instance.horseList[i].horseUID.Equals( horse.horseUID))
                {
                    string geneStr = MonoSingleton<HorseDataManage>.Instance.horseList[i].gene.Replace("{", string.Empty);
                    geneStr = geneStr.Replace("}", string.Empty);
                    geneStr = geneStr.Replace("'", string.Empty);
                    List<int> gene = GameFunc.getIntListWithChar(geneStr, ",");
                    GetGeneImage(hmm, gene.ToArray());
                }
            }
        }
    }


    void OnDisable()
    {
        // horse_Content is still null if the object is disabled before Start has run.
        if (horse_Content == null)
        {
            return;
        }
        // Rows are removed on every disable, so the OnEnable request rebuilds the list from an
        // empty state.
        for (int i = horse_Content.childCount - 1; i >= 1; i--)
        {
            GameObject.Destroy(horse_Content.GetChild(i).gameObject);
        }
        list.Clear();
    }
    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }
}
