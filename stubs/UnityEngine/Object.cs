// Stand-in for Unity's engine (UnityEngine): the object model (Object, Component, Behaviour,
// MonoBehaviour, GameObject, Transform). Written from the game's calls; the frame loop that
// drives the messages is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // The object counts as gone (== null) as soon as this returns.
        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            // Unity defers teardown to the end of the current frame, but this stub runs OnDisable
            // and OnDestroy at once. A Transform passes through every branch untouched, with no
            // error, whereas Unity reports that a Transform cannot be destroyed.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && !(c is Transform)) c.Detach();
            else if (!(obj is Component)) obj.destroyed = true;
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Host.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

        static Object Clone(Object original)
        {
            if (original is GameObject go) return Cloner.CloneGameObject(go);
            if (original is Component c) return Cloner.CloneGameObject(c.gameObject).components[c.gameObject.components.IndexOf(c)];
            var copy = (Object)Cloner.Copy(original);
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return go.GetComponent(type); }

        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        internal void Detach()
        {
            var mb = this as MonoBehaviour;
            if (mb != null) mb.Shutdown();
            go.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && go != null) mb.Refresh();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onState, started, startPending;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        // Unity runs a coroutine only on an active object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Host.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { routine.Stop(); }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines.ToList()) co.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            var target = this;
            Host.Schedule(time, () => { if (target) Messages.Send(target, methodName, true); }, this, methodName);
        }

        public void CancelInvoke(string methodName) { Host.CancelScheduled(this, methodName); }

        public static void print(object message) { Debug.Log(message); }

        // Awake / OnEnable / OnDisable follow the object's active state and the enabled flag.
        internal void Refresh()
        {
            if (destroyed || go.isAsset) return;
            bool active = go.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake");
                if (destroyed || !go.activeInHierarchy) return;
            }
            bool on = active && enabled;
            if (on && !onState)
            {
                onState = true;
                if (!started) startPending = true;
                Messages.Send(this, "OnEnable");
            }
            else if (!on && onState)
            {
                onState = false;
                Messages.Send(this, "OnDisable");
            }
            if (!active) StopAllCoroutines();
        }

        internal void Shutdown()
        {
            if (onState)
            {
                onState = false;
                Messages.Send(this, "OnDisable");
            }
            StopAllCoroutines();
            Host.CancelScheduled(this, null);
            if (awoken) Messages.Send(this, "OnDestroy");
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset, keepOnLoad;
        [NonSerialized] bool _active = true;
        [NonSerialized] Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            _transform = new Transform();
            _transform.go = this;
            components.Add(_transform);
            if (!asset) Host.Add(this);
        }

        public Transform transform { get { return _transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        internal void SetActiveSilently(bool value) { _active = value; }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            RefreshTree();
        }

        internal void RefreshTree()
        {
            if (isAsset) return;
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb) mb.Refresh();
            foreach (var child in _transform.children.ToList())
                child.gameObject.RefreshTree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset) mb.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Self first, then the children depth-first; inactive objects are skipped, as in Unity.
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go._active) return;
            list.AddRange(go.components.OfType<T>());
            foreach (var child in go._transform.children)
                Collect(child.gameObject, list);
        }

        public static GameObject Find(string name)
        {
            // Only an exact name match counts here, whereas Unity reads a name containing '/' as a
            // path through the hierarchy.
            foreach (var go in Host.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal void DestroyTree()
        {
            foreach (var child in _transform.children.ToList())
                child.gameObject.DestroyTree();
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb) mb.Shutdown();
            foreach (var c in components) c.destroyed = true;
            if (_transform.parent != null) _transform.parent.children.Remove(_transform);
            destroyed = true;
            Host.Remove(this);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        // No rotation is modelled: the world position sums the scaled local offsets up the chain.
        public Vector3 position
        {
            get
            {
                if (_parent == null) return localPosition;
                var p = _parent.position;
                var s = _parent.lossyScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                var p = _parent.position;
                var s = _parent.lossyScale;
                localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        internal Vector3 lossyScale
        {
            get
            {
                if (_parent == null) return localScale;
                var s = _parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value) return;
                if (_parent != null) _parent.children.Remove(this);
                // Only the parent link changes and localPosition is kept, so the world position
                // shifts; Unity's parent setter instead keeps the world position and adjusts the
                // local values.
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                    if (value.gameObject.isAsset && !gameObject.isAsset) Host.MakeAsset(gameObject);
                }
                gameObject.RefreshTree();
            }
        }

        internal Transform root { get { return _parent == null ? this : _parent.root; } }
    }
}
