/*
 * Shows the player's horse foals in pages of four rows, taken from HorseDataManage.meCubHorseData.
 * curNum is the 1-based current page and sumPage the page count. BiaoQian fills the visible rows
 * and starts a countdown per row, and LastPageShow hides the rows a short last page does not use.
 * KBEngine events trigger a redraw. Countdown timers are kept in CDM_list and unregistered before
 * every refill and on destroy.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UICub : WindowsBase
{
	private Button previousPage_Button;

	private Button nextPage_Button;

	private Text curPage;

	private Transform oneLineTran;

	private Transform towLineTran;

	private Transform threeLineTran;

	private Transform fourLineTran;

	private UICubHorseData oneLine;

	private UICubHorseData towLine;

	private UICubHorseData threeLine;

	private UICubHorseData fourLine;

	private Image oneLineImage;

	private Image towLineImage;

	private Image threeLineImage;

	private Image fourLineImage;

	private Transform kong;

	private int sumPage = 1;

	private int curNum = 1;

	/// <summary>
	/// After ShowOneselfHorseData this refers to the manager's own list, so counts read later in
	/// event handlers reflect its current contents.
	/// </summary>
	private List<HorseData> cubHorseData;

	private CountDownManager m_CountBuffTime;

	private List<CountDownManager> CDM_list;

	/// <summary>
	/// Both lists exist before Start, so BiaoQian and OnDestroy can read CDM_list safely.
	/// </summary>
	private void Awake()
	{
		cubHorseData = new List<HorseData>();
		CDM_list = new List<CountDownManager>();
	}

	private void Start()
	{
		base.Start();
		// Events are registered before the first draw.
		init_event();
		Stable_Init();
	}

	private void Stable_Init()
	{
		previousPage_Button = transform.Find("PreviousPage_Button").GetComponent<Button>();
		previousPage_Button.onClick.AddListener(PreviousPage);
		nextPage_Button = transform.Find("NextPage_Button").GetComponent<Button>();
		nextPage_Button.onClick.AddListener(NextPage);
		oneLineTran = transform.Find("OneLine");
		oneLineImage = oneLineTran.GetComponent<Image>();
		oneLine = oneLineTran.GetComponent<UICubHorseData>();
		if (oneLine == null)
		{
			oneLineTran.gameObject.AddComponent<UICubHorseData>();
			oneLine = oneLineTran.GetComponent<UICubHorseData>();
		}
		towLineTran = transform.Find("TowLine");
		towLineImage = towLineTran.GetComponent<Image>();
		towLine = towLineTran.GetComponent<UICubHorseData>();
		if (towLine == null)
		{
			towLineTran.gameObject.AddComponent<UICubHorseData>();
			towLine = towLineTran.GetComponent<UICubHorseData>();
		}
		threeLineTran = transform.Find("ThreeLine");
		threeLineImage = threeLineTran.GetComponent<Image>();
		threeLine = threeLineTran.GetComponent<UICubHorseData>();
		if (threeLine == null)
		{
			threeLineTran.gameObject.AddComponent<UICubHorseData>();
			threeLine = threeLineTran.GetComponent<UICubHorseData>();
		}
		fourLineTran = transform.Find("FourLine");
		fourLineImage = fourLineTran.GetComponent<Image>();
		fourLine = fourLineTran.GetComponent<UICubHorseData>();
		if (fourLine == null)
		{
			fourLineTran.gameObject.AddComponent<UICubHorseData>();
			fourLine = fourLineTran.GetComponent<UICubHorseData>();
		}
		curPage = transform.Find("CurPage").GetComponent<Text>();
		kong = transform.Find("Kong");
		// The Kong child is shown only when the manager's list is empty.
		if (MonoSingleton<HorseDataManage>.Instance.meCubHorseData.Count == 0)
		{
			kong.gameObject.SetActive(true);
		}
		else
		{
			kong.gameObject.SetActive(false);
		}
		ShowOneselfHorseData();
	}

	private void init_event()
	{
		KBEngine.Event.registerOut("onReqProcreateHorseCub", this, "onReqProcreateHorseCub");
		KBEngine.Event.registerOut("addProcreateHorse", this, "addProcreateHorse");
	}

	private void PreviousPage()
	{
		Debug.Log("上一页");
		// The page is read back from the displayed text; on page 1 nothing happens.
		string[] pageParts = curPage.text.Split('/');
		if (!pageParts[0].Equals("1"))
		{
			// Leaving the last page turns every row back on, because a short last page may have
			// hidden some.
			if (pageParts[0].Equals(sumPage.ToString()))
			{
				On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
			}
			curNum--;
			curPage.text = curNum + "/" + sumPage;
			GetFourHorseValue(curNum);
		}
	}

	private void NextPage()
	{
		int partialPage = 0;
		Debug.Log("下一页");
		string[] pageParts = curPage.text.Split('/');
		// partialPage adds one when the last page is partial: with 9 horses on page 2, 9/4 = 2 >
		// 2-1, so it moves to page 3; with 8 horses on page 2, 2 > 2 fails and it stays.
		if (cubHorseData.Count % 4 != 0)
		{
			partialPage = 1;
		}
		if (cubHorseData.Count / 4 > curNum - partialPage && !pageParts[0].Equals(sumPage.ToString()))
		{
			// Stepping from the second-to-last page hides unused rows before the last page is
			// filled.
			if (pageParts[0].Equals((sumPage - 1).ToString()))
			{
				LastPageShow();
			}
			curNum++;
			curPage.text = curNum + "/" + sumPage;
			if (curNum != sumPage)
			{
				GetFourHorseValue(curNum);
			}
			else
			{
				// Fills only count % 4 rows on the last page; GetLastPageValue treats 0 as a full
				// page.
				GetLastPageValue(cubHorseData.Count % 4);
			}
		}
	}

	private void ShowOneselfHorseData()
	{
		// Turns all rows on first; a short last page then hides its extras in LastPageShow.
		On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
		cubHorseData = MonoSingleton<HorseDataManage>.Instance.meCubHorseData;
		if (cubHorseData.Count > 0)
		{
			if (cubHorseData.Count % 4 > 0)
			{
				// Rounds the page count up: 9 horses gives 3 pages, 8 gives 2.
				sumPage = cubHorseData.Count / 4 + 1;
			}
			else
			{
				sumPage = cubHorseData.Count / 4;
			}
			if (cubHorseData.Count > 3 && curNum != sumPage)
			{
				GetFourHorseValue(curNum);
			}
			else
			{
				GetLastPageValue(cubHorseData.Count % 4);
				LastPageShow();
			}
		}
		else
		{
			// With no horses every row is hidden, but the page text is still written from the
			// existing curNum and sumPage.
			On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
		}
		curPage.text = curNum + "/" + sumPage;
	}

	/// <summary>
	/// num1 is the number of horses on the last page, and 0 means that page is full.
	/// </summary>
	private void GetLastPageValue(int num1)
	{
		switch (num1)
		{
		case 0:
			GetFourHorseValue(sumPage);
			break;
		case 1:
			GetOneHorseValue(sumPage);
			break;
		case 2:
			GetTowHorseValue(sumPage);
			break;
		case 3:
			GetThreeHorseValue(sumPage);
			break;
		}
	}

	private void GetOneHorseValue(int _curNum)
	{
		BiaoQian(_curNum, oneLine);
	}

	private void GetTowHorseValue(int _curNum)
	{
		BiaoQian(_curNum, oneLine, towLine);
	}

	private void GetThreeHorseValue(int _curNum)
	{
		BiaoQian(_curNum, oneLine, towLine, threeLine);
	}

	private void GetFourHorseValue(int _curNum)
	{
		BiaoQian(_curNum, oneLine, towLine, threeLine, fourLine);
	}

	/// <summary>
	/// Rows are filled in argument order, so one row fills oneLine only and three rows fill the top
	/// three. Earlier timers are stopped first so countdowns from the previous page stop writing
	/// into reused rows.
	/// </summary>
	private void BiaoQian(int curnum, params object[] tran)
	{
		if (CDM_list.Count > 0)
		{
			for (int i = 0; i < CDM_list.Count; i++)
			{
				if (CDM_list[i] != null)
				{
					CDM_list[i].UnRegisterTriggerTime();
					CDM_list[i] = null;
				}
			}
		}
		CDM_list.Clear();
		int row = 0;
		foreach (object obj in tran)
		{
			// The hot-fix path loads the sprite asynchronously through the atlas manager; the
			// other path loads it immediately.
			if (GameRunningManager.Instance.isHotFix)
			{
				// Item index is curnum*4-4+row: page 2, row 0 reads index 4.
				int typeName = cubHorseData[curnum * 4 - 4 + row].horseType;
				SetTypeImage(typeName, obj);
			}
			else
			{
				(obj as UICubHorseData).type_Image.sprite = GetTypeImage(cubHorseData[curnum * 4 - 4 + row].horseType);
			}
			(obj as UICubHorseData).horseUID.text = cubHorseData[curnum * 4 - 4 + row].horseUID.ToString();
			(obj as UICubHorseData).hid.text = cubHorseData[curnum * 4 - 4 + row].hid.ToString();
			(obj as UICubHorseData).horseType.text = GetTypeString(cubHorseData[curnum * 4 - 4 + row].horseType);
			(obj as UICubHorseData).race_num.text = cubHorseData[curnum * 4 - 4 + row].race + "·" + cubHorseData[curnum * 4 - 4 + row].severalGenerations + "代";
			(obj as UICubHorseData).Show3DModel(cubHorseData[curnum * 4 - 4 + row]);
			CountDown(cubHorseData[curnum * 4 - 4 + row], (obj as UICubHorseData).tiShi_Text);
			row++;
		}
	}

	private void CountDown(HorseData hd, Text m_CoudowntText)
	{
		TimeSpan timeSpan = GameFunc.CoutTimeNumber(hd.procreate_time);
		// Converts waittime from hours to seconds and subtracts the seconds of the span
		// CoutTimeNumber returns for procreate_time: waittime 2 gives 7200 s, and with a span of
		// 1800 s that leaves 5400 s.
		int time = (int)((int)(hd.waittime * 3600) - timeSpan.TotalSeconds);
		if (time > 0)
		{
			// A row that showed a grown foal had its text hidden.
			m_CoudowntText.enabled = true;
			m_CountBuffTime = new CountDownManager(time, m_CoudowntText, TimeFormat.None_H_M_S, CoutTomeCall, 0);
			m_CountBuffTime.RegisterTriggerTime(1f);
			CDM_list.Add(m_CountBuffTime);
		}
		else
		{
			m_CoudowntText.enabled = false;
		}
	}

	public void CoutTomeCall()
	{
	}

	/// <summary>
	/// Turns all four rows on, then hides the unused ones: a remainder of 1 keeps only oneLine, 2
	/// keeps oneLine and towLine, 3 hides only fourLine, and 0 keeps all.
	/// </summary>
	private void LastPageShow()
	{
		switch (cubHorseData.Count % 4)
		{
		case 0:
			On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
			break;
		case 1:
			On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
			On_Off(false, fourLineTran, threeLineTran, towLineTran);
			break;
		case 2:
			On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
			On_Off(false, fourLineTran, threeLineTran);
			break;
		case 3:
			On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
			On_Off(false, fourLineTran);
			break;
		}
	}

	/// <summary>
	/// Despite the parameter name, passing true shows and false hides each transform.
	/// </summary>
	private void On_Off(bool off, params object[] tran)
	{
		foreach (object obj in tran)
		{
			(obj as Transform).gameObject.SetActive(off);
		}
	}

	/// <summary>
	/// Types 1 to 4 map to their own sprites, and any other value falls back to the sprite used for
	/// type 1.
	/// </summary>
	private Sprite GetTypeImage(int typeName)
	{
		return typeName switch
		{
			4 => GameFunc.GetSpriteByTypeAndName("Texture2D/HorseMain", "ui_h01_hanjian"), 
			3 => GameFunc.GetSpriteByTypeAndName("Texture2D/HorseMain", "ui_h01_shishi"), 
			2 => GameFunc.GetSpriteByTypeAndName("Texture2D/HorseMain", "ui_h01_xiyou"), 
			1 => GameFunc.GetSpriteByTypeAndName("Texture2D/HorseMain", "ui_h01_putong"), 
			_ => GameFunc.GetSpriteByTypeAndName("Texture2D/HorseMain", "ui_h01_putong"), 
		};
	}

	/// <summary>
	/// Uses the same names as GetTypeImage, but the row's sprite only changes when the atlas
	/// callback runs.
	/// </summary>
	private void SetTypeImage(int typeName, object uhd)
	{
		string atlasName = string.Empty;
		switch (typeName)
		{
		case 4:
			atlasName = "ui_h01_hanjian";
			break;
		case 3:
			atlasName = "ui_h01_shishi";
			break;
		case 2:
			atlasName = "ui_h01_xiyou";
			break;
		case 1:
			atlasName = "ui_h01_putong";
			break;
		default:
			atlasName = "ui_h01_putong";
			break;
		}
		AtlasResManager.Inst.GetSpriteByName(atlasName, delegate(Sprite mSprite)
		{
			(uhd as UICubHorseData).type_Image.sprite = mSprite;
		});
	}

	/// <summary>
	/// Unknown types get the same label as type 1.
	/// </summary>
	private string GetTypeString(int typeName)
	{
		return typeName switch
		{
			4 => "罕见", 
			3 => "史诗", 
			2 => "稀有", 
			1 => "普通", 
			_ => "普通", 
		};
	}

	/// <summary>
	/// Updates the Kong visibility from the current count and redraws the page from the manager's
	/// list.
	/// </summary>
	public void onReqProcreateHorseCub(ulong horseID)
	{
		if (cubHorseData.Count == 0)
		{
			kong.gameObject.SetActive(true);
		}
		else
		{
			kong.gameObject.SetActive(false);
		}
		ShowOneselfHorseData();
	}

	/// <summary>
	/// Recomputes the page count and pulls curNum back if its page no longer exists: 5 horses on
	/// page 2 dropping to 4 gives sumPage 1, curNum goes to 1, and the page is then redrawn as a
	/// full last page.
	/// </summary>
	public void addProcreateHorse(ulong horseID)
	{
		if (cubHorseData.Count == 0)
		{
			kong.gameObject.SetActive(true);
		}
		else
		{
			kong.gameObject.SetActive(false);
		}
		if (cubHorseData.Count > 0)
		{
			if (cubHorseData.Count % 4 > 0)
			{
				sumPage = cubHorseData.Count / 4 + 1;
			}
			else
			{
				sumPage = cubHorseData.Count / 4;
			}
			if (cubHorseData.Count > 3)
			{
				// Steps back only one page, so this handles the page count shrinking by one.
				if (curNum > sumPage)
				{
					curNum--;
					GetFourHorseValue(curNum);
				}
				if (curNum == sumPage)
				{
					GetLastPageValue(cubHorseData.Count % 4);
					LastPageShow();
				}
				if (curNum < sumPage)
				{
					GetFourHorseValue(curNum);
					On_Off(true, fourLineTran, threeLineTran, towLineTran, oneLineTran);
				}
			}
			else
			{
				GetLastPageValue(cubHorseData.Count % 4);
				LastPageShow();
			}
		}
		else
		{
			On_Off(false, fourLineTran, threeLineTran, towLineTran, oneLineTran);
		}
		curPage.text = curNum + "/" + sumPage;
	}

	/// <summary>
	/// Stops every live countdown and drops all KBEngine registrations for this window.
	/// </summary>
	private void OnDestroy()
	{
		if (CDM_list.Count > 0)
		{
			for (int i = 0; i < CDM_list.Count; i++)
			{
				if (CDM_list[i] != null)
				{
					CDM_list[i].UnRegisterTriggerTime();
					CDM_list[i] = null;
				}
			}
		}
		CDM_list.Clear();
		KBEngine.Event.deregisterOut(this);
	}
}
