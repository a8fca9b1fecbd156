// Stand-in for Unity's UnityEngine.Object: identity, destroyed == null, Destroy, Instantiate (deep copy), Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string m_name;
        internal bool m_destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject?.name : m_name; }
            set { if (this is Component c) c.gameObject.name = value; else m_name = value; }
        }
        public override string ToString() => (m_destroyed ? "null" : name) + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return Same(this, (Object)other);
        }
        static bool Same(Object a, Object b)
        {
            bool an = (object)a == null || a.m_destroyed, bn = (object)b == null || b.m_destroyed;
            return an && bn || !an && !bn && ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) => Same(a, b);
        public static bool operator !=(Object a, Object b) => !Same(a, b);
        public static implicit operator bool(Object o) => !Same(o, null);

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            Player.pendingDestroy.Add((obj, Player.timeD));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity honours DontDestroyOnLoad only for root objects or components on them, and
            // otherwise warns. This stub gives the DDOL scene handle to the root of any object
            // passed in, child or not.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.sceneHandle = Player.DDOL;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Player.LiveObjects(typeof(T))) return (T)o;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {   // an art asset: a shallow copy
                // Unity copies a non-GameObject object, such as a ScriptableObject, through
                // serialization, so its lists and arrays are duplicated. MemberwiseClone here
                // leaves the copy sharing every reference-type field with the original.
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            Player.deferDepth++;
            try
            {
                GameObject root = CopyTree(src, map, pairs);
                root.name = src.name + "(Clone)";
                foreach (var (s, d) in pairs) CopyFields(s, d, s.GetType(), map, 0);
                Player.Activate(root);
                return map[original];
            }
            finally { Player.EndDefer(); }
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject dst = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            dst.activeSelfRaw = src.activeSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyFrom(src.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component d = dst.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)d).m_enabled = b.m_enabled;
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in src.transform.children)
                CopyTree(child.gameObject, map, pairs).transform.SetParent(dst.transform, false);
            return dst;
        }

        static readonly object Skip = new object();
        static readonly Assembly engine = typeof(Object).Assembly;

        // Copies what Unity would serialize; engine-side types copy all their fields.
        static void CopyFields(object src, object dst, Type t, Dictionary<Object, Object> map, int depth)
        {
            for (; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = t.Assembly == engine || f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField));
                    if (!serialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object v = CopyValue(f.GetValue(src), map, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (t.IsValueType || v is string) return v;
            if (depth > 10 || v is Delegate || v is YieldInstruction) return Skip;
            // Unity keeps the persistent listeners of a serialized UnityEvent when instantiating.
            // Here the copy gets a fresh, empty event of the same type.
            if (v is Events.UnityEventBase) return Activator.CreateInstance(t);
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); na.SetValue(e == Skip ? a.GetValue(i) : e, i); }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) { object e = CopyValue(item, map, depth + 1); nl.Add(e == Skip ? item : e); }
                return nl;
            }
            if (t.Assembly == engine || t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System."))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, t, map, depth + 1);
                return n;
            }
            return Skip;
        }
    }
}
