// Stand-in for the Unity engine's object model and frame loop. Unity is not rebuilt here: this only
// lets the game's scripts run. Host is the stand-in's own door for the program that plays Unity's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Plays the part of Unity's object model and frame loop. Each GameObject registers with Host
    /// when it is built, and components attach to it. Host.Step then calls Start, the mouse
    /// messages, Update, LateUpdate and due Invokes by reflection, and finishes with any pending
    /// scene load.
    /// </summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal void Check()
        {
            if (destroyed)
                throw new MissingReferenceException("The object " + name + " has been destroyed but you are still trying to access it.");
        }

        public static Object Instantiate(Object original) { return Host.Clone((GameObject)original, null); }
        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which applies it to the clone. Only
        /// GameObjects can be cloned: a Component passed in fails the cast and throws, where Unity
        /// would clone the component's object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone((GameObject)original, position); }
        /// <summary>
        /// Destruction happens at once in this stub, OnDestroy included, unlike Unity, which delays
        /// it to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj) { Host.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is Component c ? c.transform : ((GameObject)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        /// <summary>Host only: a prefab stays out of the scene; it gets no messages and Find misses it.</summary>
        public bool isPrefab;
        internal bool keep;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Turning an object on sends only Awake, and only to behaviours not yet awake. Unity also
        /// sends OnEnable when an object is turned on and OnDisable when it is turned off; this
        /// stub sends neither.
        /// </summary>
        public void SetActive(bool value)
        {
            Check();
            active = value;
            if (value) Host.Wake(this);
        }

        public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type)
        {
            Check();
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>() where T : Component { return GetComponentInChildren(typeof(T)) as T; }
        /// <summary>
        /// Inactive children are searched too, unlike Unity's default GetComponentInChildren, which
        /// returns components only from active objects.
        /// </summary>
        public Component GetComponentInChildren(Type type)
        {
            Component found = GetComponent(type);
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren(type);
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Host.Wake(this);
            return c;
        }

        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        GameObject _gameObject;
        public GameObject gameObject { get { Check(); return _gameObject; } internal set { _gameObject = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it calls nothing, unlike Unity's property, which
        /// sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the parameterless method of that name after that much scaled time.</summary>
        public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }
    }

    /// <summary>Position and scale only: nothing here rotates.</summary>
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 lossyScale { get { return _parent == null ? localScale : Scale(_parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Scale(_parent.lossyScale, localPosition); }
            set
            {
                Vector3 s = _parent == null ? new Vector3(1, 1, 1) : _parent.lossyScale;
                Vector3 d = _parent == null ? value : value - _parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>Setting the parent keeps the world position and scale, as in Unity.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position, s = lossyScale;
                SetParent(value);
                Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                position = p;
            }
        }

        internal void SetParent(Transform value)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = value;
            if (value != null) value.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    }

    /// <summary>
    /// The stand-in's side for the host program: scene builders, the frame step, input and clicks.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingLevel;
        static bool _loading, _wasHeld;
        internal static bool mouseDown, mouseUp;
        static Collider2D _pressed;

        /// <summary>A builder for each scene name, run by Application.LoadLevel as the editor's scene file would load.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Mouse button 0 held during the next steps.</summary>
        public static bool mouseHeld;

        /// <summary>The scene's objects, DontDestroyOnLoad ones included, prefabs left out.</summary>
        public static GameObject[] Live()
        {
            return objects.Where(InScene).ToArray();
        }

        static bool InScene(GameObject g)
        {
            Transform t = g.transform;
            while (t.parent != null) t = t.parent;
            return !t.gameObject.isPrefab;
        }

        public static void Press(KeyCode key) { keys.Add(key); }

        /// <summary>A click as the event system gives it: only on an active, interactable button.</summary>
        public static void Click(UI.Button button)
        {
            if (button.gameObject.activeInHierarchy && button.interactable) button.onClick.Invoke();
        }

        /// <summary>One frame: time, input, Start, mouse messages, Update, LateUpdate, Invokes due, then a pending load.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            mouseDown = mouseHeld && !_wasHeld;
            mouseUp = !mouseHeld && _wasHeld;
            _wasHeld = mouseHeld;

            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Running(b)) { b.started = true; Send(b, "Start"); }
            Camera cam = Camera.main;
            if (mouseDown && cam != null)
            {
                _pressed = Physics2D.Raycast(cam.ScreenPointToRay(Input.mousePosition).origin, Vector2.zero).collider;
                if (_pressed) SendAll(_pressed.gameObject, "OnMouseDown");
            }
            else if (mouseHeld && _pressed)
                SendAll(_pressed.gameObject, "OnMouseDrag");
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Running(b)) Send(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Running(b)) Send(b, "LateUpdate");
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.target) Send(due.target, due.method);
            }
            keys.Clear();
            if (pendingLevel != null) Load();
        }

        /// <summary>Destroys everything, DontDestroyOnLoad objects too, and puts time, input and screen back.</summary>
        public static void Reset()
        {
            while (objects.Count > 0)
                foreach (GameObject g in objects.ToList())
                    if (g.transform.parent == null) Destroy(g);
            invokes.Clear();
            keys.Clear();
            pendingLevel = null;
            mouseHeld = _wasHeld = false;
            Input.touches = new Touch[0];
            Time.timeScale = 1;
            Time.time = 0;
            Screen.SetResolution(1280, 720, false);
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        static void Load()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject g in objects.ToList())
                if (g.transform.parent == null && !g.keep) Destroy(g);
            Application.loadedLevelName = level;
            _loading = true;
            try { scenes[level](); }
            finally { _loading = false; }
            foreach (GameObject g in objects.ToList())
                if (g.transform.parent == null) Wake(g);
        }

        static List<MonoBehaviour> Behaviours() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        static bool Running(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        static void SendAll(GameObject g, string message)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (Running(b)) Send(b, message);
        }

        /// <summary>Calls the message by name, the most-derived declaration first, private ones included.</summary>
        static void Send(MonoBehaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[(b.GetType(), message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Awake for each behaviour of an active scene object (and its children) not yet awake.</summary>
        internal static void Wake(GameObject g)
        {
            if (_loading || g.destroyed || !g.activeInHierarchy || !InScene(g)) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && !b.destroyed) { b.awoken = true; Send(b, "Awake"); }
            foreach (Transform child in g.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (!(obj is GameObject g)) { obj.destroyed = true; return; }
            foreach (Transform child in g.transform.children.ToList())
                Destroy(child.gameObject);
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken) Send(b, "OnDestroy");
            g.transform.SetParent(null);
            objects.Remove(g);
            g.destroyed = true;
            foreach (Component k in g.components) k.destroyed = true;
        }

        /// <summary>
        /// Clones the object with its children and components; public fields are copied, and references
        /// into the cloned hierarchy point at the clone's own parts. The clone wakes at once.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3? position)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            // Only public fields are copied, unlike Unity, which also copies private fields marked
            // SerializeField; here those keep their defaults on the clone.
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        f.SetValue(pair.Value, Mapped(f.GetValue(from), map));
            if (position.HasValue) copy.transform.position = position.Value;
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localScale = g.transform.localScale;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(k);
                map[c] = k;
            }
            foreach (Transform child in g.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (!(value is Array array)) return value;
            array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Mapped(array.GetValue(i), map), i);
            return array;
        }
    }
}
