/*
 * One row of the breeding list. GetInstance finds or adds the component and binds its child
 * widgets once. UIBreedList then writes horse data into the public fields. The portrait button
 * opens the horse info window and the buy button opens the breeding selection window. Both windows
 * get the UID read back from the horseUID text, and the buy button first refuses horses found in
 * the player's own market data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common;
using KBEngine;

public class UIBreedMessageModule : MonoBehaviour
{
    private Button buyHorse_Button;
    private Button horse_HeadPortraitButton;
    public Transform horse_HeadPortrait;
    public Image headPortrait_Image;
    public Text race_num;
    public Text price;
    public Text hid;
    public Text horseUID;
    public Text horseType;
    public Image horseType_Image;
    public Transform geneImage1;
    public Transform geneImage2;
    public Transform geneImage3;
    public Transform geneImage4;
    public Text grade_Text;
    public Text breedTime_Text;
    public Image background_image;
    public Image sex;
    private static UIBreedMessageModule instance;
    private bool hadInit = false;

    /// <summary>
    /// The static field only holds the most recently returned row. Callers should use the return
    /// value.
    /// </summary>
    public static UIBreedMessageModule GetInstance(Transform tran)
    {
        instance = tran.GetComponent<UIBreedMessageModule>();
        if (null == instance)
        {
            instance = tran.gameObject.AddComponent<UIBreedMessageModule>();
        }
        instance.StartInit();
        return instance;
    }

    /// <summary>
    /// Rows are looked up with GetInstance again whenever they are rebound. hadInit makes sure the
    /// click listeners are added only once.
    /// </summary>
    void StartInit()
    {
        if (hadInit)
        {
            return;
        }
        hadInit = true;
        Horse_init();
    }

    void Horse_init()
    {
        // Every path must match the row prefab's child names. Find returns null for a missing
        // child, and the chained GetComponent call then fails.
        buyHorse_Button = transform.Find("BuyHorse_Button").GetComponent<Button>();
        buyHorse_Button.onClick.AddListener(BuyHorse);
        race_num = transform.Find("Race_num").GetComponent<Text>();
        price = transform.Find("BuyHorse_Button/Price").GetComponent<Text>();
        horseUID = transform.Find("HorseID").GetComponent<Text>();
        hid = transform.Find("hid").GetComponent<Text>();
        horse_HeadPortrait = transform.Find("Horse_HeadPortrait");
        horseType = horse_HeadPortrait.Find("Type_Image/HorseType").GetComponent<Text>();
        headPortrait_Image = horse_HeadPortrait.Find("HeadPortrait_Image").GetComponent<Image>();
        horseType_Image = horse_HeadPortrait.Find("Type_Image").GetComponent<Image>();
        horse_HeadPortraitButton = horse_HeadPortrait.GetComponent<Button>();
        horse_HeadPortraitButton.onClick.AddListener(Horse_Message);
        geneImage1 = transform.Find("GeneImage1");
        geneImage2 = transform.Find("GeneImage2");
        geneImage3 = transform.Find("GeneImage3");
        geneImage4 = transform.Find("GeneImage4");
        grade_Text = transform.Find("Grade/Grade_Text").GetComponent<Text>();
        breedTime_Text = transform.Find("BreedTime/BreedTime_Text").GetComponent<Text>();
        background_image = transform.GetComponent<Image>();
        sex = transform.Find("Sex").GetComponent<Image>();
    }

    void Horse_Message()
    {
        Debug.Log(race_num.text + horseUID.text + horseType.text);
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows), OpenWinCallBackHorseInfo, "HorseInfo");
    }

    void OpenWinCallBackHorseInfo(WindowsBase _win)
    {
        var temp = _win as HorseInfoWindows;
        // ulong.Parse needs horseUID.text to hold only the number that UIBreedList writes there.
        // Any other text throws.
        temp.InitData(ulong.Parse(horseUID.text), (int)HorseInfoWindows.TargetPanelName.繁殖);
    }

    //购买
    void BuyHorse()
    {
        Debug.Log(price.text);
        // When the UID is among the player's own market horses, a tip is shown and the selection
        // window is not opened.
        if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(ulong.Parse(horseUID.text)))
        {
            NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
            return;
        }
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingSelection", typeof(HorseBreedingSelectionWindows), OpenWinCallHorseBreedingSelection, "HorseBreedingSelection");
    }
    void OpenWinCallHorseBreedingSelection(WindowsBase _win)
    {
        var temp = _win as HorseBreedingSelectionWindows;
        temp.InitData(ulong.Parse(horseUID.text), 1);
    }
}
