/*
 * Runs a two-tab race course window: two toggles switch between a race panel and a bet panel, and
 * the three race buttons only show a tips notice. Start wires the toggles and buttons and caches
 * both panels, then Initialized forces the race tab on.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRaceCourse : WindowsBase {

    private Toggle toggle_Race;
    private Toggle toggle_Bet;

    private Button btn_Race1;
    private Button btn_Race2;
    private Button btn_Race3;

    private GameObject obj_Race;
    private GameObject obj_Bet;
	// Use this for initialization
	void Start () {

        base.Start();

        toggle_Race = gameObject.transform.Find("Root_Anchors/toggleGroup_Race/toggleGroup/toggle_Race").GetComponent<Toggle>();
        toggle_Race.onValueChanged.AddListener((bool value) =>
         {
             Toggle_RaceDo(toggle_Race, value);
         });
        toggle_Bet = gameObject.transform.Find("Root_Anchors/toggleGroup_Race/toggleGroup/toggle_Bet").GetComponent<Toggle>();
        toggle_Bet.onValueChanged.AddListener((bool value) =>
       {
           Toggle_BetDo(toggle_Bet, value);
       });
        // This can fire Toggle_RaceDo before obj_Race and obj_Bet are found; ShowOneInTwo skips
        // null panels, so that early call does nothing.
        toggle_Race.isOn = true;

        btn_Race1 = gameObject.transform.Find("content/Race/Race_1").GetComponent<Button>();
        btn_Race1.onClick.AddListener(Btn_Race1_Do);
        btn_Race2 = gameObject.transform.Find("content/Race/Race_2").GetComponent<Button>();
        btn_Race2.onClick.AddListener(Btn_Race2_Do);
        btn_Race3 = gameObject.transform.Find("content/Race/Race_3").GetComponent<Button>();
        btn_Race3.onClick.AddListener(Btn_Race3_Do);

        obj_Race = gameObject.transform.Find("content/Race").gameObject;
        obj_Bet = gameObject.transform.Find("content/Bet").gameObject;

        Initialized();
    }

    /// <summary>
    /// Calls both handlers directly, because setting isOn raises no onValueChanged when the toggle
    /// is already on.
    /// </summary>
    private void Initialized()
    {
        toggle_Race.isOn = true;
        Toggle_RaceDo(toggle_Race, true);
        Toggle_BetDo(toggle_Bet, false);
    }

    /// <summary>
    /// Reads toggle.isOn rather than value, so a call with false still shows the bet panel if the
    /// bet toggle is on. Both handlers set both panels, and they agree while exactly one toggle is
    /// on.
    /// </summary>
    private void Toggle_BetDo(Toggle toggle,bool value)
    {
        Debug.Log("ToggleName:"+toggle.gameObject.name+":Value:"+value+"；ison:"+toggle.isOn);
        ShowOneInTwo(obj_Bet,obj_Race, toggle.isOn);
    }

    private void Toggle_RaceDo(Toggle toggle, bool value)
    {
        ShowOneInTwo(obj_Race, obj_Bet, toggle.isOn);
    }

    /// <summary>
    /// obj1 is shown when bool_First is true and obj2 when it is false; a null object is skipped.
    /// </summary>
    private void ShowOneInTwo(GameObject obj1,GameObject obj2,bool bool_First)
    {
        if (obj1 != null)
        {
            obj1.SetActive((bool_First) ? true : false);
        }
        if(obj2 != null)
        {
            obj2.SetActive((bool_First) ? false : true);
        }
    }

    private void Btn_Race1_Do()
    {
        Debug.Log("比赛点击事件1");

        NoticeManager.Instance.ShowTipsNotice("暂未开放！");
    }

    private void Btn_Race2_Do()
    {
        NoticeManager.Instance.ShowTipsNotice("暂未开放！");
    }

    private void Btn_Race3_Do()
    {
        NoticeManager.Instance.ShowTipsNotice("暂未开放！");
    }

}
