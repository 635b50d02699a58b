// Unity engine stand-in: the player's services (Application, Time, Debug, PlayerPrefs, Screen, Input, Resources, SystemInfo).
// A desktop player: the game's non-Android paths run. Paths point into one folder of the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, WindowsWebPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Korean, Unknown }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
    public enum KeyCode { None, Escape = 27, Return = 13, Space = 32, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Application
    {
        /// <summary>The folder of the run that holds the player's files (setting UNITY_RUN_DIR, else ./run).</summary>
        public static string root = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_RUN_DIR") ?? "run");
        /// <summary>Loads a scene by index: the host (the example or a test) makes its root objects.</summary>
        public static Action<int> sceneLoader;
        public static int loadedLevel { get; private set; }
        public static bool quitRequested;

        public static string dataPath { get { return Path.Combine(root, "Data"); } }
        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string streamingAssetsPath { get { return Path.Combine(root, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }
        static string Dir(string name) { string d = Path.Combine(root, name); Directory.CreateDirectory(d); return d; }

        /// <summary>
        /// Platform, reachability, language and version are fixed here, whereas Unity reports the
        /// device and build actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static int targetFrameRate { get; set; }
        public static string version { get { return "1.0"; } }

        /// <summary>
        /// Clears the scene and loads at once, whereas Unity finishes the load in the next frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.ClearScene();
            loadedLevel = index;
            sceneLoader?.Invoke(index);
        }
        /// <summary>
        /// A name that is not a number loads level 0 here, whereas Unity looks the scene up by
        /// name.
        /// </summary>
        public static void LoadLevel(string name) { LoadLevel(int.TryParse(name, out int i) ? i : 0); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation();
            Engine.Later(0f, () => { LoadLevel(index); op.isDone = true; op.progress = 1f; });
            return op;
        }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(int.TryParse(name, out int i) ? i : 0); }
        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Writes an empty file, where Unity saves a PNG of the screen.
        /// </summary>
        public static void CaptureScreenshot(string file) { File.WriteAllBytes(Path.Combine(persistentDataPath, file), new byte[0]); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>Where the console goes; the host may turn it off.</summary>
        public static Action<string> output = Console.Error.WriteLine;
        public static void Log(object message) { output?.Invoke(Convert.ToString(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogWarning(object message, Object context) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void LogError(object message, Object context) { Log(message); }
        public static void LogException(Exception ex) { Log(ex); }
    }

    /// <summary>Key-value settings kept in one file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                        }
                }
                return values;
            }
        }
        public static int GetInt(string key, int def = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def; }
        public static string GetString(string key, string def = "") { return Values.TryGetValue(key, out string v) ? v : def; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        /// <summary>
        /// Every Set writes the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n"))); }
        /// <summary>Forgets the values read, so that the file is read again (a new run).</summary>
        public static void Reload() { values = null; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, whatever the window is.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>Input from the host: keys held or released this frame, and the pointer.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// There are never touches here. GetTouch returns a zeroed Touch instead of throwing on a
        /// bad index as Unity does.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
    }

    /// <summary>Assets by path; the host hands in how a path becomes an asset (prefabs, text).</summary>
    public static class Resources
    {
        public static Func<string, Type, Object> loader = Prefabs.Load;
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type) { return loader?.Invoke(path, type); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>
        /// Unloads nothing. The operation comes back already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
    }

    public static class SystemInfo
    {
        /// <summary>The device id: setting UNITY_DEVICE_ID, else one made from the machine name.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? ("dev-" + Environment.MachineName); }
        }
    }

    public static class AudioListener { public static float volume { get; set; } = 1f; }
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bg, FullScreenMovieControlMode mode, FullScreenMovieScalingMode scaling) { return true; }
    }
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
    public static class GUI { public static void DrawTexture(Rect position, Texture image) { } }
    public sealed class GUILayoutOption { }
    public static class GUILayout { public static void Label(string text, params GUILayoutOption[] options) { } }
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
