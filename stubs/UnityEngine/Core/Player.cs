// The host's part of the Unity stand-in (not Unity API): scenes, prefabs, frames, input, lifecycle and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Player
    {
        // ---- host settings and input ----
        public static float frameTime = 0.05f;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "ckgy-persistent");
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        public static bool quitRequested;

        internal static bool[] mouse = new bool[3], mousePrev = new bool[3], mouseUp = new bool[3];
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetMouseButton(int button, bool down) { mouse[button] = down; }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        // ---- time ----
        internal static double timeD;
        internal static int frameCount;
        internal static readonly Stopwatch clock = Stopwatch.StartNew();

        // ---- world state ----
        internal const int DDOL = -1, ASSET = -2;
        internal static int activeScene, nextHandle, deferDepth;
        internal static bool inEndPhase, buildingAsset;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> comps = new List<Component>();
        internal static List<GameObject> pendingWake = new List<GameObject>();
        internal static List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static List<(string name, Action build)> sceneList = new List<(string, Action)>();
        internal static Dictionary<int, (string name, int index)> sceneInfo = new Dictionary<int, (string, int)>();
        internal static List<AsyncOperation> loadQueue = new List<AsyncOperation>();
        internal static int pendingLoad = -1;
        static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();
        static Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal class InvokeEntry { public MonoBehaviour mb; public string name; public double due; }
        internal static int NewObjectScene => buildingAsset ? ASSET : activeScene;

        // ---- scenes and prefabs ----
        public static void AddScene(string name, Action build) { sceneList.Add((name, build)); }
        public static void AddPrefab(string resourcesPath, Func<GameObject> build) { prefabBuilders[resourcesPath] = build; prefabs.Remove(resourcesPath); }
        public static void LoadFirstScene(string name)
        {
            int i = SceneIndex(name);
            if (i < 0) throw new ArgumentException("Scene not registered: " + name);
            SwitchTo(i);
        }
        internal static int SceneIndex(string name) => sceneList.FindIndex(s => s.name == name);

        internal static void SwitchTo(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.m_destroyed && go.transform.parent == null && go.sceneHandle != DDOL && go.sceneHandle != ASSET) DestroyNow(go);
            activeScene = ++nextHandle;
            sceneInfo[activeScene] = (sceneList[index].name, index);
            deferDepth++;
            try { sceneList[index].build?.Invoke(); }
            finally { EndDefer(); }
        }

        internal static GameObject GetPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject go) && go != null) return go;
            if (!prefabBuilders.TryGetValue(path, out var build)) return null;
            bool was = buildingAsset;
            buildingAsset = true;
            try { go = build(); }
            finally { buildingAsset = was; }
            if (go != null) go.transform.root.gameObject.sceneHandle = ASSET;
            return prefabs[path] = go;
        }

        internal static Object Placeholder(string path, Type type)
        {
            if (placeholders.TryGetValue((path, type), out Object o)) return o;
            try { o = (Object)Activator.CreateInstance(type, true); }
            catch (Exception) { return null; }
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            return placeholders[(path, type)] = o;
        }

        // ---- frames ----
        public static void Frame()
        {
            try
            {
                timeD += frameTime;
                frameCount++;
                for (int i = 0; i < 3; i++) { mouseUp[i] = !mouse[i] && mousePrev[i]; mousePrev[i] = mouse[i]; }

                for (int n = 0; n < 10; n++)
                {
                    bool any = false;
                    foreach (MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToArray())
                        if (mb.m_on && !mb.m_started && !mb.m_destroyed) { mb.m_started = any = true; Call(mb, "Start"); }
                    if (!any) break;
                }
                Message("Update");
                foreach (Animator a in comps.OfType<Animator>().ToArray()) if (!a.m_destroyed) a.Tick(frameTime);
                RunInvokes();
                RunRoutines(false);
                // Unlike Unity, where load progress follows the actual loading work, only the head
                // of the queue advances here, by a fixed 0.3 per Frame and capped at 0.9. It
                // therefore reaches 0.9 on the third Frame that gets this far. If
                // allowSceneActivation is true, the scene switch below happens at the end of that
                // same Frame.
                if (loadQueue.Count > 0 && loadQueue[0].m_progress < 0.9f) loadQueue[0].m_progress = Math.Min(0.9f, loadQueue[0].m_progress + 0.3f);
                Message("LateUpdate");
                RunRoutines(true);
                inEndPhase = false;

                for (int n = 0; n < 10 && pendingDestroy.Count > 0; n++)
                {
                    var due = pendingDestroy.Where(p => p.due <= timeD + 1e-6).ToList();
                    if (due.Count == 0) break;
                    pendingDestroy.RemoveAll(due.Contains);
                    foreach (var p in due) DestroyNow(p.obj);
                }
                if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; SwitchTo(i); }
                else if (loadQueue.Count > 0 && loadQueue[0].m_progress >= 0.9f && loadQueue[0].allowSceneActivation)
                {
                    AsyncOperation op = loadQueue[0];
                    loadQueue.RemoveAt(0);
                    SwitchTo(op.sceneIndex);
                    op.m_progress = 1;
                    op.m_done = true;
                }
            }
            finally { inEndPhase = false; }
            Thread.Sleep(1);
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToArray())
                if (mb.m_on && mb.m_started && !mb.m_destroyed) Call(mb, name);
        }

        public static void RunFor(float seconds)
        {
            double end = timeD + seconds - 1e-6;
            while (timeD < end) Frame();
        }

        // Gives up after maxSeconds of game time; game time runs at most 10x real time so replies can arrive.
        public static bool RunUntil(Func<bool> cond, float maxSeconds)
        {
            double start = timeD;
            long real0 = clock.ElapsedMilliseconds;
            while (!cond())
            {
                if (timeD - start >= maxSeconds - 1e-6) return false;
                long ahead = (long)((timeD - start) * 100) - (clock.ElapsedMilliseconds - real0);
                if (ahead > 0) Thread.Sleep((int)ahead);
                Frame();
            }
            return true;
        }

        // ---- host actions ----
        public static void SendMessage(GameObject go, string method) { go.SendMessage(method); }

        // A UI click: the nearest object from go upwards with IPointerClickHandler components gets it.
        public static bool Click(GameObject go)
        {
            if (go == null || !go.live) { Debug.LogWarning("Player.Click: " + go + " is not an active object"); return false; }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.Where(c => c is IPointerClickHandler && (!(c is Behaviour b) || b.isActiveAndEnabled)).ToArray();
                if (handlers.Length == 0) continue;
                var data = new PointerEventData(EventSystem.current);
                data.pointerEnter = go;
                foreach (IPointerClickHandler h in handlers) { try { h.OnPointerClick(data); } catch (Exception e) { Debug.LogException(e); } }
                return true;
            }
            return false;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.m_destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); comps.Clear(); pendingWake.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
            sceneList.Clear(); sceneInfo.Clear(); loadQueue.Clear(); prefabBuilders.Clear(); prefabs.Clear(); placeholders.Clear();
            pendingLoad = -1; activeScene = deferDepth = frameCount = 0; buildingAsset = false;
            timeD = 0;
            mousePosition = Vector3.zero; touches = new Touch[0]; axes.Clear();
            mouse = new bool[3]; mousePrev = new bool[3]; mouseUp = new bool[3];
            platform = RuntimePlatform.LinuxPlayer; isEditor = false; quitRequested = false;
            Application.targetFrameRate = -1; GUIUtility.hotControl = 0; Random.InitState(0);
        }

        // ---- lifecycle ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                return methodCache[(type, name)] = m;
            }
        }

        internal static bool Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                if (m.Invoke(mb, null) is IEnumerator e) StartRoutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        internal static void Activate(GameObject go, Component added = null)
        {
            if (deferDepth > 0) pendingWake.Add(go);
            else if (added == null) WakeTree(go);
            else if (added is MonoBehaviour mb) Wake(mb);
        }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (pendingWake.Count > 0)
            {
                var list = pendingWake.ToArray();
                pendingWake.Clear();
                foreach (GameObject go in list) if (!go.m_destroyed) WakeTree(go.transform.root.gameObject);
            }
        }

        static void WakeTree(GameObject go)
        {
            if (!go.live) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform t in go.transform.children.ToArray()) WakeTree(t.gameObject);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_destroyed || !mb.gameObject.live) return;
            if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_on && !mb.m_destroyed && mb.gameObject.live) { mb.m_on = true; Call(mb, "OnEnable"); }
        }

        static void Disable(MonoBehaviour mb)
        {
            StopRoutines(mb, c => true);
            if (mb.m_on) { mb.m_on = false; Call(mb, "OnDisable"); }
        }

        static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Disable(mb);
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) DisableTree(t.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.live;
            if (!was && now) Activate(go);
            else if (was && !now) DisableTree(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.gameObject.live) return;
            if (mb.m_enabled) Activate(mb.gameObject, mb);
            else if (mb.m_on) { mb.m_on = false; Call(mb, "OnDisable"); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                if (go.live) DisableTree(go);
                go.transform.parent?.children.Remove(go.transform);
                DestroyTree(go);
                objects.RemoveAll(g => g.m_destroyed);
                comps.RemoveAll(c => c.m_destroyed);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { Disable(mb); if (mb.m_awoken) Call(mb, "OnDestroy"); }
                Forget(c);
                c.gameObject.components.Remove(c);
                comps.Remove(c);
            }
            else obj.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy");
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            go.m_destroyed = true;
            foreach (Component c in go.components) Forget(c);
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb) { StopRoutines(mb, r => true); invokes.RemoveAll(e => ReferenceEquals(e.mb, mb)); }
        }

        // Live objects in hierarchy order: active, not destroyed, not prefab assets.
        internal static IEnumerable<GameObject> AllLive()
        {
            foreach (GameObject root in objects.ToArray())
                if (root.transform.parent == null && root.live)
                    foreach (GameObject g in Walk(root)) yield return g;
        }
        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (go.m_destroyed || !go.activeSelf) yield break;
            yield return go;
            foreach (Transform t in go.transform.children.ToArray()) foreach (GameObject g in Walk(t.gameObject)) yield return g;
        }
        internal static IEnumerable<Object> LiveObjects(Type type)
        {
            foreach (GameObject g in AllLive())
            {
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, mb) && which(c)) c.done = true;
        }

        static void Step(Coroutine co)
        {
            object w;
            try
            {
                if (!co.routine.MoveNext()) { Finish(co); return; }
                w = co.routine.Current;
            }
            catch (Exception e) { Debug.LogException(e); Finish(co); return; }
            if (w is IEnumerator inner) w = StartRoutine(co.owner, inner);
            co.wait = w;
            co.yieldFrame = frameCount;
            co.yieldAtEnd = inEndPhase;
            if (w is WaitForSeconds ws) co.due = timeD + ws.seconds;
        }

        // a finished coroutine resumes the ones waiting for it at once, as Unity
        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (Coroutine p in coroutines.ToArray()) if (!p.done && p.wait == co) Step(p);
        }

        static bool Ready(Coroutine co, bool end)
        {
            if (co.wait is WaitForEndOfFrame) return end && !(co.yieldFrame == frameCount && co.yieldAtEnd);
            if (end) return false;
            if (co.wait is Coroutine c) return c.done;
            if (co.wait is AsyncOperation op) return op.isDone;
            if (co.wait is WaitForSeconds) return co.yieldFrame < frameCount && timeD + 1e-6 >= co.due;
            return co.yieldFrame < frameCount;
        }

        static void RunRoutines(bool end)
        {
            inEndPhase = end;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.m_destroyed || !co.owner.gameObject.live) co.done = true;
                else if (Ready(co, end)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || e.due > timeD + 1e-6) continue;
                invokes.Remove(e);
                if (!Call(e.mb, e.name)) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
            }
        }
    }
}
