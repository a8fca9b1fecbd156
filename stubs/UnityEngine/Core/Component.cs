// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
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

        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Player.FindMethod(GetType(), methodName);
            return m == null ? null : Player.StartRoutine(this, (IEnumerator)m.Invoke(this, null));
        }

        public void StopAllCoroutines() => Player.StopRoutines(this, c => true);

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.InvokeEntry { mb = this, name = methodName, due = Player.timeD + time });
        }
    }
}
