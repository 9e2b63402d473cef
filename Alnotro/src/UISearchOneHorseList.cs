/*
 * Represents one reused row of the search list built by UISearchAllList, which writes the public
 * fields each time the row shows a different horse. Horse_init finds the row's texts, images and
 * four gene slots and wires the buy and portrait buttons. Awake and GetInstance both call it, and
 * the hadInt flag limits it to one run so listeners are not added twice. The portrait button opens
 * the horse detail window, and the buy button opens the breeding selection or buy window, both
 * keyed by the UID text and by the mode in UISearchAllList.breedOrCity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISearchOneHorseList : MonoBehaviour
{
    Button buyHorse_Button;
    Button horse_HeadPortraitButton;

    public Transform horse_HeadPortrait;
    public Image headPortrait_Image;
    public Text race_num;
    public Text price;
    public Text horseUID;
    public Text hid;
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

    bool hadInt = false;
    /// <summary>
    /// Holds only the component returned by the latest GetInstance call.
    /// </summary>
    static UISearchOneHorseList instance;
    public static UISearchOneHorseList GetInstance(Transform tran)
    {
        instance = tran.GetComponent<UISearchOneHorseList>();
        if (instance == null)
        {
            instance = tran.gameObject.AddComponent<UISearchOneHorseList>();
        }
        instance.Horse_init();
        return instance;
    }

    /// <summary>
    /// Runs when the cloned row is first activated, before UISearchAllList fills it.
    /// </summary>
    void Awake()
    {
        Horse_init();
    }

    void Horse_init()
    {
        if (hadInt == false)
        {
            hadInt = true;
            buyHorse_Button = transform.Find("BuyHorse_Button").GetComponent<Button>();
            buyHorse_Button.onClick.AddListener(BuyHorse);
            race_num = transform.Find("Race_num").GetComponent<Text>();
            price = transform.Find("BuyHorse_Button/Price").GetComponent<Text>();
            horseUID = transform.Find("HorseID").GetComponent<Text>();
            hid = transform.Find("hid").GetComponent<Text>();


            // The type label, portrait image and type image sit under the head portrait child,
            // which also carries the portrait button.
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
    }

    void Horse_Message()
    {
        Debug.Log(race_num.text + horseUID.text + horseType.text);
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows), OpenWinCallBackHorseInfo, "HorseInfo");
    }

    void OpenWinCallBackHorseInfo(WindowsBase _win)
    {
        HorseInfoWindows win = _win as HorseInfoWindows;
        // The list's mode is used here when it is 1 or 4; otherwise UISearchAll's mode is passed.
        // UISearchOneHorse checks the two in the opposite order.
        if (UISearchAllList.breedOrCity == 1 || UISearchAllList.breedOrCity == 4)
        {
            win.InitData(ulong.Parse(horseUID.text), UISearchAllList.breedOrCity);
        }
        else
        {
            win.InitData(ulong.Parse(horseUID.text), UISearchAll.breedOrCity);
        }
    }

    void BuyHorse()
    {
        // Mode 4 opens breeding selection and mode 1 opens the buy window, each after refusing
        // horses listed in the player's own market data; other modes do nothing. The UID text must
        // parse as a ulong, or ulong.Parse throws.
        if (UISearchAllList.breedOrCity == 4)//繁殖市场购买
        {
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(ulong.Parse(horseUID.text)))
            {
                NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
                return;
            }

            Debug.Log(price.text);

            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingSelection", typeof(HorseBreedingSelectionWindows), OpenWinCallHorseBreedingSelection, "HorseBreedingSelection");
        }
        else if (UISearchAllList.breedOrCity == 1)//交易市场购买
        {
            Debug.Log(price.text);

            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(ulong.Parse(horseUID.text)))
            {
                NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
                return;
            }
            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBuy", typeof(HorseBuyWindows), OpenWinCallBack, "HorseBuy");
        }
    }
    void OpenWinCallHorseBreedingSelection(WindowsBase _win)
    {
        HorseBreedingSelectionWindows win = _win as HorseBreedingSelectionWindows;
        win.InitData(ulong.Parse(horseUID.text), 1);

    }
    void OpenWinCallBack(WindowsBase _win)
    {
        HorseBuyWindows win = _win as HorseBuyWindows;
        win.InitData(ulong.Parse(horseUID.text));
    }
}
