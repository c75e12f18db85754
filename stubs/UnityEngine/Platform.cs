// Stand-in for Unity's Application, PlayerPrefs, scene loading and WWW on a plain .NET host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum SystemLanguage { English, Spanish, Chinese, French, German, Italian, Japanese, Portuguese, Russian, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The device's data folder: the setting GAME_DATA_DIR, else "PlayerData" under the working folder.</summary>
        static string Root { get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "PlayerData"); } }
        static string Folder(string name)
        {
            string path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }
        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }

        public static SystemLanguage systemLanguage
        {
            // Only Spanish or English comes back here, read from the host's UI culture; Unity
            // reports the device language itself, other languages included.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English; }
        }
        /// <summary>Reachable unless a test sets Host-side <see cref="Reachability"/>.</summary>
        public static NetworkReachability internetReachability { get { return Reachability; } }
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Every URL opened, in order (recorded for the host).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>
        /// Unity hands the URL to the device to open; here it is only recorded and logged.
        /// </summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("Application.OpenURL " + url); }
        /// <summary>
        /// Only logs; Unity's Quit shuts the player down outside the editor.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }

        internal static void ResetState()
        {
            OpenedURLs.Clear();
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            SceneManagement.SceneManager.ResetState();
            PlayerPrefs.prefs = null;
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }
    }

    /// <summary>Saved values, kept in a file in the device's persistent data folder.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, JsonElement> prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return prefs;
            }
        }
        static void Set(string key, object value)
        {
            Prefs[key] = JsonSerializer.SerializeToElement(value);
            // Every change is written to disk at once, while Unity keeps changes in memory until
            // Save or a normal quit.
            Save();
        }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e;
            return Prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return Prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    /// <summary>A real HTTP GET. The setting <see cref="HostMap"/> sends a host name to another address.</summary>
    public class WWW : CustomYieldInstruction
    {
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>();
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> request;
        byte[] body;

        public WWW(string url)
        {
            var uri = new UriBuilder(url);
            string target;
            if (HostMap.TryGetValue(uri.Host, out target))
            {
                string[] hp = target.Split(':');
                uri.Host = hp[0];
                if (hp.Length > 1) uri.Port = int.Parse(hp[1]);
            }
            request = client.GetAsync(uri.Uri);
        }

        public override bool keepWaiting { get { return !isDone; } }
        public bool isDone { get { return request.IsCompleted; } }
        public string error
        {
            get
            {
                if (!isDone) return null;
                if (request.IsFaulted) return request.Exception.InnerException.Message;
                return request.Result.IsSuccessStatusCode ? null : ((int)request.Result.StatusCode).ToString();
            }
        }
        public byte[] bytes
        {
            get
            {
                if (body == null) body = error == null ? request.Result.Content.ReadAsByteArrayAsync().Result : new byte[0];
                return body;
            }
        }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scenes of the build, in build order (index 0 first); a scene not listed loads by name alone.</summary>
        public static readonly List<string> BuildScenes = new List<string>();
        /// <summary>Every scene loaded, in order (recorded for the host).</summary>
        public static readonly List<string> Loaded = new List<string>();
        static readonly List<(AsyncOperation op, Scene scene, LoadSceneMode mode, int frame)> pending = new List<(AsyncOperation, Scene, LoadSceneMode, int)>();
        static Scene active = new Scene { name = "Launch", buildIndex = 0 };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // An index past BuildScenes still loads here under the name "Scene " plus the index;
            // Unity logs an error for a scene that is not in the build and loads nothing.
            return Load(new Scene { name = sceneBuildIndex < BuildScenes.Count ? BuildScenes[sceneBuildIndex] : "Scene " + sceneBuildIndex, buildIndex = sceneBuildIndex }, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // A name not in BuildScenes still loads here with buildIndex -1, rather than failing
            // as it does in Unity.
            return Load(new Scene { name = sceneName, buildIndex = BuildScenes.IndexOf(sceneName) }, mode);
        }

        static AsyncOperation Load(Scene scene, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add((op, scene, mode, Time.frameCount));
            Debug.Log("SceneManager: loading " + scene.name);
            return op;
        }

        /// <summary>Completes, a frame after they were asked for, the loads whose activation is allowed.</summary>
        internal static void Step()
        {
            foreach (var p in pending.ToList())
            {
                if (p.frame >= Time.frameCount) continue;
                if (!p.op.allowSceneActivation) continue;
                pending.Remove(p);
                if (p.mode == LoadSceneMode.Single) Host.UnloadScene();
                if (p.mode == LoadSceneMode.Single) active = p.scene;
                Loaded.Add(p.scene.name);
                p.op.isDone = true;
                Debug.Log("SceneManager: loaded " + p.scene.name);
                sceneLoaded?.Invoke(p.scene, p.mode);
            }
        }

        internal static void ResetState()
        {
            pending.Clear();
            Loaded.Clear();
            sceneLoaded = null;
            active = new Scene { name = "Launch", buildIndex = 0 };
        }
    }
}
