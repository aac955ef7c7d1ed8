// Stand-in for Unity's engine (no drawing): Object, GameObject, Component, Behaviour, MonoBehaviour and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string m_Name;
        [NonSerialized] internal bool m_Destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.m_Name : m_Name; }
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        internal static bool Alive(Object o) => !(o is null) && !o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o) || o is null && !Alive(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (Alive(obj)) EngineLoop.toDestroy.Add(obj);
        }

        /// <summary>
        /// Does nothing here, as no scene is ever loaded; Unity moves the object into a scene that
        /// survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var root in EngineLoop.roots.ToArray())
            {
                var found = root.GetComponentsInChildren<T>(false);
                if (found.Length > 0) return found[0];
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => Prefab.Clone(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Prefab.Clone(original, parent, false);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if (this is MonoBehaviour b && Alive(b) && b.m_Awoken) EngineLoop.SyncEnabled(b);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken, m_OnEnabled, m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => EngineLoop.StartCoroutine(this, EngineLoop.Call(this, methodName) as IEnumerator, methodName);
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(c => c.m_Owner == this && c.m_Name == methodName);
        public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(c => c == routine);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, name = methodName, due = Time.t + time, repeat = repeatRate });
        public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => i.owner == this);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_Active = true, m_InScene;

        public GameObject(string name = "New Game Object", params Type[] components) : this(name, null, true, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            EngineLoop.roots.Add(this);
            foreach (var t in components)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        // A node that is not registered anywhere yet (prefab assets and clones).
        internal GameObject(string name, Transform parent, bool inScene, bool rect)
        {
            m_Name = name;
            m_InScene = inScene;
            Attach(rect ? new RectTransform() : new Transform());
            if (!(parent is null))
            {
                transform.m_Parent = parent;
                parent.m_Children.Add(transform);
            }
        }

        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was == activeInHierarchy) return;
            if (value) EngineLoop.Activate(this);
            else EngineLoop.Deactivate(this);
        }

        internal Component Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (m_InScene && activeInHierarchy && c is MonoBehaviour b) EngineLoop.Wake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
                if (c is T t && Alive(c)) return t;
            return default(T);
        }

        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
        public T[] GetComponents<T>() => m_Components.Where(Alive).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents<T>());
            foreach (var child in g.transform.m_Children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = transform; !(t is null); t = t.m_Parent)
            {
                var c = includeInactive || t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (c != null) return c;
            }
            return default(T);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }
}
