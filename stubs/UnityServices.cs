// Stand-in for Unity's services and built-in components: log, application, saved prefs, device calls, scenes, analytics, camera, colliders, audio, renderers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Gives Unity's service classes just enough to run. Device, store, social and analytics calls
    /// print a line to the host's log, and saved prefs live in a tab-separated file. Cameras,
    /// colliders and renderers keep plain fields, and 2D overlap is tested on axis-aligned bounds.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Host.Print(message + string.Empty); }
        public static void LogError(object message) { Host.Print("Error: " + message); }
    }

    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Turkish, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>
        /// Always false, as on a device; Unity gives true when running in its editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static void OpenURL(string url) { Host.Print("[url] " + url); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Host.Print("[vibrate]"); }
    }

    public class AndroidJavaClass : IDisposable
    {
        private readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        /// <summary>
        /// Prints the call; no Java code runs, unlike Unity on Android.
        /// </summary>
        public void CallStatic(string method, params object[] args) { Host.Print("[android] " + className + "." + method + "(" + string.Join(", ", args) + ")"); }
        public void Dispose() { }
    }

    // Saved values, kept in a file so that they survive a restart.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string path = "playerprefs.txt";

        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) { values[line.Substring(0, tab)] = line.Substring(tab + 1); }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        /// <summary>
        /// Writes the file on every set; Unity's PlayerPrefs keeps changes in memory until Save or
        /// quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Print("[social] score " + score + " to " + board + ": not signed in");
            // Always fails, as if no user were signed in to the platform's game service.
            callback(false);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Host.Print("[social] achievement " + achievement + " " + progress + "%: not signed in");
            callback(false);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Gives the first camera found, without the MainCamera tag or enabled check that Unity
        /// applies.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

        // Orthographic projection: the screen spans twice the size in height, and as wide as the aspect gives.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); } }
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
        public Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.Scale(transform.lossyScale, size)); } }
    }

    public class BoxCollider2D : Collider2D { }

    public static class Physics2D
    {
        public static Collider2D[] OverlapAreaAll(Vector2 a, Vector2 b)
        {
            float minX = Math.Min(a.x, b.x), maxX = Math.Max(a.x, b.x), minY = Math.Min(a.y, b.y), maxY = Math.Max(a.y, b.y);
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled
                && c.bounds.min.x <= maxX && c.bounds.max.x >= minX && c.bounds.min.y <= maxY && c.bounds.max.y >= minY).ToArray();
        }
    }

    public class ParticleSystem : Component
    {
        public float time;
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
    }

    public class AudioClip : Object { }

    // Sound goes to the log, one line a clip played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play() { Host.Print("[sound] " + (clip != null ? clip.name : "none") + (loop ? " (loop)" : string.Empty)); }
        public void PlayOneShot(AudioClip one) { Host.Print("[sound] " + (one != null ? one.name : "none")); }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // No renderer runs here: the texture keeps its size and stays blank.
        public void ReadPixels(Rect source, int x, int y) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The scene is rebuilt at the end of the frame by the loader the host registered for its name.
        public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Host.ActiveScene }; }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string name, IDictionary<string, object> values)
        {
            Host.Print("[analytics] " + name + " " + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
