/*
 * Drives the account login window. Start registers the script-version handler, runs the base start
 * and then finds the child controls and wires the buttons. Entering checks the field lengths and
 * hands the credentials to IEnterKbeManger.Instance.LoginKbe. Register and forgot-password both
 * open the same register window in mode 1 or 2 and close this one. A script-version mismatch shows
 * the "banben" panel with quit and download buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIAccountEnterInterface : WindowsBase {
	//界面上的组件
	Button close_Button;
	Image headPortrait;
	InputField account_Text;
	InputField password_Text;
	Text tiShi_Text;
	Button forgetPassword_Button;
	Button createAccount_Button;
	Button enter_Button;
	Button btn_tuichi;
	Button btn_xiazai;

	Transform background;
	Transform versionTran;

	string stringAccount = string.Empty;
	string stringPasswd = string.Empty;
	string labelMsg = string.Empty;
	Color labelColor = Color.green;

	// Use this for initialization
	void Start () {
		// Registered before base.Start and the control lookup, so the handler is bound even before
		// the fields exist.
		KBEngine.Event.registerOut("onScriptVersionNotMatch", this, "onScriptVersionNotMatch");
		base.Start();
		Account_Init();
	}
	
	void Account_Init()
	{
		background = transform.Find("Background");
		versionTran = transform.Find("banben");
		//加载界面的每个组件
		close_Button = background.Find("Close_Button").GetComponent<Button>();
		headPortrait = background.Find("Head/HeadPortrait").GetComponent<Image>();
		account_Text = background.Find("Account_InputField").GetComponent<InputField>();
		password_Text = background.Find("Password_InputField").GetComponent<InputField>();
		forgetPassword_Button = background.Find("ForgetPassword_Button").GetComponent<Button>();
		forgetPassword_Button.onClick.AddListener(ForgetPassword);	//给忘记密码按钮添加监听事件
		createAccount_Button = background.Find("CreateAccount_Button").GetComponent<Button>();
		createAccount_Button.onClick.AddListener(CreateAccount);	//给创建账号按钮添加监听事件
		enter_Button = background.Find("Enter_Button").GetComponent<Button>();
		enter_Button.onClick.AddListener(EnterAccount);				
		Button weixin = background.Find("qita/weixin").GetComponent<Button>();
		weixin.onClick.AddListener(WeiXinCall);
		Button qq = background.Find("qita/qq").GetComponent<Button>();
		qq.onClick.AddListener(QQCall);
		Button weibo = background.Find("qita/weibo").GetComponent<Button>();
		weibo.onClick.AddListener(WeiBoCall);

		account_Text.text = PlayerPrefs.GetString("stringAccount", string.Empty);
		// Needs an IEnterKbeManger whose Awake has run, because Instance is null otherwise.
		password_Text.text = IEnterKbeManger.Instance.m_password;
		btn_tuichi = transform.Find("banben/tuichi").GetComponent<Button>();
		btn_tuichi.onClick.AddListener(TuiChu);	
		btn_xiazai = transform.Find("banben/xiazai").GetComponent<Button>();
		btn_xiazai.onClick.AddListener(OpenWang);
	}
	
	//完成点击Enter_Button之后的结果
	void EnterAccount()
	{
		Debug.Log("账号"+account_Text.text);
		stringAccount = account_Text.text;
		stringPasswd = password_Text.text;
		// Needs a non-empty account and a password of at least six characters. For example,
		// "abc12" has length 5 and is rejected.
		if(account_Text.text.Length > 0 && password_Text.text.Length > 5)
		{
			Debug.Log("登陆");
			Login();
		}else 
		{
			Debug.Log("长度小于5");
			NoticeManager.Instance.ShowTipsNotice("账号或者密码错误，密码长度必须大于5!");
		}
	}
	void Login()
	{
		IEnterKbeManger.Instance.LoginKbe(stringAccount, stringPasswd);
	}
	//完成点击ForgetPassword_Button之后的结果
	void ForgetPassword()
	{
		Debug.Log("忘记密码");
		// Same prefab as CreateAccount; only the callback differs, calling InitData(2) instead of
		// InitData(1).
		WindowsManager.getManager().openWindows("UI/Enter/UIRegisterAcconut", typeof(UIRegisterInterface), OpenWinCallBack2,"UIRegisterAcconut");
		CloseWin();
	}
	//完成点击CreateAccount_Button之后的结果
	void CreateAccount()
	{
		Debug.Log("注册账号");
		WindowsManager.getManager().openWindows("UI/Enter/UIRegisterAcconut", typeof(UIRegisterInterface), OpenWinCallBack1,"UIRegisterAcconut");
		CloseWin();
	}
	void WeiXinCall()
	{
		NoticeManager.Instance.ShowTipsNotice("暂未开放");
	}
	void QQCall()
	{
		NoticeManager.Instance.ShowTipsNotice("暂未开放");
	}
	public void onScriptVersionNotMatch(string verInfo, string serVerInfo)
	{
		NoticeManager.Instance.CloseLoadNotice("dengru");
		// Shows the version panel whose buttons quit or open the download page.
		versionTran.gameObject.SetActive(true);
		Debug.Log("version=" + serVerInfo);
	}
	
	void WeiBoCall()
	{
		NoticeManager.Instance.ShowTipsNotice("暂未开放");
	}
	
	public void OpenWang()
	{
		Application.OpenURL("http://www.horsegame.example/");
		// Opens the download page and then quits the application.
		Application.Quit();
	}
	
	public void TuiChu()
	{
		Application.Quit();
	}
	
	void OpenWinCallBack1(WindowsBase _win)
	{
		UIRegisterInterface win = _win as UIRegisterInterface;
		win.InitData(1);
	}
	
	void OpenWinCallBack2(WindowsBase _win)
	{
		UIRegisterInterface win = _win as UIRegisterInterface;
		win.InitData(2);
	}
	
	void Awake(){
		// A global screen setting, so it stays in effect after this window is destroyed.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void OnDestroy()
	{
		KBEngine.Event.deregisterOut(this);
	}

	void Update(){
		// Destroys the window as soon as GameRunningManager reports it is no longer in the
		// not-logged-in state.
		if(!GameRunningManager.Instance.m_NotLogin){
			Destroy(this.gameObject);
		}
	}
}
