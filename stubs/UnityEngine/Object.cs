// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Transform, Behaviour):
// a plain scene graph that the frame loop in Host.cs drives. Unity itself is the host and is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        internal bool destroyed;
        public string name = string.Empty;

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            return !IsNull(b) && ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Copy(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Copy(original, parent); }
        /// <summary>
        /// The worldPositionStays argument is ignored here, while Unity keeps the local values
        /// relative to the new parent when it is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Host.Copy(original, parent); }
        /// <summary>
        /// The rotation argument is ignored here, while Unity sets the copy's rotation as well as
        /// its position.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = (T)Host.Copy(original, null);
            Host.TransformOf(copy).position = position;
            return copy;
        }
        /// <summary>
        /// The rotation argument is ignored here too, while Unity applies it.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = (T)Host.Copy(original, parent);
            Host.TransformOf(copy).position = position;
            return copy;
        }
        public static Object Instantiate(Object original) { return Host.Copy(original, null); }

        public static void Destroy(Object obj) { Host.Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.Destroy(obj, 0); }
        public static void DontDestroyOnLoad(Object target) { Host.TransformOf(target).root.gameObject.dontDestroy = true; }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).Cast<Object>())
                .ToArray();
        }
    }

    public partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dontDestroy;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform as its first component, while Unity gives
            // a plain GameObject a Transform.
            AddComponent<RectTransform>();
            Host.Register(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool isStatic { get; set; }
        /// <summary>
        /// This stub returns the active scene for every object, while Unity returns the scene that
        /// the object belongs to.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Host.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            if (c is Transform && components.Count > 0) return transform;
            components.Add(c);
            Host.Serialize(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.Walk().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.components.OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }
        public bool CompareTag(string tag) { return this.tag == tag; }
        public void SendMessage(string methodName, object value = null) { foreach (var c in components.ToArray()) Host.Invoke(c, methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { foreach (var t in transform.Walk().ToArray()) t.gameObject.SendMessage(methodName, value); }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                var root = Host.AllObjects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
                var t = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
                return parts.Length == 1 ? root : t == null ? null : t.gameObject;
            }
            return Host.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return Host.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public partial class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
    }

    public partial class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            // Only the world position is kept here, while Unity also keeps the world rotation and
            // scale when worldPositionStays is true.
            if (worldPositionStays) position = world;
        }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t._parent) if (t == p) return true; return false; }
        internal IEnumerable<Transform> Walk() { yield return this; foreach (var c in children.ToArray()) foreach (var d in c.Walk()) yield return d; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            // The parent's rotation plays no part here, while Unity rotates the local offset by
            // the parent's rotation. For example, with a parent at (1, 0, 0), scale (2, 2, 2) and
            // a local position of (1, 0, 0), this gives (3, 0, 0) whatever the parent's rotation
            // is.
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent == null ? value : Vector3.Scale(value - _parent.position, Inverse(_parent.lossyScale)); }
        }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }
        /// <summary>
        /// The world rotation equals the local rotation here, while Unity combines it with every
        /// parent's rotation.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        /// <summary>
        /// This direction comes from the local rotation alone, while Unity uses the world rotation.
        /// </summary>
        public Vector3 right { get { return localRotation * Vector3.right; } }
        public Vector3 up { get { return localRotation * Vector3.up; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
        /// <summary>
        /// The vector is added to the local position without rotation, while Unity's default moves
        /// the object along its own axes in world units.
        /// </summary>
        public void Translate(Vector3 v) { localPosition += v; }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public void Rotate(Vector3 euler) { localEulerAngles += euler; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }

    public partial class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;
        public Vector2 offsetMin;
        public Vector2 offsetMax;
        /// <summary>
        /// This rect is built from sizeDelta alone and starts at (0, 0), while Unity offsets it by
        /// the pivot and derives its size from the anchors as well.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public partial class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy) Host.Invoke(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines) if (c.Runs(routine)) c.done = true; }
        /// <summary>
        /// StopCoroutine by name has an empty body here, so nothing is stopped, while Unity stops
        /// the coroutines that were started by that name.
        /// </summary>
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; }

        // Invokes by method name: cancelling one leaves the other invokes and the coroutines running, as in Unity.
        readonly List<KeyValuePair<string, Coroutine>> invokes = new List<KeyValuePair<string, Coroutine>>();
        public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, Coroutine>(methodName, StartCoroutine(Later(methodName, time, -1)))); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new KeyValuePair<string, Coroutine>(methodName, StartCoroutine(Later(methodName, time, repeatRate)))); }
        public void CancelInvoke() { CancelInvoke(null); }
        public void CancelInvoke(string methodName)
        {
            foreach (var invoke in invokes.Where(i => methodName == null || i.Key == methodName)) invoke.Value.done = true;
            invokes.RemoveAll(i => i.Value.done);
        }
        IEnumerator Later(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            do
            {
                Host.Invoke(this, methodName);
                if (repeatRate >= 0) yield return new WaitForSeconds(repeatRate);
            } while (repeatRate >= 0);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public partial class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public partial class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public partial class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public partial class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public partial class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public partial class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { m_Type0 = type; }
        public Type m_Type0;
    }
}
