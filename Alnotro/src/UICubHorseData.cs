/*
 * Holds references to the text and image children of one horse card; Awake fetches them by path.
 * It renders a horse model into the Horse_3D child through HorseTextureRotate. OneselfMassege
 * opens the HorseInfo window unless the current 3D touch mode is HorseInfo. The window callback
 * parses the horseUID text to tell the window which horse to load, so that text must hold the
 * horse's numeric id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICubHorseData : MonoBehaviour
{
    public Text race_num;           
    public Text horseUID;            
    public Text hid;
    public Text horseType;          
    public Image type_Image;
    private RawImage horse_3D;

    public Transform biaoQian;
    public Text tiShi_Text;

    // Use this for initialization
    void Awake()
    {
        // These fields are public, but they are overwritten here, so any values assigned in the
        // inspector are replaced by these child lookups.
        race_num = transform.Find("Race_Image/Race_num").GetComponent<Text>();
        biaoQian = transform.Find("BiaoQian");
        tiShi_Text = biaoQian.Find("TiShi_Text").GetComponent<Text>();
        horseUID = transform.Find("HorseID").GetComponent<Text>();
        hid = transform.Find("hid").GetComponent<Text>();
        horseType = transform.Find("Type_Image/HorseType").GetComponent<Text>();
        type_Image = transform.Find("Type_Image").GetComponent<Image>();

        horse_3D= transform.Find("Horse_3D").GetComponent<RawImage>();
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 展示模型
    /// </summary>
    public void Show3DModel(HorseData horseData)
    {
        HorseTextureRotate _HTR = HorseTextureRotate.GetInstance(transform.Find("Horse_3D"));
        // The model target is found by path again rather than taken from the horse_3D field; the
        // two boolean flags are passed exactly as shown.
        _HTR.Show3DModel(horseData, true, false);
    }

    /// <summary>
    /// 点击当前对象
    /// </summary>
    private void OneselfMassege()
    {
        Debug.Log(race_num.text + horseUID.text + horseType.text);
        /********点拍卖行界面********/
        if (GameRunningManager.Instance.m_3DTouchType == (int)GameRunningManager.Touch3DType.HorseInfo)
        {
            return;
        }
        /********点幼仔界面********/
        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows), new WindowsManager.OpenWinCallBack(OpenWinCallBack),"HorseInfo");
    }

    /// <summary>
    /// 回调接口 拍卖行获取数据 打开页面
    /// </summary>
    /// <param name="_win"></param>
    void OpenWinCallBack(WindowsBase _win)
    {
        HorseInfoWindows horseInfoWindows = _win as HorseInfoWindows;
        // UInt64.Parse needs plain decimal text: "1024" gives 1024, while an empty or non-numeric
        // label throws. The second argument chooses the window's target panel.
        horseInfoWindows.InitData(UInt64.Parse(horseUID.text), (int)HorseInfoWindows.TargetPanelName.遍历其他);
    }
}
