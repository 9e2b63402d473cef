/*
 * Finds the fly-tip window, the loading window and a TestKBE component among its children, adding
 * any that are missing, and forwards requests to them. Server messages from the KBEngine
 * "onServerCode" event are shown as fly tips. Instance falls back to a scene search until Start
 * assigns it directly.
 */
using UnityEngine;

public class NoticeManager : MonoBehaviour
{
	private static NoticeManager instance;

	private TestKBE testKBE;

	private FlyTipsWindows m_notice_win_1;

	private LoadingWindows m_notice_win_2;

	private NoticeManager()
	{
	}

	public static NoticeManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<NoticeManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Runs from Start, not Awake, so calls made before this finish find null windows, and the
	/// checks in each forwarding method drop them.
	/// </summary>
	private void AwakeInit()
	{
		// Registered before the child lookups, so a missing "FlyTips", "Loading" or "TestKBE"
		// child leaves the event already registered.
		KBEngine.Event.registerOut("onServerCode", this, "onServerCode");
		instance = this;
		m_notice_win_1 = transform.Find("FlyTips").GetComponent<FlyTipsWindows>();
		if (m_notice_win_1 == null)
		{
			m_notice_win_1 = transform.Find("FlyTips").gameObject.AddComponent<FlyTipsWindows>();
		}
		m_notice_win_2 = transform.Find("Loading").GetComponent<LoadingWindows>();
		if (m_notice_win_2 == null)
		{
			m_notice_win_2 = transform.Find("Loading").gameObject.AddComponent<LoadingWindows>();
		}
		testKBE = transform.Find("TestKBE").GetComponent<TestKBE>();
		if (testKBE == null)
		{
			testKBE = transform.Find("TestKBE").gameObject.AddComponent<TestKBE>();
		}
	}

	private void Start()
	{
		AwakeInit();
	}

	public void ShowTipsNotice(string s_Tips)
	{
		// Uses Unity's object truth test, which is also false for a destroyed component.
		if (m_notice_win_1)
		{
			m_notice_win_1.PaddingData(s_Tips);
		}
	}

	public void onServerCode(string s_Tips)
	{
		ShowTipsNotice(s_Tips);
	}

	public void ShowLoadNotice(string key, float time = -1f)
	{
		if (m_notice_win_2)
		{
			m_notice_win_2.ShowLoading(key, time);
		}
	}

	/// <summary>
	/// time defaults to -1, which LoadingWindows treats as never expiring.
	/// </summary>
	public void ShowInvokeLoading(string key, float zhuanqian, float time = -1f)
	{
		if (m_notice_win_2)
		{
			m_notice_win_2.ShowInvokeLoading(key, zhuanqian, time);
		}
	}

	public void CloseLoadNotice(string key)
	{
		if (m_notice_win_2)
		{
			m_notice_win_2.CloseLoading(key);
		}
	}

	public void ShowLoginNotice()
	{
		if (m_notice_win_2)
		{
			m_notice_win_2.ShowLogin();
		}
	}

	public void CloseLoginNotice()
	{
		if (m_notice_win_2)
		{
			m_notice_win_2.CloseLogin();
		}
	}
}
