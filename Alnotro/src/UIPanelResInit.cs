/*
 * Lazily binds a progress panel on the scene object "res_init" and offers setters for its info
 * text, percent text and slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelResInit : MonoBehaviour
{
    public GameObject m_panel;
    public Text m_info;
    public Text m_text;
    public Slider m_slider;
    private static UIPanelResInit m_inst;
    public static UIPanelResInit Inst()
    {
        if (m_inst == null)
        {
            // Uses the component already on "res_init" or adds one; Unity's null comparison counts
            // a missing component as null here.
            m_inst = GameObject.Find("res_init").GetComponent<UIPanelResInit>();
            if (m_inst == null)
                m_inst = GameObject.Find("res_init").AddComponent<UIPanelResInit>();
            // InitPanel runs only here and replaces any inspector-assigned fields with the
            // children found by path.
            m_inst.InitPanel();
        }
        return m_inst;
    }
    private void InitPanel()
    {
        m_info = transform.Find("panel/text_info").GetComponent<Text>();
        m_text = transform.Find("panel/text_pct").GetComponent<Text>();
        m_slider = transform.Find("panel/slider").GetComponent<Slider>();
    }
    public void SetText(string value)
    {
        m_text.text = value;
    }
    public void SetProgress(float value)
    {
        m_slider.value = value;
    }
    public void SetInfo(string val)
    {
        m_info.text = val;
    }
    public void Update()
    {
    }
}
