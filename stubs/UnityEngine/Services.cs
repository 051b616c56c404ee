// Stand-in for Unity 3's static services: Time, Input (fed by the host), Application (scene loads,
// platform from UNITY_PLATFORM, dataPath, OpenURL, Quit), PlayerPrefs (kept in a file in the working
// folder), Screen (400 x 600), SystemInfo, Resources and Random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double exactTime;
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float deltaTime => Engine.FrameSeconds * timeScale;
        public static float time => (float)exactTime;
        internal static void Reset() { exactTime = 0; frameCount = 0; timeScale = 1f; }
        internal static void Advance() { frameCount++; exactTime += (double)Engine.FrameSeconds * timeScale; }
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        /// <summary>
        /// A key name that Unity does not know just reads as not pressed here, whereas Unity's
        /// Input.GetKey throws an ArgumentException for it.
        /// </summary>
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);
        /// <summary>The host presses (true) or releases (false) a key by its Unity name.</summary>
        public static void SetKey(string name, bool pressed)
        {
            if (pressed) { held.Add(name); down.Add(name); }
            else { held.Remove(name); up.Add(name); }
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }

        internal static void Reset()
        {
            var setting = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
            platform = string.IsNullOrEmpty(setting) ? RuntimePlatform.OSXPlayer : Enum.Parse<RuntimePlatform>(setting);
            loadedLevelName = ""; loadedLevel = 0;
            Directory.CreateDirectory(dataPath);
        }

        public static string dataPath
        {
            get
            {
                var windows = platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.WindowsWebPlayer;
                return Path.Combine(Directory.GetCurrentDirectory(), windows ? "MacPinball_Data" : "Pinball.app/Contents");
            }
        }

        public static void LoadLevel(string name) => Engine.RequestLevel(name);
        /// <summary>
        /// Only logs the address, whereas Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("OpenURL " + url);
        public static void ExternalCall(string functionName, params object[] args) =>
            Engine.Log("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        public static void Quit() => Engine.Quit();
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one "key<TAB>value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

        internal static void Reload() => values = null;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + Uri.EscapeDataString(kv.Value)));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value ?? "");
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 400;
        public static int height { get; private set; } = 600;
        /// <summary>
        /// Fixed at 1440 x 900 and also the only entry in resolutions, whereas Unity reports the
        /// display's actual mode and lists every mode it supports.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1440, height = 900 };
        public static Resolution[] resolutions => new[] { currentResolution };
        /// <summary>
        /// The fullscreen argument is ignored, whereas Unity also switches between windowed and
        /// fullscreen.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.Platform + " " + Environment.OSVersion.Version.ToString(3);
    }

    public static class Resources
    {
        /// <summary>
        /// Always returns a new Texture2D named by the path, even when no asset exists there,
        /// whereas Unity's Resources.Load returns null.
        /// </summary>
        public static Object Load(string path) => new Texture2D { name = path };
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }
}
