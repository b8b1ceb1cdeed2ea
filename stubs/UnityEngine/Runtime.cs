// Stand-in for UnityEngine's static services: Time, Input, Debug, Application, PlayerPrefs (kept in a
// file under persistentDataPath), SystemInfo, Screen and Cursor, with the values the host's part sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        static float frameDelta;
        internal static bool inFixedStep;
        /// <summary>
        /// In a fixed step this scales fixedDeltaTime by timeScale (0.02 at scale 0.5 gives 0.01);
        /// Unity's deltaTime in FixedUpdate is fixedDeltaTime unscaled, and timeScale only changes
        /// how often the steps run.
        /// </summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime * timeScale : frameDelta * timeScale;
        public static float unscaledDeltaTime => frameDelta;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        internal static void Advance(float dt)
        {
            frameDelta = dt;
            time += dt * timeScale;
            unscaledTime += dt;
            frameCount++;
        }
        internal static void LevelLoaded() => levelLoadTime = time;
        internal static void Reset() { timeScale = 1f; time = unscaledTime = levelLoadTime = frameDelta = 0; frameCount = 0; }
    }

    public enum KeyCode
    {
        Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift,
        Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
        JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
        JoystickButton18, JoystickButton19
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<string> pressQueue = new HashSet<string>(), releaseQueue = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        // The host's part: a key (a KeyCode name) or a named button is pressed or released from the next frame on.
        internal static void Press(string name) { if (releaseQueue.Remove(name)) held.Remove(name); pressQueue.Add(name); }
        internal static void Release(string name) => releaseQueue.Add(name);
        internal static void SetAxis(string name, float value) => axes[name] = value;
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pressQueue.Clear(); releaseQueue.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

        internal static void BeginFrame()
        {
            foreach (string n in pressQueue) if (held.Add(n)) down.Add(n);
            foreach (string n in releaseQueue) if (held.Remove(n)) up.Add(n);
            pressQueue.Clear();
            releaseQueue.Clear();
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }

        static bool IsKey(string n) => Enum.TryParse(n, out KeyCode _);
        public static bool anyKey => held.Any(IsKey);
        public static bool anyKeyDown => down.Any(IsKey);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
        /// <summary>
        /// Takes KeyCode names in any case and throws on others; Unity takes names such as "space"
        /// or "left shift".
        /// </summary>
        public static bool GetKey(string name) => held.Contains(((KeyCode)Enum.Parse(typeof(KeyCode), name, true)).ToString());
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        // An axis is what the host's part sets; "Horizontal" and "Vertical" also follow the arrow and WASD keys.
        public static float GetAxisRaw(string name)
        {
            if (axes.TryGetValue(name, out float v) && v != 0) return v;
            if (name == "Horizontal") return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
            if (name == "Vertical") return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
            // Unity throws an ArgumentException for an axis that is not set up in its Input
            // Manager; here any other name gives 0.
            return 0;
        }
        /// <summary>
        /// No smoothing here: Unity's GetAxis eases keyboard input toward its target over several
        /// frames, while this jumps as GetAxisRaw does.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);
    }

    public static class Debug
    {
        public static readonly List<string> Errors = new List<string>();
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) { Errors.Add(message?.ToString()); Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Errors.Add(exception.ToString()); Console.WriteLine("Exception: " + exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public enum SystemLanguage { English, German }
    public enum DeviceType { Handheld, Desktop }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = Path.GetTempPath();
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static readonly List<string> OpenedUrls = new List<string>();
        internal static bool quitRequested;
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
        public static void Quit() => quitRequested = true;
    }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get; internal set; } = DeviceType.Desktop;
    }

    public enum FullScreenMode { FullScreenWindow }
    public static class Screen
    {
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        /// <summary>
        /// Fixed at 1920 by 1080; Unity reports the real window or screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum CursorLockMode { None, Locked }
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                    }
                return values;
            }
        }

        /// <summary>
        /// Every change writes the whole file at once; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
        }

        public static void SetInt(string key, int value) => Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) =>
            Values.TryGetValue(key, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
