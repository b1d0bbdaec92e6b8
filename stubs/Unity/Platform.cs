// Stand-in for Unity's platform services: PlayerPrefs (kept in a file under persistentDataPath),
// Application, Screen, Input, JsonUtility (hands on to Newtonsoft.Json), scene loading, and the
// device calls (vibrate, quit, screenshot, Android bridge), which each write one Debug.Log line.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The setting GAME_DATA_DIR, else a folder of the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        /// <summary>Read again when the setting names another folder.</summary>
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                    values = File.Exists(loadedFrom = FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object value) && value is long number ? (int)number : 0;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object value) && value is string text ? text : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, (long)value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        /// <summary>
        /// Every Set writes the whole dictionary to the file at once, whereas Unity keeps changes
        /// in memory until PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate");
        }
    }

    public static class ScreenCapture
    {
        /// <summary>A 1×1 blank PNG: there is no renderer to capture.</summary>
        internal static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");

        /// <summary>Writes the file under persistentDataPath at the end of the frame, as Unity does.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(Application.persistentDataPath, filename);
            Debug.Log("ScreenCapture.CaptureScreenshot " + path);
            Engine.AtFrameEnd(() => File.WriteAllBytes(path, BlankPng));
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // Newtonsoft also fills public properties and dictionaries; Unity's JsonUtility fills
            // only serializable fields and does not handle dictionaries.
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// The Android bridge: objects record what they are given; a call on an activity is the
    /// device action and is logged.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length > 0)
                calls.Add("new(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string method, params object[] args)
        {
            calls.Add(method + "(" + string.Join(", ", args) + ")");
            // Instead of running a Java method as Unity does, this records the call and returns
            // the same object, so a chain of calls builds one object whose ToString lists them
            // all.
            return (T)(object)this;
        }

        public void Call(string method, params object[] args)
        {
            Debug.Log("Android: " + this + "." + method + "(" + string.Join(", ", args) + ")");
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className + "." + method, args);
        }

        public T GetStatic<T>(string field)
        {
            // A string field is built from its name rather than read from Java: "ACTION_SEND"
            // gives "android.intent.action.SEND".
            if (typeof(T) == typeof(string))
            {
                string[] parts = field.Split('_', 2);
                return (T)(object)("android.intent." + parts[0].ToLowerInvariant() + "." + parts[1]);
            }
            return (T)(object)new AndroidJavaObject(className + "." + field);
        }

        public override string ToString()
        {
            return className + (calls.Count > 0 ? "{" + string.Join(", ", calls) + "}" : string.Empty);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.LoadScene(sceneName, operation);
            return operation;
        }
    }
}
