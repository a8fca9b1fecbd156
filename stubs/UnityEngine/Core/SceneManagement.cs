// Stand-in for Unity's SceneManager/Scene, AsyncOperation, yield instructions, Coroutine and Resources.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int yieldFrame;
        internal bool yieldAtEnd, done;
        internal double due;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        internal float m_progress;
        internal int sceneIndex;
        public virtual bool isDone => m_done;
        public virtual float progress => m_progress;
        public bool allowSceneActivation = true;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        // A registered prefab (or a component of its root), else a blank art placeholder.
        public static Object Load(string path, Type type)
        {
            GameObject prefab = Player.GetPrefab(path);
            if (prefab != null)
                return type.IsAssignableFrom(typeof(GameObject)) ? prefab : typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
            // Unity's Resources.Load gives null for a path with no asset. Here any other type
            // instead gets a blank instance, built through its parameterless constructor, named
            // after the last path segment and cached per path and type. It gives null only when
            // that construction throws.
            return Player.Placeholder(path, type);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int h;
        internal Scene(int handle) { h = handle; }
        public string name => h == Player.DDOL ? "DontDestroyOnLoad" : Player.sceneInfo.TryGetValue(h, out var i) ? i.name : "";
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Player.activeScene);

        static int Index(string name)
        {
            int i = Player.SceneIndex(name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return i;
        }
        public static void LoadScene(string sceneName) { int i = Index(sceneName); if (i >= 0) Player.pendingLoad = i; }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int i = Index(sceneName);
            if (i < 0) return null;
            var op = new AsyncOperation { sceneIndex = i };
            Player.loadQueue.Add(op);
            return op;
        }
    }
}
