// Stand-in for Unity's GameObject: components, active state, tags, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfRaw = true;
        internal int sceneHandle;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneHandle = Player.NewObjectScene;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            AddComponentRaw(rect ? typeof(RectTransform) : typeof(Transform));
            Player.objects.Add(this);
            Player.deferDepth++;
            try
            {
                foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
                Player.Activate(this);
            }
            finally { Player.EndDefer(); }
        }

        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        internal bool isAsset => transform.root.gameObject.sceneHandle == Player.ASSET;
        public bool activeSelf => activeSelfRaw;
        public bool activeInHierarchy => activeSelfRaw && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => !m_destroyed && activeInHierarchy && !isAsset;

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            bool was = live;
            activeSelfRaw = value;
            Player.ActiveChanged(this, was);
        }

        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (type == typeof(RectTransform) && components.Count > 0 && components[0] is Transform old)
            {   // RectTransform replaces the plain Transform
                ((Transform)c).TakeOver(old);
                old.m_destroyed = true;
                components[0] = c;
                Player.comps.Remove(old);
            }
            else components.Add(c);
            Player.comps.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            Component c = AddComponentRaw(type);
            Player.Activate(this, c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform t in transform.children.ToArray())
                foreach (GameObject g in t.gameObject.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject g in Tree(includeInactive)) { T c = g.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour mb && !mb.m_destroyed) Player.Call(mb, methodName);
        }

        // Active objects only; a path "a/b/c" walks children from any object named "a".
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            bool rootOnly = name.StartsWith("/");
            foreach (GameObject g in Player.AllLive())
            {
                if (g.name != parts[0] || rootOnly && g.transform.parent != null) continue;
                Transform t = g.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
