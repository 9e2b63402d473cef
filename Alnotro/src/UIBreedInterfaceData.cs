/*
 * Runs one slot of the breeding grid: it finds its child widgets by fixed paths, exposes the text
 * and image fields that UIBreed writes, and handles taps. GetInstance attaches the component when
 * it is missing and runs StartInit once, guarded by hadInit, so the public fields are ready before
 * Unity's own Start. Tapping the 3D view opens the horse info window and the buy button opens
 * breeding selection. Both window callbacks parse horseUID.text back into a ulong, so that text
 * must hold the id Set_HorseValue wrote.
 */
using Common;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBreedInterfaceData : MonoBehaviour
{
    private Button buyHorse_Button;                     //购买配种
    private Button oneself_Button;                      //用户自己的马匹选择按钮
    public Image sex_Image;                           //性别图标
    public Text race_num;                               //护理 代数
    public Text price;                                  //价格
    public Text hid;                                    //马匹编号
    public Text horseUID;                               //马匹ID
    public Text horseType;                              //马匹类型
    public Image type_Image;                            //马匹类型图片
    private RawImage horse_3D;                          //3d模型

    private bool hadInit = false;

    /// <summary>
    /// The overloads take a GameObject or a Transform and behave the same.
    /// </summary>
    public static UIBreedInterfaceData GetInstance(GameObject go)
    {
        UIBreedInterfaceData comp = go.GetComponent<UIBreedInterfaceData>();
        if (comp == null)
        {
            comp = go.AddComponent<UIBreedInterfaceData>();
        }

        comp.StartInit();
        return comp;
    }
    public static UIBreedInterfaceData GetInstance(Transform go)
    {
        UIBreedInterfaceData comp = go.GetComponent<UIBreedInterfaceData>();
        if (comp == null)
        {
            comp = go.gameObject.AddComponent<UIBreedInterfaceData>();
        }

        comp.StartInit();
        return comp;
    }

    void StartInit()
    {
        // Without this guard, each further GetInstance call would add another click and tap
        // listener.
        if (hadInit)
        {
            return;
        }

        hadInit = true;

        buyHorse_Button = transform.Find("BuyHorse_Button").GetComponent<Button>();
        buyHorse_Button.onClick.AddListener(BuyHorse);
        EventTriggerListener.Get(transform.Find("Horse_3D")).onUp += (go) =>
        {
            OneselfMassege();
        };

        sex_Image = transform.Find("Race_Image").GetComponent<Image>();
        race_num = transform.Find("Race_Image/Race_num").GetComponent<Text>();
        price = transform.Find("BuyHorse_Button/Price").GetComponent<Text>();

        horseUID = transform.Find("HorseID").GetComponent<Text>();
        hid = transform.Find("hid").GetComponent<Text>();
        horseType = transform.Find("Type_Image/HorseType").GetComponent<Text>();
        type_Image = transform.Find("Type_Image").GetComponent<Image>();

        horse_3D = transform.Find("Horse_3D").GetComponent<RawImage>();
    }

    /// <summary>
    /// Adds the model viewer to the Horse_3D child on first use and reuses it afterwards.
    /// </summary>
    public void Show3DModel(HorseData horseData)
    {
        Transform tf = transform.Find("Horse_3D");
        HorseTextureRotate rot = tf.GetComponent<HorseTextureRotate>();
        if(rot == null)
        {
            rot = tf.gameObject.AddComponent<HorseTextureRotate>();
        }
        rot.Show3DModel(horseData, false, false);
    }

    void OneselfMassege()
    {
        // Taps do nothing while the 3D touch mode is HorseInfo.
        if(GameRunningManager.Instance.m_3DTouchType == (int)GameRunningManager.Touch3DType.HorseInfo)
        {
            return;
        }

        Debug.Log(race_num.text + horseUID.text + horseType.text);
        //打开马匹信息框
        WindowsManager.getManager().
            openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows),
            new WindowsManager.OpenWinCallBack(OpenWinCallBackHorseInfo), "HorseInfo");
    }

    void OpenWinCallBackHorseInfo(WindowsBase _win)
    {
        HorseInfoWindows win = _win as HorseInfoWindows;
        // ulong.Parse throws FormatException if the slot's text is not a number, for example
        // before any data has been written.
        win.InitData(ulong.Parse(horseUID.text), (int)HorseInfoWindows.TargetPanelName.繁殖);
    }

    void BuyHorse()
    {
        // The player's own horses, which are keys in m_MeHorseData, get a tip instead of the
        // selection window.
        if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(ulong.Parse(horseUID.text)))
        {
            NoticeManager.Instance.ShowTipsNotice("无法购买自己马匹！");
            return;
        }

        Debug.Log(price.text);

        WindowsManager.getManager().
           openWindows("UI/HorseInfo/HorseBreedingSelection", typeof(HorseBreedingSelectionWindows),
           new WindowsManager.OpenWinCallBack(OpenWinCallHorseBreedingSelection), "HorseBreedingSelection");
    }

    void OpenWinCallHorseBreedingSelection(WindowsBase _win)
    {
        HorseBreedingSelectionWindows win = _win as HorseBreedingSelectionWindows;
        win.InitData(ulong.Parse(horseUID.text), 1);
    }
}
