/*
 * Runs a window that serves either for registering an account or for changing a password, as
 * chosen by m_type. Start wires the buttons and toggles found under "Background" and picks the
 * submit handler and label from m_type, so InitData must run before Start. Both submit paths check
 * the terms toggle, that the two passwords match, that a code is present and that the lengths are
 * valid, then call IEnterKbeManger. On iOS, registration first asks the native side for a UUID and
 * finishes in GetUUIDFromIOS. The window returns to the account-enter window on close or
 * onAccountResult, and destroys itself once the player is logged in.
 */
using KBEngine;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class UIRegisterInterface : WindowsBase
{
    /// <summary>
    /// 1 selects registration; any other value selects password change.
    /// </summary>
    int m_type;
    Transform background;
    Transform tiaokuan;
    Button close_Button;
    Image headPortrait;
    Text account_Text;
    Text authCode_Text;
    Button getAuth_Button;
    Text countDown;
    InputField password_Text;
    InputField againPassword_Text;
    Button register_Button;
    Button termsService_Button;
    Toggle termsService_Toggle;
    Toggle TK_termsService_Toggle;
    /// <summary>
    /// Tracks the shared state of both terms toggles and starts as true.
    /// </summary>
    bool m_Ison = true;

    /// <summary>
    /// Native iOS entry point linked into the player; it is only called when running on iPhone.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "_ReqUUIDFromUnity")]
    public static extern void _ReqUUIDFromUnity();
    private void Start()
    {
        // Runs WindowsBase's own setup before the widgets are wired.
        base.Start();
        Register_Init();
        KBEngine.Event.registerOut("onAccountResult", this, "onAccountResult");
    }

   void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }
    public void InitData(int type)
    {
        m_type = type;
    }

   void Register_Init()
    {
        //背景
        background = transform.Find("Background");

        //关闭按钮
        close_Button = background.Find("Close_Button").GetComponent<Button>();
        close_Button.onClick.AddListener(Close);

        //头像
        headPortrait = background.Find("Head/HeadPortrait").GetComponent<Image>();

        //账户
        account_Text = background.Find("Account_InputField/Account_Text").GetComponent<Text>();

        //验证码
        authCode_Text = background.Find("AuthCode_InputField/AuthCode_Text").GetComponent<Text>();

        //获取按钮
        getAuth_Button = background.Find("GetAuth_Button").GetComponent<Button>();
        getAuth_Button.onClick.AddListener(GetAuth);

        //倒计时
        countDown = background.Find("GetAuth_Button/CountDown").GetComponent<Text>();

        //密码
        password_Text = background.Find("Password_InputField").GetComponent<InputField>();

        //再次输入密码
        againPassword_Text = background.Find("AgainPassword_InputField").GetComponent<InputField>();

        //服务条款
        termsService_Button = background.Find("TermsService_Button").GetComponent<Button>();
        termsService_Button.onClick.AddListener(TermsService_Button);
        termsService_Toggle = background.Find("TermsService_Toggle").GetComponent<Toggle>();
        termsService_Toggle.onValueChanged.AddListener(YueDu);

        // A second terms toggle inside the terms panel is bound to the same handler as the main
        // one, so both stay in step.
        TK_termsService_Toggle = background.Find("tiaokuan/TermsService_Toggle").GetComponent<Toggle>();
        TK_termsService_Toggle.onValueChanged.AddListener(YueDu);
        tiaokuan = background.Find("tiaokuan");
        Button Btn_tiaokuan_Bg= background.Find("tiaokuan/bg").GetComponent<Button>();
        // Clicking the panel background also toggles the panel, which closes it while it is open.
        Btn_tiaokuan_Bg.onClick.AddListener(TermsService_Button);

        //确定按钮
        register_Button = background.Find("Register_Button").GetComponent<Button>();
        Text Register_Button_text= background.Find("Register_Button/Text").GetComponent<Text>();
        // m_type is read here, so a later InitData call does not change the button's action.
        if (m_type==1)
        {
            background.Find("TermsService_Toggle").gameObject.SetActive(true);
            background.Find("TermsService_Button").gameObject.SetActive(true);
            register_Button.onClick.AddListener(Register_Enter);
            Register_Button_text.text = "注       册";
        }
        else
        {
            background.Find("TermsService_Toggle").gameObject.SetActive(false);
            background.Find("TermsService_Button").gameObject.SetActive(false);
            register_Button.onClick.AddListener(RevisePassword);
            Register_Button_text.text = "确       定";
        }

        //条款标题与内容
        Text tikuanName = background.Find("tiaokuan/saiScroll/grid/ti").GetComponent<Text>();
        // Title and body of the terms come from localization keys.
        tikuanName.text = LocalizationManager.GetValue("tiaokuan1");

        Text tikuanContext = background.Find("tiaokuan/saiScroll/grid/text").GetComponent<Text>();
        tikuanContext.text = LocalizationManager.GetValue("tiaokuan2");

    }
    void TermsService_Button()
    {
        if (tiaokuan.gameObject.activeInHierarchy)
        {
            tiaokuan.gameObject.SetActive(false);
        }
        else
        {
            tiaokuan.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Setting isOn raises onValueChanged only when the value changes, so the echo call from the
    /// other toggle changes nothing and stops.
    /// </summary>
    void YueDu(bool isOn)
    {
        if (isOn)
        {
            m_Ison = true;
            termsService_Toggle.isOn = true;
            TK_termsService_Toggle.isOn = true;
        }
        else
        {
            m_Ison = false;
            termsService_Toggle.isOn = false;
            TK_termsService_Toggle.isOn = false;
        }
    }

    /// <summary>
    /// 注册按钮
    /// </summary>
    void Register_Enter()
    {
        // In password mode this toggle is hidden, but the panel toggle still sets it through
        // YueDu.
        if (!termsService_Toggle.isOn)
        {
            NoticeManager.Instance.ShowTipsNotice("请先阅读服务条款");
            return;
        }
        //两次输入的密码是否相同
        if (!password_Text.text.Equals(againPassword_Text.text))
        {
            NoticeManager.Instance.ShowTipsNotice("两次密码不同");
            return;
        }

        //验证码不能为空
        if (authCode_Text.text.Length <= 0)
        {
            NoticeManager.Instance.ShowTipsNotice("请输入验证码");
            return;
        }

        if (!m_Ison)
        {
            NoticeManager.Instance.ShowTipsNotice("请先阅读服务条款");
            return;
        }

        //向服务器提交
        if (account_Text.text.Length > 0 && password_Text.text.Length > 5)
        {
            // On iOS the native side answers with GetUUIDFromIOS, which sends the request.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                _ReqUUIDFromUnity();
            else
                IEnterKbeManger.Instance.CreateAccount(account_Text.text, password_Text.text, authCode_Text.text, GetDeviceID());
        }
        else
        {
            string tipStr = "账号或者密码错误，长度必须大于5!";
            NoticeManager.Instance.ShowTipsNotice(tipStr);
        }
    }

    
    /// <summary>
    /// 修改密码
    /// </summary>
    void RevisePassword()
    {
        // Unlike registration, this path returns without a tip when terms are not accepted.
        if (!termsService_Toggle.isOn)
        {
            return;
        }
        //两次输入的密码是否相同
        if (!password_Text.text.Equals(againPassword_Text.text))
        {
            NoticeManager.Instance.ShowTipsNotice("两次密码不同");
            return;
        }
        //验证码不能为空
        if (authCode_Text.text.Length <= 0)
        {
            NoticeManager.Instance.ShowTipsNotice("请输入验证码");
            return;
        }
        //向服务器提交
        if (account_Text.text.Length > 0 && password_Text.text.Length > 5)
        {
            IEnterKbeManger.Instance.RevisePassword(account_Text.text, password_Text.text, authCode_Text.text);
        }
        else
        {
            string tipStr = "账号或者密码错误，长度必须大于5!";
            NoticeManager.Instance.ShowTipsNotice(tipStr);
        }
    }

    /// <summary>
    /// True during the 60-second cooldown after a code request.
    /// </summary>
    bool huoqu = false;
    void GetAuth()
    {
        if (huoqu)
        {
            NoticeManager.Instance.ShowTipsNotice("60秒内无法重复获取！");
            return;
        }
        huoqu = true;
        getAuth_Button.image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Enter", "ui_en_yzman");
        IEnterKbeManger.Instance.GetAuth(account_Text.text, password_Text.text);
        // Calls IsGetAuth by name after 60 seconds to restore the button sprite and clear the
        // lock.
        Invoke("IsGetAuth", 60);
    }
    public void IsGetAuth()
    {
        getAuth_Button.image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Enter", "ui_en_yzm");
        huoqu = false;

    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    void Close()
    {
        WindowsManager.getManager().openWindows("UI/Enter/UIAccountEnter", typeof(UIAccountEnterInterface), "UIAccountEnter");
        CloseWin();
    }

   /// <summary>
   /// Checked every frame; the window is removed as soon as the player is logged in.
   /// </summary>
   void Update()
    {
        if (!GameRunningManager.Instance.m_NotLogin)
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// The result type is ignored; any account result returns to the login window.
    /// </summary>
    public void onAccountResult(int type)
    {
        WindowsManager.getManager().openWindows("UI/Enter/UIAccountEnter", typeof(UIAccountEnterInterface), "UIAccountEnter");
        CloseWin();
    }

    private string GetDeviceID()
    {

        if (Application.isEditor)
        {
            // In the editor the current time string is used, so each call gives a different ID.
            return DateTime.Now.ToString();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, GetId is called through JNI on the current Unity activity, and each Java
            // handle is disposed after use.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jc.Dispose();
            string uniqueID = jo.Call<string>("GetId");
            jo.Dispose();
            return uniqueID.ToString();
        }
        else
        {
            // Any other platform gets this fixed text.
            return "Not The Android or Editor";
        }
    }
    //获取UUID
    public void GetUUIDFromIOS(string uuid)
    {
        IEnterKbeManger.Instance.CreateAccount(account_Text.text, password_Text.text, authCode_Text.text, uuid);

    }


}
