// Stand-in for the Unity engine's core: objects, components and their messages, coroutines, invokes,
// the frame loop (Host, the host's part, which is not Unity API), Time, Debug and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static void Destroy(Object obj, float t = 0f) { if (!Dead(obj)) Host.destroyQueue.Add((obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Unity keeps only root objects this way and, for a child, logs a warning and does
            // nothing; this stub marks the child's root instead, so the whole hierarchy survives
            // the scene change.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Host.Copy(original, parent, worldPositionStays);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)Host.Copy(original, parent, true, true);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            Host.Activate(t.gameObject);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        internal virtual void OnCopied() { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, dontDestroy;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Host.objects.Add(this);
            Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in types.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (type == typeof(RectTransform))
            {
                var rt = new RectTransform();
                rt.gameObject = this;
                rt.TakeOver(transform);
                components[0] = rt;
                return rt;
            }
            var c = Add((Component)Activator.CreateInstance(type));
            Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Host.Activate(this);
            if (was && !activeInHierarchy) Host.Deactivate(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        /// <summary>
        /// Unity sends no messages to an inactive GameObject; this stub has no such check and calls
        /// the method on every component whether the object is active or not.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                found |= Host.Call(c, methodName, value == null ? new object[0] : new[] { value }, out _);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// Unity treats a name containing '/' as a path through the hierarchy; this stub only
        /// compares whole names, so a path matches only an object that has that exact name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// Unity throws a UnityException for a tag that is not defined in the project; this stub
        /// keeps no tag list and gives null for any tag no active object has.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string t) { return owner.CompareTag(t); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Host.Message(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Unity refuses to start a coroutine on an inactive GameObject and logs an error; this
        /// stub starts it anyway and runs its first step at once.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.Start(this, routine); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object result;
            Host.Call(this, methodName, value == null ? new object[0] : new[] { value }, out result);
            var c = Host.Start(this, (IEnumerator)result);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.coroutines.Where(c => c.routine == routine)) c.done = true; }
        public void StopAllCoroutines() { Host.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal bool done;
        internal int frame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message?.ToString()); }
        public static void LogWarning(object message) { Host.Print("Warning: " + message); }
        public static void LogError(object message) { Host.Print("Error: " + message); }
    }

    /// <summary>The host's part (not Unity API): the frame loop, messages sent as the editor or renderer would, resets.</summary>
    public static class Host
    {
        internal struct Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly List<Func<float, bool>> updaters = new List<Func<float, bool>>();
        static readonly List<Func<float, bool>> newUpdaters = new List<Func<float, bool>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading = true;

        /// <summary>Every line Debug.Log printed since the last Reset.</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Raised by Reset: stand-ins clear their own static state.</summary>
        public static event Action Resetting;
        /// <summary>Echo Debug lines to the console.</summary>
        public static bool Echo = true;

        internal static void Print(string line)
        {
            Logs.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        public static void AddUpdater(Func<float, bool> step) { newUpdaters.Add(step); }

        /// <summary>Runs one frame: Start, Update, invokes, coroutines, updaters, then the destroys due.</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            FinishLoading();
            Time.deltaTime = dt;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            updaters.AddRange(newUpdaters);
            newUpdaters.Clear();
            SceneManagement.SceneManager.Step();
            foreach (Behaviour b in Live())
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Logged(() => Message(b, "Start"));
                }
            // Only Start and Update are sent in a frame here; unlike Unity, no FixedUpdate or
            // LateUpdate message is ever sent.
            foreach (Behaviour b in Live()) if (b.started && b.isActiveAndEnabled) Logged(() => Message(b, "Update"));
            foreach (Invocation inv in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.rate > 0) invokes.Add(new Invocation { owner = inv.owner, method = inv.method, due = inv.due + inv.rate, rate = inv.rate });
                if (!inv.owner.destroyed) Logged(() => Call(inv.owner, inv.method, new object[0], out _));
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.frame < Time.frameCount && Ready(c)) Logged(() => Step(c), c);
            coroutines.RemoveAll(c => c.done);
            foreach (var step in updaters.ToList())
                if (!step(Time.deltaTime)) updaters.Remove(step);
            foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                Logged(() => DestroyNow(d.obj));
            }
        }

        // The engine logs a script's exception in a message it calls, ends that coroutine, and goes on with the frame.
        internal static void Logged(Action message, Coroutine routine = null)
        {
            try { message(); }
            catch (Exception e)
            {
                if (routine != null) routine.done = true;
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) Frame(dt);
        }

        /// <summary>Calls a message on a component or on every component of a game object, as the editor or renderer would.</summary>
        public static object Send(Object target, string message, params object[] args)
        {
            object result = null;
            foreach (Component c in target is GameObject go ? go.components.ToArray() : new[] { (Component)target })
                Call(c, message, args, out result);
            return result;
        }

        /// <summary>Ends the loading of the scene built so far (Awake, OnEnable), then runs the RuntimeInitializeOnLoadMethod methods.</summary>
        public static void Play()
        {
            var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft"))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>())).Where(x => x.a != null).ToList();
            foreach (var x in all.Where(x => x.a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)) x.m.Invoke(null, null);
            FinishLoading();
            foreach (var x in all.Where(x => x.a.loadType != RuntimeInitializeLoadType.BeforeSceneLoad)) x.m.Invoke(null, null);
        }

        /// <summary>For tests: drops every object and all state, and starts a new scene (and a new device: the data folders are emptied).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            updaters.Clear();
            newUpdaters.Clear();
            Logs.Clear();
            loading = true;
            Time.time = 0;
            Time.frameCount = 0;
            Application.ResetState();
            Resetting?.Invoke();
        }

        static void FinishLoading()
        {
            if (!loading) return;
            loading = false;
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        static List<Behaviour> Live()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList();
        }

        internal static void Wake(Component c)
        {
            if (loading || !c.gameObject.activeInHierarchy) return;
            var b = c as Behaviour;
            if (b == null) { Message(c, "Awake"); return; }
            if (b.awoken) return;
            b.awoken = true;
            Message(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
            {
                var b = c as Behaviour;
                if (b != null && b.awoken) { if (b.enabled) Message(b, "OnEnable"); }
                else if (b != null || !(c is Transform)) Wake(c);
            }
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                if (c is Behaviour b && b.awoken && b.enabled) Message(b, "OnDisable");
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) Deactivate(child.gameObject);
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>()) StopCoroutines(m);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner)) c.done = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParent(null);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy && !c.gameObject.destroyed && !(c is Transform)) Message(b, "OnDisable");
                if (!(c is Behaviour bb) || bb.awoken) Message(c, "OnDestroy");
                if (c is MonoBehaviour m) { StopCoroutines(m); invokes.RemoveAll(i => i.owner == m); }
                if (!(c is Transform)) c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>Destroys every object of the scene that is not kept by DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList()) DestroyNow(go);
        }

        internal static void Message(Component c, string message)
        {
            object result;
            if (Call(c, message, new object[0], out result) && result is IEnumerator e && c is MonoBehaviour m) Start(m, e);
        }

        static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name + "/" + argc);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(all).Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length == argc ? 0 : 1)
                    .FirstOrDefault(x => x.GetParameters().Length == argc || x.GetParameters().Length == 0);
            return methods[key] = m;
        }

        internal static bool Call(Component c, string name, object[] args, out object result)
        {
            result = null;
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null) return false;
            if (m.GetParameters().Length == 0) args = new object[0];
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (routine == null) { c.done = true; return c; }
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waiting)
            {
                case float until: return Time.time >= until - 1e-5f;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case IEnumerator e: return !e.MoveNext();
                default: return true;
            }
        }

        static void Step(Coroutine c)
        {
            c.waiting = null;
            c.frame = Time.frameCount;
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) c.waiting = Time.time + w.seconds;
                else if (y is CustomYieldInstruction || y is Coroutine || y is AsyncOperation) c.waiting = y;
                else if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                return;
            }
            c.done = true;
        }

        internal static Object Copy(Object original, Transform parent, bool worldPositionStays, bool deferActivation = false)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) Fill(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            foreach (Component c in map.Values.OfType<Component>()) c.OnCopied();
            if (!deferActivation) Activate(copy);
            return (Object)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            if (source.transform is RectTransform) go.components[0] = new RectTransform { gameObject = go };
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1)) map[c] = go.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = Clone(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>
        /// Unity's Instantiate copies only serialized fields, so other fields of the copy keep
        /// their initializer values. This stub copies every instance field, private and
        /// non-serialized ones included. Any reference that is not a copied object, an array or a
        /// List, such as a Dictionary, ends up as the same object in both the original and the
        /// copy.
        /// </summary>
        static void Fill(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Component) || t == typeof(Behaviour) && f.Name != "isEnabled"
                        || t == typeof(Transform) && (f.Name == "childList" || f.Name == "parentTransform")) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) copy.Add(Map(o, map));
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string item) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }
}
