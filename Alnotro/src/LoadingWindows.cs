/*
 * Tracks keyed loading requests and keeps a background overlay up while any request remains. Each
 * request can time out after a number of seconds, and ShowInvokeLoading can hold back the spinner
 * until a delay has passed. Start finds the child objects and starts a coroutine that spins the
 * spinner image. Update counts the timers down and closes expired keys. A separate login overlay
 * spins two images in opposite directions and fills a progress bar from
 * IEnterKbeManger.Instance.m_progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingWindows : MonoBehaviour
{
	private GameObject m_bg;

	private GameObject m_bg2;

	private Transform m_LoadingImage;

	private GameObject m_ma;

	/// <summary>
	/// One entry per key; showing the same key again replaces its timers instead of adding a second
	/// entry.
	/// </summary>
	private Dictionary<string, ShowData> m_loadType = new Dictionary<string, ShowData>();

	private void Start()
	{
		m_bg = transform.Find("bg").gameObject;
		m_bg2 = transform.Find("bg2").gameObject;
		m_LoadingImage = transform.Find("bg/hei/Image");
		m_ma = transform.Find("bg/hei").gameObject;
		StartCoroutine(TotateImage());
	}

	private IEnumerator TotateImage()
	{
		while (true)
		{
			m_LoadingImage.Rotate(new Vector3(0f, 0f, 20f));
			// 20 degrees every 0.05 s is about 400 degrees per second.
			yield return new WaitForSeconds(0.05f);
		}
	}

	public void ShowLoading(string key, float time = -1f)
	{
		// A time of -1 means the request never expires and stays until CloseLoading is called with
		// its key.
		m_loadType[key] = new ShowData(time, -1f);
		m_bg.SetActive(true);
		m_ma.SetActive(true);
	}

	public void ShowInvokeLoading(string key, float zhuanqian, float time)
	{
		m_loadType[key] = new ShowData(time, zhuanqian);
		m_bg.SetActive(true);
		m_ma.SetActive(false);
	}

	public void CloseLoading(string key)
	{
		// Removing a key that is not present is harmless; the overlay still hides if nothing is
		// left.
		if (m_loadType.ContainsKey(key))
		{
			m_loadType.Remove(key);
		}
		// Only m_bg is hidden here, so the spinner's active state carries over to the next
		// ShowLoading or ShowInvokeLoading.
		if (m_loadType.Keys.Count <= 0)
		{
			m_bg.SetActive(false);
		}
	}

	private void Update()
	{
		// Copies the keys first because CloseLoading can remove entries while the loop runs, which
		// would break enumeration over the live dictionary.
		List<string> list = new List<string>(m_loadType.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			string key = list[i];
			if (m_loadType[key].time != -1f)
			{
				if (m_loadType[key].showtime != -1f)
				{
					m_loadType[key].showtime -= Time.deltaTime;
					if (m_loadType[key].showtime <= 0f)
					{
						// Setting showtime back to -1 makes the spinner reveal happen only once
						// per request.
						m_loadType[key].showtime = -1f;
						m_ma.SetActive(true);
					}
				}
				m_loadType[key].time -= Time.deltaTime;
				if (m_loadType[key].time <= 0f)
				{
					CloseLoading(key);
				}
			}
		}
	}

	public void ShowLogin()
	{
		m_bg2.SetActive(true);
		// Started by name so CloseLogin can stop it with StopCoroutine(string), which only matches
		// coroutines started by name.
		StartCoroutine("LoginImage");
	}

	private IEnumerator LoginImage()
	{
		Transform load1 = m_bg2.transform.Find("loading/load1");
		Transform load2 = m_bg2.transform.Find("loading/load2");
		Image progress = m_bg2.transform.Find("loading/progress").GetComponent<Image>();
		while (true)
		{
			load1.Rotate(new Vector3(0f, 0f, 10f));
			load2.Rotate(new Vector3(0f, 0f, -10f));
			// m_progress is treated as a percentage, so 50 gives a half-filled bar.
			progress.fillAmount = IEnterKbeManger.Instance.m_progress / 100f;
			yield return new WaitForSeconds(0.02f);
		}
	}

	public void CloseLogin()
	{
		m_bg2.SetActive(false);
		StopCoroutine("LoginImage");
	}

	private class ShowData
	{
		public float time = -1f;

		public float showtime = -1f;

		public ShowData(float time, float showtime)
		{
			this.time = time;
			this.showtime = showtime;
		}
	}
}
