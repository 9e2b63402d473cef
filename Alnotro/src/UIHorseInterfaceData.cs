/*
 * Controls one row of the horse-market list. GetInstance attaches or reuses the component on a row
 * transform and binds its child widgets once; the owning list then writes horse data into the
 * public Text and Image fields. The buy button and the 3D area read the uid back from the horseUID
 * text and open the buy or horse-info window with it, and purchase is refused for horses found in
 * m_MeHorseData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHorseInterfaceData : MonoBehaviour
{
    Button buyHorse_Button;//购买马匹的按键
    Button oneself_Button;//点击3dMode得到的自己马匹的信息

    public Image sex_Image;//性别图片标识
    public Text race_num;//品种代数
    public Text price;//马匹的价格
    public Text hid;//马匹的id
    public Text horseUID;//马匹的唯一ID
    public Text horseType;//马匹的种类
    public Image type_Image;//马匹的种类标识
    RawImage horse_3D;

    /// <summary>
    /// Holds whichever row GetInstance handled last; each call overwrites it.
    /// </summary>
    private static UIHorseInterfaceData instance;

    /// <summary>
    /// Guards AwakeInit so repeated GetInstance calls on the same row don't add the button and
    /// pointer listeners twice.
    /// </summary>
    private bool hadInit = false;

    public static UIHorseInterfaceData GetInstance(Transform tran)
    {
        instance = tran.GetComponent<UIHorseInterfaceData>();
        if (instance == null)
        {
            instance = tran.gameObject.AddComponent<UIHorseInterfaceData>();
        }
        instance.AwakeInit();
        return instance;
    }

    private void AwakeInit()
    {
        if (hadInit)
            return;
        hadInit = true;
        buyHorse_Button = transform.Find("BuyHorse_Button").GetComponent<Button>();
        buyHorse_Button.onClick.AddListener(BuyHorse);
        EventTriggerListener.Get(transform.Find("Horse_3D")).onUp += delegate
        {
            OneselfMassege();
        };
        // These Find results replace any values assigned to the public fields in the Inspector.
        sex_Image = transform.Find("Race_Image").GetComponent<Image>();
        race_num = transform.Find("Race_Image/Race_num").GetComponent<Text>();
        price = transform.Find("BuyHorse_Button/Price").GetComponent<Text>();
        hid = transform.Find("hid").GetComponent<Text>();
        horseUID = transform.Find("HorseID").GetComponent<Text>();
        horseType = transform.Find("Type_Image/HorseType").GetComponent<Text>();
        type_Image = transform.Find("Type_Image").GetComponent<Image>();
        horse_3D = transform.Find("Horse_3D").GetComponent<RawImage>();
    }


    public void Show3DModel(HorseData horseData)
    {
        // Logs an error and shows nothing if the row has no Horse_3D child; otherwise adds
        // HorseTextureRotate on first use and passes it the horse.
        Transform tran3d = transform.Find("Horse_3D");
        if (tran3d == null)
        {
            Debug.LogError("horese3d ==null");
            return;
        }
        HorseTextureRotate rote = tran3d.GetComponent<HorseTextureRotate>();
        if (rote == null)
        {
            rote = tran3d.gameObject.AddComponent<HorseTextureRotate>();
        }
        rote.Show3DModel(horseData, false, false);
    }
    /// <summary>
    /// 获取自己的马匹信息
    /// </summary>
    private void OneselfMassege()
    {
        Debug.Log(race_num.text + horseUID.text + horseType.text);
        // No info window opens while the 3D touch mode is HorseInfo.
        if (GameRunningManager.Instance.m_3DTouchType == (int)GameRunningManager.Touch3DType.HorseInfo)
            return;
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo",
        typeof(HorseInfoWindows),
        OpenWinCallBackHorseInfo,
        "HorseInfo");

    }
    private void OpenWinCallBackHorseInfo(WindowsBase _win)
    {
        HorseInfoWindows win = _win as HorseInfoWindows;
        // ulong.Parse throws FormatException if horseUID.text is not a number, for example before
        // Set_HorseValue has filled the row.
        win.InitData(ulong.Parse(horseUID.text), (int)HorseInfoWindows.TargetPanelName.马市);
    }
    /// <summary>
    /// 购买马匹
    /// </summary>
    private void BuyHorse()
    {
        Debug.Log(price.text);
        // The uid is read from the displayed text, so this check relies on the row having been
        // filled.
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
