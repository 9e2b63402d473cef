using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared tip panel on Common/ToolTip. ToolTipsItem shows it on pointer enter with its icon,
/// title and text, and hides it on exit.
/// </summary>
public class ToolTips : MonoBehaviour
{
    private static ToolTips instance;

    private GameObject m_Content;
    private Image m_Icon;
    private Text m_BiaoTi;
    private Text m_NeiRong;
    private bool hadInit;

    public static ToolTips Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<ToolTips>();
            }
            return instance;
        }
    }

    void Start()
    {
        AwakeInit();
    }

    /// <summary>
    /// Looks up the children once and hides the panel until a tip is shown.
    /// </summary>
    private void AwakeInit()
    {
        if (hadInit)
            return;
        hadInit = true;
        instance = this;
        m_Content = transform.Find("Content").gameObject;
        m_Icon = transform.Find("Content/Icon").GetComponent<Image>();
        m_BiaoTi = transform.Find("Content/BiaoTi").GetComponent<Text>();
        m_NeiRong = transform.Find("Content/NeiRong").GetComponent<Text>();
        m_Content.SetActive(false);
    }

    public void ShowToolTip(bool showTip, Sprite icon, string biaoTi, string neiRong)
    {
        AwakeInit();
        m_Content.SetActive(showTip);
        // 没有图标时隐藏图标
        m_Icon.sprite = icon;
        m_Icon.gameObject.SetActive(icon != null);
        m_BiaoTi.text = biaoTi;
        m_NeiRong.text = neiRong;
    }
}
