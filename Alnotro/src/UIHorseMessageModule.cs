/*
 * Controls a larger horse card than UIHorseInterfaceData: the same find-or-add GetInstance with a
 * one-time init, the same buy check against m_MeHorseData, and the same HorseBuy and HorseInfo
 * windows keyed by the uid parsed from the horseUID text. It also binds a head-portrait button,
 * four gene image transforms, grade and breed-time texts, a sex image and its own background
 * Image. This class only looks those widgets up and writes no values into them, leaving that to
 * whoever holds the returned instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIHorseMessageModule : MonoBehaviour
{
    /// <summary>
    /// 马匹的数据信息(包括详细信息的设置)
    /// </summary>
    Button buyHorse_Button;//购买马匹的按键
    Button horse_HeadPortraitButton;//获取3dMode的按键
    public Transform horse_HeadPortrait;//点击3dMode得到的马匹信息的界面

    public Image headPortrait_Image;//3dMode的图片
    public Image sex;//性别的图片

    public Text race_num;//马匹的代数品种
    public Text price;//马匹的价格
    public Text hid;//马匹的id
    public Text horseUID;//马匹的uid
    public Text horseType;//马匹的种类信息
    public Image horseType_Image;//马匹的种类信息的图片

    public Transform geneImage1;//判断有关信息的图片
    public Transform geneImage2;//判断有关信息的图片
    public Transform geneImage3;//判断有关信息的图片
    public Transform geneImage4;//判断有关信息的图片
    public Text grade_Text;//等级
    public Text breedTime_Text;//繁殖
    public Image background_image;

    /// <summary>
    /// Overwritten on each GetInstance call with the card that call was made for.
    /// </summary>
    private static UIHorseMessageModule instance;

    /// <summary>
    /// Keeps Horse_init from running twice, which would add the button listeners a second time.
    /// </summary>
    private bool hadInit = false;
    public static UIHorseMessageModule GetInstance(Transform tran)
    {
        instance = tran.GetComponent<UIHorseMessageModule>();
        if (null == instance)
        {
            instance = tran.gameObject.AddComponent<UIHorseMessageModule>();
        }
        instance.AwakeInit();
        return instance;
    }

    private void AwakeInit()
    {
        if (hadInit)
            return;
        hadInit = true;
        Horse_init();
    }
    /// <summary>
    ///  马匹的初始化
    /// </summary>
    private void Horse_init()
    {
        buyHorse_Button = transform.Find("BuyHorse_Button").GetComponent<Button>();
        buyHorse_Button.onClick.AddListener(BuyHorse);

        // Here race_num is a direct child of the card, and the type widgets sit under
        // Horse_HeadPortrait; if that child is missing, Find returns null and the following
        // lookups throw NullReferenceException.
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
        grade_Text = this.transform.Find("Grade/Grade_Text").GetComponent<Text>();
        breedTime_Text = transform.Find("BreedTime/BreedTime_Text").GetComponent<Text>();

        // The card's own Image, not a child's.
        background_image = GetComponent<Image>();
        sex = transform.Find("Sex").GetComponent<Image>();
    }

    private void Horse_Message()
    {
        Debug.Log(race_num.text + horseUID.text + horseType.text);
            // Opens horse info without the 3D touch-mode check that UIHorseInterfaceData makes.
            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo",
        typeof(HorseInfoWindows),
        OpenWinCallBackHorseInfo,
        "HorseInfo");

    }
    private void OpenWinCallBackHorseInfo(WindowsBase _win)
    {
        HorseInfoWindows win = _win as HorseInfoWindows;
        // ulong.Parse throws FormatException if horseUID.text is not numeric.
        win.InitData(ulong.Parse(horseUID.text), (int)HorseInfoWindows.TargetPanelName.马市);
    }
    /// <summary>
    /// 购买马匹
    /// </summary>
    private void BuyHorse()
    {
        Debug.Log(price.text);
        // Own horses get a tip; any other uid opens the buy window, which receives that uid in
        // OpenWinCallBack.
        if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(ulong.Parse(horseUID.text)))
        {
            NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
        }
        else
        {
            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBuy",
         typeof(HorseBuyWindows),
         OpenWinCallBack,
         "HorseBuy");

        }
    }


    private void OpenWinCallBack(WindowsBase _win)
    {
        HorseBuyWindows win = _win as HorseBuyWindows;
        win.InitData(ulong.Parse(horseUID.text));
    }
}
