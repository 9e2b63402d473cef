/*
 * Handles KBEngine login, account requests and reconnection, then loads horse data in stages after
 * a login succeeds. Awake stores this GameObject so the static Instance can find the component,
 * and Start binds the KBEngine out-events to the handler methods below by name. After a successful
 * login, InitHorseKbeData starts the model coroutine and fires the first request. Each reply
 * handler then fires the next request: business list, business horses, procreate horses, new
 * procreate list. The last handler waits for the models, opens the main windows and drops the
 * horse-data listeners. Reconnection reuses the stored m_account and m_password.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class IEnterKbeManger : MonoBehaviour {
	/// <summary>
	/// Loading progress: set to 1 by LoginKbe and 20 by InitHorseKbeData, raised by 3 per loaded
	/// model and by 5 per business reply, then set to 90 and finally 100.
	/// </summary>
	public int m_progress;
	/// <summary>
	/// Set by onDisconnected. While it is true, onReloginBaseappTimer keeps rescheduling itself;
	/// onReloginBaseappSuccessfully clears it, and so does onLoginSuccessfully when is_dengru is
	/// true.
	/// </summary>
	bool startRelogin;
	/// <summary>
	/// 1 after InitHorseKbeData, 0 at start and after onKicked. When it is 0, the relogin timer
	/// does a full login instead of reloginBaseapp.
	/// </summary>
	int ui_state;
	/// <summary>
	/// Model loading state: 0 not started, 1 Loa3dModel running, 2 finished. InitHorseKbeData only
	/// starts the coroutine at 0, so models load once per component.
	/// </summary>
	int m_iModel;
	string m_account;
	/// <summary>
	/// Public because UIAccountEnterInterface reads it to prefill its password field.
	/// </summary>
	public string m_password;
	
	/// <summary>
	/// YanZhen, ZhuCe2 and ZhuCe are serialized with LitJson into the datas bytes of the
	/// "createAccount" event. Their action field (1, 3 or 2) is what separates the code request,
	/// the password reset and the registration sent through that one event.
	/// </summary>
	public class YanZhen
	{
		public int action;
	}
	
	public class ZhuCe2
	{
		public int action;
		public int identify_code;
	}
	
	public class ZhuCe
	{
		public int action;
		public int identify_code;
		public string deviceid;
	}
	
	/// <summary>
	/// Static so Instance can reach the last GameObject whose Awake ran.
	/// </summary>
	static GameObject ienter = null;
	
	/// <summary>
	/// Returns null until some Awake has run; otherwise it looks up the component on every access.
	/// </summary>
	public static IEnterKbeManger Instance
	{		
		get
		{
			if(null==ienter){
				return null;
			}
			return ienter.GetComponent<IEnterKbeManger>();
			
		}
	}
	void Awake()
	{
		ienter = this.gameObject;
	}

	// Use this for initialization
	void Start () {
		installEvents();
	}
	
	/**
	 * 初始化化事件
	 */
	void installEvents()
	{
		// Registration is by method-name string, so each name here must match a public method
		// below exactly.
		KBEngine.Event.registerOut("onKicked", this, "onKicked");
		KBEngine.Event.registerOut("onDisconnected", this, "onDisconnected");
		KBEngine.Event.registerOut("onConnectionState", this, "onConnectionState");
		KBEngine.Event.registerOut("onLoginFailed", this, "onLoginFailed");
		KBEngine.Event.registerOut("onCreateAccountResult", this, "onCreateAccountResult");
		KBEngine.Event.registerOut("onVersionNotMatch", this, "onVersionNotMatch");
		KBEngine.Event.registerOut("onScriptVersionNotMatch", this, "onScriptVersionNotMatch");
		KBEngine.Event.registerOut("onLoginBaseappFailed", this, "onLoginBaseappFailed");
		KBEngine.Event.registerOut("onLoginSuccessfully", this, "onLoginSuccessfully");
		KBEngine.Event.registerOut("onReloginBaseappFailed", this, "onReloginBaseappFailed");
		KBEngine.Event.registerOut("onReloginBaseappSuccessfully", this, "onReloginBaseappSuccessfully");
		KBEngine.Event.registerOut("onLoginBaseapp", this, "onLoginBaseapp");
		KBEngine.Event.registerOut("Loginapp_importClientMessages", this, "Loginapp_importClientMessages");
		KBEngine.Event.registerOut("Baseapp_importClientMessages", this, "Baseapp_importClientMessages");
		KBEngine.Event.registerOut("Baseapp_importClientEntityDef", this, "Baseapp_importClientEntityDef");
		// The horse-data reply handlers are registered together with the connection handlers so
		// the loading chain can run after login.
		AddHorseDataEvents();
	}
	
	//取消数据监测方法
	void RemoveHorseDataEvents()
	{
		// deregisterOut(this) drops every handler of this object. Re-registering only the
		// connection and login list leaves the four horse-data replies unhandled from then on. A
		// handler added to installEvents must also be added here, or it is lost after the first
		// login.
		KBEngine.Event.deregisterOut(this);
		KBEngine.Event.registerOut("onKicked", this, "onKicked");
		KBEngine.Event.registerOut("onDisconnected", this, "onDisconnected");
		KBEngine.Event.registerOut("onConnectionState", this, "onConnectionState");
		KBEngine.Event.registerOut("onLoginFailed", this, "onLoginFailed");
		KBEngine.Event.registerOut("onCreateAccountResult", this, "onCreateAccountResult");
		KBEngine.Event.registerOut("onVersionNotMatch", this, "onVersionNotMatch");
		KBEngine.Event.registerOut("onScriptVersionNotMatch", this, "onScriptVersionNotMatch");
		KBEngine.Event.registerOut("onLoginBaseappFailed", this, "onLoginBaseappFailed");
		KBEngine.Event.registerOut("onLoginSuccessfully", this, "onLoginSuccessfully");
		KBEngine.Event.registerOut("onReloginBaseappFailed", this, "onReloginBaseappFailed");
		KBEngine.Event.registerOut("onReloginBaseappSuccessfully", this, "onReloginBaseappSuccessfully");
		KBEngine.Event.registerOut("onLoginBaseapp", this, "onLoginBaseapp");
		KBEngine.Event.registerOut("Loginapp_importClientMessages", this, "Loginapp_importClientMessages");
		KBEngine.Event.registerOut("Baseapp_importClientMessages", this, "Baseapp_importClientMessages");
		KBEngine.Event.registerOut("Baseapp_importClientEntityDef", this, "Baseapp_importClientEntityDef");
	}
	
	//新增数据监测方法
	public void AddHorseDataEvents()
	{
		KBEngine.Event.registerOut("onReqBusinessHorseList", this, "onReqBusinessHorseList");
		KBEngine.Event.registerOut("onReqGetBusinessHorseInfo", this, "onReqGetBusinessHorseInfo");
		KBEngine.Event.registerOut("onReqGetProcreateHorseInfo", this, "onReqGetProcreateHorseInfo");
		KBEngine.Event.registerOut("onReqGetNewProcreateHorseList", this, "onReqGetNewProcreateHorseList");
	}

	void OnDestroy()
	{
		// Unbinds every handler, so events fired after destruction no longer call into this
		// component.
		KBEngine.Event.deregisterOut(this);
	}

	/**
	 * 事件触发
	 */
	public void LoginKbe(string account, string password){
		// Setting is_dengru to false marks a login in progress. onReqGetNewProcreateHorseList
		// finishes only such a login, and the "dengru" load notice stays until a success or
		// failure handler closes it.
		m_progress = 1;  //加载进度条
		NoticeManager.Instance.ShowTipsNotice("登入中请稍后..");
		m_account = account;
		m_password = password;
		is_dengru = false;
		Debug.Log("login" + account);
		KBEngine.Event.fireIn("login", account, password, System.Text.Encoding.UTF8.GetBytes("kbengine_unity3d_demo"));
		NoticeManager.Instance.ShowLoadNotice("dengru", -1);
	}
	/**
	 * 注册账号
	 */
	public void CreateAccount(string account, string password, string auth, string deviceid)
	{
		m_account = account;
		m_password = password;

		NoticeManager.Instance.ShowTipsNotice("连接到服务端...");
		ZhuCe z = new ZhuCe();
		z.action = 2;
		// int.Parse throws FormatException on an empty or non-numeric code and OverflowException
		// beyond the int range; nothing here catches it, so "createAccount" is not fired.
		z.identify_code = int.Parse(auth);
		z.deviceid = deviceid;
		string json = LitJson.JsonMapper.ToJson(z);
		KBEngine.Event.fireIn("createAccount", account, password, System.Text.Encoding.UTF8.GetBytes(json));
	}
	
	/**
	 * 获取验证码
	 */
	public void GetAuth(string account, string password)
	{
		// Unlike CreateAccount and RevisePassword, this does not store the account or password.
		YanZhen y = new YanZhen();
		y.action = 1;
		string json = LitJson.JsonMapper.ToJson(y);
		KBEngine.Event.fireIn("createAccount", account, password, System.Text.Encoding.UTF8.GetBytes(json));
	}
	
	/**
	 * 找回密码
	 */
	public void RevisePassword(string account, string password, string auth)
	{
		m_account = account;
		m_password = password;
		ZhuCe2 z = new ZhuCe2();
		z.action = 3;
		z.identify_code = int.Parse(auth);
		string json = LitJson.JsonMapper.ToJson(z);
		KBEngine.Event.fireIn("createAccount", account, password, System.Text.Encoding.UTF8.GetBytes(json));
	}
	
	/**
	 * 登录失败
	 */
	public void onLoginFailed(ushort failedcode)
	{
		string show = "";
		// Only code 20 adds the server's extra data, decoded as ASCII, to the message. Both
		// branches close the "dengru" notice.
		if(failedcode == 20)
		{
			show = "(登陆失败)," +  KBEngine.KBEngineApp.app.serverErr(failedcode) + ", " + System.Text.Encoding.ASCII.GetString(KBEngine.KBEngineApp.app.serverdatas());
			NoticeManager.Instance.ShowTipsNotice(show);
			NoticeManager.Instance.CloseLoadNotice("dengru");
		}
		else
		{
			show = "(登陆失败)," +  KBEngine.KBEngineApp.app.serverErr(failedcode);
			NoticeManager.Instance.ShowTipsNotice(show);
			NoticeManager.Instance.CloseLoadNotice("dengru");
		}
		// Ends the login in progress, so a late chain reply to onReqGetNewProcreateHorseList
		// returns early.
		is_dengru = true;
	}
	
	/**
	 * 登入成功
	 */
	public void onLoginSuccessfully(ulong rndUUID, int eid, KBEngine.Account accountEntity) {
		// A reconnect through ReloginBaseappLoading does not change is_dengru. After a finished
		// login it is still true, so this branch just ends the reconnect without reloading horse
		// data. If the connection dropped mid-loading (is_dengru false), the whole data load runs
		// again.
		if(is_dengru && startRelogin) {
			startRelogin = false;
			NoticeManager.Instance.CloseLoadNotice("dengru");
			return;
		}
        UnityEngine.Debug.Log("版本检查");
        WindowsManager.getManager().DeleteWin("UIAccountEnter");
        InitHorseKbeData();
	}
	
	/***
	 *  数据加载前初始化
	 */
	void InitActivityInterface()
	{
	}
	
	/**
	 *  马匹数据初始化
	 */
	public void InitHorseKbeData() {
		// Saves the account name but deletes any stored password. It resets the login notice,
		// starts the model coroutine on first use, clears market data and fires the first request
		// of the chain.
		m_progress = 20;
		PlayerPrefs.SetString("stringAccount", m_account);
		PlayerPrefs.DeleteKey("stringPasswd");
		ui_state = 1;
		NoticeManager.Instance.CloseLoadNotice("dengru");
		UnityEngine.Debug.Log("初始化马匹数据");
		NoticeManager.Instance.CloseLoginNotice();
		NoticeManager.Instance.ShowLoginNotice();
		if (m_iModel == 0)
		{
			StartCoroutine(Loa3dModel()); 
		}
		HorseMarketDataManager.Instance.ClearHorseMarketDataManager();
		KBEngine.Event.fireIn("reqGetBusinessHorseList");
	}
	
	/**
	 * 注册账号返回
	 */
	public void onCreateAccountResult(ushort retcode, byte[] datas)
	{
		// Code 0 saves the account, fires onAccountResult and returns, so only the success tip is
		// shown.
		if(retcode== 0)
		{
			PlayerPrefs.SetString("stringAccount", m_account);
			PlayerPrefs.DeleteKey("stringPasswd");
			KBEngine.Event.fireOut("onAccountResult", (int)retcode);
			NoticeManager.Instance.ShowTipsNotice("注册成功");
			return;
		}
		// The 201 branch is empty, so that code falls through to the generic server-error tip
		// below.
		if(retcode== 201)
		{
		}
		// 303 saves the account and fires onAccountResult like success, then still shows the
		// server's error text. Any other code only shows that text.
		if(retcode == 303){
			PlayerPrefs.SetString("stringAccount", m_account);
			PlayerPrefs.DeleteKey("stringPasswd");
			KBEngine.Event.fireOut("onAccountResult", (int)retcode);
		}
		NoticeManager.Instance.ShowTipsNotice(KBEngine.KBEngineApp.app.serverErr(retcode));
	}
	
	/**
	 * 账号被踢
	 */
	
	public void onKicked(ushort failedcode)
	{
		string strinfo = KBEngine.KBEngineApp.app.serverErr(failedcode);
		NoticeManager.Instance.ShowTipsNotice(strinfo);
		// Marks the session as gone, so a later relogin timer does a full login.
		ui_state = 0;
	}
	
	/// <summary>
	/// Blocks repeated connection-failure handling until ResetLoading clears it 3 seconds later.
	/// </summary>
	bool isResetLoading;
	/// <summary>
	/// 0 until the first business-list reply is handled; later replies are ignored until it is
	/// zeroed again.
	/// </summary>
	int BusinessHorseList;
	int GetBusinessHorseNum;
	int GetGetProcreateHorse;
	bool is_dengru = true;
	/// <summary>
	/// m_cishu is the number of request batches and m_Number the batch size. With 1 and 4 there is
	/// a single request for the range (0, 4).
	/// </summary>
	int m_cishu = 1;
	int m_Number = 4;
	
	/**
	 * 连接到服务器
	 */
	public void onConnectionState(bool success)
	{
		if(!success)
		{	
			// Only the first failure within 3 seconds resets the app and schedules a full login
			// 0.5 seconds later.
			if(!isResetLoading)
			{
				isResetLoading = true;
				string info1 = "连接错误";
				NoticeManager.Instance.ShowTipsNotice(info1);
				KBEngine.KBEngineApp.app.reset();
				Invoke("ReloginBaseappLoading", 0.5f);
				Invoke("ResetLoading", 3);
				// If a login was still loading data, the business counters are zeroed so the chain
				// can restart on the next login.
				if(!is_dengru)
				{
					BusinessHorseList = 0;
					GetBusinessHorseNum = 0;
				}
			}
		
		}
		else
		{
			
		}
	}
	void ResetLoading(){
		isResetLoading = false;
	}
	
	/**
	 * 连接断开
	 */
	public void onDisconnected()
	{
		string info = "你已掉线，尝试重连中!";
		NoticeManager.Instance.ShowTipsNotice(info);
		// Scheduling the timer 1 second later keeps the reconnect notice visible before the first
		// attempt.
		startRelogin = true;
		NoticeManager.Instance.ShowLoadNotice("ReloginBaseapp", -1);
		Invoke("onReloginBaseappTimer", 1);
	}
	
	/**
	 * 断线重连
	 */
	public void onReloginBaseappTimer(){
		// Without a live session it resets and logs in fully after 0.5 seconds, and does not
		// reschedule.
		if(ui_state == 0){
			NoticeManager.Instance.ShowTipsNotice("你已掉线，尝试重连!");
			KBEngine.KBEngineApp.app.reset();
			Invoke("ReloginBaseappLoading", 0.5f);
			return;
		}
		
		KBEngine.KBEngineApp.app.reloginBaseapp();

		// Retries every 3 seconds until a success handler clears startRelogin.
		if(startRelogin)
		{
			Invoke("onReloginBaseappTimer", 3);
		}
	}
	
	/**
	 * 版本不匹配
	 */
	public void onVersionNotMatch(string verInfo, string serVerInfo)
	{
		UnityEngine.Debug.Log("版本不匹配");
		NoticeManager.Instance.ShowTipsNotice("版本不匹配!");
	}
	
	/**
	 * 脚本版本不匹配
	 */
	public void onScriptVersionNotMatch(string verInfo, string serVerInfo)
	{
		UnityEngine.Debug.Log("脚本版本不匹配");
	}
	
	/**
	 * 数据下载开始
	 */
	public void Loginapp_importClientMessages()
	{
		UnityEngine.Debug.Log("Loginapp_importClientMessages ...");
	}
	
	/**
	 *  脚本同步
	 */
	public void Baseapp_importClientMessages()
	{
		UnityEngine.Debug.Log("Baseapp_importClientMessages ...");
	}
	
	/**
	 *  实体定义
	 */
	public void Baseapp_importClientEntityDef()
	{
		UnityEngine.Debug.Log("Baseapp_importClientEntityDef ...");
	}
	
	/**
	 * 连接到网关
	 */
	public void onLoginBaseapp()
	{
		UnityEngine.Debug.Log("连接到网关， 请稍后...");
	}
	
	/**
	 * 网关登录失败
	 */
	public void onLoginBaseappFailed(ushort failedcode)
	{
		string strinfo = "登陆失败, " + KBEngine.KBEngineApp.app.serverErr(failedcode);
		NoticeManager.Instance.CloseLoadNotice("dengru");
		NoticeManager.Instance.ShowTipsNotice(strinfo);
	}
	
	/**
	 * 重链网关登录失败
	 */
	public void  onReloginBaseappFailed(ushort failedcode){
		// A failed relogin falls back to a reset and a full login with the stored credentials.
		KBEngine.KBEngineApp.app.reset();
		Invoke("ReloginBaseappLoading", 0.5f);
	}
	void ReloginBaseappLoading(){
		NoticeManager.Instance.CloseLoadNotice("ReloginBaseapp");		
		// Uses the saved m_account and m_password. Nothing here resets is_dengru, so
		// onLoginSuccessfully can tell a reconnect from a first login.
		KBEngine.Event.fireIn("login", m_account, m_password, System.Text.Encoding.UTF8.GetBytes("kbengine_unity3d_demo"));
		NoticeManager.Instance.ShowLoadNotice("dengru", -1);
	}
	
	/**
	 *重新连接网关成功 
	 */
	public void onReloginBaseappSuccessfully(){
		NoticeManager.Instance.CloseLoadNotice("ReloginBaseapp");
		NoticeManager.Instance.ShowTipsNotice("重连成功!");
		startRelogin = false;
	}
	
	/**
	 * 加载3D模型
	 */
	IEnumerator Loa3dModel()
	{	
		// Set first so InitHorseKbeData cannot start a second copy and the final handler waits.
		m_iModel = 1;
		//加载马匹模型
		Dictionary<int, D_random_horses> randon = UserDataJSONManager.GetManager().LoadJsonD_random_horses();
		// One model per D_random_horses key, each kept inactive under the key's string in
		// m_HorseObject. With 10 entries, progress rises by 30 and loading takes at least one
		// second, because of the 0.1-second wait per model.
		foreach(KeyValuePair<int, D_random_horses> item in randon)
		{
			m_progress += 3;
			string modelName = "heji_" + item.Key;
			GameObject go = GameObject.Instantiate(Resources.Load("Model3d/new/" + modelName) as GameObject);
			go.SetActive(false);
			HorseMarketDataManager.Instance.m_HorseObject[item.Key.ToString()] = go;
			yield return new WaitForSeconds(0.1f);
		}
		
		//加载阉马模型
		GameObject xmClone = GameObject.Instantiate(Resources.Load("Model3d/new/heji_xm") as GameObject);
		xmClone.SetActive(false);
		HorseMarketDataManager.Instance.m_HorseObject["heji_xm"] = xmClone;
		// Only now may onReqGetNewProcreateHorseList open the main windows.
		m_iModel = 2;
	}
	
	//创建合并模型
	void ModelSkinneds(int type)
	{
		// Merges the instance's skinned meshes into one SkinnedMeshRenderer with a single packed
		// texture, and stores the result under the type key.
		GameObject sampleObjectPrefab = GameObject.Instantiate(Resources.Load("Model3d/new/heji_" + type)) as GameObject;  
		List <CombineInstance> combineInstances = new List <CombineInstance>();
		Material commonMaterials = null;	//公共材质球
		List <Transform> bones = new List<Transform>();   //蒙皮
		
		List<Texture2D> textures = new List<Texture2D>();	//图片
		List<Vector2[]> uvs = new List<Vector2[]>();  //原始uv信息
		int totalUV = 0;
		
		SkinnedMeshRenderer[] skinnedMeshs = sampleObjectPrefab.GetComponentsInChildren<SkinnedMeshRenderer>();
		Transform[] trans = sampleObjectPrefab.GetComponentsInChildren<Transform>();
		for(int i = 0; i < skinnedMeshs.Length; i++)
		{
			SkinnedMeshRenderer smr = skinnedMeshs[i];
			// Hair and inactive parts stay separate; the first included part's material becomes
			// the shared one.
			if(smr.transform.name.Equals("horse_hair")) continue;
			if(!smr.gameObject.activeInHierarchy) continue;
			if(commonMaterials == null)
			{
				commonMaterials = smr.sharedMaterial;
			}

			CombineInstance combine = new CombineInstance();
			combine.mesh = smr.sharedMesh;
			combine.transform = smr.transform.localToWorldMatrix;
			combineInstances.Add(combine); 
			
			int boneStartIndex = bones.Count;
			// Each source bone is mapped to the first transform of the same name in the instance,
			// so duplicate bone names bind to the first match.
			foreach(Transform bone in smr.bones)
			{
				foreach(Transform tran in trans)
				{
					if(tran.name != bone.name) continue;
					bones.Add(tran);
					break;
				}
			}
			
			uvs.Add(smr.sharedMesh.uv);
			totalUV+=smr.sharedMesh.uv.Length;
			
			int boneEndIndex = bones.Count;
			// For each submesh after the first, the part's bone range is appended again.
			for(int j = 1; j < smr.sharedMesh.subMeshCount; j++) {
				for(int b = boneStartIndex; b < boneEndIndex; b++) {
					bones.Add(bones[b]);
				}
			}  


			if(smr.material.mainTexture != null)
			{
				Texture2D texture = smr.GetComponent<Renderer>().material.mainTexture as Texture2D;
				textures.Add(texture);
			}
			
			smr.gameObject.SetActive(false);
		}
		
		//创建套图
		Texture2D texture2D = new Texture2D(2048, 2048);
		// Padding is 0. rects is indexed in mesh order below, so every included mesh must have
		// contributed one texture for its UVs to line up.
		Rect[] rects = texture2D.PackTextures(textures.ToArray(), 0);
		
		//设置匹配图的UV信息
		Vector2[] finalUVs = new Vector2[totalUV];
		int bindex=0;
		for(int i = 0; i < uvs.Count; i ++)
		{
			foreach(Vector2 uv in uvs[i])
			{
				// Maps each UV into its mesh's atlas rect. For example, u = 0.5 in a rect from 0
				// to 0.5 becomes 0.25.
				finalUVs[bindex].x = Mathf.Lerp(rects[i].xMin, rects[i].xMax, uv.x);
				finalUVs[bindex].y = Mathf.Lerp(rects[i].yMin, rects[i].yMax, uv.y);
				bindex++;
			}
		}
		
		//创建蒙皮网格
		SkinnedMeshRenderer skinMesh = sampleObjectPrefab.AddComponent<SkinnedMeshRenderer>();
		skinMesh.sharedMesh = new Mesh();
		// mergeSubMeshes is true and useMatrices is false, so the combine.transform matrices are
		// not applied.
		skinMesh.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, false);
		skinMesh.bones = bones.ToArray();
		skinMesh.material = commonMaterials;
		skinMesh.material.mainTexture = texture2D;
		skinMesh.sharedMesh.uv = finalUVs;
		
		sampleObjectPrefab.SetActive(false);
		HorseMarketDataManager.Instance.m_HorseObject[type.ToString()] = sampleObjectPrefab;
	}

	/**
	 * 成功获取商店马匹信息id列表
	 */
	public void onReqBusinessHorseList() 
	{
		// Progress grows on every reply, but the requests below are fired only for the first one.
		m_progress += 5;
		if(BusinessHorseList!=0){
			return;
		}
		BusinessHorseList++;

		KBEngine.Event.fireIn("reqMessageNotifyList");
		KBEngine.Event.fireIn("reqGetTaskIdList");
		
		for (int i = 0; i < m_cishu; i++)
		{
			// Ranges are cast to byte, so they wrap past 255. Batch i asks for m_Number*i up to
			// m_Number*(i+1).
			KBEngine.Event.fireIn("reqGetBusinessHorse", 0, (byte)(m_Number*i), (byte)(m_Number*(i+1)));
		}
	}
	
	/**
	 * 成功获取商店马匹信息
	 */
	public void onReqGetBusinessHorseInfo() 
	{
		m_progress += 5;
		GetBusinessHorseNum++;
		// Waits until all m_cishu batch replies arrive before asking for procreate horses.
		if(GetBusinessHorseNum == m_cishu)
		{
			GetBusinessHorseNum = 0;		
			
			//先请求繁殖马
			for (int i = 0; i < m_cishu; i++)
			{
				KBEngine.Event.fireIn("reqGetProcreateHorse", 0, (byte)(m_Number*i), (byte)(m_Number*(i+1)));
			}
		}
	}
	
	/**
	 * 成功获取繁殖马匹信息
	 */
	public void onReqGetProcreateHorseInfo() 
	{
		m_progress = 90;
		GetGetProcreateHorse++;
		// When the last procreate batch arrives, the counter restarts and the final list is
		// requested.
		if(GetGetProcreateHorse == m_cishu)
		{
			GetGetProcreateHorse = 0;
			 //显示繁殖马列表信息
			KBEngine.Event.fireIn("reqGetNewProcreateHorseList");
		}
	}
	
	/**
	 * 成功获取繁殖配对数据返回
	 */
	public void onReqGetNewProcreateHorseList() 
	{
		// Re-invokes itself every second while Loa3dModel runs.
		if(m_iModel == 1)
		{
			Invoke("onReqGetNewProcreateHorseList", 1);
			return;
		}
		
		// Returns when no login is in progress, for example after a failure or a repeated reply.
		if(is_dengru) {
			return;
		}
		BusinessHorseList = 0;
		is_dengru = true;
		
		m_progress = 100;
		// Removing the horse-data listeners means later replies of these events no longer restart
		// the loading chain.
		RemoveHorseDataEvents();
		NoticeManager.Instance.ShowTipsNotice("登入成功");
		WindowsManager.getManager().openWindows("UI/UIStart/UIHorseCityMain", typeof(UIHorseCityMain),"UIHorseCityMain");
		WindowsManager.getManager().openWindows("UI/RaceCourse/UINoticeBoard", typeof(NoticeBoard),"UINoticeBoard");
		NoticeManager.Instance.CloseLoginNotice();
		WindowsManager.getManager().openWindows("UI/UIActivity/ActivityManage",typeof(UIActivityManage),"ActivityManage");
	}

}
