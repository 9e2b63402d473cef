/*
 * Binds the child widgets of one horse card and lets the player open the horse's detail window, or
 * a buy or breeding window for it. GetInstance finds or adds the component and runs AwakeInit,
 * whose hadInit flag keeps the lookups and listeners from being set twice when Start calls it
 * again. Clicks read the UID from the horseUID text and choose the flow from
 * UISearchAll.breedOrCity, with UISearchAllList.breedOrCity as the fallback for the detail window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISearchOneHorse : MonoBehaviour
{
    Button buyHorse_Button;
    Button oneself_Button;

    public Image sex_Image;
    public Text race_num;
    public Text price;
    public Text horseUID;
    public Text hid;
    public Text horseType;
    public Image type_Image;

    RawImage horse_3D;
    private bool hadInit = false;
    /// <summary>
    /// Holds only the component returned by the latest GetInstance call.
    /// </summary>
    private static UISearchOneHorse instance;
    public static UISearchOneHorse GetInstance(Transform tran)
    {
        instance = tran.GetComponent<UISearchOneHorse>();
        if (null == instance)
        {
            instance = tran.gameObject.AddComponent<UISearchOneHorse>();
        }
        instance.AwakeInit();
        return instance;
    }

    private void AwakeInit()
    {
        if (hadInit == false)
        {
            hadInit = true;
            buyHorse_Button = transform.Find("BuyHorse_Button").GetComponent<Button>();
            buyHorse_Button.onClick.AddListener(BuyHorse);
            // Releasing the pointer on the 3D view opens the detail window.
            EventTriggerListener.Get(transform.Find("Horse_3D")).onUp += (go) => { OneselfMassege(); };
            sex_Image = transform.Find("Race_Image").GetComponent<Image>();
            race_num = transform.Find("Race_Image/Race_num").GetComponent<Text>();
            price = transform.Find("BuyHorse_Button/Price").GetComponent<Text>();
            horseUID = transform.Find("HorseID").GetComponent<Text>();
            hid = transform.Find("hid").GetComponent<Text>();
            horseType = transform.Find("Type_Image/HorseType").GetComponent<Text>();
            type_Image = transform.Find("Type_Image").GetComponent<Image>();
            horse_3D = transform.Find("Horse_3D").GetComponent<RawImage>();
        }
    }
    void Start()
    {
        AwakeInit();
    }

    public void Show3DModel(HorseData horseData)
    {
        HorseTextureRotate rotate = HorseTextureRotate.GetInstance(transform.Find("Horse_3D"));
        rotate.Show3DModel(horseData, false, false);
    }

    void OneselfMassege()
    {
        // No window opens while the 3D touch mode is Scene_3D.
        if (GameRunningManager.Instance.m_3DTouchType == (byte)Enum_3DTouchType.Scene_3D)
            return;

        Debug.Log(race_num.text + horseUID.text + horseType.text);

        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows), OpenWinCallBackHorseInfo, "HorseInfo");
    }
    void OpenWinCallBackHorseInfo(WindowsBase _win)
    {
        HorseInfoWindows win = _win as HorseInfoWindows;
        // Modes 1 and 4 are taken from UISearchAll; any other value there defers to the mode kept
        // by UISearchAllList. ulong.Parse throws if the UID text is not a number.
        if (UISearchAll.breedOrCity == 1 || UISearchAll.breedOrCity == 4)
        {
            win.InitData(ulong.Parse(horseUID.text), UISearchAll.breedOrCity);
        }
        else
        {
            win.InitData(ulong.Parse(horseUID.text), UISearchAllList.breedOrCity);
        }
    }
    void BuyHorse()
    {
        // Mode 4 opens breeding selection and mode 1 opens the buy window; any other mode does
        // nothing. In both flows, a horse whose UID is in the player's own market data is refused
        // with a notice.
        if (UISearchAll.breedOrCity == 4)//繁殖市场购买
        {
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(ulong.Parse(horseUID.text)))
            {
                NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
                return;
            }
            Debug.Log(price.text);

            WindowsManager.getManager().openWindows("UI/HorseInfo/HorseBreedingSelection", typeof(HorseBreedingSelectionWindows), OpenWinCallHorseBreedingSelection, "HorseBreedingSelection");
        }
        else if (UISearchAll.breedOrCity == 1)//交易市场购买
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
