// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), with Unity's null semantics, Instantiate and Destroy. No drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name;
        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        /// <summary>
        /// This comes from the runtime hash code, so two live objects can share an ID, whereas
        /// Unity's instance IDs are unique among loaded objects.
        /// </summary>
        public int GetInstanceID() { return GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.ScheduleDestroy(obj, Time.time + t); }
        public static void DestroyImmediate(Object obj) { if (obj != null) Engine.DestroyNow(obj); }
        /// <summary>
        /// The flag is ignored here, while Unity refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type t)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (t == typeof(GameObject)) return go;
                foreach (Component c in go.components) if (t.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        /// <summary>
        /// worldPositionStays is ignored, and the clone is parented exactly as in the two-argument
        /// overload. Unity keeps the clone's world position when it is true.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T o = (T)Instantiate((Object)original, null);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static Object Instantiate(Object original) { return Instantiate(original, (Transform)null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }
        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            if (parent != null) clone.transform.SetParentSilently(parent);
            Engine.Register(clone);
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            Engine.Activate(clone);
            return original is Component oc ? (Object)map[oc] : clone;
        }

        internal virtual Object CloneAsset() { var o = (Object)MemberwiseClone(); return o; }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, false);
            go.placeholder = src.placeholder; go.m_activeSelf = src.m_activeSelf; go.tag = src.tag; go.layer = src.layer;
            map[src] = go; map[src.transform] = go.transform;
            go.transform.CopyValues(src.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParentSilently(go.transform);
            }
            return go;
        }

        // Unity copies serialized fields: everything of its own components, and the public or
        // [SerializeField] fields of scripts. Listeners added at run time are not copied.
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            bool engine = Engine.IsEngineType(src.GetType());
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(src);
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (CopyValue(f.FieldType, v, map, engine, out object nv)) f.SetValue(dst, nv);
                }
            }
        }

        static bool CopyValue(Type type, object v, Dictionary<object, object> map, bool engine, out object result)
        {
            result = v;
            if (v == null) return true;
            if (v is Object uo) { result = map.TryGetValue(uo, out object m) ? m : uo; return true; }
            if (type.IsValueType || v is string) return true;
            if (v is Delegate) return false;
            if (v is IList list && (v is Array || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
            {
                Type et = v is Array ? type.GetElementType() : type.GetGenericArguments()[0];
                IList nl = v is Array ? Array.CreateInstance(et, list.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < list.Count; i++)
                {
                    CopyValue(et, list[i], map, engine, out object e);
                    if (v is Array) nl[i] = e; else nl.Add(e);
                }
                result = nl;
                return true;
            }
            if (engine) return true;
            // A value of a [Serializable] class that is not an Object, list or array comes back as
            // the same reference, so the original and the clone share it. Unity gives the clone
            // its own copy.
            return type.GetCustomAttribute<SerializableAttribute>() != null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_activeSelf = true, placeholder, keepOnLoad, isAsset;
        Transform m_transform;
        /// <summary>
        /// Any string is accepted here, and layer takes any int. Unity throws for a tag not defined
        /// in the project and rejects a layer outside 0 to 31.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, true) { }
        public GameObject(string name, params Type[] components) : this(name, false, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect, bool register)
        {
            this.name = name;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.gameObject = this;
            components.Add(m_transform);
            if (register) Engine.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }
        public bool isStatic { get; set; }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform))
            {
                if (!(m_transform is RectTransform)) ReplaceTransform(new RectTransform());
                return m_transform;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            if (t.Namespace == "UnityEngine.UI" && !(m_transform is RectTransform)) ReplaceTransform(new RectTransform());
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        void ReplaceTransform(Transform nt)
        {
            nt.gameObject = this;
            nt.CopyValues(m_transform);
            nt.TakeHierarchy(m_transform);
            components[components.IndexOf(m_transform)] = nt;
            m_transform = nt;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t)
        {
            foreach (Component c in components) if (t.IsInstanceOfType(c)) return c;
            if (placeholder && !isAsset && Engine.IsEngineType(t) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                return AddComponent(t);
            if (placeholder && t == typeof(RectTransform)) return AddComponent(t);
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (Component c in components) if (c is T x) l.Add(x);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> l)
        {
            if (!inactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T x) l.Add(x);
            foreach (Transform ch in go.transform.children) Collect(ch.gameObject, inactive, l);
        }

        /// <summary>
        /// Only components with a method of that name and parameter count are called, and finding
        /// none is silent. Unity's SendMessage, with its default option, logs an error when no
        /// receiver exists.
        /// </summary>
        public void SendMessage(string method) { foreach (Component c in components.ToArray()) Engine.CallMessage(c, method); }
        public void SendMessage(string method, object value) { foreach (Component c in components.ToArray()) Engine.CallMessage(c, method, value); }

        // Finds an active object by name, or by path from a root when the name holds '/'.
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    if (go.transform.parent != null || go.name != parts[0]) continue;
                    if (parts.Length == 1) return go;
                    Transform t = go.transform.Find(path.Substring(parts[0].Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else if (go.name == name) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool awoken, started, live;
        public GameObject gameObject { get { return m_gameObject; } internal set { m_gameObject = value; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return m_gameObject.GetComponent(t); }
        public Component GetComponent(string t) { return m_gameObject.GetComponent(t); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method) { m_gameObject.SendMessage(method); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string method)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method);
            Coroutine c = m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, null));
            if (c != null) c.method = method;
            return c;
        }
        public void StopCoroutine(Coroutine c) { Engine.StopCoroutine(this, c); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }
        public void StopCoroutine(string method) { Engine.StopCoroutine(this, method); }
        public void StopAllCoroutines() { Engine.StopCoroutine(this, null); }
        public void Invoke(string method, float time) { Engine.Invoke(this, method, time, -1f); }
        public void InvokeRepeating(string method, float time, float repeatRate) { Engine.Invoke(this, method, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string method) { Engine.CancelInvoke(this, method); }
        public bool IsInvoking(string method) { return Engine.IsInvoking(this, method); }
        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class Tooltip : Attribute { public Tooltip(string t) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextArea : Attribute { public TextArea() { } public TextArea(int a, int b) { } }
    [AttributeUsage(AttributeTargets.Field)] public class Header : Attribute { public Header(string h) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The given type is ignored and AddComponent adds no required components here, while Unity
    /// adds them along with the component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}
