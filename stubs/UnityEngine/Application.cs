// Stand-in for the Unity engine: application, scene loading, logging and the player prefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the host, while Unity reports the platform the
        /// player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string persistentDataPath
        {
            get
            {
                // In this stub the path comes from the GAME_DATA environment variable, or else a
                // folder in the user profile, and the folder is created on each read; Unity uses a
                // fixed folder for each platform.
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".parking-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static int loadedLevel { get { return PlayerLoop.ActiveScene; } }

        public static void LoadLevel(int index)
        {
            PlayerLoop.LoadNextFrame(index);
        }

        public static void LoadLevel(string name)
        {
            PlayerLoop.LoadNextFrame(PlayerLoop.SceneIndex(name));
        }

        /// <summary>
        /// Only prints a device line in this stub; Unity opens the address in the system's handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            PlayerLoop.Device("OpenURL " + url);
        }

        /// <summary>
        /// In this stub this prints a device line and sets PlayerLoop.Quitting, where Unity closes
        /// the application in a built player.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.Device("Quit");
            PlayerLoop.Quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly int scene;

        public bool allowSceneActivation = true;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal AsyncOperation(int scene)
        {
            this.scene = scene;
            PlayerLoop.loads.Add(this);
        }

        internal override bool KeepWaiting { get { return !isDone; } }

        // Loading climbs over three frames to 0.9 and waits there until activation is allowed.
        internal void Step()
        {
            if (progress < 0.9f)
                progress = Math.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                PlayerLoop.loads.Remove(this);
                PlayerLoop.LoadScene(scene);
                progress = 1;
                isDone = true;
            }
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static bool dirty;
        static string filePath;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    filePath = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                    values = File.Exists(filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(filePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
            dirty = false;
        }

        internal static void Flush()
        {
            if (dirty)
                Save();
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            dirty = true;
        }

        static T Get<T>(string key, T fallback, JsonValueKind kind)
        {
            return Values.TryGetValue(key, out JsonElement e) && (e.ValueKind == kind) ? e.Deserialize<T>() : fallback;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) && Values[key].TryGetInt32(out int i) ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue, JsonValueKind.Number); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue, JsonValueKind.String); }

        public static void Save()
        {
            if (values == null)
                return;
            File.WriteAllText(filePath, JsonSerializer.Serialize(values));
            dirty = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = PlayerLoop.ActiveScene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.LoadNextFrame(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return new AsyncOperation(sceneBuildIndex);
        }
    }
}

namespace UnityEditor
{
    // Stand-in for the editor's update callback: the player loop calls it once a frame.
    public static class EditorApplication
    {
        public delegate void CallbackFunction();

        public static CallbackFunction update;
    }
}
