// Stand-in for Unity's Time, Input, Screen, Application, Debug, PlayerPrefs, Resources, Camera, WWW and the Android bridge classes: headless, deterministic, desktop platform.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time, unscaledTime, realtimeSinceStartup;
        public static int frameCount;
        public static float deltaTime { get { return Player.FrameTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Player.FrameTime; } }
        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += Player.FrameTime;
            realtimeSinceStartup += Player.FrameTime;
        }
    }

    public enum KeyCode { None, Escape, Space, Return, Backspace, Menu }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool[] buttons = new bool[3], wasDown = new bool[3];
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), frameKeys = new HashSet<KeyCode>();
        static bool[] frameButtons = new bool[3];
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int i) { throw new ArgumentException("Index out of bounds."); }
        public static bool GetMouseButton(int b) { return frameButtons[b]; }
        public static bool GetMouseButtonDown(int b) { return frameButtons[b] && !wasDown[b]; }
        public static bool GetMouseButtonUp(int b) { return !frameButtons[b] && wasDown[b]; }
        public static bool GetKeyDown(KeyCode k) { return frameKeys.Contains(k); }

        /// <summary>The host's pointer: the button state the next frame sees.</summary>
        public static void SetMouseButton(int b, bool down) { buttons[b] = down; }
        /// <summary>The host's keyboard: the key is down for one frame.</summary>
        public static void PressKey(KeyCode k) { pressed.Add(k); }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) frameButtons[i] = buttons[i];
            frameKeys = pressed;
            pressed = new HashSet<KeyCode>();
        }
        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) wasDown[i] = frameButtons[i];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields with a fixed start value here, while Unity reports the real window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum RuntimePlatform { LinuxPlayer, LinuxEditor, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed to LinuxPlayer here, whatever system the host runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool runInBackground;
        public static int targetFrameRate;
        public static bool isQuitting;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets");
        static string dataPath;
        /// <summary>A folder of the user's; tests point it at a new temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "archery");
                return dataPath;
            }
            // Unity's persistentDataPath has no setter; here setting it creates the folder and
            // makes PlayerPrefs reload from the file in the new folder.
            set
            {
                dataPath = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Reload();
            }
        }
        public static void Quit()
        {
            // Only sets a flag and logs here, where Unity's player exits.
            isQuitting = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
        public static void LogException(Exception e) { Output("Exception: " + e); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                string file = FilePath;
                values = new Dictionary<string, object>();
                if (!File.Exists(file)) return values;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                    if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                    else values[key] = v;
                }
                return values;
            }
        }

        static void Set(string key, object v)
        {
            // Every change is written to the file at once here, while Unity keeps changes in
            // memory until Save or quit.
            Values[key] = v;
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int def = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : def; }
        public static float GetFloat(string key, float def = 0f) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : def; }
        public static string GetString(string key, string def = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : def; }
        public static void SetInt(string key, int v) { Set(key, v); }
        public static void SetFloat(string key, float v) { Set(key, v); }
        public static void SetString(string key, string v) { Set(key, v); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static Dictionary<string, Object> blanks = new Dictionary<string, Object>();

        /// <summary>The editor's part: host/ registers what the scripts load.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type type)
        {
            Object o;
            if (assets.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
            // Missing art: a blank prefab, or an empty clip named after the file.
            string file = Path.GetFileName(path);
            // These blanks come where Unity's Resources.Load returns null; each path keeps one
            // blank, so repeated loads give the same object.
            if (type == typeof(AudioClip))
            {
                if (!blanks.TryGetValue("clip:" + path, out o)) blanks["clip:" + path] = o = new AudioClip { name = file };
                return o;
            }
            if (path.StartsWith("prefab/") && (type == typeof(Object) || type == typeof(GameObject)))
            {
                if (!blanks.TryGetValue(path, out o)) blanks[path] = o = Player.Prefab(() => new GameObject(file));
                return o;
            }
            return null;
        }

        /// <summary>
        /// Nothing is unloaded here, and the operation is already finished when returned.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress;
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Player.LiveObjects())
                {
                    if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            float nx = l.x * f / (z * aspect), ny = l.y * f / z;
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
        }
    }

    public class WWW : IDisposable
    {
        public byte[] bytes;
        public string error;
        public bool isDone = true;
        public WWW(string url)
        {
            // Only the URL's local path is read, from disk and at once, while Unity's WWW
            // downloads over the network in the background.
            try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
            catch (Exception e) { error = e.Message; }
        }
        public void Dispose() { }
    }

    // The Android bridge: never reached on this desktop platform.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string method, params object[] args) { }
        public T Call<T>(string method, params object[] args) { return default(T); }
        public void CallStatic(string method, params object[] args) { }
        public T CallStatic<T>(string method, params object[] args) { return default(T); }
        public T GetStatic<T>(string field) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
