/*
 * A component that turns Unity EventSystem callbacks for click, press, release, enter, exit,
 * select, update-select and drag into calls on public delegate fields, passing the GameObject it
 * sits on. The static Get and Getobject methods return the existing listener or add one, so a
 * GameObject keeps one listener and every caller shares its delegates. An int or an object array
 * stored on the listener goes to the Int and Params variants of the click and down delegates when
 * those events fire.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger {
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
    public delegate void IntDelegate(GameObject go, int delta);
    public delegate void ParamsDelegate(GameObject go, params object[] os);

    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;
    public VoidDelegate onDrag;

    public IntDelegate onClickInt;
    public IntDelegate onDownInt;


    public ParamsDelegate onClickParams;
    public ParamsDelegate onDownParams;

    private int m_data;
    private object[] m_paramsObj;

    /// <summary>
    /// Setting a delegate field on the returned listener with = replaces a handler set earlier by
    /// any caller; += keeps both.
    /// </summary>
    static public EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    static public EventTriggerListener Get(Transform transform)
    {
        EventTriggerListener listener = transform.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = transform.gameObject.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// m_data is overwritten on each call, so onClickInt and onDownInt receive the last delta given
    /// for this GameObject.
    /// </summary>
    static public EventTriggerListener Get(GameObject go, int delta)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        listener.m_data = delta;
        return listener;
    }

    static public EventTriggerListener Getobject(GameObject go,params object[] os)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        // The array reference is stored as given and passed to onClickParams and onDownParams; a
        // later Getobject call replaces it.
        listener.m_paramsObj = os;
        return listener;
    }

    /// <summary>
    /// The click delegates run in this order: onClick, onClickInt, onClickParams. This and the
    /// other overrides do not call the base EventTrigger method, so entries in the inherited
    /// triggers list for these events are not run.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }

        if (onClickInt != null)
        {
            onClickInt(gameObject, m_data);
        }

        if (onClickParams != null)
        {
            onClickParams(gameObject, m_paramsObj);
        }
    }

    /// <summary>
    /// onDown, onDownInt and onDownParams fire in that order on press, with the same stored m_data
    /// and m_paramsObj as the click delegates.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }

        if (onDownInt != null)
        {
            onDownInt(gameObject, m_data);
        }

        if (onDownParams != null)
        {
            onDownParams(gameObject, m_paramsObj);
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
        {
            onEnter(gameObject);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
        {
            onExit(gameObject);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null)
        {
            onSelect(gameObject);
        }
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null)
        {
            onUpdateSelect(gameObject);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(gameObject);
        }
    }
}
