// Stand-in for the Unity engine's runtime services: Time, Input (set by the host), Application, Screen,
// SystemInfo, Handheld, PlayerPrefs (kept in a file), Resources (text files under the Resources folders,
// prefabs the host registers), SceneManager, WWW (a real HTTP request), Social (not signed in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
        public static float time { get { return Engine.time; } }
        public static float realtimeSinceStartup { get { return Engine.unscaledTime; } }
        public static int frameCount { get { return Engine.frameCount; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        C = 99,
        S = 115,
        X = 120,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;
        static Touch[] touches = new Touch[0];

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        // one pointer (the left button) and the touches, set by the host
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>Host: the fingers on the screen now.</summary>
        public static void SetTouches(params Touch[] now) { touches = now; }

        /// <summary>Host: the key goes down (GetKeyDown holds for the next frame).</summary>
        public static void PressKey(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        /// <summary>Host: the key goes up (GetKeyUp holds for the next frame).</summary>
        public static void ReleaseKey(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        /// <summary>Host: the left mouse button goes down or up (GetMouseButtonDown / Up hold for the next frame).</summary>
        public static void SetMouseButton(bool pressed)
        {
            if (mouseHeld == pressed) return;
            mouseHeld = pressed;
            if (pressed) mouseDown = true; else mouseUp = true;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string version { get; set; } = "1.0";
        public static string loadedLevelName { get { return Engine.LoadedScene; } }

        /// <summary>The device's folder for the game's files (the host may set another).</summary>
        public static string persistentDataPath { get; set; } = ".";

        /// <summary>The addresses the game asked to open (there is no browser here).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Engine.Log("Application.OpenURL(" + url + ")");
        }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        static string deviceId;

        /// <summary>Stable for this machine (a hash of its name); the host may set another device.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
                    deviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return deviceId;
            }
            set { deviceId = value; }
        }
    }

    public static class Handheld
    {
        /// <summary>How often the device was asked to vibrate.</summary>
        public static int VibrateCount { get; private set; }

        public static void Vibrate() { VibrateCount++; }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string path = "PlayerPrefs.json";

        /// <summary>Host: the file the preferences are kept in.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : 0;
        }

        public static float GetFloat(string key)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : 0f;
        }

        public static string GetString(string key)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : "";
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
    }

    public static class Resources
    {
        static readonly string[] extensions = { ".txt", ".csv", ".json", ".bytes", ".xml" };
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

        /// <summary>Host: the Resources folders, searched in order (default: Resources beside the program).</summary>
        public static readonly List<string> Folders = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

        public static Object Load(string path)
        {
            GameObject prefab = Engine.GetPrefab(path);
            if (prefab != null) return prefab;
            TextAsset text;
            if (texts.TryGetValue(path, out text)) return text;
            foreach (string folder in Folders)
            {
                foreach (string ext in extensions)
                {
                    string file = Path.Combine(folder, path + ext);
                    if (!File.Exists(file)) continue;
                    text = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
                    texts[path] = text;
                    return text;
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        /// <summary>Everything under a Resources folder path, by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            foreach (string name in Engine.PrefabNames.ToArray())
            {
                if (name.StartsWith(path + "/")) { T o = Load(name) as T; if (o != null) found.Add(o); }
            }
            foreach (string folder in Folders)
            {
                string dir = Path.Combine(folder, path);
                if (!Directory.Exists(dir)) continue;
                foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                {
                    T o = Load(path + "/" + Path.GetFileNameWithoutExtension(file)) as T;
                    if (o != null) found.Add(o);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> request;
        byte[] body;
        string failure;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var content = new ByteArrayContent(postData);
            var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
            foreach (KeyValuePair<string, string> h in headers)
            {
                if (h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            request = client.SendAsync(message);
        }

        public bool isDone
        {
            get
            {
                if (!request.IsCompleted) return false;
                if (body == null && failure == null) Finish();
                return true;
            }
        }

        void Finish()
        {
            if (request.IsFaulted || request.IsCanceled)
            {
                failure = request.Exception == null ? "canceled" : request.Exception.GetBaseException().Message;
                body = new byte[0];
                return;
            }
            HttpResponseMessage response = request.Result;
            body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
        }

        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? body : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public void Dispose() { }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color fogColor { get; set; }
    }

    public static class Social
    {
        static readonly SocialPlatforms.ILocalUser user = new LocalUser();

        public static SocialPlatforms.ILocalUser localUser { get { return user; } }

        class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated { get { return false; } }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
