// Stand-in for UnityEngine (the engine is not rebuilt): the object model (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform), coroutines and the player loop (Player) that the start program drives.
// Only the members the project calls, plus the small host API the start program drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal static int lastId;
        internal int id = ++lastId;
        internal bool destroyed, dontDestroyOnLoad;
        string objName;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && destroyed; }
        public override int GetHashCode() { return id; }

        // Clones the GameObject hierarchy of original (a GameObject or one of its components). Prefabs are kept
        // as inactive scene objects in this stand-in, so the root of the clone is always made active.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) ((Component)pair.Value).CopyFrom(c, map);
            copy.name = src.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.active = true;
            Player.AwakeAll(copy.Hierarchy());
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var d = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
            map[s] = d; map[s.transform] = d.transform;
            d.transform.Attach(parent);
            d.transform.localPosition = s.transform.localPosition;
            d.transform.rotation = s.transform.rotation;
            d.transform.localScale = s.transform.localScale;
            foreach (var c in s.components)
                if (!(c is Transform)) map[c] = d.Attach(Component.Create(c.GetType()));
            foreach (var child in s.transform.children) CloneTree(child.gameObject, d.transform, map);
            return d;
        }

        internal static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o && map.TryGetValue(o, out var m)) return m;
            if (!(v is Array a)) return v;
            var copy = (Array)a.Clone();
            if (!a.GetType().GetElementType().IsValueType)
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
            return copy;
        }

        // Destruction is done at the end of the frame (Player.Frame step 5).
        public static void Destroy(Object obj) { if (obj != null) Player.pendingDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.dontDestroyOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Player.Live())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return this as Transform ?? go?.transform; } }
        public string tag { get { return go?.tag; } set { go.tag = value; } }
        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }
        public Animation animation { get { return go?.animation; } }
        public AudioSource audio { get { return go?.audio; } }

        public Component GetComponent(string type) { return go?.GetComponent(type); }
        public Component GetComponent(Type type) { return go?.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go?.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component
        {
            if (go == null || !go.activeInHierarchy) return null;
            T found = go.GetComponent<T>();
            foreach (var child in go.transform.children)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }

        // Scripts without a parameterless constructor are made as Unity makes them: no constructor runs.
        internal static Component Create(Type t)
        {
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            var c = (Component)(ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t));
            if (c.id == 0) c.id = ++lastId;
            return c;
        }

        // Instantiate: copies this component's state from its original, references into the hierarchy mapped.
        internal virtual void CopyFrom(Component original, Dictionary<Object, Object> map) { }
    }

    public class Behaviour : Component
    {
        bool disabled;   // false by default, also for scripts made without a constructor

        public bool enabled
        {
            get { return !disabled; }
            set
            {
                bool wasOn = !disabled && go != null && go.activeInHierarchy;
                disabled = !value;
                // Disabling sends OnDisable, but enabling sends no OnEnable in this stub, unlike
                // Unity, which calls OnEnable on a script each time it becomes enabled on an
                // active object.
                if (wasOn && disabled && this is MonoBehaviour mb && mb.awoken) Player.Send(mb, "OnDisable");
            }
        }

        internal override void CopyFrom(Component original, Dictionary<Object, Object> map) { disabled = ((Behaviour)original).disabled; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Player.Step(c);
            if (!c.done) Player.coroutines.Add(c);
            return c;
        }

        // Public instance fields are copied (as Unity serializes them), arrays copied, references mapped.
        internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
        {
            base.CopyFrom(original, map);
            foreach (var f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(this, MapValue(f.GetValue(original), map));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        readonly Transform tr;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            tr = (Transform)Attach(new Transform());
            Player.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var wereActive = value ? null : Hierarchy().Where(g => g.activeInHierarchy).ToList();
            active = value;
            // Activating runs Awake on scripts not yet awoken but sends no OnEnable, unlike Unity,
            // which also calls OnEnable on each enabled script whose object becomes active.
            if (value) Player.AwakeAll(Hierarchy());
            else Player.NotifyDisabled(wereActive);
        }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        // Host API (Unity's own): Awake runs at once, unless a scene is being built (then after the build).
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = Attach(Component.Create(type));
            Player.AwakeAll(new[] { this });
            return c;
        }

        internal Component Attach(Component c) { c.go = this; components.Add(c); return c; }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (var child in tr.children.ToArray())
                foreach (var g in child.gameObject.Hierarchy()) yield return g;
        }

        internal bool Dying { get { return Player.pendingDestroy.Contains(this) || tr.parent != null && tr.parent.gameObject.Dying; } }

        /// <summary>
        /// The name is compared whole in this stub, unlike Unity, which reads a name containing '/'
        /// as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Player.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Player.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    // No rotation or scale math: position = parent.position + localPosition.
    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform par;

        internal Transform() { }

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return par == null ? localPosition : par.position + localPosition; }
            set { localPosition = par == null ? value : value - par.position; }
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get { return par; }
            set { Vector3 p = position; Attach(value); position = p; }
        }

        internal void Attach(Transform p)
        {
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Coroutine waitFor;   // a yielded IEnumerator/Coroutine
        internal double resumeAt;     // a yielded WaitForSeconds
        internal int frame;           // the frame it last ran in (yield null: the next one)
    }

    public class GuiRecord
    {
        public string kind;
        public string text;
        public Rect rect;
    }

    // Host API: plays Unity's part. Scenes are registered by the start program and built by its code.
    public static class Player
    {
        public static List<GuiRecord> drawn = new List<GuiRecord>();
        public static List<string> log = new List<string>();
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<Object> pendingDestroy = new HashSet<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingLevel;
        static bool building, loadedOnce;
        static int frameCount;
        internal static double time, timeSinceLevelLoad;

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void ClearScenes()
        {
            scenes.Clear();
            foreach (var go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); touching.Clear();
            drawn.Clear(); log.Clear();
            quit = loadedOnce = false; pendingLevel = null;
            time = timeSinceLevelLoad = 0;
            Application.loadedLevelName = null;
            Input.Reset(); GUI.Reset();
        }

        public static IEnumerable<GameObject> AllObjects() { return Live().ToList(); }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed); }

        // Loads now: objects not kept by DontDestroyOnLoad go, the builder runs, then Awake on the new scripts
        // and (but for the first load) OnLevelWasLoaded(index) on every script.
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) { log.Add("Error: Level '" + name + "' couldn't be loaded"); return; }
            pendingLevel = null;
            FlushDestroy();
            foreach (var go in Live().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList()) DestroyNow(go);
            Application.loadedLevelName = name;
            timeSinceLevelLoad = 0;
            building = true;
            try { scenes[index].Value(); } finally { building = false; }
            AwakeAll(Live().ToList());
            if (loadedOnce) Broadcast("OnLevelWasLoaded", index);
            loadedOnce = true;
            FlushDestroy();
        }

        public static void Frame()
        {
            frameCount++;
            Input.BeginFrame();
            foreach (var mb in Scripts()) if (!mb.started && Alive(mb)) { mb.started = true; Send(mb, "Start"); }
            // No FixedUpdate is sent anywhere in this loop, unlike Unity, which calls it on
            // scripts at its fixed time step.
            Broadcast("Update");
            foreach (var c in coroutines.ToList()) Resume(c);
            coroutines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            foreach (var go in Live().Where(g => g.activeInHierarchy).ToList())
                foreach (var a in go.components.OfType<Animation>()) if (a.enabled) a.Advance(Time.deltaTime);
            CheckTriggers();
            drawn.Clear();
            GUI.Begin();
            Broadcast("OnGUI");
            GUI.End();
            FlushDestroy();
            bool loading = pendingLevel != null;
            if (loading) LoadScene(pendingLevel);
            time += Time.deltaTime;
            if (!loading) timeSinceLevelLoad += Time.deltaTime;
        }

        // ---- messages ----

        static List<MonoBehaviour> Scripts()
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && !mb.gameObject.Dying;
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in Scripts()) if (Alive(mb)) Send(mb, message, args);
        }

        internal static void SendTo(GameObject go, string message, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (Alive(mb)) Send(mb, message, args);
        }

        // Message methods are found by name, any visibility, most-derived first. Exceptions are logged, as Unity does.
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var key = (mb.GetType(), message + args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        static void LogException(Exception e)
        {
            log.Add("Exception: " + e.GetType().Name + ": " + e.Message.Trim() + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        // Awake once per script, for the scripts of active objects (not while a scene is being built).
        internal static void AwakeAll(IEnumerable<GameObject> gos)
        {
            if (building) return;
            foreach (var go in gos.ToList())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.awoken && !mb.destroyed && go.activeInHierarchy) { mb.awoken = true; Send(mb, "Awake"); }
        }

        internal static void NotifyDisabled(IEnumerable<GameObject> wereActive)
        {
            foreach (var go in wereActive)
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.awoken && mb.enabled && !mb.destroyed) Send(mb, "OnDisable");
        }

        // ---- destruction ----

        static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                var all = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in all)
                {
                    if (o is GameObject go) DestroyNow(go);
                    else if (o is Component c && !(c is Transform) && c.go != null) { c.go.components.Remove(c); c.destroyed = true; }
                    else o.destroyed = true;
                }
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            // Destroyed scripts get OnDisable but never OnDestroy in this stub, unlike Unity,
            // which calls OnDestroy on each destroyed script that has run Awake.
            var tree = go.Hierarchy().ToList();
            NotifyDisabled(tree.Where(g => g.activeInHierarchy).ToList());
            go.transform.Attach(null);
            foreach (var g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
        }

        // ---- coroutines ----

        static void Resume(Coroutine c)
        {
            var owner = c.owner;
            if (c.done) return;
            if (owner.destroyed || owner.gameObject != null && !owner.gameObject.activeInHierarchy) { c.done = true; return; }
            if (c.frame == frameCount || c.waitFor != null && !c.waitFor.done || time < c.resumeAt - 1e-6) return;
            Step(c);
        }

        internal static void Step(Coroutine c)
        {
            c.waitFor = null;
            c.resumeAt = 0;
            c.frame = frameCount;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; LogException(e); return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.resumeAt = time + w.seconds;
            else if (y is Coroutine co) c.waitFor = co;
            else if (y is IEnumerator e) c.waitFor = c.owner.StartCoroutine(e);
        }

        // ---- triggers ----

        static void CheckTriggers()
        {
            // As in Unity, an object's scripts have run Start before its first physics step.
            var cols = Live().Where(g => g.activeInHierarchy && !g.components.OfType<MonoBehaviour>().Any(m => m.enabled && !m.started))
                .SelectMany(g => g.components.OfType<Collider>()).ToList();
            var live = new HashSet<Collider>(cols);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Any two colliders on different objects, at least one of them a trigger, can
                    // touch here, unlike Unity, which sends trigger messages only when one of the
                    // two objects also has a Rigidbody.
                    if (a.go == b.go || !a.isTrigger && !b.isTrigger) continue;
                    // Contact is only the distance between the two transform positions against the
                    // sum of the radii, with none of the collider shape, center offset or scale
                    // that Unity's physics uses.
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    now.Add(pair);
                    if (!touching.Contains(pair)) Touch(pair, "OnTriggerEnter");
                }
            foreach (var pair in touching)
                if (!now.Contains(pair) && live.Contains(pair.Item1) && live.Contains(pair.Item2)) Touch(pair, "OnTriggerExit");
            touching = now;
        }

        static void Touch((Collider a, Collider b) pair, string message)
        {
            SendTo(pair.a.go, message, pair.b);
            SendTo(pair.b.go, message, pair.a);
        }
    }
}
