// Stand-in of the Unity engine's UnityEvent: listeners added in code (or by a test, as the Inspector
// would) are called in order on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        public int ListenerCount { get; protected set; }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); ListenerCount = listeners.Count; }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); ListenerCount = listeners.Count; }
        public void RemoveAllListeners() { listeners.Clear(); ListenerCount = 0; }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); ListenerCount = listeners.Count; }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); ListenerCount = listeners.Count; }
        public void RemoveAllListeners() { listeners.Clear(); ListenerCount = 0; }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); ListenerCount = listeners.Count; }
        public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); ListenerCount = listeners.Count; }
        public void RemoveAllListeners() { listeners.Clear(); ListenerCount = 0; }
        public void Invoke(T0 arg0, T1 arg1) { foreach (var l in listeners.ToArray()) l(arg0, arg1); }
    }
}
