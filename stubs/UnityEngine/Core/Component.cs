// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Player.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled => m_enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_on, m_started;

        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Player.FindMethod(GetType(), methodName);
            return m == null ? null : Player.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { Player.StopRoutines(this, c => c.routine == routine); }
        public void StopCoroutine(string methodName) { Player.StopRoutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Player.StopRoutines(this, c => true); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.invokes.Add(new Player.InvokeEntry { mb = this, name = methodName, due = Player.timeD + time, repeat = repeatRate });
        }
        public void CancelInvoke() { Player.invokes.RemoveAll(e => ReferenceEquals(e.mb, this)); }
        public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(e => ReferenceEquals(e.mb, this) && e.name == methodName); }
        public bool IsInvoking() => Player.invokes.Exists(e => ReferenceEquals(e.mb, this));
        public bool IsInvoking(string methodName) => Player.invokes.Exists(e => ReferenceEquals(e.mb, this) && e.name == methodName);

        public static void print(object message) { Debug.Log(message); }
    }
}
