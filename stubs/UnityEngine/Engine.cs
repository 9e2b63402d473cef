// Stand-in for the Unity engine: the player loop that the host program drives frame by frame.
// Awake/OnEnable when a script becomes active, Start before its first Update, then Update,
// Invokes, coroutines, LateUpdate, end-of-frame work, destruction and scene loads, as in Unity.
// A script's exception is printed and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances Time.time and Time.deltaTime by exactly this amount, however long
        /// the frame really took, whereas Unity's deltaTime is the measured time of the last frame.
        /// So WaitForSeconds(1) or Invoke with one second fires after about 50 frames here (1 /
        /// 0.02).
        /// </summary>
        public const float FrameTime = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly object mainQueueLock = new object();
        static readonly List<Action> mainQueue = new List<Action>();
        static string pendingScene;
        static AsyncOperation pendingSceneOp;

        /// <summary>Builds the root objects of a scene; set by the host.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Set by the host: gives a blank prefab, or a part made under one, what its code finds by type, not by path.</summary>
        public static Action<GameObject> PlaceholderParts;
        /// <summary>Called once Application.Quit() was asked for; set by the host.</summary>
        public static Action QuitHandler;
        public static string ActiveScene = "";
        public static int FrameCount;

        public static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }
        public static List<GameObject> Roots()
        {
            var l = new List<GameObject>();
            foreach (GameObject go in objects) if (go.transform.parent == null && !go.destroyed) l.Add(go);
            return l;
        }

        /// <summary>A scene object standing in for one of an unwritten scene (host use).</summary>
        public static GameObject Placeholder(string name)
        {
            var go = new GameObject(name, true, true);
            go.placeholder = true;
            return go;
        }

        /// <summary>Host use: a blank prefab whose parts are all made; Find creates no more children on it (its parts still do).</summary>
        public static void KeepParts(GameObject go) { go.placeholder = false; }

        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }
        internal static void Register(GameObject go)
        {
            objects.Add(go);
            foreach (Transform c in go.transform.children) Register(c.gameObject);
        }

        /// <summary>Runs an action on the main thread at the start of the next frame.</summary>
        public static void Post(Action a) { lock (mainQueueLock) mainQueue.Add(a); }

        internal static MethodInfo FindMethod(Type t, string name, int count = 0)
        {
            string key = t.FullName + ":" + name + ":" + count;
            lock (methods)
            {
                if (methods.TryGetValue(key, out MethodInfo m)) return m;
                for (Type b = t; b != null && m == null; b = b.BaseType)
                    foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == count) { m = mi; break; }
                methods[key] = m;
                return m;
            }
        }

        public static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static object CallMessage(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        // ---- life cycle ----
        internal static void Added(Component c)
        {
            if (!c.gameObject.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; CallMessage(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.live && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.live = true;
                CallMessage(c, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.live) { c.live = false; CallMessage(c, "OnDisable"); }
                if (c is MonoBehaviour mb) StopCoroutine(mb, null);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.m_activeSelf) Deactivate(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else if (b.live) { b.live = false; CallMessage(b, "OnDisable"); }
        }

        internal static void ScheduleDestroy(Object o, float at)
        {
            foreach (var p in toDestroy) if (ReferenceEquals(p.Key, o)) return;
            toDestroy.Add(new KeyValuePair<Object, float>(o, at));
        }

        /// <summary>
        /// Passing a Transform here destroys its whole game object, while Unity refuses to destroy
        /// a Transform component and only logs an error.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.SetParentSilently(null);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c.live) { c.live = false; CallMessage(c, "OnDisable"); }
                if (c.awoken) CallMessage(c, "OnDestroy");
                if (c is MonoBehaviour mb) { StopCoroutine(mb, null); CancelInvoke(mb, null); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c.awoken && !(c is Transform)) CallMessage(c, "OnDestroy");
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) { StopCoroutine(mb, null); CancelInvoke(mb, null); }
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object which)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner) && (which == null || ReferenceEquals(co, which) || co.stack.Contains(which as IEnumerator) || (which is string n && co.method == n)))
                    Finish(co);
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); Finish(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.readyFrame = FrameCount + 1;
                co.resumeAt = y is WaitForSeconds ws ? Time.time + ws.seconds : 0f;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-4f;
            if (w is Coroutine c) return c.done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            return FrameCount >= co.readyFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) { Finish(co); continue; }
                bool ready;
                try { ready = Ready(co, endOfFrame); } catch (Exception e) { LogException(e); Finish(co); continue; }
                if (ready) Step(co);
            }
        }

        class InvokeCall { public MonoBehaviour owner; public string method; public float at, repeat; }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => ReferenceEquals(i.owner, owner) && i.method == method);
        }

        // ---- scenes ----
        internal static AsyncOperation LoadScene(string name)
        {
            pendingScene = name;
            pendingSceneOp = new AsyncOperation();
            return pendingSceneOp;
        }

        static void SwitchScene()
        {
            string name = pendingScene;
            AsyncOperation op = pendingSceneOp;
            pendingScene = null;
            foreach (GameObject go in Roots()) if (!go.keepOnLoad) DestroyNow(go);
            ActiveScene = name;
            Debug.Log("Loading scene " + name);
            try { SceneBuilder?.Invoke(name); } catch (Exception e) { LogException(e); }
            op.isDone = true;
            op.progress = 1f;
        }

        // ---- the frame ----
        static List<Component> Scripts()
        {
            var l = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Behaviour) l.Add(c);
            return l;
        }

        static bool Runs(Component c) { return !c.destroyed && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy; }

        public static void RunFrame()
        {
            FrameCount++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Action[] posted;
            lock (mainQueueLock) { posted = mainQueue.ToArray(); mainQueue.Clear(); }
            foreach (Action a in posted) { try { a(); } catch (Exception e) { LogException(e); } }

            foreach (Component c in Scripts())
                if (c.awoken && !c.started && Runs(c)) { c.started = true; CallMessage(c, "Start"); }
            foreach (Component c in Scripts())
                if (c.started && Runs(c)) CallMessage(c, "Update");

            foreach (InvokeCall i in invokes.ToArray())
            {
                if (Time.time < i.at - 1e-4f || !invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                MethodInfo m = FindMethod(i.owner.GetType(), i.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else try { m.Invoke(i.owner, null); } catch (Exception e) { LogException(e); }
            }
            RunCoroutines(false);
            foreach (Component c in Scripts())
                if (c.started && Runs(c)) CallMessage(c, "LateUpdate");
            RunCoroutines(true);

            foreach (var p in toDestroy.ToArray())
                if (p.Value <= Time.time + 1e-4f) { toDestroy.Remove(p); DestroyNow(p.Key); }
            Input.EndFrame();
            if (pendingScene != null) SwitchScene();
        }

        /// <summary>Application.Quit: tells every script, then the host.</summary>
        internal static void Quit()
        {
            foreach (Component c in Scripts()) CallMessage(c, "OnApplicationQuit");
            QuitHandler?.Invoke();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int readyFrame;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// This stub never reads this field. The scene switches at the end of a frame whatever it
        /// holds, and progress jumps from 0 to 1. Unity instead holds a load at 0.9 progress until
        /// this is set back to true.
        /// </summary>
        public bool allowSceneActivation = true;
    }
}
