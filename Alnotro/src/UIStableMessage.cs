/*
 * Drives the stable screen, which has two tabs, the stable and the cubs, each with a list view and
 * a trading view. Start wires every button, attaches the panel scripts to child objects when they
 * are missing, and subscribes to nickname changes. The Stable and Cub buttons swap the tab
 * sprites, toggle the search button and activate one system, then call Pattern. Pattern flips
 * between list and trading view for whichever system is active and changes the shared
 * UIHorseCityMain background with it, while on_off and cutSwitch carry the current tab and view
 * between calls.
 */
using KBEngine;
using UnityEngine;
using UnityEngine.UI;
using Event = KBEngine.Event;

public class UIStableMessage : WindowsBase
{
    //这是昵称
    private Text userName;
    //这是ID
    private Text userID;
    //返回按键
    private Button return_Button;
    //头像
    private RawImage headPortrait;
    //马房按键
    private Button stable_Button;
    //幼崽
    private Button cub_Button;
    //个人信息按键
    private Button playerMessage_Button;
    //马房搜索
    private Button search_Button;
    //切换排列模式
    private Button pattern_Button;
    //搜索
    private Transform search_trans;
    //交易界面
    private Transform dealInterface;
    //马匹列表
    private Transform horseList;
    //切换排列模式图片
    private Image pattern_ButtonImage;
    //背景
    private Image background;
    //马房与幼崽按键
    private Image stable_Image;
    private Image cub_Image;
    private Text stable_Text;
    private Text cub_Text;
    //切换
    private bool cutSwitch = true;
    /// <summary>
    /// True while the stable tab is selected, false while the cub tab is; Stable and Cub only swap
    /// button sprites when this disagrees with the pressed tab.
    /// </summary>
    private bool on_off = true;
    //马房
    private Transform stableSystem;
    //幼崽
    private Transform cubSystem;
    //幼崽交易
    private Transform cubInterface;
    //幼崽马信息
    private Transform cubHorseList;

    /// <summary>
    /// Static handle to the first instance whose Start ran; later instances leave it unchanged.
    /// </summary>
    public static UIStableMessage insta;

    private void Start()
    {
        base.Start();
        Hourse_init();
        init_event();
    }

    /// <summary>
    /// Looks up every child by a fixed hierarchy path, so renaming or moving any of these objects
    /// makes Find return null and the following GetComponent throw.
    /// </summary>
    private void Hourse_init()
    {
        if (insta == null)
        {
            insta = this;
        }
        
        // With hot fix on, the sprite is loaded by name and applied in a callback, otherwise it is
        // loaded synchronously from Texture2D/Background; the same two-path pattern repeats for
        // every sprite in this class.
        if (GameRunningManager.Instance.isHotFix) GameFunc.SetSpriteByName("ui_bg_stable_bj", delegate (Sprite sp) { UIHorseCityMain.background.sprite = sp; });
        else UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_stable_bj");
        background = transform.Find("Background").GetComponent<Image>();
        
        //返回按钮
        return_Button = transform.Find("Root_Anchors/Top_Anchors/Return_Button").GetComponent<Button>();
        return_Button.onClick.AddListener(Close);
        headPortrait = transform.Find("Root_Anchors/Top_Anchors/HeadPortrait").GetComponent<RawImage>();
        //个人信息按钮
        playerMessage_Button = transform.Find("Root_Anchors/Top_Anchors/PlayerMessage_Button").GetComponent<Button>();
        playerMessage_Button.onClick.AddListener(PlayMessage);
        //马房按钮
        stable_Button = transform.Find("Root_Anchors/Top_Anchors/CutInterface/Stable_Button").GetComponent<Button>();
        stable_Button.onClick.AddListener(Stable);
        stable_Image = stable_Button.GetComponent<Image>();
        stable_Text = stable_Button.GetComponentInChildren<Text>();


        cub_Button = transform.Find("Root_Anchors/Top_Anchors/CutInterface/Cub_Button").GetComponent<Button>();
        cub_Button.onClick.AddListener(Cub);
         cub_Image = cub_Button.GetComponent<Image>();
         cub_Text = cub_Button.GetComponentInChildren<Text>();
        //马房搜索按钮
        search_trans = transform.Find("Root_Anchors/Top_Anchors/CutInterface/Search_Button");
        search_Button = search_trans.GetComponent<Button>();
        search_Button.onClick.AddListener(Search);
        //排列模式切换
        pattern_Button = transform.Find("Root_Anchors/Top_Anchors/CutInterface/Pattern_Button/P_Button").GetComponent<Button>();
        pattern_Button.onClick.AddListener(Pattern);

        pattern_ButtonImage = transform.Find("Root_Anchors/Top_Anchors/CutInterface/Pattern_Button").GetComponent<Image>();
        //马房
        stableSystem = transform.Find("StableSystem");
        dealInterface = stableSystem.Find("DealInterface");
        // Each child panel gets its script added only if absent, so a prefab that already carries
        // it is not given a second copy.
        if (dealInterface.GetComponent<UIStableInterface>() == null)
        {
            dealInterface.gameObject.AddComponent<UIStableInterface>();
        }
        horseList = stableSystem.Find("HorseList");
        if (horseList.GetComponent<UIStableList>() == null)
        {
            horseList.gameObject.AddComponent<UIStableList>();
        }
        userName = transform.Find("Root_Anchors/Top_Anchors/UserName").GetComponent<Text>();
        userName.text = UserDataJSONManager.GetManager().m_playName;
        userID = transform.Find("Root_Anchors/Top_Anchors/UserID").GetComponent<Text>();
        //幼崽
        cubSystem = transform.Find("CubSystem");
        cubInterface = cubSystem.Find("CubInterface");
        if (cubInterface.GetComponent<UICub>() == null)
        {
            cubInterface.gameObject.AddComponent<UICub>();
        }
        cubHorseList = cubSystem.Find("CubHorseList");
        if (cubHorseList.GetComponent<UICubList>() == null)
        {
            cubHorseList.gameObject.AddComponent<UICubList>();
        }
        userID.text = UserDataJSONManager.GetManager().m_Id;

    }
    private void init_event()
    {
        // The handler is named by a string, so renaming onReqModifyNickName breaks the
        // subscription; OnDestroy removes it.
        Event.registerOut("onReqModifyNickName", this, "onReqModifyNickName");
    }
    /// <summary>
    /// 调用个人信息
    /// </summary>
    private void PlayMessage()
    {
         WindowsManager.getManager().openWindows("UI/Stable/UIHeadPortrait", typeof(UIHeadPortraitMessage), "UIHeadPortrait");
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void Close()
    {
        // Destroying the object triggers OnDestroy, which deregisters the event handler;
        // CloseInterface only hides the window instead.
        Destroy(gameObject);
    }
    /// <summary>
    /// 马房
    /// </summary>
    private void Stable()
    {
        // Runs on every press, even when the stable tab is already shown.
        UIStableInterface.Updata_meHorseList();
        Debug.Log("马房");
        // Only when coming from the cub tab: swap the tab sprites back and show the search button
        // again.
        if (!on_off)
        {
            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetSpriteByName("ui_st_anniu1", delegate (Sprite sp)
                {
                    cub_Image.sprite = sp;
                });
                GameFunc.SetSpriteByName("ui_st_anniu", delegate (Sprite sp)
                {
                    stable_Image.sprite = sp;
                });

            }
            else
            {
                cub_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu1");
                stable_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu");
            }
            on_off = true;
            search_trans.gameObject.SetActive(true);
        }
        // Skipped when the stable system is already active, so pressing the current tab does not
        // toggle the view.
        if (!stableSystem.gameObject.activeInHierarchy)
        {
            cubSystem.gameObject.SetActive(false);
            stableSystem.gameObject.SetActive(true);
            // Called after activation because Pattern acts on whichever system is active in the
            // hierarchy. Example: leaving the cub list left cutSwitch true, so here the stable
            // branch shows horseList and sets it to false, keeping list view across the switch.
            Pattern();
        }
    }
    /// <summary>
    /// 幼崽
    /// </summary>
    private void Cub()
    {
        UIStableInterface.Updata_meHorseList();
        // Only when coming from the stable tab: give the cub button the sprite the stable button
        // had and hide the stable search button.
        if (on_off)
        {

            if (GameRunningManager.Instance.isHotFix)
            {
                GameFunc.SetSpriteByName("ui_st_anniu1", delegate (Sprite sp)
                {
                    stable_Image.sprite = sp;
                });
                GameFunc.SetSpriteByName("ui_st_anniu", delegate (Sprite sp)
                {
                    cub_Image.sprite = sp;
                });

            }
            else
            {
                cub_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu");
                stable_Image.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Stableicon", "ui_st_anniu1");
            }
            on_off = false;
            search_trans.gameObject.SetActive(false);
        }
        if (!cubSystem.gameObject.activeInHierarchy)
        {
            stableSystem.gameObject.SetActive(false);
            cubSystem.gameObject.SetActive(true);
            // Example: leaving the stable trading view left cutSwitch true, so the cub branch
            // shows cubInterface and sets it to false, keeping trading view across the switch.
            Pattern();
        }
    }
    /// <summary>
    /// 搜索
    /// </summary>
    private void Search()
    {
        Debug.Log("搜索");

        WindowsManager.getManager().openWindows("UI/HorseSearch/UIOneselfSearchInterface", typeof(UIOneselfSearch), "UIOneselfSearchInterface");
    }
    /// <summary>
    /// 切换排列模式
    /// </summary>
    private void Pattern()
    {
        Debug.Log("切换排列模式");

        // The two blocks below are separate ifs rather than else-if; when only one system is
        // active, only one block runs.
        if (stableSystem.gameObject.activeInHierarchy)
        {
            if (cutSwitch)
            {
                // List view uses pattern icon ui_co_ic and background ui_bg_background1; the
                // trading view uses ui_co_hb and ui_bg_stable_bj.
                horseList.gameObject.SetActive(true);
                dealInterface.gameObject.SetActive(false);
                cutSwitch = false;
                if (GameRunningManager.Instance.isHotFix)
                {
                    GameFunc.SetSpriteByName("ui_co_ic", delegate (Sprite sp)
                    {
                        pattern_ButtonImage.sprite = sp;
                    });
                    GameFunc.SetSpriteByName("ui_bg_background1", delegate (Sprite sp)
                    {
                        UIHorseCityMain.background.sprite = sp;
                    });

                }
                else
                {
                    pattern_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_ic");
                    UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_background1");
                }
            }
            else
            {
                dealInterface.gameObject.SetActive(true);
                horseList.gameObject.SetActive(false);
                cutSwitch = true;
                if (GameRunningManager.Instance.isHotFix)
                {
                    GameFunc.SetSpriteByName("ui_co_hb", delegate (Sprite sp)
                    {
                        pattern_ButtonImage.sprite = sp;
                    });
                    GameFunc.SetSpriteByName("ui_bg_stable_bj", delegate (Sprite sp)
                    {
                        UIHorseCityMain.background.sprite = sp;
                    });

                }
                else
                {
                    pattern_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_hb");
                    UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_stable_bj");
                }
            }
        }
        if (cubSystem.gameObject.activeInHierarchy)
        {

            // The flag test is inverted relative to the stable block, so here cutSwitch true means
            // the cub list is showing.
            if (!cutSwitch)
            {
                cubHorseList.gameObject.SetActive(true);
                cubInterface.gameObject.SetActive(false);
                cutSwitch = true;
                if (GameRunningManager.Instance.isHotFix)
                {
                    GameFunc.SetSpriteByName("ui_co_ic", delegate (Sprite sp)
                    {
                        pattern_ButtonImage.sprite = sp;
                    });
                    GameFunc.SetSpriteByName("ui_bg_background1", delegate (Sprite sp)
                    {
                        UIHorseCityMain.background.sprite = sp;
                    });

                }
                else
                {
                    pattern_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_ic");
                    UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_background1");
                }
            }
            else
            {
                cubInterface.gameObject.SetActive(true);
                cubHorseList.gameObject.SetActive(false);
                cutSwitch = false;
                if (GameRunningManager.Instance.isHotFix)
                {
                    GameFunc.SetSpriteByName("ui_co_hb", delegate (Sprite sp)
                    {
                        pattern_ButtonImage.sprite = sp;
                    });
                    GameFunc.SetSpriteByName("ui_bg_stable_bj", delegate (Sprite sp)
                    {
                        UIHorseCityMain.background.sprite = sp;
                    });

                }
                else
                {
                    pattern_ButtonImage.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Common", "ui_co_hb");
                    UIHorseCityMain.background.sprite = GameFunc.GetSpriteByTypeAndName("Texture2D/Background", "ui_bg_stable_bj");
                }


            }

        }
    }
    public void onReqModifyNickName(byte arg)
    {
        userName.text = UserDataJSONManager.GetManager().m_playName;
    }
    /// <summary>
    /// Hides the window without destroying it, so the onReqModifyNickName subscription stays
    /// active; OpenInterface shows it again.
    /// </summary>
    public void CloseInterface()
    {
        gameObject.SetActive(false);
    }
    public void OpenInterface()
    {
        gameObject.SetActive(true);
    }
    private void OnDestroy()
    {
        Event.deregisterOut(this);
    }
}
