// Stand-in for the Unity engine's runtime services: Application, Debug, PlayerPrefs, Screen,
// SystemInfo, Input, Resources, JsonUtility, SceneManager, the EventSystem, the editor attributes and
// the Android bridge. Plain state; the setters that Unity lacks are the host's (stand-in only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The Assets folder of the working directory; the host may point it elsewhere.</summary>
        public static string dataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Assets");

        /// <summary>There is no browser here: the URL is written on the console.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "PC";
    }

    public static class Input
    {
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get; set; }
    }

    public sealed class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRateUnbiased { get; set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        /// <summary>A TextAsset is read from Assets/Resources/&lt;path&gt;.*; any other asset is one
        /// instance per name.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
                return files.Length == 0 ? null : (T)(Object)new TextAsset(File.ReadAllText(files[0])) { name = path };
            }
            if (!assets.TryGetValue((typeof(T), path), out Object asset))
            {
                asset = Activator.CreateInstance<T>();
                asset.name = path;
                assets[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    /// <summary>There is no Android device here: a static call is written on the console.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "MainScene" };

        public static Scene GetActiveScene() { return active; }

        /// <summary>Destroys every object that DontDestroyOnLoad does not keep; scenes are not written
        /// here, so the host builds the new scene's objects.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in EngineHost.gameObjects.ToArray())
            {
                if (go && go.transform.parent == null && !go.keepOnLoad) Object.Destroy(go);
            }
            active = new Scene { name = sceneName };
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult { }

    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>There is no UI raycaster here: nothing is hit.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }
}

// The scripts import these namespaces and use nothing from them; a namespace exists in an assembly
// only through a type.
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.Android { internal static class NamespaceMarker { } }
namespace UnityEngine.iOS { internal static class NamespaceMarker { } }
