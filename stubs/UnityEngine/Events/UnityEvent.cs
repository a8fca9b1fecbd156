// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<System.Delegate> listeners = new List<System.Delegate>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // A copy, so listeners may add or remove listeners while the event runs.
        protected System.Delegate[] Snapshot()
        {
            return listeners.ToArray();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (System.Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (System.Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
