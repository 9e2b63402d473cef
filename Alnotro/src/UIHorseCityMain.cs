/*
 * Drives the horse market main window: it finds its child UI by hierarchy path, wires the top and
 * bottom buttons, and switches between deal, breed and search panels, each shown as either an
 * interface view or a list view. Shared flags tie the handlers together: on_off records whether
 * deal or breed is the selected tab, cutSwitch drives the layout toggle, PatternImage remembers
 * the last chosen layout sprite, and lastMenu records the bottom menu (1 market, 2 race course, 3
 * stable). Layout is often read back from the pattern button's sprite name, so the sprite helpers
 * and the panel toggles must stay in step. Sprites load synchronously from Texture2D folders, or
 * through a callback when isHotFix is set. Start registers the engine and static events before
 * Hourse_init looks up the UI and sets its initial state.
 */
using KBEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIHorseCityMain : WindowsBase
{
	/// <summary>
	/// Layout toggle read by Pattern: in the deal panel true means the next press shows the list,
	/// while in the breed panel false means the next press shows the list; both branches share this
	/// one flag.
	/// </summary>
	private bool cutSwitch = true;
	private bool breedCutSwitch = true;
	/// <summary>
	/// True while the deal tab is selected, false while breed is; Deal sets it true, Breed sets it
	/// false, and Horse_Show and Search read it to pick which panel or search window to use.
	/// </summary>
	private bool on_off = true;
	private bool closeObj = true;
	/// <summary>
	/// Bottom menu selection: 1 market, 2 race course, 3 stable. Show_bg, OneselfMessage,
	/// CloseInterface and OpenInterface branch on it.
	/// </summary>
	private int lastMenu = 1;
	/// <summary>
	/// Sprite name of the layout last chosen by Pattern for deal or breed; "ui_co_hb" pairs with
	/// the stable background and "ui_co_ic" with background1, and collHorseInterface restores both
	/// from it.
	/// </summary>
	private string PatternImage = "ui_co_hb";
	private UnityEngine.UI.Button return_Button;
	private UnityEngine.UI.Button headPortrait;
	private UnityEngine.UI.RawImage head_Raw;
	private UnityEngine.UI.Button task_Button;
	private UnityEngine.UI.Button topUp_Button;
	private UnityEngine.UI.Button share_button;
	private UnityEngine.UI.Button deal_Button;
	private UnityEngine.UI.Button breed_Button;
	private UnityEngine.UI.Button search_Button;
	/// <summary>
	/// Static so other code can reach it; Search, Pattern and HorseCity read its sprite name to
	/// tell which layout is current.
	/// </summary>
	public static Image pattern_ButtonImage;
	private UnityEngine.UI.Button pattern_Button;
	private UnityEngine.UI.Button horseCity_Button;
	private UnityEngine.UI.Button raceCourse_Button;
	private UnityEngine.UI.Button notice_Button;
	private Transform dealInterface;
	private Transform horseList;
	private Transform dealSystem;
	private Transform breedSystem;
	private Transform breedInterface;
	private Transform breedHorseList;
	private Transform raceCourse_trans;
	private Transform searchSystem;
	private Transform searchInterface;
	private Transform searchHorseList;
	private GameObject obj_Head_AllRead;
	private GameObject obj_Task_AllRead;
	private GameObject obj_Activity_AllRead;
	private UnityEngine.UI.Image deal_Image;
	private UnityEngine.UI.Image breed_Image;
	private UnityEngine.UI.Text deal_Text;
	private UnityEngine.UI.Text breed_Text;
	private UnityEngine.UI.Text Gold_Text;
	private UnityEngine.UI.Text horseCityName;
	private Transform top_Anchors;
	private Transform cutInterface;
	public static Image background;
	/// <summary>
	/// Holds the first instance that runs Hourse_init; later instances leave it unchanged.
	/// </summary>
	public static UIHorseCityMain insta;
	private void Start()
	{
		base.Start();
		// Event registration runs before the UI lookup, so engine callbacks can arrive once Start
		// finishes.
		this.init_event();
		this.Hourse_init();
	}
	private void Hourse_init()
	{
		if (UIHorseCityMain.insta == null)
		{
			UIHorseCityMain.insta = this;
		}
		// Every path below is relative to this window's transform; a renamed child makes Find
		// return null and the following GetComponent throws.
		UIHorseCityMain.background = transform.Find("Background").GetComponent<Image>();
		this.top_Anchors = transform.Find("Root_Anchors/Top_Anchors");
		this.cutInterface = this.top_Anchors.Find("CutInterface");
		this.return_Button = this.top_Anchors.Find("Return_Button").GetComponent<UnityEngine.UI.Button>();
		this.return_Button.onClick.AddListener(this.Close);
		this.headPortrait = this.top_Anchors.Find("HeadPortrait").GetComponent<UnityEngine.UI.Button>();
		this.headPortrait.onClick.AddListener(this.OneselfMessage);
		this.head_Raw = this.top_Anchors.Find("HeadPortrait").GetComponent<UnityEngine.UI.RawImage>();
		this.obj_Head_AllRead = this.top_Anchors.Find("HeadPortrait/IsDone").gameObject;
		this.obj_Task_AllRead = this.top_Anchors.Find("Task_Button/isDone").gameObject;
		this.obj_Activity_AllRead = this.top_Anchors.Find("HeadPortrait/IsDone_Activity").gameObject;
		// 设置红点状态
		this.ChangeState_Task(this.GetCurrentState_Task());
		this.ChangeState_Notice(this.GetCurrentState_Notice());
		this.task_Button = this.top_Anchors.Find("Task_Button").GetComponent<UnityEngine.UI.Button>();
		this.task_Button.onClick.AddListener(this.Task_Button);
		this.topUp_Button = this.top_Anchors.Find("Gold").GetComponent<UnityEngine.UI.Button>();
		this.topUp_Button.onClick.AddListener(this.TopUp);
		this.share_button = this.top_Anchors.Find("Share_Button").GetComponent<UnityEngine.UI.Button>();
		this.share_button.onClick.AddListener(this.Share_Button);
		this.deal_Button = this.top_Anchors.Find("CutInterface/Deal_Button").GetComponent<UnityEngine.UI.Button>();
		this.deal_Button.onClick.AddListener(this.Deal);
		this.deal_Image = this.deal_Button.GetComponent<Image>();
		this.deal_Text = this.deal_Button.GetComponentInChildren<Text>();
		this.breed_Button = this.top_Anchors.Find("CutInterface/Breed_Button").GetComponent<UnityEngine.UI.Button>();
		this.breed_Button.onClick.AddListener(this.Breed);
		this.breed_Image = this.breed_Button.GetComponent<Image>();
		this.breed_Text = this.breed_Button.GetComponentInChildren<Text>();
		this.search_Button = this.top_Anchors.Find("CutInterface/Search_Button").GetComponent<UnityEngine.UI.Button>();
		this.search_Button.onClick.AddListener(this.Search);
		this.pattern_Button = this.top_Anchors.Find("CutInterface/Pattern_Button/P_Button").GetComponent<UnityEngine.UI.Button>();
		this.pattern_Button.onClick.AddListener(this.Pattern);
		UIHorseCityMain.pattern_ButtonImage = this.top_Anchors.Find("CutInterface/Pattern_Button").GetComponent<Image>();
		this.horseCityName = this.top_Anchors.Find("HorseCityName").GetComponent<Text>();
		this.horseCity_Button = transform.Find("Bottom_Button/HorseCity_Button").GetComponent<UnityEngine.UI.Button>();
		this.horseCity_Button.onClick.AddListener(this.HorseCity);
		this.raceCourse_trans = transform.Find("Bottom_Button/RaceCourse_Button");
		this.raceCourse_Button = transform.Find("Bottom_Button/RaceCourse_Button").GetComponent<UnityEngine.UI.Button>();
		this.raceCourse_Button.onClick.AddListener(this.RaceCourse);
		this.notice_Button = transform.Find("Bottom_Button/Notice_Button").GetComponent<UnityEngine.UI.Button>();
		this.notice_Button.onClick.AddListener(this.Notic);
		this.dealSystem = transform.Find("DealSystem");
		this.dealInterface = transform.Find("DealSystem/DealInterface");
		this.horseList = transform.Find("DealSystem/HorseList");
		this.breedSystem = transform.Find("BreedSystem");
		this.breedInterface = this.breedSystem.Find("BreedInterface");
		// The breed panels get their controller scripts here if the prefab lacks them, so each
		// panel always carries its script.
		if(this.breedInterface.GetComponent<UIBreed>()==null)
		{
			this.breedInterface.gameObject.AddComponent<UIBreed>();
		}
		this.breedHorseList = this.breedSystem.Find("BreedHorseList");
        
		if(this.breedHorseList.GetComponent<UIBreedList>()==null)
		{
			this.breedHorseList.gameObject.AddComponent<UIBreedList>();
		}
		this.searchSystem = transform.Find("SearchSystem");
		this.searchInterface = this.searchSystem.Find("SearchInterface");
		this.searchHorseList = this.searchSystem.Find("SearchHorseList");
		// Start state: every list view, the breed panel and the search panel are hidden; the deal
		// panel and its interface view are left as the prefab has them.
		this.horseList.gameObject.SetActive(false);
		this.breedHorseList.gameObject.SetActive(false);
		this.breedSystem.gameObject.SetActive(false);
		this.searchHorseList.gameObject.SetActive(false);
		this.searchSystem.gameObject.SetActive(false);
		this.Gold_Text = this.top_Anchors.Find("Gold/Text").GetComponent<Text>();
		// Must follow the lookups above, because init_Script adds components to dealInterface,
		// horseList, searchInterface and searchHorseList.
		this.init_Script();
		// Fills the gold label once now; later changes arrive through the onGoldChanged engine
		// event.
		this.onGoldChanged();
		// The race course button is visible only when the game reports horse racing as enabled.
		this.raceCourse_trans.gameObject.SetActive(GameRunningManager.Instance.m_IsHorseRacing);
		// Later head texture changes call set_Head through this static action; the next line
		// copies the texture that is already there.
		AndriodGetImage.head_Action += new System.Action(this.set_Head);
		this.head_Raw.texture = AndriodGetImage.texture;
	}
	/// <summary>
	/// Adds each panel's controller script only when it is missing, so calling this again adds no
	/// duplicate.
	/// </summary>
	private void init_Script()
	{
		if (this.dealInterface.GetComponent<UIExamineBuyHorse>() == null)
		{
			this.dealInterface.gameObject.AddComponent<UIExamineBuyHorse>();
		}
		if (this.horseList.GetComponent<UISelectHorseList>() == null)
		{
			this.horseList.gameObject.AddComponent<UISelectHorseList>();
		}
		if (this.searchInterface.GetComponent<UISearchAll>() == null)
		{
			this.searchInterface.gameObject.AddComponent<UISearchAll>();
		}
		if (this.searchHorseList.GetComponent<UISearchAllList>() == null)
		{
			this.searchHorseList.gameObject.AddComponent<UISearchAllList>();
		}
	}
	/// <summary>
	/// The parameterless overload is the one that matches the System.Action subscribed to
	/// head_Action.
	/// </summary>
	private void set_Head()
	{
		this.head_Raw.texture = AndriodGetImage.texture;
	}
	private void set_Head(Texture2D texture)
	{
		this.head_Raw.texture = texture;
	}
	private void Ono()
	{
		gameObject.SetActive(true);
	}
	/// <summary>
	/// registerOut binds by method name string, so the public methods onGoldChanged,
	/// notifyReadMessage and notifyTaskFinish must keep these exact names.
	/// </summary>
	private void init_event()
	{
		KBEngine.Event.registerOut("onGoldChanged", this, "onGoldChanged");
		KBEngine.Event.registerOut("notifyReadMessage", this, "notifyReadMessage");
		KBEngine.Event.registerOut("notifyTaskFinish", this, "notifyTaskFinish");
        // The three static events pass a bool that shows or hides a marker object; OnDestroy
        // removes the same handlers.
        UINotice.ResetNoticeState += this.ChangeState_Notice;
		UIDailyTask.ResetTaskState += this.ChangeState_Task;
		UIActivityManage.resetActivityState += this.ChangeState_Activity;
	}
	private void OnDestroy()
	{
		// Static events outlive this window, so each handler is removed here to stop calls into a
		// destroyed object.
		UINotice.ResetNoticeState -= this.ChangeState_Notice;
		UIDailyTask.ResetTaskState -= this.ChangeState_Task;
		UIActivityManage.resetActivityState -= this.ChangeState_Activity;
		KBEngine.Event.deregisterOut(this);
		// Mirrors the += in Hourse_init so the static head_Action no longer points
		// at this instance.
		AndriodGetImage.head_Action -= new System.Action(this.set_Head);
	}
	private void Close()
	{
		Debug.Log("关闭");
	}
	private void Share_Button()
	{
		Debug.Log("分享");
		WindowsManager.getManager().openWindows("UI/Share/UIShareInterface", typeof(UIShare), "UIShareInterface");
	}
	private void TopUp()
	{
		Debug.Log("充值");
		WindowsManager.getManager().openWindows("UI/TopUp/UITopUp", typeof(UITopUpInterface), "UITopUp");
	}
	private void Task_Button()
	{
		WindowsManager.getManager().openWindows("UI/DailyTask/DailyTasks", typeof(UIDailyTask), "DailyTasks");
		Debug.Log("任务");
	}
	/// <summary>
	/// Public entry that returns to the market panels: it hides search, re-shows the deal or breed
	/// panel chosen by on_off, and brings the pattern sprite and background back in line with
	/// PatternImage. Example: PatternImage "ui_co_ic" while the button shows "ui_co_hb" swaps the
	/// button to ui_co_ic and the background to ui_bg_background1.
	/// </summary>
	public void collHorseInterface()
	{
		this.searchSystem.gameObject.SetActive(false);
		this.Horse_Show(true);
		// The button sprite is reloaded only when its name differs from PatternImage.
		if (!this.PatternImage.Equals(UIHorseCityMain.pattern_ButtonImage.sprite.name))
		{
			if (!GameRunningManager.Instance.isHotFix)
			{
				UIHorseCityMain.pattern_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", this.PatternImage);
			}
			else
			{
				GameFunc.SetSpriteByName(this.PatternImage, delegate(Sprite sp)
				{
					UIHorseCityMain.pattern_ButtonImage.sprite = sp;
				});
			}
		}
		if (this.PatternImage.Equals("ui_co_hb"))
		{
			if (GameRunningManager.Instance.isHotFix)
			{
				GameFunc.SetSpriteByName("ui_bg_stable_bj", delegate(Sprite sp)
				{
					UIHorseCityMain.background.sprite = sp;
				});
			}
			else
			{
				UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_stable_bj");
			}
		}
		else if (this.PatternImage.Equals("ui_co_ic"))
		{
			if (!GameRunningManager.Instance.isHotFix)
			{
				UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_background1");
			}
			else
			{
				GameFunc.SetSpriteByName("ui_bg_background1", delegate(Sprite sp)
				{
					UIHorseCityMain.background.sprite = sp;
				});
			}
		}
	}
	/// <summary>
	/// Head portrait handler: if a market panel is visible it fires a publish request with a zero
	/// id for that panel; otherwise, when the stable tab is highlighted, it refreshes the stable
	/// horse list. The notice window then opens in every case.
	/// </summary>
	private void OneselfMessage()
	{
		if (this.dealSystem.gameObject.activeInHierarchy)
		{
			KBEngine.Event.fireOut("onReqPublishBusinessHorse", new object[]
			{
				0uL
			});
		}
		else if (this.breedSystem.gameObject.activeInHierarchy)
		{
			KBEngine.Event.fireOut("onReqPublishProcreateHorse", new object[]
			{
				0uL
			});
		}
		else if (this.notice_Button.GetComponent<Image>().enabled)
		{
			UIStableInterface.Updata_meHorseList();
		}
		WindowsManager.getManager().openWindows("UI/RaceCourse/UINoticeInterface", typeof(UINotice), "UINoticeInterface");
		// In the market menu the search panel is closed and its horse list cleared before the
		// selected panel is shown again.
		if (this.lastMenu == 1)
		{
            this.searchSystem.gameObject.SetActive(false);
			HorseDataManage.Instance.seHorseList.Clear();
			this.Horse_Show(true);
		}
	}
	/// <summary>
	/// Pairs the "ui_co_hb" pattern sprite with the stable background; in the hot-fix path both are
	/// assigned in callbacks instead of directly.
	/// </summary>
	private void SetSprite_cohb_statble_bj()
	{
		if (GameRunningManager.Instance.isHotFix)
		{
			GameFunc.SetSpriteByName("ui_co_hb", delegate(Sprite sp)
			{
				UIHorseCityMain.pattern_ButtonImage.sprite = sp;
			});
			GameFunc.SetSpriteByName("ui_bg_stable_bj", delegate(Sprite sp)
			{
				UIHorseCityMain.background.sprite = sp;
			});
		}
		else
		{
			UIHorseCityMain.pattern_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_hb");
			UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_stable_bj");
		}
	}
	/// <summary>
	/// Pairs the "ui_co_ic" pattern sprite with ui_bg_background1, the list layout's look.
	/// </summary>
	private void SetSprite_coic_bg1()
	{
		if (GameRunningManager.Instance.isHotFix)
		{
			GameFunc.SetSpriteByName("ui_co_ic", delegate(Sprite sp)
			{
				UIHorseCityMain.pattern_ButtonImage.sprite = sp;
			});
			GameFunc.SetSpriteByName("ui_bg_background1", delegate(Sprite sp)
			{
				UIHorseCityMain.background.sprite = sp;
			});
		}
		else
		{
			UIHorseCityMain.pattern_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_ic");
			UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_background1");
		}
	}
	/// <summary>
	/// Gives the deal tab the "ui_st_anniu" sprite and the breed tab "ui_st_anniu1"; Deal uses it
	/// to mark deal as selected, and SetSpriteAnniuAnniu1 is the mirror for breed.
	/// </summary>
	private void SetSpriteAnniu1anniu()
	{
		if (GameRunningManager.Instance.isHotFix)
		{
			GameFunc.SetSpriteByName("ui_st_anniu1", delegate(Sprite sp)
			{
				this.breed_Image.sprite = sp;
			});
			GameFunc.SetSpriteByName("ui_st_anniu", delegate(Sprite sp)
			{
				this.deal_Image.sprite = sp;
			});
		}
		else
		{
			this.breed_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu1");
			this.deal_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu");
		}
	}
	private void SetSpriteAnniuAnniu1()
	{
		if (GameRunningManager.Instance.isHotFix)
		{
			GameFunc.SetSpriteByName("ui_st_anniu", delegate(Sprite sp)
			{
				this.breed_Image.sprite = sp;
			});
			GameFunc.SetSpriteByName("ui_st_anniu1", delegate(Sprite sp)
			{
				this.deal_Image.sprite = sp;
			});
		}
		else
		{
			this.breed_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu");
			this.deal_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu1");
		}
	}
	/// <summary>
	/// Deal tab handler. Deal and Breed treat "ui_st_anniu" as the sprite of the selected tab.
	/// </summary>
	private void Deal()
	{
		Debug.Log("交易");
		// Deal is already selected: re-show its panel and set the background to match whichever of
		// its two views is active.
		if (this.deal_Image.sprite.name.Equals("ui_st_anniu"))
		{
			this.dealSystem.gameObject.SetActive(true);
			this.breedSystem.gameObject.SetActive(false);
			if (this.dealInterface.gameObject.activeInHierarchy)
			{
				this.SetSprite_cohb_statble_bj();
			}
			else if (this.horseList.gameObject.activeInHierarchy)
			{
				this.SetSprite_coic_bg1();
			}
		}
        this.searchSystem.gameObject.SetActive(false);
        // Coming from breed, the tab sprites swap and on_off flips so Horse_Show and Search now
        // pick deal.
        if (!this.on_off)
		{
			this.SetSpriteAnniu1anniu();
			this.on_off = true;
		}
		// If the deal panel still isn't showing, it is activated and Pattern is called, which
		// toggles its layout once through cutSwitch.
		if (!this.dealSystem.gameObject.activeInHierarchy)
		{
			this.breedSystem.gameObject.SetActive(false);
			this.dealSystem.gameObject.SetActive(true);
			this.Pattern();
		}
	}
	/// <summary>
	/// Breed tab handler: while breeding is disabled it only closes search and shows a tip;
	/// otherwise it mirrors Deal with the roles of the two panels and the on_off value reversed.
	/// </summary>
	private void Breed()
	{
		this.searchSystem.gameObject.SetActive(false);
		if (!GameRunningManager.Instance.m_IsFanZhi)
		{
			NoticeManager.Instance.ShowTipsNotice("敬请期待");
		}
		else
		{
			Debug.Log("繁殖");
			if (this.breed_Image.sprite.name.Equals("ui_st_anniu"))
			{
				this.breedSystem.gameObject.SetActive(true);
				this.dealSystem.gameObject.SetActive(false);
				if (this.breedInterface.gameObject.activeInHierarchy)
				{
					this.SetSprite_cohb_statble_bj();
				}
				else if (this.breedHorseList.gameObject.activeInHierarchy)
				{
					this.SetSprite_coic_bg1();
				}
			}
			// Coming from deal, the tab sprites swap and on_off becomes false, marking breed as
			// selected.
			if (this.on_off)
			{
				this.SetSpriteAnniuAnniu1();
				this.on_off = false;
			}
			if (!this.breedSystem.gameObject.activeInHierarchy)
			{
				this.dealSystem.gameObject.SetActive(false);
				this.breedSystem.gameObject.SetActive(true);
				this.Pattern();
			}
		}
	}
	/// <summary>
	/// Opens the filter window that matches the visible panel (deal gives UISearch, breed gives
	/// UIBreedSearch); if search is already showing, on_off picks the window instead. Then it
	/// switches to the search panel and asks the engine to sort with argument 0.
	/// </summary>
	private void Search()
	{
		Debug.Log("搜索");
		if (this.dealSystem.gameObject.activeInHierarchy)
		{
			WindowsManager.getManager().openWindows("UI/HorseSearch/UISearchInterface", typeof(UISearch), "UISearchInterface");
		}
		if (this.breedSystem.gameObject.activeInHierarchy)
		{
			WindowsManager.getManager().openWindows("UI/HorseSearch/UIBreedSearchInterface", typeof(UIBreedSearch), "UIBreedSearchInterface");
		}
		if (this.searchSystem.gameObject.activeInHierarchy && this.on_off)
		{
			WindowsManager.getManager().openWindows("UI/HorseSearch/UISearchInterface", typeof(UISearch), "UISearchInterface");
		}
		if (this.searchSystem.gameObject.activeInHierarchy && !this.on_off)
		{
			WindowsManager.getManager().openWindows("UI/HorseSearch/UIBreedSearchInterface", typeof(UIBreedSearch), "UIBreedSearchInterface");
		}
		this.dealSystem.gameObject.SetActive(false);
		this.breedSystem.gameObject.SetActive(false);
		this.searchSystem.gameObject.SetActive(true);
		// The search panel follows the current layout: the "ui_co_hb" sprite shows the search
		// interface, any other sprite shows the search list.
		if (UIHorseCityMain.pattern_ButtonImage.sprite.name.Equals("ui_co_hb"))
		{
			this.searchInterface.gameObject.SetActive(true);
			this.searchHorseList.gameObject.SetActive(false);
		}
		else
		{
			this.searchInterface.gameObject.SetActive(false);
			this.searchHorseList.gameObject.SetActive(true);
		}
		// The previous search results are cleared before the new sort request is fired.
		HorseDataManage.Instance.seHorseList.Clear();
		KBEngine.Event.fireOut("onReqHorseSort", new object[]
		{
			(byte)0
		});
	}
	/// <summary>
	/// Toggles between interface and list view in whichever panel is active. Deal example:
	/// cutSwitch true shows horseList, sets cutSwitch false and PatternImage "ui_co_ic"; a second
	/// press shows dealInterface, sets cutSwitch true and PatternImage "ui_co_hb".
	/// </summary>
	private void Pattern()
	{
		Debug.Log("切换排列模式");
		if (this.dealSystem.gameObject.activeInHierarchy)
		{
			if (this.cutSwitch)
			{
				this.horseList.gameObject.SetActive(true);
				this.dealInterface.gameObject.SetActive(false);
				this.cutSwitch = false;
				this.SetSprite_coic_bg1();
				this.PatternImage = "ui_co_ic";
			}
			else
			{
				this.dealInterface.gameObject.SetActive(true);
				this.horseList.gameObject.SetActive(false);
				this.cutSwitch = true;
				this.SetSprite_cohb_statble_bj();
				this.PatternImage = "ui_co_hb";
			}
		}
		if (this.breedSystem.gameObject.activeInHierarchy)
		{
			// The breed branch reads cutSwitch the opposite way: false means switch to the list.
			if (!this.cutSwitch)
			{
				this.breedHorseList.gameObject.SetActive(true);
				this.breedInterface.gameObject.SetActive(false);
				this.cutSwitch = true;
				this.SetSprite_coic_bg1();
				this.PatternImage = "ui_co_ic";
			}
			else
			{
				this.breedInterface.gameObject.SetActive(true);
				this.breedHorseList.gameObject.SetActive(false);
				this.cutSwitch = false;
				this.SetSprite_cohb_statble_bj();
				this.PatternImage = "ui_co_hb";
			}
		}
		// Search has no flag of its own; the current button sprite decides the view, and
		// PatternImage is left unchanged here.
		if (this.searchSystem.gameObject.activeInHierarchy)
		{
			if (UIHorseCityMain.pattern_ButtonImage.sprite.name.Equals("ui_co_ic"))
			{
				this.searchInterface.gameObject.SetActive(true);
				this.searchHorseList.gameObject.SetActive(false);
				this.SetSprite_cohb_statble_bj();
			}
			else
			{
				this.searchInterface.gameObject.SetActive(false);
				this.searchHorseList.gameObject.SetActive(true);
				this.SetSprite_coic_bg1();
			}
		}
	}
	/// <summary>
	/// Market menu: the background follows the pattern sprite ("ui_co_ic" gives background1,
	/// anything else the stable background), then the title and highlight update.
	/// </summary>
	private void HorseCity()
	{
		this.searchSystem.gameObject.SetActive(false);
		Debug.Log("马市1");
		if ("ui_co_ic".Equals(UIHorseCityMain.pattern_ButtonImage.sprite.name))
		{
			if (GameRunningManager.Instance.isHotFix)
			{
				GameFunc.SetSpriteByName("ui_bg_background1", delegate(Sprite sp)
				{
					UIHorseCityMain.background.sprite = sp;
				});
			}
			else
			{
				UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_background1");
			}
		}
		else if (GameRunningManager.Instance.isHotFix)
		{
			GameFunc.SetSpriteByName("ui_bg_stable_bj", delegate(Sprite sp)
			{
				UIHorseCityMain.background.sprite = sp;
			});
		}
		else
		{
			UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_stable_bj");
		}
		this.horseCityName.text = "马市";
		// lastMenu must be set before Show_bg, because Show_bg's bool overload reads it to decide
		// which panels and windows to keep.
		this.lastMenu = 1;
        this.Show_bg(1);
	}
	/// <summary>
	/// Race course menu: the stable background is set, the market panels are hidden and the stable
	/// window deleted by Show_bg, and then the race course window opens.
	/// </summary>
	private void RaceCourse()
	{
		if (GameRunningManager.Instance.isHotFix)
		{
			GameFunc.SetSpriteByName("ui_bg_stable_bj", delegate(Sprite sp)
			{
				UIHorseCityMain.background.sprite = sp;
			});
		}
		else
		{
			UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_stable_bj");
		}
		Debug.Log("赛马场2");
		this.horseCityName.text = "竞技场";
		this.lastMenu = 2;
        this.Show_bg(2);
		WindowsManager.getManager().openWindows("UI/RaceCourse/UIRaceCourseInterface", typeof(UIRaceCourse), "UIRaceCourseInterface");
	}
	/// <summary>
	/// Stable menu: Show_bg(3) hides the market panels and deletes the race course window before
	/// the stable window opens.
	/// </summary>
	private void Notic()
	{
		Debug.Log("马房");
		this.horseCityName.text = "马房";
		this.lastMenu = 3;
        this.Show_bg(3);
		WindowsManager.getManager().openWindows("UI/Stable/UIStable", typeof(UIStableMessage), "UIStable");
	}
    /// <summary>
    /// Maps a menu number to a single highlighted bottom button; values other than 1 to 3 do
    /// nothing at all.
    /// </summary>
    private void Show_bg(int i)
    {
        switch (i)
        {
            case 1: this.Show_bg(true, false, false); break;
            case 2: this.Show_bg(false, true, false); break;
            case 3: this.Show_bg(false, false, true); break;
            default: break;
        }
    }
	/// <summary>
	/// Enables only the highlighted button's Image, then shows or hides the market panels and
	/// deletes the windows of the menus not chosen, based on lastMenu rather than on the flags
	/// passed in.
	/// </summary>
	private void Show_bg(bool b1, bool b2, bool b3)
	{
		this.horseCity_Button.GetComponent<Image>().enabled = b1;
		this.raceCourse_Button.GetComponent<Image>().enabled = b2;
		this.notice_Button.GetComponent<Image>().enabled = b3;
		if (this.lastMenu == 1)
		{
			this.Horse_Show(true);
			WindowsManager.getManager().DeleteWin("UIRaceCourseInterface");
			WindowsManager.getManager().DeleteWin("UIStable");
		}
		else if (this.lastMenu == 2)
		{
			this.Horse_Show(false);
			WindowsManager.getManager().DeleteWin("UIStable");
		}
		else if (this.lastMenu == 3)
		{
			this.Horse_Show(false);
			WindowsManager.getManager().DeleteWin("UIRaceCourseInterface");
		}
	}
	/// <summary>
	/// Showing turns on only the panel selected by on_off plus the tab bar and does not hide the
	/// other panel; hiding turns off deal, breed, search and the tab bar together.
	/// </summary>
	public void Horse_Show(bool b)
	{
		if (b)
		{
			if (this.on_off)
			{
				this.dealSystem.gameObject.SetActive(b);
				this.cutInterface.gameObject.SetActive(b);
			}
			if (!this.on_off)
			{
				this.breedSystem.gameObject.SetActive(b);
				this.cutInterface.gameObject.SetActive(b);
			}
		}
		else
		{
			this.dealSystem.gameObject.SetActive(b);
			this.breedSystem.gameObject.SetActive(b);
			this.searchSystem.gameObject.SetActive(b);
			this.cutInterface.gameObject.SetActive(b);
		}
	}
	/// <summary>
	/// True when any message has state 0; an empty dictionary returns false at once.
	/// </summary>
	private bool GetCurrentState_Notice()
	{
		Dictionary<ulong, MessageListData> messageData = HorseMarketDataManager.Instance.m_MessageListData;
		if (messageData.Count == 0)
		{
			return false;
		}
		foreach (KeyValuePair<ulong, MessageListData> current in messageData)
		{
			if (current.Value.state == 0)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True when any task has fstate 1; no tasks gives false.
	/// </summary>
	private bool GetCurrentState_Task()
	{
		Dictionary<ulong, TaskData> taskData = HorseMarketDataManager.Instance.m_TasksData;
		foreach (KeyValuePair<ulong, TaskData> current in taskData)
		{
			if (current.Value.fstate == 1)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Despite the parameter name, true makes the marker object visible and false hides it; the two
	/// handlers below follow the same rule.
	/// </summary>
	private void ChangeState_Task(bool isAllRead)
	{
		this.obj_Task_AllRead.SetActive(isAllRead);
	}
	private void ChangeState_Notice(bool isAllRead)
	{
		this.obj_Head_AllRead.SetActive(isAllRead);
	}
	private void ChangeState_Activity(bool isAllRead)
	{
		this.obj_Activity_AllRead.SetActive(isAllRead);
	}
	public void onGoldChanged()
	{
		// m_Gold is cast to int before it is formatted for the label.
		this.Gold_Text.text = ((int)UserDataJSONManager.GetManager().m_Gold).ToString();
	}
	/// <summary>
	/// The message id is not used; any read-message notice turns the head marker on.
	/// </summary>
	public void notifyReadMessage(ulong arg1)
	{
		this.obj_Head_AllRead.SetActive(true);
	}
	public void notifyTaskFinish(uint arg1)
	{
		this.obj_Task_AllRead.SetActive(true);
	}
	/// <summary>
	/// Only menus 1 and 3 react: the market hides this whole window, the stable forwards to
	/// UIStableMessage.insta, and the race course menu does nothing. OpenInterface follows the same
	/// rule.
	/// </summary>
	public void CloseInterface()
	{
		if (this.lastMenu == 1)
		{
			gameObject.SetActive(false);
		}
		else if (this.lastMenu == 3)
		{
            UIStableMessage.insta.CloseInterface();
		}
	}
	public void OpenInterface()
	{
		if (this.lastMenu == 1)
		{
			gameObject.SetActive(true);
		}
		else if (this.lastMenu == 3)
		{
            UIStableMessage.insta.OpenInterface();
		}
	}
}
