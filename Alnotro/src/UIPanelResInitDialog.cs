/*
 * Drives a confirm dialog on the scene object "res_init_dialog", with either one button or two.
 * Inst only finds the component. The first Set call shows the object, binds its children and
 * attaches the click listeners once. Each later call replaces the stored callbacks that the
 * listeners read.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanelResInitDialog : MonoBehaviour
{
    public Text m_txtInfo;
    public Button m_btnOk;
    public Button m_btnExit;
    /// <summary>
    /// Found on the first Inst call, not in Awake.
    /// </summary>
    public static UIPanelResInitDialog m_inst;
    System.Action okEvent;
    System.Action cencelEven;
    /// <summary>
    /// Guards InitPanel so the listeners are added only once, however many times the dialog is
    /// shown.
    /// </summary>
    bool hadInit;
    public static UIPanelResInitDialog Inst()
    {
        if (m_inst == null)
        {
            m_inst = GameObject.Find("res_init_dialog").GetComponent<UIPanelResInitDialog>();
            if (m_inst == null)
                m_inst = GameObject.Find("res_init_dialog").AddComponent<UIPanelResInitDialog>();
        }
        return m_inst;
    }
    private void InitPanel()
    {
        if (!hadInit)
        {
            hadInit = true;
            m_txtInfo = transform.Find("panel/text_info").GetComponent<Text>();
            m_btnOk = transform.Find("panel/btn_ok").GetComponent<Button>();
            m_btnExit = transform.Find("panel/btn_cancel").GetComponent<Button>();
            // The listeners call the field's current delegate at click time, so later Set calls
            // retarget the buttons without adding listeners.
            m_btnOk.onClick.AddListener(() => okEvent());
            m_btnExit.onClick.AddListener(() => cencelEven());
        }
    }
    public void SetOkBtnInfo(string okTxt, string info, System.Action okClick)
    {
        gameObject.SetActive(true);
        InitPanel();
        m_btnOk.gameObject.SetActive(true);
        // Hides the cancel button; cencelEven keeps whatever value it had before.
        m_btnExit.gameObject.SetActive(false);
        okEvent = okClick;
        m_btnOk.GetComponentInChildren<Text>().text = okTxt;
        m_txtInfo.text = info;

    }
    public void Set2BtnClickInfo(string okTxt, string cancelTxt, string info, System.Action oKClick, Action cancenClick)
    {
        // Binding comes first because SetText reads the button fields.
        InitPanel();
        SetText(okTxt, cancelTxt, info);
        okEvent = oKClick;
        cencelEven = cancenClick;
    }
    private void SetText(string okTxt, string cancelTxt, string text)
    {
        gameObject.SetActive(true);
        m_btnOk.gameObject.SetActive(true);
        m_btnExit.gameObject.SetActive(true);

        m_btnOk.GetComponentInChildren<Text>().text = okTxt;
        m_btnExit.GetComponentInChildren<Text>().text = cancelTxt;

        if (m_txtInfo != null)
            m_txtInfo.text = text;
    }
}
