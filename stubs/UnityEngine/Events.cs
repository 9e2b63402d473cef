// Stand-in for the Unity engine: UnityEvent and UnityAction. Listeners are called in the order
// they were added; one that throws is printed and the others still run, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();

        protected void AddCall(Delegate call) { calls.Add(call); }
        protected void RemoveCall(Delegate call) { calls.RemoveAll(d => d.Equals(call)); }
        public void RemoveAllListeners() { calls.Clear(); }

        protected void Run<TD>(Action<TD> invoke) where TD : Delegate
        {
            foreach (Delegate d in calls.ToArray())
            {
                try { invoke((TD)d); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { Run<UnityAction>(a => a()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { Run<UnityAction<T0>>(a => a(arg0)); }
    }
}
