// Stand-in for UnityEngine's engine services: Time, Debug, Screen, Input, Application,
// PlayerPrefs, Resources, the inspector attributes, SceneManager and Social (no Unity here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get { return (float)Host.s_time; } }
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
                Host.Print("log: " + message);
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // Touches and the back key come from the host (Host.SetTouch, Host.PressBack).
    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static int touchCount { get { return Host.s_touch.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index) { return Host.s_touch.Value; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && Host.s_back; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Ended }

    public enum KeyCode { Escape = 27 }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
        public static bool isEditor { get { return false; } }
        public static void OpenURL(string url) { Host.Print("url: " + url); }
        public static void Quit()
        {
            Host.Print("quit");
            Host.HasQuit = true;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    // Kept in PlayerPrefs.json under Application.persistentDataPath: read at first use, written
    // at each Set.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_prefs;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (s_prefs == null)
                    s_prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return s_prefs;
            }
        }

        public static string GetString(string key)
        {
            return Prefs.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_prefs));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }
    }

    // A TextAsset is read from Resources/ beside the program (any extension); other assets are
    // blank placeholders named after the path's last part.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string name = Path.GetFileName(path);
            if (typeof(T) != typeof(TextAsset))
            {
                T asset = (T)Activator.CreateInstance(typeof(T));
                asset.name = name;
                return asset;
            }
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset { name = name, text = File.ReadAllText(files[0]) } as T;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class Header : Attribute
    {
        public Header(string header) { }
    }

    // Sign-in answers success; reports and the achievements view are printed.
    public static class Social
    {
        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Host.Print("achievement: " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
        }

        public static void ShowAchievementsUI()
        {
            Host.Print("achievements shown");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}

// The host builds each scene (Host.RegisterScene); a load takes effect at the next Host.Step.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.s_pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Host.s_sceneName }; }
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }
}
