// Stand-in for Unity's Time, Screen, Input, Application, Debug, GUIUtility and the script attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Player.frameTime;
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real screen size. This stub always gives 1920 by 1080.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public static class Input
    {
        public static Vector3 mousePosition => Player.mousePosition;
        public static bool GetMouseButton(int button) => Player.mouse[button];
        public static bool GetMouseButtonUp(int button) => Player.mouseUp[button];
        /// <summary>
        /// Unity throws an ArgumentException for an axis name that is not set up. Here an unknown
        /// name gives 0.
        /// </summary>
        public static float GetAxis(string axisName) => Player.axes.TryGetValue(axisName, out float v) ? v : 0;
        /// <summary>
        /// Unity also reports keyboard keys. Here only Mouse0 to Mouse2 can ever be true, and every
        /// other key gives false.
        /// </summary>
        public static bool GetKey(KeyCode key) => key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && GetMouseButton(key - KeyCode.Mouse0);
        public static int touchCount => Player.touches.Length;
        public static Touch[] touches => (Touch[])Player.touches.Clone();
        public static Touch GetTouch(int index) => Player.touches[index];
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        public static RuntimePlatform platform => Player.platform;
        public static bool isEditor => Player.isEditor;
        public static string persistentDataPath { get { Directory.CreateDirectory(Player.persistentDataPath); return Player.persistentDataPath; } }
        public static string dataPath => Player.dataPath;
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { Player.quitRequested = true; }
    }

    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(LogType type, object message, string stack = "")
        {
            string s = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                Console.Out.WriteLine(type == LogType.Log ? s : "[" + type + "] " + s);
                Application.RaiseLog(s, stack, type);
            }
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? ""); }
    }

    public class GUIUtility
    {
        public static int hotControl;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
