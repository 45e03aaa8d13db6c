// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform), which no registry serves. Only the members the game's scripts, the
// start and the tests call, plus Engine: the part of the player that loads a scene and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        // Removes at once a whole object with its children, or one component.
        public static void Destroy(Object o)
        {
            // Unity delays destruction until after the current Update loop. This stub marks the
            // object and its components destroyed at once, so they compare equal to null straight
            // away.
            if (o is GameObject go)
            {
                go.transform.SetParent(null);
                foreach (var t in go.transform.Tree())
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // Copies a whole hierarchy: names, tags, active states and every script's fields; a field
        // that points inside the original points at the same place in the copy.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // Unity accepts any Object as the original and returns the clone's matching component
            // for a component. This stub casts to GameObject, so passing a component throws
            // InvalidCastException.
            var copy = Copy(((GameObject)original).transform, null, map).gameObject;
            copy.name += "(Clone)";
            // Unity copies only serialized fields. This loop copies every instance field declared
            // below Component, private and non-serialized ones included.
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        static Transform Copy(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(t.name) { tag = t.gameObject.tag, activeSelf = t.gameObject.activeSelf };
            go.transform.SetParent(parent);
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            map[t.gameObject] = go;
            map[t] = go.transform;
            foreach (var c in t.gameObject.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (var child in t.children) Copy(child, go.transform, map);
            return go.transform;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            return value;
        }

        // One scene only, and every load replaces it whole, so nothing needs keeping.
        public static void DontDestroyOnLoad(Object o) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Unity calls OnDisable when an object is deactivated. This stub only clears the flag
            // and calls nothing.
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m) Engine.scripts.Add(m);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        /// <summary>
        /// Unity skips inactive children here by default. This stub searches the whole tree,
        /// inactive objects included.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            transform.Tree().Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Unity treats a name containing '/' as a path through the hierarchy. Here the whole
        /// string must equal an object's name.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);

        /// <summary>
        /// Unity sends no messages to inactive objects. This stub calls the method whether or not
        /// the object is active.
        /// </summary>
        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, true);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In Unity, enabled is a property, and changing it calls OnEnable or OnDisable. Here it is
        /// a plain field, and setting it calls nothing.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Position and rotation compose through the parents; scale does not.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.magnitude == 0) return;
            rotation = Quaternion.Euler(-(float)(Math.Asin(d.y / d.magnitude) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        // Keeps the local values, as the scene is built from them.
        public void SetParent(Transform p)
        {
            // Unity's one-argument SetParent rewrites the local values so the world position and
            // rotation stay put. This stub leaves them unchanged, so the world pose moves with the
            // new parent.
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, offsetMin, offsetMax;
    }

    // The player's side: loads the scene that the start builds and runs its frames.
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loaded;
        static int frames;

        // Destroys the last load, builds the new scene with its fields set, then wakes every
        // script active in the hierarchy; Start comes with the first frame.
        public static void Load(Action build)
        {
            foreach (var o in objects.ToArray()) if (o.transform.parent == null) Object.Destroy(o);
            objects.Clear();
            scripts.Clear();
            routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            loaded = false;
            build();
            loaded = true;
            foreach (var o in objects.ToArray()) if (o.transform.parent == null && o.activeSelf) Wake(o);
        }

        // Awake (once) and OnEnable for the scripts of an object that has become active.
        internal static void Wake(GameObject go)
        {
            if (!loaded || !go.activeInHierarchy) return;
            foreach (var t in go.transform.Tree())
                if (t.gameObject.activeInHierarchy)
                    foreach (var m in t.gameObject.GetComponents<MonoBehaviour>())
                    {
                        if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
                        if (m.enabled && !m.destroyed) Call(m, "OnEnable");
                    }
        }

        public static void Frame()
        {
            frames++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Starts();
            if (Time.timeScale > 0)
            {
                Time.deltaTime = frameTime;
                foreach (var m in Running(true)) Call(m, "FixedUpdate");
                Time.deltaTime = frameTime * Time.timeScale;
            }
            foreach (var m in Running(true)) Call(m, "Update");
            foreach (var r in routines.ToArray())
                if (frames > r.frame && Time.time >= r.until && routines.Remove(r) && Live(r.owner)) Step(r.owner, r.routine);
            Input.down.Clear();
            objects.RemoveAll(o => o.destroyed);
            scripts.RemoveAll(m => m.destroyed);
        }

        // Start for every script shown since the last frame, as the host runs it before delivering input.
        public static void Starts()
        {
            foreach (var m in Running(false)) { m.started = true; Call(m, "Start"); }
        }

        static bool Live(MonoBehaviour m) => !m.destroyed && m.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Running(bool started) =>
            scripts.ToArray().Where(m => Live(m) && m.awoken && m.enabled && m.started == started);

        // Runs a coroutine to its next yield; it goes on in a later frame, once Time.time has counted
        // out a WaitForSeconds, or once the frames (which run while paused) count out a
        // WaitForSecondsRealtime.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(routine.Current is WaitForSecondsRealtime r
                    ? (owner, routine, frames + (int)Math.Round(r.seconds / frameTime) - 1, Time.time)
                    : (owner, routine, frames, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        static void Call(MonoBehaviour m, string name, params object[] args) =>
            Method(m.GetType(), name)?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);

        // Calls the named method on every script of the object, enabled or not, converting the value
        // to its parameter type.
        public static void Send(GameObject go, string name, object value, bool requireReceiver)
        {
            bool received = false;
            foreach (var m in go.GetComponents<MonoBehaviour>())
            {
                var method = Method(m.GetType(), name);
                if (method == null) continue;
                var p = method.GetParameters();
                Call(m, name, p.Length == 0 ? new object[0] : new[] { value == null || p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) });
                received = true;
            }
            if (!received && requireReceiver) Console.WriteLine("SendMessage " + name + " has no receiver!");
        }

        public static void Key(KeyCode key)
        {
            Input.down.Add(key);
            Frame();
        }

        public static IEnumerable<GameObject> Active => objects.Where(o => !o.destroyed && o.activeInHierarchy).ToArray();
    }
}
