// Stand-in for the Unity engine's object model: objects, components, the lifecycle and messages, and the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Mimics Unity's object model in plain C#: objects test false once destroyed, game objects
    /// hold components and a transform tree, and Host keeps the scene roots and drives everything.
    /// Host.Load builds a scene with lifecycle calls held back, then wakes the active objects; each
    /// Host.Frame runs queued actions, Start, Update and any requested scene change. Message and
    /// lifecycle methods are found by reflection and cached per type and name.
    /// </summary>
    public class Object
    {
        private string objectName;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Unlike Unity, which copies only serialized fields, this copy gets every instance field
        /// of each script, private ones included, except delegates and events.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original); }

        // Every active component of that type in the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject root in Host.roots.ToList()) { Host.Walk(root, false, go => found.AddRange(go.components.OfType<T>())); }
            return found.ToArray();
        }

        /// <summary>
        /// Unity accepts only root objects here and warns otherwise; in this stub, a child keeps
        /// the whole tree of the root it sits under.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : o as GameObject;
            if (go != null) { Host.kept.Add(go.transform.root.gameObject); }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active) { return; }
            bool was = activeInHierarchy;
            if (!value) { Host.Deactivate(this); }
            active = value;
            if (!was && activeInHierarchy) { Host.Activate(this); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !Host.loading && c is MonoBehaviour mb) { Host.Wake(mb); }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Host.Walk(this, includeInactive, go => found.AddRange(go.components.OfType<T>()));
            return found.ToArray();
        }

        public void SendMessage(string method, object value = null)
        {
            if (activeInHierarchy && !Host.Deliver(this, method, value)) { Host.NoReceiver(method); }
        }

        public void SendMessageUpwards(string method, object value = null)
        {
            bool any = false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy) { any |= Host.Deliver(t.gameObject, method, value); }
            }
            if (!any && activeInHierarchy) { Host.NoReceiver(method); }
        }

        public void BroadcastMessage(string method, object value = null)
        {
            bool any = false;
            Host.Walk(this, false, go => any |= Host.Deliver(go, method, value));
            if (!any && activeInHierarchy) { Host.NoReceiver(method); }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
        public void SendMessageUpwards(string method, object value = null) { gameObject.SendMessageUpwards(method, value); }
        public void BroadcastMessage(string method, object value = null) { gameObject.BroadcastMessage(method, value); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) { return; }
                isEnabled = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.awoken && !Host.loading)
                {
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class HideInInspector : Attribute { }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        /// <summary>
        /// Unity's parent setter keeps the world position, rotation and scale. This one keeps the
        /// local values instead, so the object moves with its new parent.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) { parentTransform.children.Remove(this); } else { Host.roots.Remove(gameObject); }
                parentTransform = value;
                if (value != null) { value.children.Add(this); } else { Host.roots.Add(gameObject); }
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        /// <summary>
        /// Only direct children are matched, by exact name; Unity's Find also takes slash-separated
        /// paths.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        // Local point to world point; rotation is taken about z only, as the game is flat.
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Vector3.Scale(localScale, p);
            float a = localEulerAngles.z * Mathf.Deg2Rad;
            v = new Vector3(v.x * Mathf.Cos(a) - v.y * Mathf.Sin(a), v.x * Mathf.Sin(a) + v.y * Mathf.Cos(a), v.z) + localPosition;
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition;
            float a = -localEulerAngles.z * Mathf.Deg2Rad;
            v = new Vector3(v.x * Mathf.Cos(a) - v.y * Mathf.Sin(a), v.x * Mathf.Sin(a) + v.y * Mathf.Cos(a), v.z);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
        /// <summary>
        /// Moves along world axes, whereas Unity's default Translate moves along the object's own
        /// rotated axes.
        /// </summary>
        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
    }

    // The host's part of Unity: scene roots, the frame loop, lifecycle calls, message delivery and cloning.
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        private static readonly List<Action> later = new List<Action>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static string pendingScene;
        public static readonly Dictionary<string, Action> Loaders = new Dictionary<string, Action>();
        public static readonly List<string> Log = new List<string>();
        public static string ActiveScene = string.Empty;
        internal static bool loading;

        public static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        // Builds a scene as the editor saved it: objects first, then Awake and OnEnable for all that are active.
        public static void Load(string sceneName, Action build)
        {
            ActiveScene = sceneName;
            loading = true;
            int first = roots.Count;
            try { build(); } finally { loading = false; }
            foreach (GameObject go in roots.Skip(first).ToList()) { if (go.activeInHierarchy) { Activate(go); } }
        }

        // Runs an action at the start of the next frame (answers of stores, ad networks and the like).
        public static void Later(Action a) { later.Add(a); }

        // Advances time by the given seconds and runs one frame: queued answers, Start, Update, then a pending scene load.
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.realtimeSinceStartup += seconds;
            var now = later.ToList();
            later.Clear();
            foreach (Action a in now) { a(); }
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
            // Start runs from the last loaded object back to the first, so children start before their parents.
            for (int i = live.Length - 1; i >= 0; i--)
            {
                MonoBehaviour mb = live[i];
                if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
            }
            foreach (MonoBehaviour mb in live) { if (mb.started && Runs(mb)) { Call(mb, "Update"); } }
            Input.EndFrame();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in roots.Where(r => !kept.Contains(r)).ToList()) { DestroyObject(go); }
                Load(scene, Loaders[scene]);
            }
        }

        // Quits the app: every object is destroyed and all queued work dropped, so the next Load starts afresh.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) { DestroyObject(go); }
            later.Clear();
            pendingScene = null;
            Log.Clear();
            LeanTween.DropDestroyedListeners();
        }

        public static void Run(float seconds, float step = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += step) { Frame(step); }
        }

        internal static void RequestScene(string sceneName)
        {
            // Unity logs an error for a scene that is not in the build and carries on; here a name
            // with no registered loader throws.
            if (!Loaders.ContainsKey(sceneName)) { throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded"); }
            pendingScene = sceneName;
        }

        private static bool Runs(MonoBehaviour mb) { return mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy; }

        internal static void Walk(GameObject go, bool includeInactive, Action<GameObject> visit)
        {
            if (!includeInactive && !go.activeInHierarchy) { return; }
            visit(go);
            foreach (Transform child in go.transform.children.ToList()) { Walk(child.gameObject, includeInactive, visit); }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy) { Call(mb, "OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            if (loading) { return; }
            Walk(go, false, o => { foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) { if (o.activeInHierarchy) { Wake(mb); } } });
        }

        internal static void Deactivate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) { return; }
            Walk(go, false, o => { foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>()) { if (mb.enabled && mb.awoken) { Call(mb, "OnDisable"); } } });
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) { return; }
            Deactivate(go);
            Walk(go, true, o =>
            {
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>()) { if (mb.awoken) { Call(mb, "OnDestroy"); } }
                o.destroyed = true;
                foreach (Component c in o.components) { c.destroyed = true; }
            });
            if (go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); }
            roots.Remove(go);
            kept.Remove(go);
        }

        private static MethodInfo[] Find(Type type, string method)
        {
            if (!methods.TryGetValue((type, method), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
                }
                found = list.ToArray();
                methods[(type, method)] = found;
            }
            return found;
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = Find(mb.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m != null) { Invoke(m, mb, new object[0]); }
        }

        // One message to every script on one object: the overload that fits the value, a one-parameter one getting the value.
        internal static bool Deliver(GameObject go, string method, object value)
        {
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo[] all = Find(mb.GetType(), method);
                MethodInfo m = all.FirstOrDefault(x => value == null ? x.GetParameters().Length == 0 : x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    ?? all.FirstOrDefault();
                if (m == null) { continue; }
                any = true;
                ParameterInfo[] p = m.GetParameters();
                Invoke(m, mb, p.Length == 0 ? new object[0] : new[] { value ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) });
            }
            return any;
        }

        private static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void NoReceiver(string method) { Debug.LogError("SendMessage " + method + " has no receiver!"); }

        // Copies an object tree with its components; references into the copied tree point at the copies.
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
            {
                if (!(pair.Key is Component from) || pair.Key is Transform) { continue; }
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) { continue; }
                        f.SetValue(pair.Value, Remap(f.GetValue(from), map));
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            loading = wasLoading;
            if (copy.activeInHierarchy) { Activate(copy); }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components.Where(x => !(x is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                if (c is Behaviour b) { ((Behaviour)n).enabled = b.enabled; }
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) { CopyTree(child.gameObject, map).transform.parent = copy.transform; }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) { return mapped; }
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { n.SetValue(Remap(a.GetValue(i), map), i); }
                return n;
            }
            return value;
        }
    }
}
