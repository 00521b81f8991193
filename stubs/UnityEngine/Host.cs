// Stand-in for the Unity engine's player loop: Awake/OnEnable when a component is added, Start before its
// first Update, Update each frame, coroutines stepped each frame, OnDisable/OnDestroy. Host.Run is this
// stand-in's own hook, used only by example/ and the tests to drive frames.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<float, Object>> pendingDestroy = new List<KeyValuePair<float, Object>>();
        static readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static int Frame { get; private set; }

        /// <summary>Runs an action on the frame loop (used by the network replacements for their callbacks).</summary>
        public static void Post(Action action)
        {
            Post(action, generation);
        }

        /// <summary>As Post, for work begun in the given Generation: its callback is dropped if the scene was reset since.</summary>
        public static void Post(Action action, int since)
        {
            mainThread.Enqueue(() => { if (since == generation) action(); });
        }
        public static int Generation { get { return generation; } }
        static int generation;

        public static void Run(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Runs frames until the condition holds or the wall-clock timeout passes; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, double seconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Step();
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Empties the scene and the engine's static state.</summary>
        public static void Reset()
        {
            generation++;
            foreach (var g in objects.ToArray()) DestroyNow(g);
            objects.Clear();
            pendingDestroy.Clear();
            while (mainThread.TryDequeue(out _)) { }
            PlayerPrefs.DeleteAll();
            Application.lastOpenedURL = null;
            Time.time = 0;
            SceneManagement.SceneManager.active = new SceneManagement.Scene("");
        }

        static void Step()
        {
            Frame++;
            Time.frameCount = Frame;
            // Time grows by a fixed deltaTime per frame, however fast or slow frames run, and no
            // FixedUpdate is called.
            Time.time += Time.deltaTime;
            while (mainThread.TryDequeue(out var action))
            {
                // As in Unity, an exception in a callback is logged and the frame goes on.
                try { action(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
            foreach (var b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Invoke(b, "Start");
                }
            }
            // As in Unity, what an earlier call of the frame deactivated or destroyed is not updated.
            foreach (var b in Behaviours()) if (Live(b)) Invoke(b, "Update");
            foreach (var b in Behaviours())
            {
                foreach (var c in b.coroutines.ToArray()) c.Step();
                b.coroutines.RemoveAll(c => c.done);
            }
            foreach (var b in Behaviours()) if (Live(b)) Invoke(b, "LateUpdate");
            foreach (var p in pendingDestroy.Where(p => p.Key <= Time.time).ToArray())
            {
                pendingDestroy.Remove(p);
                DestroyNow(p.Value);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Live).ToList();
        }

        static bool Live(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void Added(Component c)
        {
            if (!c.gameObject.activeInHierarchy) return;
            Invoke(c, "Awake");
            if (!(c is Behaviour b) || b.enabled) Invoke(c, "OnEnable");
        }

        static readonly HashSet<Component> awoken = new HashSet<Component>();

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            foreach (var t in g.transform.Walk().ToArray())
            {
                if (!t.gameObject.active && t.gameObject != g) continue;
                foreach (var c in t.gameObject.components.ToArray())
                {
                    if (c is Behaviour b && !b.enabled) continue;
                    if (nowActive) Invoke(c, "Awake");
                    Invoke(c, nowActive ? "OnEnable" : "OnDisable");
                }
            }
        }

        public static object Invoke(Component c, string method, object arg = null)
        {
            if (method == "Awake" && !awoken.Add(c)) return null;
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, Any | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                var ps = m.GetParameters();
                try
                {
                    var result = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
                    if (result is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                    return result;
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException);
                    return null;
                }
            }
            return null;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            pendingDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var t in g.transform.Walk().Reverse().ToArray())
                {
                    foreach (var c in t.gameObject.components.Skip(1).ToArray()) DestroyNow(c);
                    t.destroyed = true;
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.SetParent(null);
            }
            else if (obj is Component c)
            {
                if (c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Invoke(c, "OnDisable");
                if (awoken.Contains(c)) Invoke(c, "OnDestroy");
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                awoken.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static void UnloadScene()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToArray()) DestroyNow(g);
        }

        internal static Transform TransformOf(Object o) { return o is GameObject g ? g.transform : ((Component)o).transform; }

        /// <summary>Instantiate: copies the object's tree, field by field; references inside the copied tree point at the copies.</summary>
        internal static Object Copy(Object original, Transform parent)
        {
            var source = TransformOf(original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CopyTree(source, map);
            copy.transform.SetParent(parent, false);
            foreach (var pair in map.Where(p => p.Key is Component).ToArray())
            {
                var dst = (Component)pair.Value;
                // Every instance field of a type outside UnityEngine is copied, private and
                // non-serialized ones too, where Unity's Instantiate copies only serialized
                // fields.
                foreach (var f in Fields(pair.Key.GetType()))
                {
                    var v = f.GetValue(pair.Key);
                    if (v != null && map.TryGetValue(v, out var mapped)) v = mapped;
                    // Listeners added at run time are not copied: each copy has its own events.
                    else if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    // Each copy has its own lists and arrays, holding the copies of what lies in the tree.
                    else if (v is IList list && !(v is Object)) v = CopyList(list, map);
                    // Any other reference, a dictionary or a [Serializable] class instance among
                    // them, ends up shared by the original and the copy, whereas a Unity copy gets
                    // its own.
                    f.SetValue(dst, v);
                }
            }
            if (copy.activeInHierarchy)
                foreach (var t in copy.transform.Walk().ToArray())
                    if (t.gameObject.activeInHierarchy)
                        foreach (var c in t.gameObject.components.ToArray()) Added(c);
            return original is GameObject ? (Object)copy : (Object)map[original];
        }

        static IList CopyList(IList list, Dictionary<object, object> map)
        {
            var copy = list is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(list.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                var e = list[i];
                if (e != null && map.TryGetValue(e, out var mapped)) e = mapped;
                if (copy is Array) copy[i] = e; else copy.Add(e);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name) { active = source.active, tag = source.tag, layer = source.layer };
            if (source.transform is RectTransform) g.AddComponent<RectTransform>();
            map[source] = g;
            var st = source.transform;
            g.transform.localPosition = st.localPosition;
            g.transform.localScale = st.localScale;
            g.transform.localRotation = st.localRotation;
            map[st] = g.transform;
            foreach (var c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                n.name = g.name;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st) CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly || t.Namespace != "UnityEngine") yield return f;
        }

        /// <summary>What Unity's serializer gives a component loaded from a scene: strings "", arrays and lists empty, [Serializable] classes new.</summary>
        internal static void Serialize(object target, int depth = 0)
        {
            if (depth > 3) return;
            for (var t = target.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string)) v = string.Empty;
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                             && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        v = Activator.CreateInstance(ft);
                        Serialize(v, depth + 1);
                    }
                    if (v != null) f.SetValue(target, v);
                }
            }
        }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        /// <summary>
        /// Counts wall-clock seconds, while WaitForSeconds counts Time.time, which Host advances by
        /// deltaTime per Step however quickly Steps run; under Run a realtime wait may take many
        /// frames or almost none.
        /// </summary>
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly IEnumerator root;
        Func<bool> waiting;
        internal bool done;

        internal Coroutine(IEnumerator routine) { root = routine; stack.Push(routine); }
        internal bool Runs(IEnumerator routine) { return ReferenceEquals(root, routine); }

        internal void Step()
        {
            if (done) return;
            if (waiting != null)
            {
                if (waiting()) return;
                waiting = null;
            }
            while (stack.Count > 0 && !done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is WaitForSeconds w)
                {
                    // Measured on Time.time: WaitForSeconds(0.1f) begun at time 1.0 waits until
                    // time reaches 1.1, about five frames at the default deltaTime of 0.02.
                    var until = Time.time + w.seconds;
                    waiting = () => Time.time < until;
                }
                else if (y is Coroutine c) waiting = () => !c.done;
                else if (y is IEnumerator nested) { stack.Push(nested); continue; }
                // Null, WaitForEndOfFrame, WaitForFixedUpdate and any other value resume at the
                // next frame's coroutine step; Unity resumes WaitForEndOfFrame later in the same
                // frame and WaitForFixedUpdate after a physics step.
                return;
            }
            done = true;
        }
    }
}
