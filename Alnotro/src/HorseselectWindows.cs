/*
 * Shows a two-choice menu for one horse whose id the caller passes to InitData: the mafang item
 * opens the breeding-selection window and the shangjia item opens the sell window. Each open
 * callback hands the stored id to the new window and then closes this menu, and a breeding-listing
 * reply from the server also destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;

public class HorseselectWindows : WindowsBase
{
    private ulong m_horseUId;
    void AwakeInit()
    {
        KBEngine.Event.registerOut("onReqPublishProcreateHorse", this, "onReqPublishProcreateHorse");
        InitBtnEvent();
    }
    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }

    void Start()
    {
        base.Start();
        AwakeInit();
    }

    void InitBtnEvent()
    {
        Transform trans = transform.Find("bg/return");
        Button close_btn = trans.GetComponent<Button>();
        close_btn.onClick.AddListener(CloseWin);
        GameObject go_mafang = transform.Find("bg/mafang").gameObject;
        // Get's second argument comes back as type, so mafang sends 1 and shangjia sends 2 to
        // ButtonCallBreak.
        EventTriggerListener.Get(go_mafang, 1).onDownInt += (go, type) =>
        {
            ButtonCallBreak(type);
        };
        GameObject go_shangjia = transform.Find("bg/shangjia").gameObject;
        EventTriggerListener.Get(go_shangjia, 2).onDownInt += (go, type) =>
        {
            ButtonCallBreak(type);
        };

    }
    /// <summary>
    /// 初始化马匹ID
    /// </summary>
    /// <param name="horseId"></param>
    public void InitData(ulong horseId)
    {
        m_horseUId = horseId;
    }

    public void ButtonCallBreak(int type)
    {
        switch (type)
        {
            case 1:
                WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingSelection",
                typeof(HorseBreedingSelectionWindows), OpenWinCallHorseBreedingSelection, "HorseBreedingSelection");
                break;
            case 2:
                WindowsManager.getManager().openWindows("UI/HorseInfo/HorseSell", typeof(HorseSellWindows), OpenWinCallBackBuy, "HorseSell");
                break;
            default:
                break;
        }
    }

    void OpenWinCallBackBuy(WindowsBase _win)
    {
        HorseSellWindows win = _win as HorseSellWindows;
        // InitData must have set the id before the click, since HorseSellWindows uses it to find
        // the horse's record.
        win.InitData(m_horseUId);
        CloseWin();
    }
    void OpenWinCallHorseBreedingSelection(WindowsBase _win)
    {
        HorseBreedingSelectionWindows win = _win as HorseBreedingSelectionWindows;
        win.InitData(m_horseUId, 0);
        CloseWin();
    }

    public void onReqPublishProcreateHorse(ulong horseid)
    {
        Destroy(gameObject);
    }
}
