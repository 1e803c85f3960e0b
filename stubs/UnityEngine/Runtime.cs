// Stand-in for the Unity engine (Time, Screen, Input, Debug, Application, PlayerPrefs, Resources, JsonUtility), written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.GameTime;
        public static float deltaTime => Engine.DeltaTime;
        /// <summary>
        /// Returns the engine's game clock, so it moves with simulated time; in Unity it is real
        /// time since startup.
        /// </summary>
        public static float realtimeSinceStartup => time;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 whatever the display, unlike Unity, which reports the current
        /// window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            // Messages only go to Player.log under persistentDataPath, and an IO error drops them;
            // LogException also writes to standard error.
            try { File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"), $"[{kind}] {message}{Environment.NewLine}"); }
            catch (IOException) { }
        }
        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception)
        {
            Write("Exception", exception);
            Console.Error.WriteLine(exception);
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // UNITY_PERSISTENT_DATA_PATH, when set, overrides the folder, which is created on
                // every read.
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Only sets Engine.QuitRequested; Unity ends the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;

        static readonly Dictionary<string, SystemLanguage> Languages = new Dictionary<string, SystemLanguage>
        {
            ["af"] = SystemLanguage.Afrikaans, ["ar"] = SystemLanguage.Arabic, ["eu"] = SystemLanguage.Basque, ["be"] = SystemLanguage.Belarusian,
            ["bg"] = SystemLanguage.Bulgarian, ["ca"] = SystemLanguage.Catalan, ["cs"] = SystemLanguage.Czech, ["da"] = SystemLanguage.Danish,
            ["nl"] = SystemLanguage.Dutch, ["en"] = SystemLanguage.English, ["et"] = SystemLanguage.Estonian, ["fo"] = SystemLanguage.Faroese,
            ["fi"] = SystemLanguage.Finnish, ["fr"] = SystemLanguage.French, ["de"] = SystemLanguage.German, ["el"] = SystemLanguage.Greek,
            ["he"] = SystemLanguage.Hebrew, ["hu"] = SystemLanguage.Hungarian, ["is"] = SystemLanguage.Icelandic, ["id"] = SystemLanguage.Indonesian,
            ["it"] = SystemLanguage.Italian, ["ja"] = SystemLanguage.Japanese, ["ko"] = SystemLanguage.Korean, ["lv"] = SystemLanguage.Latvian,
            ["lt"] = SystemLanguage.Lithuanian, ["nb"] = SystemLanguage.Norwegian, ["nn"] = SystemLanguage.Norwegian, ["no"] = SystemLanguage.Norwegian,
            ["pl"] = SystemLanguage.Polish, ["pt"] = SystemLanguage.Portuguese, ["ro"] = SystemLanguage.Romanian, ["ru"] = SystemLanguage.Russian,
            ["hr"] = SystemLanguage.SerboCroatian, ["sr"] = SystemLanguage.SerboCroatian, ["bs"] = SystemLanguage.SerboCroatian,
            ["sk"] = SystemLanguage.Slovak, ["sl"] = SystemLanguage.Slovenian, ["es"] = SystemLanguage.Spanish, ["sv"] = SystemLanguage.Swedish,
            ["th"] = SystemLanguage.Thai, ["tr"] = SystemLanguage.Turkish, ["uk"] = SystemLanguage.Ukrainian, ["vi"] = SystemLanguage.Vietnamese,
        };

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName == "zh")
                    return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                return Languages.TryGetValue(c.TwoLetterISOLanguageName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }
    }

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        internal static void Reload()
        {
            store = new Store();
            if (!File.Exists(FilePath)) return;
            try { store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? store; }
            catch (JsonException e) { Debug.LogWarning("PlayerPrefs unreadable: " + e.Message); }
        }
        static Store S { get { if (store == null) Reload(); return store; } }
        static void Set<T>(Dictionary<string, T> d, string key, T value)
        {
            DeleteQuiet(key);
            d[key] = value;
            // Every Set writes the whole store to disk at once; Unity keeps changes in memory
            // until Save or quitting.
            Save();
        }
        static void DeleteQuiet(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

        public static void SetInt(string key, int value) => Set(S.ints, key, value);
        public static void SetFloat(string key, float value) => Set(S.floats, key, value);
        public static void SetString(string key, string value) => Set(S.strings, key, value);
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true }));
    }

    public static class Resources
    {
        static string TextFile(string path)
        {
            string b = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".json", ".txt", ".xml" }) if (File.Exists(b + ext)) return b + ext;
            return null;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// A path with no text file gives a blank AudioClip here, where Unity returns null when no
        /// asset exists at the path.
        /// </summary>
        public static Object Load(string path) => Load(path, TextFile(path) != null ? typeof(TextAsset) : typeof(AudioClip));

        // A TextAsset from a file; media come as blank placeholders named after the path.
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string f = TextFile(path);
                return f == null ? null : new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
            }
            if (type == typeof(Sprite)) return Engine.BlankSprite(path);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(100, 100) { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }
}
