/*
 * Drives the player profile window. Start finds its child widgets by path, fills the id and name
 * from UserDataJSONManager, and wires each button. A rename is sent as a reqModifyNickName event,
 * and the reply comes back through onReqModifyNickName, which init_event registers by method name
 * and OnDestroy deregisters. The portrait shows AndriodGetImage.texture, copied once at start and
 * again whenever AndriodGetImage raises head_Action; the album and camera buttons ask the Android
 * activity's TakePhoto method for a picture. Logout tears down windows and horse data, resets the
 * KBEngine app and reopens the account login window.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;
using System;
using System.IO;

public class UIHeadPortraitMessage : WindowsBase {

    //关闭按钮
    private Button close_Button;
    //玩家资料
    private Text   playID;                              //玩家id
    private Text playName;                              //需要显示的玩家名称
    private Text versionNum;                            //玩家版本号
    private RawImage raw_headPortrait;    //头像

    //更改名称
    private Button compile_Button;                      //编辑按钮
    private Transform compile_Panel;                    //编辑时需要升起的界面面板
    private Button sure_Button;                         //确定按钮
    private InputField intitle;                         //填写的名称
    private Button close_Compile;                       //关闭编辑界面
    private Button btn_headMod_Album;                   //相册
    private Button btn_headMod_Camera;                  //拍照

    public static event Action<Texture2D> head_Action;

    //头像文件名称
    string str_headPortrait = "Image_headPortrait.png";


	void Start ()
    {
        // Runs the WindowsBase setup before the child lookups below.
        base.Start();

        // Each Find path must match the prefab hierarchy. A missing child returns null, so the
        // GetComponent call throws and the rest of Start never runs.
        close_Button = transform.Find("Anchors_Button/Close_Button").GetComponent<Button>();
        close_Button.onClick.AddListener(CloseInterface);


		playID = transform.Find ("Anchors_Button/Background/PlayID").GetComponent<Text>();
		playName = transform.Find ("Anchors_Button/Background/PlayName").GetComponent<Text>();
        playName.text = UserDataJSONManager.GetManager().m_playName;
		versionNum = transform.Find ("Anchors_Button/Background/VersionNum").GetComponent<Text>();
        raw_headPortrait = transform.Find ("Anchors_Button/Background/HeadPortrait").GetComponent<RawImage>();
        playID.text = UserDataJSONManager.GetManager().m_Id;

        compile_Button = transform.Find("Anchors_Button/Background/Compile_Button").GetComponent<Button>();
        compile_Button.onClick.AddListener(CompileName);
        compile_Panel = transform.Find("Compile_Panel");
        // The panel starts hidden. CompileName shows it; Sure, after a valid name, or
        // Close_Compile hides it.
        compile_Panel.gameObject.SetActive(false);
        sure_Button = compile_Panel.Find("Background/Sure_Button").GetComponent<Button>();
        sure_Button.onClick.AddListener(Sure);
        intitle = compile_Panel.Find("Background/InputField").GetComponent<InputField>();

        close_Compile = compile_Panel.Find("Background/Close_Button").GetComponent<Button>();
        close_Compile.onClick.AddListener(Close_Compile);

        btn_headMod_Album = compile_Panel.Find("Background/btn_headMod_Album").GetComponent<Button>();
        btn_headMod_Album.onClick.AddListener(Head_Mod);
        btn_headMod_Camera = compile_Panel.Find("Background/btn_headMod_Camera").GetComponent<Button>();
        btn_headMod_Camera.onClick.AddListener(onClick_OpenCamera);

        Button btn_zhuxiao = transform.Find("Anchors_Button/Background/zhuxiao").GetComponent<Button>();
        btn_zhuxiao.onClick.AddListener(onClick_Cancellation);

        // The reply is delivered by method name to this object, so registration has to happen
        // before any rename can be sent.
        init_event();

        //头像拍照后 显示
        raw_headPortrait.texture = AndriodGetImage.texture;
        // Subscribing after the first texture copy lets later pictures refresh the portrait.
        // OnDestroy removes the handler so the static event stops calling into a destroyed window.
        AndriodGetImage.head_Action += set_Head;
    }

    private void OnDestroy()
    {
        // Drops every KBEngine out-event registered for this object, including
        // onReqModifyNickName.
        KBEngine.Event.deregisterOut(this);
        AndriodGetImage.head_Action -= set_Head;
    }

    #region 初始化接口
    void init_event()
    {
        KBEngine.Event.registerOut("onReqModifyNickName", this, "onReqModifyNickName");
    }
    #endregion

    #region 设置头像
    void set_Head()
    {
        raw_headPortrait.texture = AndriodGetImage.texture;
    }

    //头像调用手机拍照或选择图册
    void Head_Mod()
    {
        // Asks the current Android activity's TakePhoto to pick from the album ("takeSave"). The
        // portrait changes only when AndriodGetImage later raises head_Action, which set_Head
        // handles.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("TakePhoto","takeSave");
    }
    void onClick_OpenCamera()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Same call as Head_Mod, but with the "takePhoto" mode, which starts the camera.
        jo.Call("TakePhoto","takePhoto");
    }
    void UpLoadHeadPortrait()
    {
    }

    void SaveHeadPortraitToLocal()
    {
        string filePath = Application.persistentDataPath ;
        filePath += str_headPortrait;
        Debug.Log(filePath);
        byte[] bytes = (raw_headPortrait.texture as Texture2D).EncodeToPNG();
        // Encodes the portrait currently shown to PNG and overwrites any file already at that
        // path.
        File.WriteAllBytes(filePath, bytes);

    }

    #endregion

    //关闭更改名称的面板
    void Close_Compile()
    {
        compile_Panel.gameObject.SetActive(false);
    }

    //确认修改名称
    void Sure()
    {
        // Rejects empty text and any name that contains a space. For example, "Red Star" is
        // ignored and the panel stays open, while "RedStar" is sent and the panel closes.
        if (!intitle.text.Equals(string.Empty) && intitle.text.IndexOf(' ') == -1)
        {
            KBEngine.Event.fireIn("reqModifyNickName", intitle.text);
            compile_Panel.gameObject.SetActive(false);
        }
    }

    //更改名称
    void CompileName()
    {
        compile_Panel.gameObject.SetActive(true);
    }

    //运作关闭显示玩家资料信息窗口
    void CloseInterface()
    {
        CloseWin();
    }

    //回调显示名称
    public void onReqModifyNickName(byte arg)
    {
        // The byte argument is not inspected. The label shows whatever m_playName holds when this
        // callback runs.
        playName.text = UserDataJSONManager.GetManager().m_playName;
    }

    void onClick_Cancellation()
    {
        // The loop bound reads all_win.Count on every pass, so the number of CancellationAllWin
        // calls depends on how each call changes that list.
        for (int i = 0; i < WindowsManager.getManager().all_win.Count; i++)
        {
            WindowsManager.getManager().CancellationAllWin();
        }

        //删除马匹数据
        Destroy(HorseDataManage.Instance.gameObject);

        UserDataJSONManager.GetManager().m_IsNoList = false;

        //还原基本数据
        KBEngine.KBEngineApp.app.reset();
        // Re-adds the horse data events after the KBEngine reset and before the login window
        // opens.
        IEnterKbeManger.Instance.AddHorseDataEvents();

        //打开登陆界面
        WindowsManager.getManager().openWindows("UI/Enter/UIAccountEnter", typeof(UIAccountEnterInterface), "UIAccountEnter");

        NoticeManager.Instance.ShowTipsNotice("注销成功");
    }
}
