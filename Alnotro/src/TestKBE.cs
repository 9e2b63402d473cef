/*
 * Test panel for KBEngine requests. Start clones one button per label in m_str under the scroll
 * grid, and each button fires a fixed server request chosen by its 1-based index. A toggle shows
 * or hides the list and is visible only while the test flag is set; a two-finger touch brings it
 * back. A second path, LoadUserData, runs a login chain. crenum logs in the account at str_jer,
 * onLoginSuccessfully fires one build request per horse, and onReqBuildBusinessHorse counts
 * replies in onReq. After the last reply, or a login failure, the index advances, the app is reset
 * and crenum is invoked again, until every account is done.
 */
using System;
using System.Collections.Generic;
using System.Text;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class TestKBE : MonoBehaviour
{
    /// <summary>
    /// Index into m_str_D_attribut of the account the login chain is handling; it only grows, on
    /// failure or after all build replies.
    /// </summary>
    private int str_jer = 0;

    private string m_account;
    private string m_password;
    /// <summary>
    /// Build replies received for the current account; set back to 0 whenever the chain moves to
    /// the next account.
    /// </summary>
    private int onReq;
    private List<string> m_str = new List<string>();
    private List<LorderioNet_Test> m_str_D_attribut = new List<LorderioNet_Test>();//联网专属表

    void Start()
    {
        // The three handlers are registered only when the IEnterKbeManger instance is disabled,
        // while OnDestroy deregisters this object in every case.
        if (!IEnterKbeManger.Instance.enabled)
        {
            KBEngine.Event.registerOut("onLoginSuccessfully", this, "onLoginSuccessfully");
            KBEngine.Event.registerOut("onReqBuildBusinessHorse", this, "onReqBuildBusinessHorse");
            KBEngine.Event.registerOut("onLoginFailed", this, "onLoginFailed");
        }

        // Init must fill m_str first, because its count decides how many buttons the loop clones.
        Init();
        Transform item = transform.Find("saiScroll/clone");
        Transform content = transform.Find("saiScroll/grid");
        Transform tr = null;
        for (int i = 0; i < m_str.Count; i++)
        {
            tr = GameObject.Instantiate(item, content);
            tr.gameObject.SetActive(true);
            // The clone's name is its 1-based position, which ButtonText and InitEvent parse back
            // to pick a request; the third label, for example, becomes "3" and fires case 3.
            tr.name = (i + 1).ToString();
            tr.Find("Text").GetComponent<Text>().text = m_str[i];
            EventTriggerListener.Get(tr).onClick += (GameObject go) =>
            {
                ButtonText(go);
            };
            // In hot-fix mode the clone also gets a Button listener from InitEvent, as well as the
            // EventTriggerListener click above.
            if (GameRunningManager.Instance.isHotFix)
            {
                InitEvent(tr);
            }
        }

        transform.Find("TestKBE").GetComponent<Toggle>().onValueChanged.AddListener(QieHuan);
        if (!GameRunningManager.Instance.m_IsTestKBE)
        {
            transform.Find("TestKBE").gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        KBEngine.Event.deregisterOut(this);
    }

    private void  InitEvent(Transform item)
    {
        Button btn = item.GetComponent<Button>();

        if (btn != null)
        {
            // The id is parsed once and captured, so each listener keeps its own value; int.Parse
            // throws if the name is not a number.
            int id= int.Parse((item).name);
            btn.onClick.AddListener(delegate ()
              {
                  OnBtnClick(id);
              });
        }
    }

    private void OnBtnClick(int id)
    {
        // Uses the same index-to-request mapping as ButtonText; ids outside 1 to 7 fire nothing.
        switch (id)
        {
            case 1:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)2, (Byte)1, (uint)(5));
                break;
            case 2:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)2, (Byte)2, (uint)(5));
                break;
            case 3:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)1, (Byte)1, (uint)(5));
                break;
            case 4:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)1, (Byte)2, (uint)(5));
                break;
            case 5:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)1, (Byte)3, (uint)(5));
                break;
            case 6:
                KBEngine.Event.fireIn("reqAddVirtualVbc", (uint)(1000));
                break;
            case 7:
                KBEngine.Event.fireIn("reqAddPurifyProp", (uint)(50));
                break;
            default:
                break;

        }

    }
    private void Init()
    {
        m_str.Add("普通公馬5匹");
        m_str.Add("优秀公马5匹");
        m_str.Add("普通母马5匹");
        m_str.Add("优秀母马5匹");
        m_str.Add("卓越母马5匹");
        m_str.Add("充值骑士币");
        m_str.Add("添加马草");
    }

    private void Update()
    {
        // Checked every frame, so a two-finger touch shows the toggle again as long as the test
        // flag is set.
        if (Input.touchCount == 2)
        {
            if (GameRunningManager.Instance.m_IsTestKBE)
            {
                transform.Find("TestKBE").gameObject.SetActive(true);
            }
        }
    }
    public void QieHuan(bool _is)
    {
        transform.Find("saiScroll").gameObject.SetActive(_is);
    }
    public void ButtonText(GameObject obj)
    {
        Dictionary<int, D_attribute> listD_attribute = UserDataJSONManager.GetManager().LoadJsonD_attribute();
        List<int> listD = new List<int>(listD_attribute.Keys);
        int str_D = UnityEngine.Random.Range(0, listD.Count);

        // The name set in Start is parsed back to the 1-based index; names outside 1 to 7 reach
        // default and fire nothing.
        switch (int.Parse(obj.name))
        {
            case 1:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)2, (Byte)1, (uint)(5));
                break;
            case 2:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)2, (Byte)2, (uint)(5));
                break;
            case 3:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)1, (Byte)1, (uint)(5));
                break;
            case 4:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)1, (Byte)2, (uint)(5));
                break;
            case 5:
                KBEngine.Event.fireIn("reqBuildSpecialBusinessHorse", (Byte)1, (Byte)3, (uint)(5));
                break;
            case 6:
                KBEngine.Event.fireIn("reqAddVirtualVbc", (uint)(1000));
                break;
            case 7:
                KBEngine.Event.fireIn("reqAddPurifyProp", (uint)(50));
                break;
            default:
                break;

        }
    }

    private void LoadUserData()
    {
        // With the bound 1 to 1, only the users_1 text resource is read; its JSON array of
        // accounts is appended to m_str_D_attribut.
        for (int j = 1; j <= 1; j++)
        {
            string path_Name = "users_" + j;
            TextAsset reader = Resources.Load<TextAsset>(path_Name);
            string jsonString = reader.text;
            List<LorderioNet_Test> m_D_attribut = JsonMapper.ToObject<List<LorderioNet_Test>>(jsonString);
            Debug.Log("m_str_D_attribut");

            for (int i = 0; i < m_D_attribut.Count; i++)
            {
                m_str_D_attribut.Add(m_D_attribut[i]);
            }
        }
        // Starts the chain at the current str_jer; the loading notice shown next stays until
        // crenum finds the index past the list end.
        crenum();

        NoticeManager.Instance.ShowLoadNotice("dengru", -1);
    }
    private void crenum()
    {
        // Logs in the account at str_jer by its phone, with the last argument sent as UTF-8 bytes.
        // Once the index reaches the count, it closes the "dengru" notice instead.
        if (str_jer < m_str_D_attribut.Count)
        {
            KBEngine.Event.fireIn("login", new object[] { m_str_D_attribut[str_jer].phone, "<password>", System.Text.Encoding.UTF8.GetBytes("kbengine_unity3d_demo") });
            Debug.LogError("login" + m_str_D_attribut[str_jer].phone);
        }
        else
        {
            NoticeManager.Instance.CloseLoadNotice("dengru");
            Debug.LogError("完成");
        }

    }

    public void onLoginSuccessfully(ulong rndUUID, Int32 eid, Account accountEntity)
    {
        Debug.LogError("登录成功 " + m_account);
        // The account just logged in. Each horse gets one reqBuildTestBusinessHorse request
        // carrying horse_type + 1 as a byte, so type 0 is sent as 1.
        LorderioNet_Test sk = m_str_D_attribut[str_jer];
        for (int i = 0; i < sk.horse.Count; i++)
        {
            KBEngine.Event.fireIn("reqBuildTestBusinessHorse", (Byte)(sk.horse[i].horse_type + 1));
        }
        // With no horses to build no reply comes, so the chain moves on at once.
        if (sk.horse.Count == 0) onReqBuildBusinessHorse(0);
    }

    public void onLoginFailed(UInt16 failedcode)
    {
        Debug.LogError("登陆失败 " + m_account);
        // A failed login skips the account: the reply count is cleared, the index advances, the
        // app is reset and crenum runs again after 0.2 s.
        onReq = 0;
        str_jer++;
        KBEngineApp.app.reset();
        Invoke("crenum", 0.2f);
        string text;
        // For failedcode 20, the tip also appends serverdatas() decoded as ASCII.
        if (failedcode == 20)
        {
            text = "(登陆失败)," + KBEngineApp.app.serverErr(failedcode) + ", " + System.Text.Encoding.ASCII.GetString(KBEngineApp.app.serverdatas());
            NoticeManager.Instance.ShowTipsNotice(text);
        }
        else
        {
            text = "(登陆失败)," + KBEngineApp.app.serverErr(failedcode);
            NoticeManager.Instance.ShowTipsNotice(text);
        }

    }
    public void onReqBuildBusinessHorse(ulong arg1)
    {
        // Example: for an account with 3 horses, replies 1 and 2 only count up, and the third
        // makes onReq 3 ≥ 3 and moves the chain on after 1 s.
        onReq++;
        // The next account starts only after one reply per horse; an account with no horses comes
        // here once from onLoginSuccessfully.
        if (onReq >= m_str_D_attribut[str_jer].horse.Count)
        {
            onReq = 0;
            str_jer++;
            KBEngineApp.app.reset();
            Invoke("crenum", 1f);
        }
    }
    private void crenum2()
    {
        // Instantiates the "clientapp" prefab from Resources.
        UnityEngine.Object.Instantiate(Resources.Load("clientapp"));
    }

    public class ZhuCe
    {
        public int action;
        public int identify_code;
    }
    public class YanZhen
    {
        public int action;
    }
}
/// <summary>
/// One horse entry as read from the accounts JSON by LitJson, matched by property name.
/// </summary>
public class Horse
{
    // 马的类型
    public int horse_type { get; set; }
    // 马的编号
    public string horse_number { get; set; }
}
/// <summary>
/// One account entry in the accounts JSON: the login phone and the horses to build after login.
/// </summary>
public class LorderioNet_Test
{
    //联网账号
    public string phone { get; set; }
    //马
    public List<Horse> horse { get; set; }
}
