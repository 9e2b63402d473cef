// Stand-in for the Unity engine: the UI components (UnityEngine.UI) and Canvas/CanvasGroup.
// They keep their values and fire their events as Unity's do; nothing is drawn or laid out.
// The host program drives them through the pointer handlers, InputField.Type and Dropdown.value.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        float m_alpha = 1f;
        public float alpha { get { return m_alpha; } set { m_alpha = System.Math.Max(0f, System.Math.Min(1f, value)); } }
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}

namespace UnityEngine.UI
{
    static class UIPart
    {
        // A part that the prefab would have wired in the inspector: on a placeholder (an unwritten
        // prefab) it is the child at Unity's default path, created as the prefab would have it.
        internal static T Find<T>(Component owner, string path) where T : Component
        {
            return owner.gameObject.placeholder ? owner.transform.Find(path).GetComponent<T>() : null;
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Math.Max(0f, Math.Min(1f, value)); } }
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow { }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image
        {
            get { if (targetGraphic == null) targetGraphic = GetComponent<Image>(); return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        // As in Unity: off when a CanvasGroup above (up to one that ignores its parents) is not
        // interactable.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = null;
                foreach (Component c in t.gameObject.components) if (c is CanvasGroup cg && cg.enabled) { g = cg; break; }
                if (g == null) continue;
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored, so any pointer button clicks, whereas Unity's Button reacts
            // only to the left button.
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        [NonSerialized] List<Toggle> m_Toggles = new List<Toggle>();

        internal void Register(Toggle t) { if (!m_Toggles.Contains(t)) m_Toggles.Add(t); }
        internal void Unregister(Toggle t) { m_Toggles.Remove(t); }
        public bool AnyTogglesOn() { return m_Toggles.Exists(t => t.isOn); }
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in m_Toggles.ToArray()) if (t != toggle) t.isOn = false;
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;
        ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.Unregister(this);
                m_Group = value;
                if (m_Group != null && IsActive()) m_Group.Register(this);
                if (m_Group != null && m_IsOn && IsActive()) m_Group.NotifyToggleOn(this);
            }
        }

        // As Unity's Toggle.Set: in a group that allows no switch-off the last toggle on stays on.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        void OnEnable() { if (m_Group != null) m_Group.Register(this); }
        void OnDisable() { if (m_Group != null) m_Group.Unregister(this); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, any pointer button toggles, whereas Unity takes only the left one.
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public Text textComponent;
        public Graphic placeholder;
        string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                SetText(value);
                onValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>The host's "type": the player types the text and leaves the field.</summary>
        public void Type(string text)
        {
            SetText(text ?? "");
            onValueChanged.Invoke(m_Text);
            onEndEdit.Invoke(m_Text);
        }

        // The label shows the text; on a prefab that is not written it is the first child Text.
        void SetText(string value)
        {
            m_Text = value;
            Text label = textComponent;
            if (label == null)
                foreach (Text t in GetComponentsInChildren<Text>(true))
                    if (t.gameObject != gameObject && t != placeholder) { label = t; break; }
            if (label != null) label.text = m_Text;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// These are plain fields, so changing the range does not re-clamp value, whereas Unity's
        /// minValue and maxValue setters re-clamp it and can fire onValueChanged.
        /// </summary>
        public float minValue = 0f, maxValue = 1f;
        public bool wholeNumbers;
        float m_Value;

        public float value
        {
            get { return wholeNumbers ? (float)Math.Round(m_Value) : m_Value; }
            set
            {
                float v = Math.Max(Math.Min(minValue, maxValue), Math.Min(Math.Max(minValue, maxValue), value));
                if (wholeNumbers) v = (float)Math.Round(v);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Math.Max(0f, Math.Min(1f, value));
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        Scrollbar m_VerticalScrollbar;
        float m_Vertical = 1f;

        public Scrollbar verticalScrollbar
        {
            get
            {
                if (m_VerticalScrollbar == null && gameObject.placeholder)
                    m_VerticalScrollbar = GetComponentInChildren<Scrollbar>(true) ?? UIPart.Find<Scrollbar>(this, "Scrollbar Vertical");
                return m_VerticalScrollbar;
            }
            set { m_VerticalScrollbar = value; }
        }

        // 1 is the top, 0 the bottom; the vertical scrollbar shows the same value.
        public float verticalNormalizedPosition
        {
            get { return verticalScrollbar != null ? verticalScrollbar.value : m_Vertical; }
            set
            {
                // Only the number is stored and mirrored to the scrollbar, and the content is not
                // moved, whereas Unity's setter repositions the content and reads the value back
                // from it.
                m_Vertical = Math.Max(0f, Math.Min(1f, value));
                if (verticalScrollbar != null) verticalScrollbar.value = m_Vertical;
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        // Dragging up (delta.y > 0) moves towards the bottom, by the dragged distance over the
        // height the content exceeds the view by (one view height when the content fits).
        public virtual void OnDrag(PointerEventData eventData)
        {
            // Unity drags only with the left button and only after OnBeginDrag, whereas here any
            // drag delta on an active object counts.
            if (!IsActive()) return;
            RectTransform view = viewport != null ? viewport : transform as RectTransform;
            float viewHeight = view != null ? view.rect.height : 0f;
            float range = (content != null ? content.rect.height : 0f) - viewHeight;
            if (range <= 0f) range = Math.Max(viewHeight, 1f);
            verticalNormalizedPosition = verticalNormalizedPosition - eventData.delta.y / range;
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        Text m_CaptionText;
        int m_Value;

        public Text captionText
        {
            get { if (m_CaptionText == null) m_CaptionText = UIPart.Find<Text>(this, "Label"); return m_CaptionText; }
            set { m_CaptionText = value; }
        }

        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Math.Max(0, Math.Min(options.Count - 1, value));
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            // With no options, or with m_Value past the end of the list, the caption keeps its old
            // text, whereas Unity clears it or shows the clamped option.
            if (captionText != null && m_Value < options.Count) captionText.text = options[m_Value].text;
        }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
