/*
 * Lists the player's cub horses. On Start it clones a hidden template row for each entry in
 * HorseDataManage.Instance.meCubHorseData, fills the row through UICubHorseModule, and starts a
 * countdown of the remaining breed time. Countdown managers are kept in CDM_Dic by horse UID so
 * they can be unregistered later. A KBEngine event adds a row for a new cub, and another removes a
 * row along with its countdown. Rows are named by UID so they can be found by path. The Kong
 * object is shown only while the list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICubList : MonoBehaviour
{
    bool on_off;
    private Transform horse_Content;
    private Transform kong;
    private GameObject oneself;
    /// <summary>
    /// After Init_horseDataShow this field refers to the manager's own list, not a copy. Indexes
    /// into the manager list therefore match indexes here, which onReqProcreateHorseCub relies on.
    /// </summary>
    List<HorseData> cubHorseData;

    Dictionary<int, D_attribute> attributie_Data;

    CountDownManager m_CountBuffTime;
    /// <summary>
    /// Keyed by horseUID. Dictionary.Add throws on a duplicate key, so each horse can have at most
    /// one countdown at a time.
    /// </summary>
    Dictionary<ulong, CountDownManager> CDM_Dic;
    void Awake()
    {
        // These are created in Awake so OnDestroy can loop over them even if Start never ran.
        cubHorseData = new List<HorseData>(); 

        CDM_Dic = new Dictionary<ulong, CountDownManager>();
    }

    // Use this for initialization
    void Start()
    {
        attributie_Data = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        Horse_init();
        // Handlers are registered only after the initial rows exist, so an incoming event always
        // finds the template and the content transform ready.
        init_event();
    }

    private void Horse_init()
    {
        kong = transform.Find("Kong");
        horse_Content = transform.Find("Viewport/Horse_Content");
        oneself = transform.Find("Viewport/Horse_Content/Oneself").gameObject;
        // The template stays hidden so it never shows as a row; each clone is activated on its
        // own.
        oneself.SetActive(false);

        Init_horseDataShow();

    }

    private void Init_horseDataShow()
    {
        cubHorseData = HorseDataManage.Instance.meCubHorseData;

        Show_Kong();
        if (cubHorseData.Count > 0)
        {
            for (int i = 0; i < cubHorseData.Count; i++)
            {
                GameObject item = Instantiate(oneself);
                item.SetActive(true);
                // The row is named by its UID so addProcreateHorse can later find it with
                // transform.Find.
                item.name = cubHorseData[i].horseUID.ToString();
                item.transform.SetParent(horse_Content);
                // By default SetParent keeps world scale, which can distort a clone under a scaled
                // canvas, so the local scale is reset to 1.
                item.transform.localScale = new Vector3(1, 1, 1);
                UICubHorseModule uiCubModule = item.GetComponent<UICubHorseModule>();
                if (uiCubModule == null)
                {
                    uiCubModule = item.AddComponent<UICubHorseModule>();
                }
                // In hot-fix mode the icon arrives through a callback, possibly later. Otherwise
                // it is returned directly.
                if (GameRunningManager.Instance.isHotFix)
                {
                    GameFunc.GetIconSprite(cubHorseData[i], (sp) =>
                    {
                        uiCubModule.headPortrait_Image.sprite = sp;
                    });
                }
                else
                {
                    uiCubModule.headPortrait_Image.sprite = GameFunc.GetIconSprite(cubHorseData[i]);
                }
                // Lineage label: race, a dot, the generation count, then a suffix. For example,
                // generation 3 shows as race·3代.
                uiCubModule.race_num.text = cubHorseData[i].race + "·" + cubHorseData[i].severalGenerations.ToString() + "代";
                uiCubModule.horseUID.text = cubHorseData[i].horseUID.ToString();
                uiCubModule.hid.text = cubHorseData[i].hid.ToString();
                CountDown(cubHorseData[i], uiCubModule.breedTime_Text);
            }
        }


    }

    void Show_Kong()
    {
        // Reads the manager's list, so it stays correct after rows are added or removed by events.
        if (HorseDataManage.Instance.meCubHorseData.Count == 0)
        {
            kong.gameObject.SetActive(true);
        }
        else
        {
            kong.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="hd"></param>
    /// <param name="m_CoudowntText"></param>
    private void CountDown(HorseData hd, Text m_CoudowntText)
    {
        TimeSpan ts = GameFunc.CoutTimeNumber(hd.procreate_time);
        // Remaining seconds equal waittime hours converted to seconds, minus ts in seconds. For
        // example, waittime 2 gives 7200, and with ts at 1800 s, 5400 seconds remain.
        int time = (int)((int)(hd.waittime * 3600) - ts.TotalSeconds);
        // When the time is zero or negative, no manager is created and the countdown text is
        // hidden instead.
        if (time > 0)
        {
            //创建一个倒计时管理器
            m_CountBuffTime = new CountDownManager(time, m_CoudowntText, TimeFormat.None_H_M_S, new TimeCallBack(CoutTomeCall), 0);
            //注册更新函数
            m_CountBuffTime.RegisterTriggerTime(1);

            CDM_Dic.Add(hd.horseUID, m_CountBuffTime);
        }
        else
        {
            m_CoudowntText.enabled = false;
        }
    }

    /// <summary>
    /// Passed to every countdown as its callback; it is empty, so a countdown reaching its end
    /// changes nothing in this list.
    /// </summary>
    public void CoutTomeCall()
    {
    }


    private string GetHeadImage(uint i)
    {
        // The id is cast to an int key, and a missing key makes the dictionary indexer throw
        // KeyNotFoundException.
        return attributie_Data[(int)i].portrait.ToString();
    }


    /// <summary>
    /// 事件初始化
    /// </summary>
    private void init_event()
    {
        KBEngine.Event.registerOut("onReqProcreateHorseCub", this, "onReqProcreateHorseCub");
        KBEngine.Event.registerOut("addProcreateHorse", this, "addProcreateHorse");
    }

    private Sprite GetTypeImage(int typeName)
    {
        // Types 4 to 1 each map to their own sprite, and any other value falls back to the type 1
        // sprite.
        switch (typeName)
        {
            case 4:
                return Resources.Load<Sprite>("Texture2D/Common/hanjian");//#ff9900ff
            case 3:
                return Resources.Load<Sprite>("Texture2D/Common/shishi");//#bfe03fff
            case 2:
                return Resources.Load<Sprite>("Texture2D/Common/xiyou");//#00a2ffff
            case 1:
                return Resources.Load<Sprite>("Texture2D/Common/putong");//#e2e2e2ff
            default:
                return Resources.Load<Sprite>("Texture2D/Common/putong");//#e2e2e2ff
        }
    }

    private string GetTypeString(int typeName)
    {
        // Uses the same mapping as GetTypeImage, but returns the label text; unknown types get the
        // type 1 label.
        switch (typeName)
        {
            case 4:
                return "罕见";//#e2e2e2ff
            case 3:
                return "史诗";//#e2e2e2ff
            case 2:
                return "稀有";//#e2e2e2ff
            case 1:
                return "普通";//#e2e2e2ff
            default:
                return "普通";//#e2e2e2ff
        }
    }


    #region 事件响应

    /// <summary>
    /// Builds the row first, then fills it from the manager entry whose UID matches, so that data
    /// must already be in the list. If no entry matches, the row keeps the template's texts.
    /// </summary>
    public void onReqProcreateHorseCub(ulong horseID)
    {

        GameObject item = Instantiate(oneself);
        item.SetActive(true);
        item.name = horseID.ToString();
        item.transform.SetParent(horse_Content);
        item.transform.localScale = new Vector3(1, 1, 1);
        UICubHorseModule uiCubModule = item.GetComponent<UICubHorseModule>();
        if (uiCubModule == null)
        {
            uiCubModule = item.AddComponent<UICubHorseModule>();
        }

        for (int i = 0; i < HorseDataManage.Instance.meCubHorseData.Count; i++)
        {
            if (HorseDataManage.Instance.meCubHorseData[i].horseUID.Equals(horseID))
            {
                if (GameRunningManager.Instance.isHotFix)
                {
                    // Index i comes from the manager list and is used on cubHorseData; the two
                    // refer to the same list once Init_horseDataShow has run.
                    GameFunc.GetIconSprite(cubHorseData[i], (sp) =>
                    {
                        uiCubModule.headPortrait_Image.sprite = sp;
                    });
                }
                else
                {
                    uiCubModule.headPortrait_Image.sprite = GameFunc.GetIconSprite(cubHorseData[i]);
                }
                uiCubModule.race_num.text = cubHorseData[i].race + "·" + cubHorseData[i].severalGenerations.ToString() + "代";
                uiCubModule.horseUID.text = cubHorseData[i].horseUID.ToString();
                uiCubModule.hid.text = cubHorseData[i].hid.ToString();
                CountDown(cubHorseData[i], uiCubModule.breedTime_Text);
            }
        }
        Show_Kong();
    }

    public void addProcreateHorse(ulong horseID)
    {
        // The countdown is unregistered before its row is destroyed, so it cannot keep updating a
        // text that no longer exists.
        if (CDM_Dic.ContainsKey(horseID))
        {
            CDM_Dic[horseID].UnRegisterTriggerTime();
            CDM_Dic[horseID] = null;
            CDM_Dic.Remove(horseID);
        }

        // Finds the row by the UID name given when it was created; if no such row exists, Find
        // returns null and this line throws.
        GameObject item = transform.Find("Viewport/Horse_Content/" + horseID).gameObject;
        Destroy(item);
        Show_Kong();
    }

    #endregion

    /// <summary>
    /// Countdowns are unregistered only for horses still in the list. After that, every KBEngine
    /// handler registered by this object is removed, so no events reach the destroyed component.
    /// </summary>
    void OnDestroy()
    {

        for (int i = 0; i < cubHorseData.Count; i++)
        {
            if (CDM_Dic.ContainsKey(cubHorseData[i].horseUID))
            {
                CDM_Dic[cubHorseData[i].horseUID].UnRegisterTriggerTime();
                CDM_Dic[cubHorseData[i].horseUID] = null;
                CDM_Dic.Remove(cubHorseData[i].horseUID);
            }
        }
        KBEngine.Event.deregisterOut(this);
    }
}
