/*
 * Shows a shared tooltip with an icon, title and body text while the pointer is over this UI
 * element, and hides it when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToolTipsItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public bool TakeFromImage;

	public Sprite m_Icon;

	public string m_BiaoTi = string.Empty;

	[SerializeField]
	[TextArea(3, 10)]
	public string m_NeiRong = string.Empty;

	private static ToolTipsItem instance;

	/// <summary>
	/// Returns the component on the given transform, adding one if none exists; the static field
	/// only keeps the most recent result.
	/// </summary>
	public static ToolTipsItem GetInstance(Transform tran)
	{
		instance = tran.GetComponent<ToolTipsItem>();
		if (instance == null)
		{
			instance = tran.gameObject.AddComponent<ToolTipsItem>();
		}
		return instance;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// The Image's sprite is taken once and then kept, so later sprite changes are not picked
		// up after the first hover.
		if (m_Icon == null && TakeFromImage && GetComponent<Image>() != null)
		{
			m_Icon = GetComponent<Image>().sprite;
		}
		ToolTips.Instance.ShowToolTip(true, m_Icon, m_BiaoTi, m_NeiRong);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		ToolTips.Instance.ShowToolTip(false, null, string.Empty, string.Empty);
	}
}
