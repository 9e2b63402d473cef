/*
 * Runs a scrolling notice marquee that persists across scene loads. Notices arriving through the
 * KBEngine "onNotice" event go into a static queue. Update moves the text left 2 units per frame
 * until its x position drops to -540 or below, then takes the next queued notice. ShowNoticeBoard
 * sizes the text box from the message length and places it off to the right before it scrolls in.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoticeBoard : WindowsBase
{
	private RectTransform noticeRect;

	private Transform noticeContentTran;

	private Text noticeContent_Text;

	/// <summary>
	/// Static, so queued notices are shared by every instance; Start replaces it with an empty
	/// list.
	/// </summary>
	public static List<string> content_Num;

	private void Start()
	{
		base.Start();
		DontDestroyOnLoad(gameObject);
		content_Num = new List<string>();
		noticeContentTran = transform.Find("BG/NoticeContent");
		noticeRect = transform.Find("BG/NoticeContent").GetComponent<RectTransform>();
		noticeContent_Text = noticeContentTran.GetComponent<Text>();
		KBEngine.Event.registerOut("onNotice", this, "onNotice");
	}

	private void Update()
	{
		if (noticeContentTran.localPosition.x > -540f)
		{
			noticeContentTran.localPosition -= new Vector3(2f, 0f, 0f);
		}
		else if (content_Num.Count > 0)
		{
			ShowNoticeBoard(content_Num[0]);
		}
	}

	private void ShowNoticeBoard(string s)
	{
		if (content_Num.Count > 0)
		{
			// Integer division widens the box by 205 for every 5 characters beyond 18: a
			// 48-character message gives (48-18)/5 = 6, so 6*205+1080 = 2310.
			noticeRect.sizeDelta = new Vector2((s.Length - 18) / 5 * 205 + 1080, noticeRect.sizeDelta.y);
			// Sets the world position from the new width, placing the start of the scroll to the
			// right.
			noticeContentTran.position = new Vector3(noticeRect.sizeDelta.x + 1080f, noticeContentTran.position.y, 0f);
			// Shows the head of the queue, which is the same string Update passed in as s.
			noticeContent_Text.text = content_Num[0];
			content_Num.RemoveAt(0);
		}
	}

	public void onNotice(byte arg1, string arg2)
	{
		content_Num.Add(arg2);
	}

	private void OnDestroy()
	{
		KBEngine.Event.deregisterOut(this);
	}
}
