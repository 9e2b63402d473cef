/*
 * Binds one horse row to its child widgets and opens the horse info window when its 3D preview is
 * released. GetInstance attaches the component to a transform, or reuses the one already there,
 * and runs AwakeInit, which resolves the children and hooks the pointer-up handler. Show3DModel
 * hands the horse to a HorseTextureRotate on the Horse_3D child, adding one if none is present.
 * When the info window opens, its callback parses horseUID.text to tell HorseInfoWindows which
 * horse to show.
 */
using UnityEngine;
using System;
using KBEngine;
using UnityEngine.UI;

public class UIOneselfHorseData: MonoBehaviour
{
	//打开按钮
	private Button oneself_Button;                     //打开更多显示按钮
    public Image sex_Image;                       //性别
    public Text race_num;                              //比赛次数
    public Text horseUID;                              //马匹id
    public Text hid;                                   //马匹元数据id
    public Text horseType;                             //马匹品质
    public Image type_Image;                           //品质图片
    RawImage horse_3D;                      //马匹3d图片模型row
    public Transform biaoQian;
    public Text tiShi_Text;
	public Transform priceGame;
	public Text priceText;
	public Transform bukejiaoyi;

    /// <summary>
    /// Static, but every GetInstance call overwrites it, so it refers only to the row fetched most
    /// recently.
    /// </summary>
    private static UIOneselfHorseData instance;
    /// <summary>
    /// Set on the first AwakeInit, so repeated GetInstance calls on the same row neither add a
    /// second onUp handler nor redo the lookups.
    /// </summary>
    bool hadInit = false;

    public static UIOneselfHorseData GetInstance(Transform tran)
    {
        instance = tran.GetComponent<UIOneselfHorseData>();
        if (null == instance)
        {
            instance = tran.gameObject.AddComponent<UIOneselfHorseData>();
        }

        instance.AwakeInit();

        return instance;
    }

    private void AwakeInit()
    {
        if (hadInit)
        {
            return;
        }

        hadInit = true;
        // onUp fires when the pointer is released over the Horse_3D child, the same child that
        // Show3DModel renders into.
        EventTriggerListener.Get(transform.Find("Horse_3D")).onUp += (GameObject go) =>
        {
            OneselfMassege();
        };
        //框内外状态分别设置
        sex_Image = transform.Find("Race_Image").GetComponent<Image>();
        race_num = transform.Find("Race_Image/Race_num").GetComponent<Text>();
        biaoQian = transform.Find("BiaoQian");
        tiShi_Text = biaoQian.Find("TiShi_Text").GetComponent<Text>();
        horseUID = transform.Find("HorseID").GetComponent<Text>();
        hid = transform.Find("hid").GetComponent<Text>();
        horseType = transform.Find("Type_Image/HorseType").GetComponent<Text>();
        type_Image = transform.Find("Type_Image").GetComponent<Image>();
        horse_3D = transform.Find("Horse_3D").GetComponent<RawImage>();
		priceGame = transform.Find ("PriceGame");
		priceText = priceGame.Find ("PriceText").GetComponent<Text>();
		bukejiaoyi = transform.Find ("BuKeJiaoYi");
    }
    //展示马匹3D模型
    public void Show3DModel(HorseData horseData)
    {
        // The HorseTextureRotate component is created lazily and then reused on later calls.
        Transform phtoRoom = transform.Find("Horse_3D");

        HorseTextureRotate horseTextureRotate = phtoRoom.GetComponent<HorseTextureRotate>();
        if (horseTextureRotate == null)
        {
            horseTextureRotate = phtoRoom.gameObject.AddComponent<HorseTextureRotate>();
        }

        horseTextureRotate.Show3DModel(horseData, false, false);
    }
    /// <summary>
    /// 马匹信息
    /// </summary>
    void OneselfMassege()
    {
        // When m_3DTouchType equals HorseInfo, the tap is ignored and no window opens.
        Debug.Log(race_num.text+horseUID.text+horseType.text);
        //3d场景点击事件屏蔽
        if (GameRunningManager.Instance.m_3DTouchType == (int)GameRunningManager.Touch3DType.HorseInfo)
        {
            return;
        }

        WindowsManager.getManager().openWindows("UI/HorseInfo/HorseInfo", typeof(HorseInfoWindows), OpenWinCallBack, "HorseInfo");
    }
    
    private void OpenWinCallBack(WindowsBase _win)
    {
        HorseInfoWindows horseInfoWindows = _win as HorseInfoWindows;
        // horseUID.text must hold a decimal ulong. For example, "12345" parses, while an empty
        // label makes UInt64.Parse throw inside the window callback. The second argument selects
        // the 遍历其他 target panel.
        horseInfoWindows.InitData(UInt64.Parse(horseUID.text), (int)HorseInfoWindows.TargetPanelName.遍历其他);
    }
}
