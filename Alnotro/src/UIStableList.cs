/*
 * Builds and maintains a scrollable list of the player's horses. Each horse becomes a row cloned
 * from a hidden template and named by its horseUID, showing portrait, lineage, grade, age, sex, up
 * to four gene icons, a status tag and a price. Start loads the gene and attribute tables, builds
 * the rows from UIStableInterface.meHorseList, then subscribes to KBEngine events. The event
 * handlers find rows by name and update both the row and the matching HorseData entry in
 * meHorseList, whose indices the row helpers rely on. OnDestroy removes every subscription.
 */
using System;
using System.Collections.Generic;

using KBEngine;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Common;
public class UIStableList : MonoBehaviour {
    [HideInInspector]
    public System.Int32 HorseSum;

    bool on_off;
    /// <summary>
    /// Parent of all rows. Each row is found by its horseUID string as child name, and the search
    /// rebuild keeps child 0, taken to be the template.
    /// </summary>
    private Transform horse_Content;
    /// <summary>
    /// Placeholder, toggled by Show_Kong from the count in HorseDataManage.
    /// </summary>
    private Transform kong;
    /// <summary>
    /// Row template, kept inactive, so every clone must be activated after Instantiate.
    /// </summary>
    GameObject oneself;
    /// <summary>
    /// The horses currently shown. It starts as UIStableInterface.meHorseList and is replaced by
    /// each search result. The index arguments of isHint and Set_Price refer to this list.
    /// </summary>
    List<HorseData> meHorseList = null;
    /// <summary>
    /// Gene id to D_gene. On_Off reads tooltip titles from it, so it must be loaded before any row
    /// is built.
    /// </summary>
    Dictionary<System.Int32, D_gene> gene_Data = null;
    Dictionary<System.Int32, D_attribute> attributie_Data = null;
    /// <summary>
    /// The tables are loaded before Horse_init because row building reads gene_Data. Events are
    /// registered last, so handlers only run once the template and rows exist.
    /// </summary>
    void Start() {
        meHorseList = new List<HorseData>();
        attributie_Data = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        gene_Data = new Dictionary<int, D_gene>();
        gene_Data = UserDataJSONManager.GetManager().LoadJsonD_gene();
        Horse_init();
        init_event();
    }

    /// <summary>
    /// The Find paths must exist in the prefab. The template is hidden before cloning so it never
    /// shows as a row of its own.
    /// </summary>
    void Horse_init() {
        kong = transform.Find("Kong");
        horse_Content = transform.Find("Viewport/Horse_Content");
        oneself = horse_Content.Find("Oneself").gameObject;
        oneself.SetActive(false);
        Init_horseDataShow();
    }

    void Init_horseDataShow() {
        meHorseList = UIStableInterface.meHorseList;
        if (meHorseList.Count > 0) {
            for (System.Int32 i = 0; i < meHorseList.Count; i++) {
                GameObject horse = GameObject.Instantiate(oneself);
                horse.SetActive(true);
                // The row name is the key that every event handler later passes to Find.
                horse.name = meHorseList[i].horseUID.ToString();
                horse.transform.SetParent(horse_Content);
                // SetParent keeps world scale by default, which can leave a local scale other than
                // 1 under a scaled canvas, so it is reset here.
                horse.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(horse.transform);
                // In hot-fix mode the sprite arrives through a callback. hmm is declared inside
                // the loop, so each callback writes to its own row.
                if (GameRunningManager.Instance.isHotFix) {
                    GameFunc.GetIconSprite(meHorseList[i], delegate (Sprite sp) {
                        hmm.headPortrait_Image.sprite = sp;
                    });
                }
                else {
                    hmm.headPortrait_Image.sprite = GameFunc.GetIconSprite(meHorseList[i]);
                }
                hmm.race_num.text = meHorseList[i].race + "·" + meHorseList[i].severalGenerations + "代";
                hmm.grade_Text.text = meHorseList[i].grade.ToString();
                // Integer division truncates: a birthTime of 150 shows as "2m".
                hmm.breedTime_Text.text = (meHorseList[i].horseAllInfo.birthTime / 60u).ToString() + "m";
                hmm.sex.sprite = GameFunc.Get_SexImage(meHorseList[i].sex);
                // Braces and single quotes are stripped before splitting on commas, e.g.
                // "{'3','12'}" becomes "3,12" and then the ids 3 and 12.
                string allGenes = meHorseList[i].gene.Replace("{", string.Empty);
                allGenes = allGenes.Replace("}", string.Empty);
                allGenes = allGenes.Replace("'", string.Empty);
                List<System.Int32> genes = GameFunc.getIntListWithChar(allGenes, ",");
                GetGeneImage(hmm, genes.ToArray());
                isHint(hmm, i);
                hmm.horseUID.text = (meHorseList[i].horseUID.ToString());
                hmm.hid.text = (meHorseList[i].hid).ToString();
                hmm.horseType.text = GetTypeString(meHorseList[i].horseType, meHorseList[i].sex);
                hmm.horseType_Image.sprite = GetTypeImage(meHorseList[i].horseType, meHorseList[i].sex);
                // A horse listed for trade (isshangjia) or for breeding (cstate) gets "下架"; any
                // other horse gets "上架".
                hmm.shangJia_Text.text = IsShangJia(meHorseList[i].isshangjia == 1 || meHorseList[i].cstate == 1);

                Debug.Log(horse.name);
            }
        }
        Show_Kong();
    }
    /// <summary>
    /// This counts HorseDataManage's list, not meHorseList, so a search that returns nothing leaves
    /// the placeholder hidden.
    /// </summary>
    void Show_Kong() {
        if (Common.MonoSingleton<HorseDataManage>.Instance.meHorseList.Count == 0) {
            kong.gameObject.SetActive(true);
        }
        else {
            kong.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The tag follows a priority order: trade beats breeding, which beats rest, so a horse with
    /// both isshangjia and cstate set shows "交易". Only the trade and breeding states show a price.
    /// </summary>
    void isHint(UIOneselfHorseModule uhm,int m_Num) {
        if (meHorseList[m_Num].isshangjia == 1) {
            Set_Image(uhm, true, "Texture2D/StableList", "ui_st1_lbtishi", "交易");
            Set_Price(uhm, true, m_Num);
        }
        else if (meHorseList[m_Num].cstate == 1) {
            Set_Image(uhm, true, "Texture2D/StableList", "ui_st1_lbtishi", "繁殖");
            Set_Price(uhm, true, m_Num);
        }
        else if (meHorseList[m_Num].rstate == 1) {
            Set_Image(uhm, true, "Texture2D/StableList", "ui_st1_lbtishi", "休息");
            Set_Price(uhm, false);
        }
        else {
            Set_Image(uhm, false, "Texture2D/StableList", "ui_st1_lbtishi", "空空");
            Set_Price(uhm, false);
        }
        // The isTrade marker is set apart from the tag chain, so it can appear with any tag.
        if (meHorseList[m_Num].isTrade == 1) {
            uhm.bukejiaoyi.gameObject.SetActive(true);
        }
        else {
            uhm.bukejiaoyi.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With b false the badge is only hidden; its sprite and text keep their old values. This is
    /// why callers that hide it pass empty strings.
    /// </summary>
    void Set_Image(UIOneselfHorseModule uhm, bool b, string ImagePath, string ImageName, string NeiRong) {
        uhm.biaoQian.gameObject.SetActive(b);
        if (b) {
            if (GameRunningManager.Instance.isHotFix) {
                // In hot-fix mode the sprite is looked up by name alone, and ImagePath is not
                // used.
                GameFunc.SetSpriteByName(ImageName, delegate (Sprite sp) {
                    uhm.biaoQian.GetComponent<Image>().sprite = sp;
                });
            }
            else {
                uhm.biaoQian.GetComponent<Image>().sprite = GameFunc.GetSpriteByTypeAndName(ImagePath, ImageName);
            }
            uhm.tiShi_Text.text = NeiRong;
        }
    }
    /// <summary>
    /// num_Price holds at most one meHorseList index. Without it only the visibility changes, and
    /// the previous price text stays.
    /// </summary>
    void Set_Price(UIOneselfHorseModule uhm, bool b, params System.Int32[] num_Price) {
        uhm.priceGame.gameObject.SetActive(b);
        if (num_Price.Length > 0) {
            uhm.priceText.text = meHorseList[num_Price[0]].price.ToString();
        }
    }

    /// <summary>
    /// The gene count decides how many of the four slots are shown. For example, 2 genes fill slots
    /// 1 and 2 and hide 3 and 4. A count of 0, or more than 4, hides all slots.
    /// </summary>
    void GetGeneImage(UIOneselfHorseModule hmm, System.Int32[] genes) {
        switch (genes.Length) {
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
    /// tran entries must be Transforms, and genes[i] pairs with tran[i]. When showing, genes must
    /// have at least tran.Length entries. Every shown gene id must be a key of gene_Data, because
    /// the lookup below uses the indexer.
    /// </summary>
    void On_Off(bool off, System.Int32[] genes, params object[] tran) {
        // With off true the slots are activated, given sprites and given tooltips; with off false
        // they are only deactivated.
        if (off) {
            for (System.Int32 i = 0; i < tran.Length; i++) {
                Transform tr = tran[i] as Transform;
                tr.gameObject.SetActive(off);
                ToolTipsItem toolItem = ToolTipsItem.GetInstance(tr);
                if (GameRunningManager.Instance.isHotFix) {
                    // tr is declared inside the loop body, so each async callback sets the sprite
                    // of its own slot.
                    GameFunc.SetSpriteByName("ui_co_gene_" + genes[i], delegate (Sprite sp) {
                        tr.GetComponent<UnityEngine.UI.Image>().sprite = sp;
                    });
                }
                else {
                    tr.GetComponent<UnityEngine.UI.Image>().sprite = GeneImagePath(genes[i].ToString());
                }
                toolItem.m_BiaoTi = gene_Data[genes[i]].name;
                // The tooltip title comes from the indexer above, and the body comes from the
                // introduce text.
                toolItem.m_NeiRong = Gene_Value(genes[i]);
            }
        }
        else {

            for (System.Int32 i = 0; i < tran.Length; i++) {
                (tran[i] as Transform).gameObject.SetActive(off);
            }
        }
    }

    /// <summary>
    /// A linear scan over the dictionary that returns the introduce text for the key, or null when
    /// the id is not a key.
    /// </summary>
    string Gene_Value(System.Int32 geneNum) {
        foreach (System.Collections.Generic.KeyValuePair<System.Int32, D_gene> keyVlaue in gene_Data) {
            if (geneNum == keyVlaue.Key) {
                return keyVlaue.Value.introduce;
            }
        }
        return null;
    }
    /// <summary>
    /// The synchronous counterpart of the hot-fix name lookup, under the Common texture folder.
    /// </summary>
    Sprite GeneImagePath(string g) {
        return GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + g);
    }
    /// <summary>
    /// The uint argument is cast to an int key. A key not present in attributie_Data makes the
    /// indexer throw.
    /// </summary>
    string GetHeadImage(System.UInt32 i) {
        return "ui_co_" + attributie_Data[(System.Int32)i].portrait;
    }
    /// <summary>
    /// The third argument names the public method on this object that receives the event. Renaming
    /// a handler means changing its string here, and OnDestroy undoes every registration at once.
    /// </summary>
    void init_event() {
        KBEngine.Event.registerOut("onReqPublishBusinessHorse", this, "onReqPublishBusinessHorse");
        KBEngine.Event.registerOut("onReqRemoveBusinessHorse", this, "onReqRemoveBusinessHorse");
        KBEngine.Event.registerOut("noticeTimeOutDropState", this, "noticeTimeOutDropState");
        KBEngine.Event.registerOut("onRemoveBusinessHorse", this, "onRemoveBusinessHorse");
        KBEngine.Event.registerOut("onReqBuyBusinessHorse", this, "onReqBuyBusinessHorse");

        KBEngine.Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");
        KBEngine.Event.registerOut("addProcreateHorse", this, "addProcreateHorse");
        KBEngine.Event.registerOut("onReqRemoveProcreateHorse", this, "onReqRemoveProcreateHorse");
        KBEngine.Event.registerOut("noticeProcreateState", this, "noticeProcreateState");

        KBEngine.Event.registerOut("flushParentsInfo", this, "flushParentsInfo");
        KBEngine.Event.registerOut("flushHorseRestState", this, "flushHorseRestState");

        KBEngine.Event.registerOut("onStableSearch", this, "onStableSearch");

        KBEngine.Event.registerOut("onGeneCode", this, "onGeneCode");
    }

    Sprite GetTypeImage(System.Int32 typeName, byte sex) {
        return GameFunc.GetHorseTypeImage(typeName, sex);
    }
    string GetTypeString(System.Int32 typeName, byte sex) {
        return GameFunc.GetHorseTypeString(typeName, sex);
    }
    /// <summary>
    /// true means the horse is currently listed, so the button text offers "下架"; otherwise it
    /// offers "上架".
    /// </summary>
    string IsShangJia(bool b) {
        if (b) {
            return "下架";
        }
        return "上架";
    }
    /// <summary>
    /// state == 1
    /// </summary>
    public void onReqPublishBusinessHorse(ulong horseID) {
        // An id of 0 is dropped before any row lookup.
        if (horseID == 0)
            return;
        Debug.Log(horseID);
        // "" + horseID produces the same decimal text used as the row name when the row was built.
        UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(horse_Content.Find("" + horseID));
        UpdataHorseList(hmm, 1, horseID);
        hmm.shangJia_Text.text = "下架";
        Set_Image(hmm, true, "Texture2D/StableList", "ui_st1_lbtishi", "交易");
    }
    /// <summary>
    /// state == 0 
    /// </summary>
    public void onReqRemoveBusinessHorse(ulong horseID) {
        Debug.Log(horseID);
        UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(horse_Content.Find("" + horseID));
        UpdataHorseList(hmm, 0, horseID);
        hmm.shangJia_Text.text = "上架";
        Set_Image(hmm, false, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// The loop does not stop at the first match, so every entry with this horseUID gets the flag.
    /// The price shown comes from the entry's own index.
    /// </summary>
    void UpdataHorseList(UIOneselfHorseModule hmm, byte arg, ulong horseID) {
        for (System.Int32 i = 0; i < meHorseList.Count; i++) {
            if (meHorseList[i].horseUID.Equals(horseID)) {
                meHorseList[i].isshangjia = arg;
                Debug.Log("更新上下架消息" + arg);
                if (arg == 0) {
                    Set_Price(hmm, false);
                }
                else if (arg == 1) {
                    Set_Price(hmm, true, i);
                }
            }
        }
    }

    /// <summary>
    /// A timed-out listing is reset the same way as a manual removal: the flag is cleared, the
    /// price is hidden, the button text is restored and the tag is hidden.
    /// </summary>
    public void noticeTimeOutDropState(ulong horseID) {
        UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(horse_Content.Find("" + horseID));
        UpdataHorseList(hmm, 0, horseID);
        hmm.shangJia_Text.text = "上架";
        Set_Image(hmm, false, string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// Removes the row, if one is shown (a search may have left it out). The placeholder state is
    /// read from HorseDataManage, which is expected to have dropped the horse already.
    /// </summary>
    public void onRemoveBusinessHorse(ulong horseID) {
        Transform horse = horse_Content.Find("" + horseID);
        if (horse != null)
            GameObject.Destroy(horse.gameObject);
        Show_Kong();
    }
    public void onReqBuyBusinessHorse(ulong horseID) {
        // The placeholder is refreshed from HorseDataManage's count before the new row is added.
        Show_Kong();
        GameObject horse = GameObject.Instantiate(oneself);
        horse.SetActive(true);
        horse.name = horseID.ToString();
        horse.transform.SetParent(horse_Content);
        horse.transform.localScale = new Vector3(1, 1, 1);

        UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(horse.transform);

        // Uses the last index. HorseDataManage has appended the horse to its list; a search result
        // shown instead of that list gets the horse appended here.
        if (meHorseList != HorseDataManage.Instance.meHorseList)
            meHorseList.Add(HorseMarketDataManager.Instance.m_MeHorseData[horseID]);
        // The new horse is taken to be the last entry, so all fields below read meHorseList[Count
        // - 1].
        System.Int32 m_Num = meHorseList.Count - 1;
        hmm.headPortrait_Image.sprite = GameFunc.GetIconSprite(meHorseList[m_Num]);
        hmm.race_num.text = meHorseList[m_Num].race + "·" + meHorseList[m_Num].severalGenerations + "代";
        hmm.grade_Text.text = meHorseList[m_Num].grade.ToString();
        hmm.breedTime_Text.text = (meHorseList[m_Num].horseAllInfo.birthTime / 60u).ToString() + "m";
        hmm.sex.sprite = GameFunc.Get_SexImage(meHorseList[m_Num].sex);
        string allGenes = meHorseList[m_Num].gene.Replace("{", string.Empty);
        allGenes = allGenes.Replace("}", string.Empty);
        allGenes = allGenes.Replace("'", string.Empty);
        List<System.Int32> genes = GameFunc.getIntListWithChar(allGenes, ",");
        GetGeneImage(hmm, genes.ToArray());
        isHint(hmm, m_Num);
        hmm.horseUID.text = meHorseList[m_Num].horseUID.ToString();
        hmm.hid.text = meHorseList[m_Num].hid.ToString();
        hmm.horseType.text = GetTypeString(meHorseList[m_Num].horseType, meHorseList[m_Num].sex);
        hmm.horseType_Image.sprite = GetTypeImage(meHorseList[m_Num].horseType, meHorseList[m_Num].sex);
        hmm.shangJia_Text.text = IsShangJia((meHorseList[m_Num].isshangjia == 1) || (meHorseList[m_Num].cstate == 1));
    }

    /// <summary>
    /// The row is found by its full path from this object, which reaches the same child as
    /// horse_Content.Find.
    /// </summary>
    public void onReqPublishProcreateHorse(ulong horseID) {
        if (horseID == 0)
            return;
        for (int i = 0; i < meHorseList.Count; i++) {
            if (meHorseList[i].horseUID.Equals(horseID)) {
                meHorseList[i].cstate = 1;
                Debug.Log("更新繁殖上架消息");
                UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(transform.Find("Viewport/Horse_Content/" + horseID));
                Set_Price(hmm, true, i);
                hmm.shangJia_Text.text = "下架";
                Set_Image(hmm, true, "Texture2D/StableList", "ui_st1_lbtishi", "繁殖");
            }
        }
    }
    /// <summary>
    /// A horse gained through breeding gets a row built the same way as a bought one.
    /// </summary>
    public void addProcreateHorse(ulong horseID) {
        onReqBuyBusinessHorse(horseID);
    }
    /// <summary>
    /// Ending the breeding state resets the row exactly as a manual breeding removal does.
    /// </summary>
    public void noticeProcreateState(ulong horseID) {
        onReqRemoveProcreateHorse(horseID);
    }
    /// <summary>
    /// Clears cstate, hides the price, restores "上架" and hides the tag for each matching entry.
    /// </summary>
    public void onReqRemoveProcreateHorse(ulong horseID) {
        for (int i = 0; i < meHorseList.Count; i++) {
            if (meHorseList[i].horseUID.Equals(horseID)) {
                meHorseList[i].cstate = 0;
                Debug.Log("更新繁殖上架消息");
                UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(transform.Find("Viewport/Horse_Content/" + horseID));
                Set_Price(hmm, false);
                hmm.shangJia_Text.text = "上架";
                Set_Image(hmm, false, string.Empty, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// The search result's list is stored by reference, so later state changes write into that
    /// list.
    /// </summary>
    public void onStableSearch(HorseDataList horseDataList) {
        meHorseList = horseDataList.horseDatas;
        // Counting down to 1 leaves child 0, the template, in place. Destroy is deferred to the
        // end of the frame, so childCount does not shrink during the loop.
        for (System.Int32 i = horse_Content.childCount - 1; i >= 1; i--) {
            Destroy(horse_Content.GetChild(i).gameObject);
        }

        if (meHorseList.Count > 0) {
            for (System.Int32 i = 0; i < meHorseList.Count; i++) {
                GameObject horse = GameObject.Instantiate(oneself);
                horse.SetActive(true);
                horse.name = meHorseList[i].horseUID.ToString();
                horse.transform.SetParent(horse_Content);
                horse.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(horse.transform);

                hmm.headPortrait_Image.sprite = GameFunc.GetIconSprite(meHorseList[i]);
                hmm.race_num.text = meHorseList[i].race + "·" + meHorseList[i].severalGenerations + "代";
                hmm.grade_Text.text = meHorseList[i].grade.ToString();
                hmm.breedTime_Text.text = (meHorseList[i].horseAllInfo.birthTime / 60u).ToString() + "m";
                hmm.sex.sprite = GameFunc.Get_SexImage(meHorseList[i].sex);
                string allGenes = meHorseList[i].gene.Replace("{", string.Empty);
                allGenes = allGenes.Replace("}", string.Empty);
                allGenes = allGenes.Replace("'", string.Empty);
                List<System.Int32> genes = GameFunc.getIntListWithChar(allGenes, ",");
                GetGeneImage(hmm, genes.ToArray());
                isHint(hmm, i);
                hmm.horseUID.text = meHorseList[i].horseUID.ToString();
                hmm.hid.text = meHorseList[i].hid.ToString(); 
                hmm.horseType.text = GetTypeString(meHorseList[i].horseType, meHorseList[i].sex);
                hmm.horseType_Image.sprite = GetTypeImage(meHorseList[i].horseType, meHorseList[i].sex);
                hmm.shangJia_Text.text = IsShangJia(meHorseList[i].isshangjia == 1 || meHorseList[i].cstate == 1);
                Debug.Log(horse.name);
            }
        }
    }

    /// <summary>
    /// The genes are read from HorseDataManage's entry, not from the argument's gene field. Nothing
    /// happens when no row has this horseUID, e.g. when a search filtered it out.
    /// </summary>
    public void onGeneCode(HorseData horse) {
        Transform tran = horse_Content.transform.Find(horse.horseUID.ToString());
        if (tran != null) {
            UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(tran);
            for (System.Int32 i = 0; i < MonoSingleton<HorseDataManage>.Instance.meHorseList.Count; i++) {
                if (MonoSingleton<HorseDataManage>.Instance.meHorseList[i].horseUID.Equals(horse.horseUID)) {
                    string allGenes = MonoSingleton<HorseDataManage>.Instance.meHorseList[i].gene.Replace("{", string.Empty);
                    allGenes = allGenes.Replace("}", string.Empty);
                    allGenes = allGenes.Replace("'", string.Empty);
                    List<System.Int32> genes = GameFunc.getIntListWithChar(allGenes, ",");
                    GetGeneImage(hmm, genes.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Shows the "休息" tag only; rstate and the price are left as they are.
    /// </summary>
    public void flushParentsInfo(ulong horseID) {
        for (int i = 0; i < meHorseList.Count; i++) {
            if (meHorseList[i].horseUID.Equals(horseID)) {
                Debug.Log("更新繁殖上架消息");
                UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(transform.Find("Viewport/Horse_Content/" + horseID));
                Set_Image(hmm, true, "Texture2D/StableList", "ui_st1_lbtishi", "休息");
            }
        }
    }
    /// <summary>
    /// Hides the tag for a matching row without changing rstate.
    /// </summary>
    public void flushHorseRestState(ulong horseID) {
        for (int i = 0; i < meHorseList.Count; i++) {
            if (meHorseList[i].horseUID.Equals(horseID)) {
                Debug.Log("更新繁殖上架消息");
                UIOneselfHorseModule hmm = UIOneselfHorseModule.GetInstance(transform.Find("Viewport/Horse_Content/" + horseID));
                Set_Image(hmm, false, string.Empty, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Deregisters every event this object registered, so no handler runs on a destroyed row
    /// container.
    /// </summary>
    void OnDestroy() {
        KBEngine.Event.deregisterOut(this);
    }
}
