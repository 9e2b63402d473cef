/*
 * Shows one horse's five attributes against their caps, plus its grade and type, and runs a purify
 * preview-and-confirm exchange with the server through KBEngine events. There are two ways in.
 * After InitData(HorseData), Start draws the horse at once. After InitData(string), Start hides
 * the panels and requests the horse, and SingleHorseInfo3 draws it when it arrives. XiLianCall
 * sends the purify request, and onReqPurifyAttribute draws the returned deltas as green or red
 * bars and swaps in the two decision buttons. Those buttons send 0 or 1, and
 * onReqSaveorCanelAttribute then applies the stored deltas locally (for 1) and redraws through
 * ShowData. Handlers are registered when Start runs and removed in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using KBEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HorseAttributeWindows : WindowsBase {
    /// <summary>
    /// The horse being displayed. It comes from InitData(HorseData) or SingleHorseInfo3, and
    /// ShuJuXiuGai changes this same object in place on save.
    /// </summary>
    private HorseData m_horseData;
    /// <summary>
    /// When non-empty, Start fetches the horse by this id instead of drawing. It is parsed with
    /// ulong.Parse, so a non-numeric value throws FormatException.
    /// </summary>
    private string m_horseid = string.Empty;
    private Transform m_xinXi;
    private Transform m_show;
    private GameObject obj_Raw;
    /// <summary>
    /// Gate on sending purify requests. XiLianCall clears it when it sends, and YanShi sets it back
    /// after one second.
    /// </summary>
    private bool weiyang_onoff = true;
	/// <summary>
	/// The latest purify result from the server. It is kept so that ShuJuXiuGai applies exactly the
	/// deltas that were previewed.
	/// </summary>
	private KBEngine.PROPERTY_DATA m_pROPERTY_DATA;
	/// <summary>
	/// The last decision sent to the server; onReqSaveorCanelAttribute applies the stored deltas
	/// only when this is 1.
	/// </summary>
	private int m_IsQue;

    /// <summary>
    /// Handlers are registered by method name, so each string must match a public method below.
    /// This runs from Start, so events fired before Start reach nothing.
    /// </summary>
    private void AwakeInit() {
		KBEngine.Event.registerOut ("onReqPurifyAttribute", this, "onReqPurifyAttribute");
		KBEngine.Event.registerOut ("onReqSaveorCanelAttribute", this, "onReqSaveorCanelAttribute");
		KBEngine.Event.registerOut("onBuyNot", this, "onBuyNot");
		KBEngine.Event.registerOut("SingleHorseInfo3", this, "SingleHorseInfo3");
		KBEngine.Event.registerOut("onServerCode12",this,"onServerCode12");
        m_xinXi = transform.Find("bg/xinXi");
        m_show = transform.Find("bg/show");
        InitBtnEvent();
    }

    void Start() {
        // Lets WindowsBase do its own setup before this window's handlers and buttons are wired.
        base.Start();
        AwakeInit();
        // Fetch path: the panels stay hidden (InitData(string) hid them) until SingleHorseInfo3
        // receives the data and shows them.
        if (m_horseid != string.Empty) {
            KBEngine.Event.fireIn("reqGetSingleBusinessHorseInfo", ulong.Parse(m_horseid), 3);
            return;
        }
        // Direct path: InitData(HorseData) must have run before Start, because ShowData reads
        // m_horseData right away.
        transform.Find("Image").gameObject.SetActive(true);
        transform.Find("bg").gameObject.SetActive(true);
        ShowData();
    }
    void OnDestroy()
    {
        // Removes every handler registered for this object, so events stop reaching a destroyed
        // window.
        KBEngine.Event.deregisterOut(this);
    }
    public void InitData(HorseData horseData) {
        m_horseData = horseData;
    }

    /// <summary>
    /// Must be called before Start so that Start takes the fetch path; hiding the panels keeps an
    /// empty window from showing while the reply is pending.
    /// </summary>
    public void InitData(string horseid) {
        m_horseid = horseid;
        transform.Find("Image").gameObject.SetActive(false);
        transform.Find("bg").gameObject.SetActive(false);
    }

    /// <summary>
    /// The type argument is not used; any reply routed here replaces the horse and redraws the base
    /// state.
    /// </summary>
    public void SingleHorseInfo3(int type, HorseData horseData) {
        m_horseData = horseData;
        transform.Find("Image").gameObject.SetActive(true);
        transform.Find("bg").gameObject.SetActive(true);
        ShowData();
    }

    /// <summary>
    /// Closes the window whatever value arrives.
    /// </summary>
    public void onServerCode12(UInt64 arg2)
    {
        CloseWin();
    }

    void InitBtnEvent() {
        // ShowData gets HorseTextureRotate from this object and calls Show3DModel on it, so the
        // component is added here if it is missing.
        obj_Raw = transform.Find("bg/show/RawImage").gameObject;
        if (obj_Raw.GetComponent<HorseTextureRotate>() == null)
        {
            obj_Raw.AddComponent<HorseTextureRotate>();
        }

        // Listeners are added once, because AwakeInit runs only from Start.
        Button button_close = transform.Find("Image/return").GetComponent<Button>();
        button_close.onClick.AddListener(CloseWin);

        Button button_xilian = transform.Find("bg/button/xilian").GetComponent<Button>();
        button_xilian.onClick.AddListener(XiLianCall);

        Button button_quxiao = transform.Find("bg/button/add/quxiao").GetComponent<Button>();
        button_quxiao.onClick.AddListener(QueDing_0);

        Button button_goumai = transform.Find("bg/button/add/goumai").GetComponent<Button>();
        button_goumai.onClick.AddListener(QueDing_1);

        Button button_jiyin = transform.Find("bg/jiying").GetComponent<Button>();
        button_jiyin.onClick.AddListener(JiyingClose);
    }

    /// <summary>
    /// Draws the committed state. For each attribute it writes "current/cap" and sets the main bar
    /// to current/cap, for example 30 and 120 give "30/120" and a fill of 0.25. It clears the green
    /// and red preview bars, hides every delta label, shows the purify button and hides the
    /// decision buttons. After a save or cancel it is also what removes the preview.
    /// </summary>
    void ShowData() {
        HorseData hd = m_horseData;
        Dictionary<int, D_attribute> d_attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        // The dictionary indexer throws KeyNotFoundException if confid has no entry.
        D_attribute attr = d_attribute[(int)hd.confid];
        HorseTextureRotate htr = m_show.Find("RawImage").GetComponent<HorseTextureRotate>();
        htr.Show3DModel(hd, false, false);


        m_show.Find("bianhao").GetComponent<Text>().text = hd.hid;
        Text txtName = m_show.Find("dk/name").GetComponent<Text>();
        txtName.text = hd.race + "·" + hd.severalGenerations + "代";
        Image isex = m_show.Find("dk/xinbie").GetComponent<Image>();
        isex.sprite = GameFunc.Get_SexImage(hd.sex);

        Image isex2 = m_show.Find("dengji").GetComponent<Image>();
        isex2.sprite = GameFunc.GetHorseTypeImage(hd.horseType, hd.sex);
        Text t = m_show.Find("dengji/Text").GetComponent<Text>();
        t.text = GameFunc.GetHorseTypeString(hd.horseType, hd.sex);

        int height = hd.upinistr;

        Text txtXinxi1 = m_xinXi.Find("tili/number").GetComponent<Text>();
        txtXinxi1.text = hd.purinistr + "/" + height;
        m_xinXi.Find("tili/jindutiao").GetComponent<Image>().fillAmount = (float)hd.purinistr / (float)height;
        m_xinXi.Find("tili/jindutiaogreen").GetComponent<Image>().fillAmount = 0;
        m_xinXi.Find("tili/jindutiaored").GetComponent<Image>().fillAmount = 0;

        height = hd.upiniacc;

        Text txtXinxi2 = m_xinXi.Find("chongci/number").GetComponent<Text>();
        txtXinxi2.text = hd.puriniacc + "/" + height;
        m_xinXi.Find("chongci/jindutiao").GetComponent<Image>().fillAmount = (float)hd.puriniacc / (float)height;
        m_xinXi.Find("chongci/jindutiaogreen").GetComponent<Image>().fillAmount = 0;
        m_xinXi.Find("chongci/jindutiaored").GetComponent<Image>().fillAmount = 0;

        height = hd.upinista;

        Text txtXinxi3 = m_xinXi.Find("zhuangtai/number").GetComponent<Text>();
        txtXinxi3.text = hd.purinista + "/" + height;
        m_xinXi.Find("zhuangtai/jindutiao").GetComponent<Image>().fillAmount = (float)hd.purinista / (float)height;
        m_xinXi.Find("zhuangtai/jindutiaogreen").GetComponent<Image>().fillAmount = 0;
        m_xinXi.Find("zhuangtai/jindutiaored").GetComponent<Image>().fillAmount = 0;

        height = hd.upinipow;

        Text txtXinxi4 = m_xinXi.Find("baofa/number").GetComponent<Text>();
        txtXinxi4.text = hd.purinipow + "/" + height;
        m_xinXi.Find("baofa/jindutiao").GetComponent<Image>().fillAmount = (float)hd.purinipow / (float)height;
        m_xinXi.Find("baofa/jindutiaogreen").GetComponent<Image>().fillAmount = 0;
        m_xinXi.Find("baofa/jindutiaored").GetComponent<Image>().fillAmount = 0;

        height = hd.upiniski;

        Text txtXinxi5 = m_xinXi.Find("jiqiao/number").GetComponent<Text>();
        txtXinxi5.text = hd.puriniski + "/" + height;
        m_xinXi.Find("jiqiao/jindutiao").GetComponent<Image>().fillAmount = (float)hd.puriniski / (float)height;
        m_xinXi.Find("jiqiao/jindutiaogreen").GetComponent<Image>().fillAmount = 0;
        m_xinXi.Find("jiqiao/jindutiaored").GetComponent<Image>().fillAmount = 0;

        // onReqPurifyAttribute later parses this text to compute the grade delta, so it must stay
        // a plain integer.
        m_show.Find("pingfeng/number").GetComponent<Text>().text = hd.grade.ToString();

        transform.Find("bg/button/xilian").gameObject.SetActive(true);
        // JudgeChit sets the cost icon and info line as side effects and returns the text shown on
        // the button.
        transform.Find("bg/button/xilian/number").GetComponent<Text>().text = JudgeChit();
        transform.Find("bg/button/add").gameObject.SetActive(false);
        transform.Find("Image/return").gameObject.SetActive(true);
        m_xinXi.Find("tili/add").gameObject.SetActive(false);
        m_xinXi.Find("chongci/add").gameObject.SetActive(false);
        m_xinXi.Find("zhuangtai/add").gameObject.SetActive(false);
        m_xinXi.Find("baofa/add").gameObject.SetActive(false);
        m_xinXi.Find("jiqiao/add").gameObject.SetActive(false);
        m_show.Find("pingfeng/add").gameObject.SetActive(false);
    }

    /// <summary>
    /// When the voucher count m_prop is zero or less, it shows the gold icon, fills the info line
    /// with m_PurifyProp and returns the gold cost dlconsume. Otherwise it shows the voucher icon
    /// and returns the voucher count itself. SetNativeSize resizes the icon to fit the new sprite.
    /// </summary>
    private string JudgeChit()
    {
        Image ima = transform.Find("bg/button/xilian/Image").GetComponent<Image>();
        if (UserDataJSONManager.GetManager().m_prop <= 0)
        {
            ima.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/AtlasMaker", "ui_co_gold");
            ima.SetNativeSize();
            transform.Find("bg/number").GetComponent<Text>().text = string.Format(LocalizationManager.GetValue("L_MaCao"), 1,UserDataJSONManager.GetManager().m_PurifyProp);
            return UserDataJSONManager.GetManager().LoadJsonD_globaldata().dlconsume.ToString();
        }
        else
        {
            ima.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/AtlasMaker", "ui_atlas_juan");
            ima.SetNativeSize();
            transform.Find("bg/number").GetComponent<Text>().text = string.Format(LocalizationManager.GetValue("L_DiKouJuan"), 1,UserDataJSONManager.GetManager().m_prop); 
            return UserDataJSONManager.GetManager().m_prop.ToString();
        }
    }

    public void XiLianCall()
    {
        // A request goes out only while the gate is open, but a cooldown coroutine starts on every
        // click. A click during the cooldown therefore adds another timer, and the first one to
        // finish reopens the gate.
        if (weiyang_onoff)
        {
            weiyang_onoff = false;
            KBEngine.Event.fireIn("reqPurifyAttribute", m_horseData.horseUID,(byte)1);
           
        }
        StartCoroutine(YanShi());
    }

    IEnumerator YanShi()
    {
        yield return new WaitForSeconds(1);
        weiyang_onoff = true;
    }
    /// <summary>
    /// Previews a purify result without changing the horse. For each attribute, pp is current plus
    /// delta, clamped to the range 0 to cap. For a gain, the main bar stays at current and the
    /// green bar reaches pp. For a loss, the main bar shrinks to pp and the red bar stays at
    /// current to show what is lost. With current 30 and cap 120, a delta of +10 gives pp 40 (main
    /// 0.25, green about 0.33). A delta of -40 clamps pp to 0 (main 0, red 0.25).
    /// </summary>
    public void onReqPurifyAttribute(KBEngine.PROPERTY_DATA pROPERTY_DATA)
    {
        HorseData hd = new HorseData();
        m_pROPERTY_DATA = pROPERTY_DATA;
        Dictionary<int, D_attribute> d_attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        HorseData hd2 = m_horseData;
        Dictionary<int, D_gene> d_gene = UserDataJSONManager.GetManager().LoadJsonD_gene();
        D_attribute attr = d_attribute[(int)hd2.confid];
        Text txt1 = m_xinXi.Find("tili/add").GetComponent<Text>();
        txt1.gameObject.SetActive(true);
        // The format "+#;-#;+0" always shows a sign: 10 becomes "+10", -5 becomes "-5", and 0
        // becomes "+0".
        txt1.text = pROPERTY_DATA.inistr.ToString("+#;-#;+0");
        txt1.color = pROPERTY_DATA.inistr>=0 ? Color.green : Color.red;

        int height = hd2.upinistr;
        int pp = hd2.purinistr + m_pROPERTY_DATA.inistr;
        pp = pp < 0 ? 0 : pp;
        pp = pp > height ? height : pp;
        if (pROPERTY_DATA.inistr >= 0)
        {
            m_xinXi.Find("tili/jindutiao").GetComponent<Image>().fillAmount = (float)hd2.purinistr / (float)height;
            m_xinXi.Find("tili/jindutiaogreen").GetComponent<Image>().fillAmount = (float)pp / (float)height;
        }
        else
        {
            m_xinXi.Find("tili/jindutiao").GetComponent<Image>().fillAmount = (float)pp / (float)height;
            m_xinXi.Find("tili/jindutiaored").GetComponent<Image>().fillAmount = (float)hd2.purinistr / (float)height;
        }
        Text txt2 = m_xinXi.Find("chongci/add").GetComponent<Text>();
        txt2.gameObject.SetActive(true);
        txt2.text = pROPERTY_DATA.iniacc.ToString("+#;-#;+0");
        txt2.color = pROPERTY_DATA.iniacc >= 0 ? Color.green : Color.red;

        height = hd2.upiniacc;
        pp = hd2.puriniacc + m_pROPERTY_DATA.iniacc;
        pp = pp < 0 ? 0 : pp;
        pp = pp > height ? height : pp;
        if (pROPERTY_DATA.iniacc >= 0)
        {
            m_xinXi.Find("chongci/jindutiao").GetComponent<Image>().fillAmount = (float)hd2.puriniacc / (float)height;
            m_xinXi.Find("chongci/jindutiaogreen").GetComponent<Image>().fillAmount = (float)pp / (float)height;
        }
        else
        {
            m_xinXi.Find("chongci/jindutiao").GetComponent<Image>().fillAmount = (float)pp / (float)height;
            m_xinXi.Find("chongci/jindutiaored").GetComponent<Image>().fillAmount = (float)hd2.puriniacc / (float)height;
        }
        Text txt3 = m_xinXi.Find("zhuangtai/add").GetComponent<Text>();
        txt3.gameObject.SetActive(true);
        txt3.text = pROPERTY_DATA.inista.ToString("+#;-#;+0");
        txt3.color = pROPERTY_DATA.inista >= 0 ? Color.green : Color.red;

        height = hd2.upinista;
        pp = hd2.purinista + m_pROPERTY_DATA.inista;
        pp = pp < 0 ? 0 : pp;
        pp = pp > height ? height : pp;
        if (pROPERTY_DATA.inista >= 0)
        {
            m_xinXi.Find("zhuangtai/jindutiao").GetComponent<Image>().fillAmount = (float)hd2.purinista / (float)height;
            m_xinXi.Find("zhuangtai/jindutiaogreen").GetComponent<Image>().fillAmount = (float)pp / (float)height;
        }
        else
        {
            m_xinXi.Find("zhuangtai/jindutiao").GetComponent<Image>().fillAmount = (float)pp / (float)height;
            m_xinXi.Find("zhuangtai/jindutiaored").GetComponent<Image>().fillAmount = (float)hd2.purinista / (float)height;
        }
        Text txt4 = m_xinXi.Find("baofa/add").GetComponent<Text>();
        txt4.gameObject.SetActive(true);
        txt4.text = pROPERTY_DATA.inipow.ToString("+#;-#;+0");
        txt4.color = pROPERTY_DATA.inipow >= 0 ? Color.green : Color.red;

        height = hd2.upinipow;
        pp = hd2.purinipow + m_pROPERTY_DATA.inipow;
        pp = pp < 0 ? 0 : pp;
        pp = pp > height ? height : pp;
        if (pROPERTY_DATA.inipow >= 0)
        {
            m_xinXi.Find("baofa/jindutiao").GetComponent<Image>().fillAmount = (float)hd2.purinipow / (float)height;
            m_xinXi.Find("baofa/jindutiaogreen").GetComponent<Image>().fillAmount = (float)pp / (float)height;
        }
        else
        {
            m_xinXi.Find("baofa/jindutiao").GetComponent<Image>().fillAmount = (float)pp / (float)height;
            m_xinXi.Find("baofa/jindutiaored").GetComponent<Image>().fillAmount = (float)hd2.purinipow / (float)height;
        }
        Text txt5 = m_xinXi.Find("jiqiao/add").GetComponent<Text>();
        txt5.gameObject.SetActive(true);
        txt5.text = pROPERTY_DATA.iniski.ToString("+#;-#;+0");
        txt5.color = pROPERTY_DATA.iniski >= 0 ? Color.green : Color.red;

        height = hd2.upiniski;
        pp = hd2.puriniski + m_pROPERTY_DATA.iniski;
        pp = pp < 0 ? 0 : pp;
        pp = pp > height ? height : pp;
        if (pROPERTY_DATA.iniski >= 0)
        {
            m_xinXi.Find("jiqiao/jindutiao").GetComponent<Image>().fillAmount = (float)hd2.puriniski / (float)height;
            m_xinXi.Find("jiqiao/jindutiaogreen").GetComponent<Image>().fillAmount = (float)pp / (float)height;
        }
        else
        {
            m_xinXi.Find("jiqiao/jindutiao").GetComponent<Image>().fillAmount = (float)pp / (float)height;
            m_xinXi.Find("jiqiao/jindutiaored").GetComponent<Image>().fillAmount = (float)hd2.puriniski / (float)height;
        }

        Text txt6 = m_show.Find("pingfeng/add").GetComponent<Text>();
        Text txt66 = m_show.Find("pingfeng/number").GetComponent<Text>();
        txt6.gameObject.SetActive(true);
        // The grade delta is the new grade minus the grade ShowData last wrote into the label, not
        // minus the value in m_horseData.
        int jia = (int)pROPERTY_DATA.grade - int.Parse(txt66.text);
        txt6.text = jia.ToString("+#;-#;+0");
        txt6.color = jia >= 0 ? Color.green : Color.red;

        // Enters the decision state: the purify and close buttons are hidden, so the user must
        // save or cancel before leaving.
        transform.Find("bg/button/xilian").gameObject.SetActive(false);
        transform.Find("bg/button/add").gameObject.SetActive(true);
        transform.Find("Image/return").gameObject.SetActive(false);
        // Types 1 and 2 show the same notice. Type 3 also opens the gene panel, which is filled
        // from d_gene[newid]; that lookup throws if newid has no entry.
        if (pROPERTY_DATA.type == 1)
        {
            NoticeManager.Instance.ShowTipsNotice(pROPERTY_DATA.hid + " 喂养成功！");
        }
        else if (pROPERTY_DATA.type == 2)
        {
            NoticeManager.Instance.ShowTipsNotice(pROPERTY_DATA.hid + " 喂养成功！");
        }
        else if (pROPERTY_DATA.type == 3)
        {
            transform.Find("bg/jiying").gameObject.SetActive(true);
            NoticeManager.Instance.ShowTipsNotice(pROPERTY_DATA.hid + " 喂养成功,学会技能！");
            string str1 = "<color=#00c6f0>" + hd2.race + "</color>";
            string str2 =  "<color=#00c6f0>"+ string.Format(LocalizationManager.GetValue("L_DengJi"), LocalizationManager.GetValue("L_Gane" + d_gene[pROPERTY_DATA.newid].genre.ToString()), d_gene[pROPERTY_DATA.newid].level)+"</color>";
            string str = string.Format(LocalizationManager.GetValue("L_JiYin"),str1,str2);
            transform.Find("bg/jiying/Text").GetComponent<Text>().text = str;
            Image im = transform.Find("bg/jiying/jiyingClone").GetComponent<Image>();
            // In hot-fix mode the gene sprite loads through AtlasResManager's callback, which may
            // set the image after this method returns. Otherwise it is loaded synchronously from
            // Texture2D/Common.
            if (GameRunningManager.Instance.isHotFix)
            {
                string sri= "ui_co_gene_" + pROPERTY_DATA.newid.ToString();
                AtlasResManager.Inst.GetSpriteByName(sri, (Sprite sp) => {
                    im.sprite = sp;
                });
            }
            else
            {
                im.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_gene_" + pROPERTY_DATA.newid.ToString());
            }

        }

    }
    /// <summary>
    /// Only hides the gene panel; the decision buttons stay as they are.
    /// </summary>
    public void JiyingClose()
    {
        transform.Find("bg/jiying").gameObject.SetActive(false);
    }
    /// <summary>
    /// Does the same as QueDing_0 and QueDing_1 but takes the decision as a parameter. The buttons
    /// are wired to the fixed variants.
    /// </summary>
    public void QueDing(int que)
    {
        m_IsQue = que;
		KBEngine.Event.fireIn("reqSaveorCanelAttribute", m_horseData.horseUID,(byte)que);
    }

    public void QueDing_0()
    {
        m_IsQue = 0;
        KBEngine.Event.fireIn("reqSaveorCanelAttribute", m_horseData.horseUID, (byte)m_IsQue);
    }

    public void QueDing_1()
    {
        m_IsQue = 1;
        KBEngine.Event.fireIn("reqSaveorCanelAttribute", m_horseData.horseUID, (byte)m_IsQue);
    }

	/// <summary>
	/// The horseid argument is ignored. On a save (m_IsQue 1) the deltas are applied and onGeneCode
	/// is broadcast with the updated horse. In both cases ShowData redraws, which clears the
	/// preview and brings back the purify and close buttons.
	/// </summary>
	public void onReqSaveorCanelAttribute(UInt64 horseid)
    {
        if (m_IsQue == 1)
        {
			// ShuJuXiuGai does nothing if the horse is not in this dictionary, yet onGeneCode and
			// ShowData below still run.
			ShuJuXiuGai(HorseMarketDataManager.Instance.m_MeHorseData);
            KBEngine.Event.fireOut("onGeneCode", m_horseData);
        }
        ShowData();
		         
    }
	/// <summary>
	/// Applies the stored deltas with the same clamp as the preview, so the saved values match the
	/// bars the user saw. The horseAllInfo totals change by the amount actually applied, not by the
	/// raw delta. With current 110 and cap 120, a delta of +15 gives pp 120, so the total rises by
	/// 10. The results are cast to Int16.
	/// </summary>
	private void  ShuJuXiuGai(Dictionary<UInt64, HorseData> horseDataList){
		if(!horseDataList.ContainsKey(m_horseData.horseUID)){
			return;
		}
		// hd is the same reference as m_horseData, so these writes are what ShowData and the
		// onGeneCode listeners see.
		HorseData hd = m_horseData;
		Dictionary<int, D_attribute> d_attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();
		D_attribute attr = d_attribute[(int)hd.confid];
						
		int height = hd.upinistr;
		int pp = hd.purinistr + m_pROPERTY_DATA.inistr;
		pp = pp < 0 ? 0 : pp;
		pp = pp > height ? height : pp;
		hd.horseAllInfo.tili += (Int16)(pp-hd.purinistr);
		hd.purinistr = (Int16)pp;
		               
		height = hd.upiniacc;
		pp = hd.puriniacc + m_pROPERTY_DATA.iniacc;
		pp = pp < 0 ? 0 : pp;
		pp = pp > height ? height : pp;
		hd.horseAllInfo.chongci += (Int16)(pp-hd.puriniacc);
		hd.puriniacc = (Int16)pp;
                			
		height = hd.upinista;
		pp = hd.purinista + m_pROPERTY_DATA.inista;
		pp = pp < 0 ? 0 : pp;
		pp = pp > height ? height : pp;
		hd.horseAllInfo.zhuangtai += (Int16)(pp-hd.purinista);
		hd.purinista = (Int16)pp;
		          
		height = hd.upinipow;
		pp = hd.purinipow + m_pROPERTY_DATA.inipow;
		pp = pp < 0 ? 0 : pp;
		pp = pp > height ? height : pp;
		hd.horseAllInfo.baofa += (Int16)(pp-hd.purinipow);
		hd.purinipow = (Int16)pp;
		                
		height = hd.upiniski;
		pp = hd.puriniski + m_pROPERTY_DATA.iniski;
		pp = pp < 0 ? 0 : pp;
		pp = pp > height ? height : pp;
		hd.horseAllInfo.iniski += (Int16)(pp-hd.puriniski);
		hd.puriniski = (Int16)pp;
        // The grade and quality are copied from the server result as they are, with no clamping.
        hd.grade = m_pROPERTY_DATA.grade;
        hd.horseType = (int)m_pROPERTY_DATA.qua;
        // A new gene comes only with type 3. It is written to both the displayed horse and the
        // dictionary entry.
        if (m_pROPERTY_DATA.type == 3)
        {
            hd.gene = m_pROPERTY_DATA.gene;
            horseDataList[m_horseData.horseUID].gene = m_pROPERTY_DATA.gene;
        }
	}

	/// <summary>
	/// Opens the HorseBuyNot window only when the argument is "50"; any other value is ignored.
	/// </summary>
	public void onBuyNot(String horseid){
		if(horseid=="50"){
			WindowsManager.getManager ().openWindows ("UI/HorseInfo/HorseBuyNot", typeof(HorseBuyNotWindows), "HorseBuyNot");
		}
	}
}
