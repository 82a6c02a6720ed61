// Stand-in for Unity's engine (UnityEngine): the static services the game calls (Time, Debug,
// Application, Screen, Input, AudioListener, PlayerPrefs, Resources) and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Host.now; } }

        public static float deltaTime { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeSinceLevelLoad { get { return (float)(Host.now - Host.levelLoadTime); } }

        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true here, whereas Unity gives true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android,
        WebGLPlayer
    }

    public enum SystemLanguage
    {
        Arabic,
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        French,
        Italian,
        Japanese,
        Russian,
        Spanish,
        Turkish,
        Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }

        // As on a device: the editor-only shortcuts stay off.
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Always English here; Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>
        /// Only logs the address; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        /// <summary>
        /// Only raises a flag on Host; Unity's Quit ends the running player.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }

        // The level changes at the start of the next frame, as in Unity.
        public static void LoadLevel(int index) { Host.LoadScene(index, false); }

        public static void LoadLevel(string name) { Host.LoadScene(name, false); }

        public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadScene(name, false); }

        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.LoadScene(name, true); }

        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Host.LoadScene(index, true); }
    }

    public static class Screen
    {
        public static int width { get { return Host.ScreenWidth; } }

        public static int height { get { return Host.ScreenHeight; } }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    // Values live in <Host.PlayerPrefsFolder>/playerprefs.json and are written through on every change, so they
    // survive a restart of the host.
    public static class PlayerPrefs
    {
        internal static string folder = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs");
        static Store store;

        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static string FilePath { get { return Path.Combine(folder, "playerprefs.json"); } }

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        internal static void Reload() { store = null; }

        static void Write()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data));
        }

        static void Set<T>(Dictionary<string, T> map, string key, T value)
        {
            DeleteKey(key);
            map[key] = value;
            // Unity keeps changes in memory until Save or a normal quit; this stub rewrites the
            // whole file on every change.
            Write();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Set(Data.ints, key, value); }

        public static void SetString(string key, string value) { Set(Data.strings, key, value); }

        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Data.ints.Remove(key) | Data.strings.Remove(key)) Write();
        }

        public static void Save() { Write(); }
    }

    // Prefabs come from Host.RegisterPrefab; text files from Host.ResourcesFolder; art that is not
    // shipped (fonts, textures) loads as a blank placeholder.
    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && Host.prefabs.TryGetValue(path, out var prefab)) return prefab;
            if (type.IsAssignableFrom(typeof(TextAsset)) && Host.ResourcesFolder != null)
            {
                var dir = Path.Combine(Host.ResourcesFolder, Path.GetDirectoryName(path));
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            if (type == typeof(Font) || type == typeof(Texture) || type == typeof(Texture2D))
            {
                if (!placeholders.TryGetValue(type.Name + ":" + path, out var blank))
                {
                    blank = type == typeof(Font) ? (Object)new Font() : new Texture2D(2, 2, TextureFormat.RGBA32, false);
                    blank.name = Path.GetFileName(path);
                    placeholders[type.Name + ":" + path] = blank;
                }
                return blank;
            }
            return null;
        }
    }
}
