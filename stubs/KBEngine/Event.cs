// Stand-in for the KBEngine client plugin: Event, the message bus between the game scripts and
// the plugin. "In" events go from the scripts to the plugin side (login, requests to entities),
// "out" events from the plugin side to the scripts. Both are queued when fired and handled on the
// main thread by KBEMain.Update in the next frame; handlers are found by method name with
// reflection when the event is handled.
namespace KBEngine
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public class Event
    {
        public class Pair
        {
            public object obj;
            public string funcname;
        }

        public class EventObj
        {
            public string eventname;
            public object[] args;
        }

        static Dictionary<string, List<Pair>> events_out = new Dictionary<string, List<Pair>>();
        static Dictionary<string, List<Pair>> events_in = new Dictionary<string, List<Pair>>();
        static List<EventObj> firedEvents_out = new List<EventObj>();
        static List<EventObj> firedEvents_in = new List<EventObj>();

        public static bool registerOut(string eventname, object obj, string funcname)
        {
            return register(events_out, eventname, obj, funcname);
        }

        public static bool registerIn(string eventname, object obj, string funcname)
        {
            return register(events_in, eventname, obj, funcname);
        }

        public static void deregisterOut(object obj)
        {
            deregister(events_out, obj);
        }

        public static void deregisterIn(object obj)
        {
            deregister(events_in, obj);
        }

        public static void fireOut(string eventname, params object[] args)
        {
            fire(firedEvents_out, eventname, args);
        }

        public static void fireIn(string eventname, params object[] args)
        {
            fire(firedEvents_in, eventname, args);
        }

        /// <summary>Drops every handler and every queued event.</summary>
        public static void clear()
        {
            lock (events_in) { events_in.Clear(); events_out.Clear(); }
            lock (firedEvents_in) { firedEvents_in.Clear(); firedEvents_out.Clear(); }
        }

        static bool register(Dictionary<string, List<Pair>> events, string eventname, object obj, string funcname)
        {
            // Here a handler can be any instance method, public or not, declared on the object's
            // type or on a base type. It is looked up by name again each time the event is
            // handled. The plugin's Event uses GetMethod, which finds only a public method, and
            // keeps that MethodInfo from the time of registration.
            if (findMethod(obj, funcname, -1) == null)
            {
                Dbg.ERROR_MSG("Event::register: " + obj.GetType() + " has no method " + funcname + " for event " + eventname);
                return false;
            }
            lock (events_in)
            {
                List<Pair> lst;
                if (!events.TryGetValue(eventname, out lst))
                    events[eventname] = lst = new List<Pair>();
                // Registering the same object and method twice returns false here and leaves the
                // first pair in place. The plugin's Event instead deregisters the old pair and
                // registers it again.
                foreach (Pair p in lst)
                {
                    if (p.obj == obj && p.funcname == funcname)
                        return false;
                }
                lst.Add(new Pair { obj = obj, funcname = funcname });
            }
            return true;
        }

        static void deregister(Dictionary<string, List<Pair>> events, object obj)
        {
            lock (events_in)
            {
                foreach (List<Pair> lst in events.Values)
                    lst.RemoveAll(p => p.obj == obj);
            }
        }

        static void fire(List<EventObj> queue, string eventname, object[] args)
        {
            lock (firedEvents_in)
            {
                queue.Add(new EventObj { eventname = eventname, args = args ?? new object[0] });
            }
        }

        /// <summary>Takes the events fired so far; KBEMain.Update handles them.</summary>
        internal static List<EventObj> takeFiredIn() { return take(ref firedEvents_in); }
        internal static List<EventObj> takeFiredOut() { return take(ref firedEvents_out); }

        static List<EventObj> take(ref List<EventObj> queue)
        {
            lock (firedEvents_in)
            {
                List<EventObj> r = queue;
                queue = new List<EventObj>();
                return r;
            }
        }

        internal static void handleIn(List<EventObj> fired) { handle(events_in, fired); }
        internal static void handleOut(List<EventObj> fired) { handle(events_out, fired); }

        static void handle(Dictionary<string, List<Pair>> events, List<EventObj> fired)
        {
            foreach (EventObj e in fired)
            {
                List<Pair> handlers;
                lock (events_in)
                {
                    List<Pair> lst;
                    if (!events.TryGetValue(e.eventname, out lst))
                        continue;
                    handlers = new List<Pair>(lst);
                }
                foreach (Pair p in handlers)
                {
                    lock (events_in)
                    {
                        // skip a handler deregistered by an earlier one
                        if (!events[e.eventname].Contains(p))
                            continue;
                    }
                    MethodInfo m = findMethod(p.obj, p.funcname, e.args.Length);
                    try
                    {
                        m.Invoke(p.obj, e.args);
                    }
                    catch (TargetInvocationException ex)
                    {
                        Dbg.ERROR_MSG("Event::" + e.eventname + ": " + p.obj.GetType() + "." + p.funcname + " threw " + ex.InnerException);
                    }
                    catch (Exception ex)
                    {
                        Dbg.ERROR_MSG("Event::" + e.eventname + ": cannot call " + p.obj.GetType() + "." + p.funcname + ": " + ex.Message);
                    }
                }
            }
        }

        /// <summary>The instance method named funcname, preferring one that takes argc arguments.</summary>
        static MethodInfo findMethod(object obj, string funcname, int argc)
        {
            MethodInfo found = null;
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != funcname)
                        continue;
                    if (m.GetParameters().Length == argc)
                        return m;
                    if (found == null)
                        found = m;
                }
            }
            return found;
        }
    }
}
