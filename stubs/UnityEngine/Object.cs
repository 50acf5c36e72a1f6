// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, ScriptableObject): only the members the game calls, each doing the
// plain real thing. The frame loop that drives their messages is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        internal bool dontDestroyOnLoad;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Takes effect at the end of the frame (after <paramref name="t"/> seconds when given).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj) return;
            Host.pendingDestroy.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity's DontDestroyOnLoad works only on a root object or a component on one, and for
            // a child it gives a warning and keeps nothing; this stub instead climbs to the root
            // and marks the whole tree.
            GameObject go = GameObjectOf(target);
            while (go != null && go.transform.parent != null) go = go.transform.parent.gameObject;
            if (go != null) go.dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>
        /// Copies the object's tree, pointing references inside it at the copies; names it "X(Clone)",
        /// places it (at the scene's root) and then wakes it.
        /// </summary>
        static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = GameObjectOf(original);
            // Unity's Instantiate also copies other objects, such as a ScriptableObject; in this
            // stub, anything that is neither a GameObject nor a Component throws here.
            if (source == null) throw new ArgumentException("Instantiate takes a GameObject or a Component");
            var map = new Dictionary<object, object>();
            GameObject copy = source.CloneTree(map);
            copy.name = source.name + "(Clone)";
            place?.Invoke(copy.transform);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.Activate();
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject GameObjectOf(Object o) { return o as GameObject ?? (o as Component)?.gameObject; }

        /// <summary>
        /// This copies every instance field the script's classes declare, private and
        /// non-serialized ones included, while Unity's Instantiate carries over only serialized
        /// fields. Unity leaves the rest at their defaults, and it does not serialize dictionaries
        /// at all.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType.Assembly == typeof(Object).Assembly && f.DeclaringType != from.GetType() && f.DeclaringType != typeof(Collider)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object c) ? c : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is IDictionary dict && value.GetType().IsGenericType)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in dict) copy.Add(Remap(e.Key, map), Remap(e.Value, map));
                return copy;
            }
            if (value is AnimationState state) return state.Copy();
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool asset;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Host.gameObjects.Add(this);
            AddComponent<Transform>();
        }
        internal GameObject(string name, bool bare) { this.name = name; Host.gameObjects.Add(this); }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy
        {
            get { return activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool wasActive = activeInHierarchy;
            if (!value) ForEachBehaviour(b => { if (wasActive && b.awoken && b.enabled) b.Disable(); });
            activeSelf_ = value;
            if (value && activeInHierarchy) Activate();
        }

        // Sends Awake and OnEnable to the components under this object that are now active.
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            ForEachBehaviour(b =>
            {
                if (!b.gameObject.activeInHierarchy) return;
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
                if (b.enabled && !b.running) b.Enable();
            });
        }

        void ForEachBehaviour(Action<MonoBehaviour> act)
        {
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour b && !b.destroyed) act(b);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.ForEachBehaviour(act);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Transform t && components.Count > 0)
            {
                t.TakePlaceOf(transform); // a RectTransform replaces the plain Transform
                return components[0] = t;
            }
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy)
            {
                b.awoken = true;
                b.Call("Awake");
                if (b.enabled && !b.destroyed) b.Enable();
            }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy) found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        /// <summary>Calls every method of that name (with no argument or one) on this object's scripts; with none, logs an error and goes on.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) received |= b.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in Host.LiveObjects())
            {
                if (go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = path.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == path[i]; i--) t = t.parent;
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object carries gives an empty array here, while Unity throws when the
            // tag is not defined in its tag list.
            return Host.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        // A prefab handed in by the host: out of the scene, and its copies start active.
        internal void MakeAsset()
        {
            asset = transform.parent == null;
            Host.gameObjects.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.MakeAsset();
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = new GameObject(name, true) { tag = tag, activeSelf_ = activeSelf_ || asset };
            map[this] = copy;
            foreach (Component c in components)
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                if (c is Behaviour b) ((Behaviour)cc).enabled_ = b.enabled_;
                copy.components.Add(cc);
                map[c] = cc;
            }
            Transform from = transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Transform child in from.children)
                child.gameObject.CloneTree(map).transform.SetParent(to, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        /// <summary>The first T on this object or the nearest parent that has one (active objects only).</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found) return found;
            return default(T);
        }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;
        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy)
                {
                    if (value) b.Enable(); else b.Disable();
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Host.Invocation> invocations = new List<Host.Invocation>();

        internal void Enable() { running = true; Call("OnEnable"); }
        internal void Disable()
        {
            running = false;
            StopAllCoroutines();
            Call("OnDisable");
        }

        /// <summary>Runs the method of that name, public or private, as Unity delivers a message.</summary>
        internal bool Call(string method, object arg = null)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1) continue;
                    Run(m, ps.Length == 0 ? null : new[] { arg });
                    return true;
                }
            return false;
        }

        /// <summary>Runs one of this script's methods, throwing what it throws; a returned IEnumerator runs as a coroutine.</summary>
        internal void Run(MethodInfo method, object[] args)
        {
            object result;
            try { result = method.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) StartCoroutine(routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        /// <summary>Starts this script's coroutine method of that name (public or not, no argument).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Host.Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });
        }
    }
}
