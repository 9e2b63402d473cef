/*
 * Shows a confirmation panel for pairing two horses that the selection window has already fetched,
 * then sends the breeding request and shows the resulting foal. InitData must be called before
 * Unity runs Start, because Start registers the server events, binds the buttons and at once
 * renders both horses through ShowData. GouMaiCall fires reqProcreateHorse. The server answers on
 * onReqProcreateHorseCub, which fills the result panel, or on onServerCode12 or onBuyNot. The
 * parent selection window is hidden while this one is open. QuXiao shows it again, and ReturnWin
 * closes it together with this window.
 */
using System.Collections.Generic;
using System.Text;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class HorseBreedingDetermineWindows : WindowsBase
{

    /// <summary>
    /// Horse whose UID is sent first in the breeding request. Its price is shown when m_type is not
    /// 0.
    /// </summary>
    private HorseData m_horseId;
    /// <summary>
    /// Horse picked from the list in the selection window; its UID is sent second in the request.
    /// </summary>
    private HorseData m_horseIdMe;
    /// <summary>
    /// Container of the five stat range texts that ShowData fills.
    /// </summary>
    private Transform m_shuxin;
    /// <summary>
    /// Panel shown by MiaoShuCall and hidden by TuiMiaoShuCall; it holds each horse's attribute
    /// introduce text.
    /// </summary>
    private Transform m_miaoshutip;
    /// <summary>
    /// Selection window that opened this one. It is null when none was given, and ReturnWin clears
    /// it after closing it.
    /// </summary>
    private HorseBreedingSelectionWindows m_parent;
    /// <summary>
    /// Mode handed on from the selection window. 0 shows the fixed price 10, hides the tax row and
    /// uses the five-argument result message. Any other value shows the horse's own price and tax
    /// and uses the three-argument message. The mode is also sent to the server with the request.
    /// </summary>
    private byte m_type;

    public HorseBreedingDetermineWindows()
    {
 
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void AwakeInit()
    {
        //注册游戏接口事件
        KBEngine.Event.registerOut("onReqProcreateHorseCub", this, "onReqProcreateHorseCub");
        // The parent window registers onServerCode12 as well, so a single such reply closes both
        // windows.
        KBEngine.Event.registerOut("onServerCode12", this, "onServerCode12");
        KBEngine.Event.registerOut("onBuyNot", this, "onBuyNot");
        //界面初始化
        m_shuxin = transform.Find("bg/shuxin");
        m_miaoshutip = transform.Find("bg/miaoshutip");
        //初始化UI事件
        InitBtnEvent();
    }
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    private void InitBtnEvent()
    {
        Button btnClose = transform.Find("bg/buttonGou").GetComponent<Button>();
        btnClose.onClick.AddListener(QuXiao);
        Button btnBuy = transform.Find("bg/goumai").GetComponent<Button>();
        btnBuy.onClick.AddListener(GouMaiCall);
        Button btnReturn = transform.Find("image/return").GetComponent<Button>();
        btnReturn.onClick.AddListener(ReturnWin);

        Button btnMiaoshu = transform.Find("bg/miaoshu").GetComponent<Button>();
        btnMiaoshu.onClick.AddListener(MiaoShuCall);
        Button btnMiaoshuTui = transform.Find("bg/miaoshutip").GetComponent<Button>();
        btnMiaoshuTui.onClick.AddListener(TuiMiaoShuCall);
        // The confirm button inside the result panel closes both windows, the same as the return
        // button.
        Button btnQueding = transform.Find("tanchuang/button").GetComponent<Button>();
        btnQueding.onClick.AddListener(Queding);
    }


    /// <summary>
    /// 卸载组件
    /// </summary>
    void OnDestroy()
    {
        // Removes every KBEngine handler registered in AwakeInit, so no later server reply reaches
        // a destroyed window.
        KBEngine.Event.deregisterOut(this);
    }

    /// <summary>
    /// Must run before Start, because ShowData reads these fields without null checks. With the
    /// defaults of type 0 and no parent, nothing is hidden or restored.
    /// </summary>
    public void InitData(HorseData horseid, HorseData horseMe, byte type = 0, HorseBreedingSelectionWindows parent = null)
    {
        m_horseId = horseid;
        m_horseIdMe = horseMe;
        m_type = type;
        m_parent = parent;
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        // AwakeInit has to come before ShowData, since ShowData writes into m_shuxin and
        // m_miaoshutip, which AwakeInit looks up.
        AwakeInit();
        ShowData();
    }

    /// <summary>
    /// 购买和繁殖
    /// </summary>
    public void GouMaiCall()
    {
        // The load notice is keyed by the name GouMaiCall, and ShowTanchuang and onServerCode12
        // close it with the same key.
        NoticeManager.Instance.ShowLoadNotice("GouMaiCall",2f);
        // The first horse's UID is stored on the market manager before the request goes out.
        HorseMarketDataManager.Instance.m_HorseMarketId = this.m_horseId.horseUID;
        KBEngine.Event.fireIn("reqProcreateHorse", this.m_horseId.horseUID, this.m_horseIdMe.horseUID,this.m_type);
    }

    /// <summary>
    /// 详细说明
    /// </summary>
    public void MiaoShuCall()
    {
        this.m_miaoshutip.gameObject.SetActive(true);
    }

    /// <summary>
    /// 退出详细说明
    /// </summary>
    public void TuiMiaoShuCall()
    {
        this.m_miaoshutip.gameObject.SetActive(false);
    }

    /// <summary>
    /// 界面显示
    /// </summary>
    void ShowData()
    {
        // The parent stays alive but hidden, so QuXiao can show it again.
        if (this.m_parent != null)
        {
            this.m_parent.gameObject.SetActive(false);
        }
        transform.Find("image/toplift/id").GetComponent<Text>().text = UserDataJSONManager.GetManager().m_Id;
        HorseData meHorse = m_horseIdMe; //新马
        HorseData youHorse = m_horseId; //老马

        // Mode 0 shows a fixed price of 10 and hides the whole tax row.
        if (m_type == 0)
        {
            int price = 10;
            // This check never passes while price is the constant 10; it only matters if price is
            // later read from data.
            if (price == 0)
            {
                price = 1;
            }
            transform.Find("bg/jiage/number").GetComponent<Text>().text = price.ToString();
            int shuishou = (int)(price * UserDataJSONManager.GetManager().LoadJsonD_globaldata().transactiontax / 100f);
            if (shuishou < 1)
            {
                shuishou = 1;
            }
            transform.Find("bg/shuishou").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("bg/jiage/number").GetComponent<Text>().text = youHorse.price.ToString();
            // Tax is the price times transactiontax percent, truncated and then raised to at least
            // 1. Price 250 at 5 gives 12.5, shown as 12. Price 10 at 5 gives 0.5, which truncates
            // to 0 and is shown as 1.
            int shuishou = (int)(youHorse.price * UserDataJSONManager.GetManager().LoadJsonD_globaldata().transactiontax / 100d);
            if (shuishou < 1)
            {
                shuishou = 1;
            }
            transform.Find("bg/shuishou/number").GetComponent<Text>().text = shuishou.ToString();
        }

        Dictionary<int, D_attribute> m_D_attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        Dictionary<int, D_gene> D_Genejson = UserDataJSONManager.GetManager().LoadJsonD_gene();
        Dictionary<int, D_genedate> Jsontier = UserDataJSONManager.GetManager().LoadJsonD_genedate();
        Dictionary<int, D_grade> YunyuJson = UserDataJSONManager.GetManager().LoadJsonD_grade();
        int youShenDai = youHorse.severalGenerations;
        int meShendai = meHorse.severalGenerations;
        // The foal's generation is one more than the higher parent's, but it is pinned at 10 when
        // either parent is at 10. Generations 3 and 5 give 6, and 10 and 2 give 10.
        int daishu = youShenDai > meShendai ? youShenDai + 1 : meShendai + 1;
        if (youShenDai == 10 || meShendai == 10)
        {
            daishu = 10;
        }

        transform.Find("bg/daishu/number").GetComponent<Text>().text = daishu.ToString();
        //重族
        transform.Find("bg/zhongzu/group/name1").GetComponent<Text>().text = youHorse.race;
        transform.Find("bg/zhongzu/group/name2").GetComponent<Text>().text = meHorse.race;
        // In hot-fix mode the sprites arrive through callbacks and may be assigned later;
        // otherwise they are fetched synchronously.
        if (GameRunningManager.Instance.isHotFix)
        {
            GameFunc.SetImageBySex(youHorse.sex, (Sprite sp)=> {
                transform.Find("bg/zhongzu/group/sex1").GetComponent<UnityEngine.UI.Image>().sprite = sp;
            });

            GameFunc.SetImageBySex(meHorse.sex, (Sprite sp) => {
                transform.Find("bg/zhongzu/group/sex2").GetComponent<UnityEngine.UI.Image>().sprite = sp;
            });
        }
        else
        {
            transform.Find("bg/zhongzu/group/sex1").GetComponent<Image>().sprite = GameFunc.Get_SexImage(youHorse.sex);
            transform.Find("bg/zhongzu/group/sex2").GetComponent<Image>().sprite = GameFunc.Get_SexImage(meHorse.sex);
        }
        //数值
        int youId = (int)youHorse.confid;
        int meId = (int)meHorse.confid;
        // Each stat range runs from the lower of the two minimums to the higher of the two
        // maximums, so inistr [40,60] and [50,80] show 40~80. Both confid values must be keys in
        // the attribute table, or the indexer throws.
        int start = m_D_attribute[youId].inistr[0] < m_D_attribute[meId].inistr[0] ? (int)m_D_attribute[youId].inistr[0] : (int)m_D_attribute[meId].inistr[0];
        int end = m_D_attribute[youId].inistr[1] > m_D_attribute[meId].inistr[1] ? (int)m_D_attribute[youId].inistr[1] : (int)m_D_attribute[meId].inistr[1];
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("{0}~{1}", start, end);
        m_shuxin.Find("tili/number").GetComponent<Text>().text = sb.ToString();

        start = m_D_attribute[youId].iniacc[0] < m_D_attribute[meId].iniacc[0] ? (int)m_D_attribute[youId].iniacc[0] : (int)m_D_attribute[meId].iniacc[0];
        end = m_D_attribute[youId].iniacc[1] > m_D_attribute[meId].iniacc[1] ? (int)m_D_attribute[youId].iniacc[1] : (int)m_D_attribute[meId].iniacc[1];
        sb = new StringBuilder();
        sb.AppendFormat("{0}~{1}", start, end);
        m_shuxin.Find("chongci/number").GetComponent<Text>().text = sb.ToString();

        start = m_D_attribute[youId].inista[0] < m_D_attribute[meId].inista[0] ? (int)m_D_attribute[youId].inista[0] : (int)m_D_attribute[meId].inista[0];
        end = m_D_attribute[youId].inista[1] > m_D_attribute[meId].inista[1] ? (int)m_D_attribute[youId].inista[1] : (int)m_D_attribute[meId].inista[1];
        sb = new StringBuilder();
        sb.AppendFormat("{0}~{1}", start, end);
        m_shuxin.Find("zhuangtai/number").GetComponent<Text>().text = sb.ToString();

        start = m_D_attribute[youId].inipow[0] < m_D_attribute[meId].inipow[0] ? (int)m_D_attribute[youId].inipow[0] : (int)m_D_attribute[meId].inipow[0];
        end = m_D_attribute[youId].inipow[1] > m_D_attribute[meId].inipow[1] ? (int)m_D_attribute[youId].inipow[1] : (int)m_D_attribute[meId].inipow[1];
        sb = new StringBuilder();
        sb.AppendFormat("{0}~{1}", start, end);
        m_shuxin.Find("baofa/number").GetComponent<Text>().text = sb.ToString();

        start = m_D_attribute[youId].iniski[0] < m_D_attribute[meId].iniski[0] ? (int)m_D_attribute[youId].iniski[0] : (int)m_D_attribute[meId].iniski[0];
        end = m_D_attribute[youId].iniski[1] > m_D_attribute[meId].iniski[1] ? (int)m_D_attribute[youId].iniski[1] : (int)m_D_attribute[meId].iniski[1];
        sb = new StringBuilder();
        sb.AppendFormat("{0}~{1}", start, end);
        m_shuxin.Find("jiqiao/number").GetComponent<Text>().text = sb.ToString();
        //基因
        Transform jiyingGrid = transform.Find("bg/jiying/jiyingGrid");
        Transform jiyingClone = transform.Find("bg/jiying/jiyingClone");
        Transform jiying = null;
        string jiying1 = youHorse.gene;
        // Braces and single quotes are stripped, so a value like {'3','7'} reaches
        // getIntListWithChar as 3,7.
        jiying1 = jiying1.Replace("{", string.Empty);
        jiying1 = jiying1.Replace("}", string.Empty);
        jiying1 = jiying1.Replace("'", string.Empty);
        List<int> jiying1List = GameFunc.getIntListWithChar(jiying1, ",");
        // The weight for each gene level comes from row 3 of the grade table and is indexed by
        // level minus 1, so every gene's level must be from 1 to 4.
        int[] Level =
            {YunyuJson[3].gene1, YunyuJson[3].gene2, YunyuJson[3].gene3, YunyuJson[3].gene4};
        // Holds one score per genre, indexed by genre minus 1, so genres must be 1 to 5.
        int[] jy = new int[5];
        for (int i = 0; i < jiying1List.Count; i++)
        {
            int levelNum = Level[D_Genejson[jiying1List[i]].level - 1];
            // Genes from both parents add into the same genre score. With gene1=1 and gene2=3, a
            // level 1 gene and a level 2 gene of genre 2 make jy[1] = 4.
            jy[D_Genejson[jiying1List[i]].genre - 1] += levelNum;
        }

        string jiying2 = meHorse.gene;
        jiying2 = jiying2.Replace("{", string.Empty);
        jiying2 = jiying2.Replace("}", string.Empty);
        jiying2 = jiying2.Replace("'", string.Empty);
        List<int> jiying2List = GameFunc.getIntListWithChar(jiying2, ",");
        for (int i = 0; i < jiying2List.Count; i++)
        {
            int levelNum = Level[D_Genejson[jiying2List[i]].level - 1];
            jy[D_Genejson[jiying2List[i]].genre - 1] += levelNum;
        }

        for (int i = 0; i < jy.Length; i++)
        {
            // Each summed genre score is looked up as a key in the gene-tier table. A sum with no
            // row, such as 0 for a genre neither parent has, shows no icon for that genre.
            D_genedate tier;
            if (!Jsontier.TryGetValue(jy[i], out tier))
                continue;
            // The tier row's maxlevel decides which level of this genre is shown.
            int tir = tier.maxlevel;
            D_gene content = null;
            // The icon uses the first D_gene, in dictionary enumeration order, that has this genre
            // and level. If none matches, the genre gets no icon.
            foreach (KeyValuePair<int, D_gene> jiyingKVP in D_Genejson)
            {
                if (jiyingKVP.Value.genre == i + 1 && jiyingKVP.Value.level == tir)
                {
                    content = jiyingKVP.Value;
                    break;
                }
            }
            if(content == null)
                continue;
            // Each icon is a copy of the hidden template, activated under the grid and named by
            // gene ID.
            jiying = Instantiate(jiyingClone, jiyingGrid);
            jiying.gameObject.SetActive(true);
            jiying.name = content.ID.ToString();
            Image image = jiying.GetComponent<Image>();
            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetSpriteByName("ui_co_gene_" + content.ID, (Sprite sp) =>
                {
                    image.sprite = sp;
                });
            }
            else
            {
                image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + content.ID);
            }
            ToolTipsItem _tips = ToolTipsItem.GetInstance(jiying);
            _tips.m_BiaoTi = content.name;
            _tips.m_NeiRong = content.introduce;
        }

        // The detail panel shows each horse's attribute introduce text, again keyed by confid.
        m_miaoshutip.Find("miaosui1").GetComponent<Text>().text = m_D_attribute[(int)youHorse.confid].introduce;
        m_miaoshutip.Find("miaosui2").GetComponent<Text>().text = m_D_attribute[(int)meHorse.confid].introduce;
        transform.Find("bg/HorseHeid").GetComponent<Text>().text = youHorse.hid;
        transform.Find("bg/HorseMeid").GetComponent<Text>().text = meHorse.hid;
        HorseTextureRotate _texYou = HorseTextureRotate.GetInstance(transform.Find("bg/HorseHe"));
        _texYou.Show3DModel(youHorse);
        HorseTextureRotate _texMe = HorseTextureRotate.GetInstance(transform.Find("bg/HorseMe"));
        _texMe.Show3DModel(meHorse);
    }

    /// <summary>
    /// Server reply to reqProcreateHorse. The horse value is looked up as a key in the market
    /// manager's cub table.
    /// </summary>
    public void onReqProcreateHorseCub(ulong horse)
    {
        ShowTanchuang(horse);
    }

    public void ReturnWin()
    {
        // Closing the parent through its own CloseWin also reopens the city main interface. The
        // reference is then cleared, so later calls skip the parent.
        if (this.m_parent != null)
        {
            this.m_parent.CloseWin();
            this.m_parent = null;
        }
        this.CloseWin();
    }

    public void ShowTanchuang(ulong horse)
    {
        NoticeManager.Instance.CloseLoadNotice("GouMaiCall");
        Transform tanchuang = transform.Find("tanchuang");
        tanchuang.gameObject.SetActive(true);
        // The foal must already be in m_CubHorseData under this key, or the indexer throws before
        // the panel is filled.
        HorseData horseData = HorseMarketDataManager.Instance.m_CubHorseData[horse];
        HorseTextureRotate _tex = HorseTextureRotate.GetInstance(tanchuang.Find("HorseImage"));
        _tex.Show3DModel(horseData);
        Text text = tanchuang.Find("Text").GetComponent<Text>();
        //提示信息
        string message = LocalizationManager.GetValue("fanzhi" + m_type);
        if (m_type == 0)
        {
            //horseUId, raceId, raceName, mareId, mareName
            HorseData raceHorbjData = this.m_horseId;
            HorseData mareHorbjData = this.m_horseIdMe;
           
            // Five arguments: the foal's hid, then the hid and race of the first horse, then the
            // hid and race of the second horse.
            message = string.Format(message, horseData.hid, raceHorbjData.hid, raceHorbjData.race, mareHorbjData.hid, mareHorbjData.race);
        }
        else
        {
            //horseUId, mareId, mareName
            HorseData mareHorbjData = this.m_horseIdMe;

            // Three arguments: the foal's hid, then the hid and race of the second horse; the
            // first horse is not named.
            message = string.Format(message, horseData.hid, mareHorbjData.hid, mareHorbjData.race);

        }
        text.text = message;
    }

    public void Queding()
    {
        ReturnWin();
    }

    /// <summary>
    /// Closes the load notice and both windows.
    /// </summary>
    public void onServerCode12(ulong horseid)
    {
        NoticeManager.Instance.CloseLoadNotice("GouMaiCall");
        ReturnWin();
    }

    /// <summary>
    /// Any other code is ignored, and the load notice is not closed here.
    /// </summary>
    public void onBuyNot(string horseid)
    {
        // Code "50": too little gold to breed; the prompt offers a top-up.
        if (horseid == "50")
        {
            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBuyNot", typeof(HorseBuyNotWindows), "HorseBuyNot");
        }
    }

    /// <summary>
    /// Backs out without breeding: the hidden parent is shown again and only this window closes.
    /// </summary>
    public void QuXiao()
    {
        if (this.m_parent != null)
        {
            this.m_parent.gameObject.SetActive(true);
        }
        this.CloseWin();
    }
}
