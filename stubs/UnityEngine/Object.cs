// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): plain state, with the MonoBehaviour messages (Awake, OnEnable, OnDisable) run as
// Unity runs them when objects are activated, enabled, added or destroyed. The frame loop is in
// EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Runs OnDisable where it is due, then the object is gone and tests as null.</summary>
        public static void Destroy(Object obj)
        {
            // Destruction happens at once in this stub, unlike Unity, which destroys the object
            // only after the current frame's update loop, so the object tests as null on the very
            // next line here.
            if (obj) obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>Marks the root of the target's object as kept by SceneManager.LoadScene.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>The first component of type T on an active object, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in EngineHost.components.ToArray())
            {
                if (c is T found && c && c.gameObject.activeInHierarchy) return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;

        /// <summary>As in Unity, a RectTransform among the types replaces the object's Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            EngineHost.gameObjects.Add(this);
            Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type t in types)
            {
                if (t != typeof(RectTransform)) AddComponent(t);
            }
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            EngineHost.components.Add(c);
            if (c is Behaviour b) b.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) list.Add(found);
            }
            return list.ToArray();
        }

        /// <summary>Depth first over this object and its children, inactive ones included.</summary>
        public T GetComponentInChildren<T>()
        {
            // Unity's GetComponentInChildren without arguments skips inactive objects; this stub
            // searches them as well.
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            RefreshTree();
        }

        /// <summary>Delivers Awake, OnEnable and OnDisable to every behaviour below this object whose
        /// state no longer matches the hierarchy.</summary>
        internal void RefreshTree()
        {
            foreach (Behaviour b in Behaviours()) b.Refresh();
        }

        internal List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (Component c in components)
            {
                if (c is Behaviour b) list.Add(b);
            }
            foreach (Transform child in transform.children.ToArray()) list.AddRange(child.gameObject.Behaviours());
            return list;
        }

        /// <summary>How the host delivers OnMouseDown and OnMouseUp taps: every script on the object
        /// that has the method gets the call. An inactive object gets no message.</summary>
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                // A method name that no script on the object has is ignored silently here, unlike
                // Unity, whose default SendMessage logs an error for a missing receiver.
                if (c is MonoBehaviour m) m.Send(methodName);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.gameObjects.ToArray())
            {
                // Only the object's own name is compared in this stub, so a name with '/' does not
                // walk the hierarchy as a path, as it does in Unity.
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        /// <summary>
        /// No OnDestroy message is sent here or for a component, unlike Unity, which calls
        /// OnDestroy on each destroyed script that had been awoken.
        /// </summary>
        internal override void DestroyNow()
        {
            active = false;
            RefreshTree();
            MarkDestroyed();
            transform.SetParent(null);
        }

        void MarkDestroyed()
        {
            destroyed = true;
            EngineHost.gameObjects.Remove(this);
            foreach (Component c in components)
            {
                c.destroyed = true;
                EngineHost.components.Remove(c);
            }
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal override void DestroyNow()
        {
            if (this is Behaviour b)
            {
                b.enabled = false;
                EngineHost.StopCoroutines(b);
            }
            destroyed = true;
            gameObject.components.Remove(this);
            EngineHost.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, onEnabled, started;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Refresh(); }
        }

        public bool isActiveAndEnabled { get { return onEnabled; } }

        /// <summary>Awake once when first active in the hierarchy, then OnEnable or OnDisable where the
        /// object's state changed.</summary>
        internal void Refresh()
        {
            if (!destroyed && !awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Send("Awake");
            }
            bool live = !destroyed && isEnabled && awoken && gameObject.activeInHierarchy;
            if (live && !onEnabled)
            {
                onEnabled = true;
                Send("OnEnable");
            }
            else if (!live && onEnabled)
            {
                onEnabled = false;
                if (!gameObject.activeInHierarchy) EngineHost.StopCoroutines(this);
                Send("OnDisable");
            }
        }

        internal virtual void Send(string message) { }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls the script's own method of that name, public or not, as Unity calls its
        /// messages; an exception is logged, as Unity logs it, and the caller goes on.</summary>
        internal override void Send(string message)
        {
            MethodInfo method = Find(GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string message)
        {
            lock (methods)
            {
                if (!methods.TryGetValue((type, message), out MethodInfo found))
                {
                    for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    }
                    methods[(type, message)] = found;
                }
                return found;
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.Start(this, routine); }

        public void Invoke(string methodName, float time) { EngineHost.Invoke(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }
}
