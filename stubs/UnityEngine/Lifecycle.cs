// Stand-in for Unity's engine (no drawing): the frame loop, Time, lifecycle messages, coroutines, Invoke and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float repeat;
        }

        // One frame: Start, Update, coroutines, Invoke timers, then the pending Destroy calls.
        public static void Frame(float dt = FrameTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.t += Time.deltaTime;
            Time.ut += dt;
            var list = behaviours.ToArray();
            foreach (var b in list)
                if (b && b.isActiveAndEnabled && !b.m_Started)
                {
                    b.m_Started = true;
                    if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            foreach (var b in list)
                if (b && b.isActiveAndEnabled && b.m_Started) Call(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.Ready()) Step(c);
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.t < i.due) continue;
                if (i.repeat > 0) i.due += i.repeat;
                else invokes.Remove(i);
                if (i.owner) Call(i.owner, i.name);
                else invokes.Remove(i);
            }
            while (toDestroy.Count > 0)
            {
                var objs = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (var o in objs) DestroyNow(o);
            }
        }

        public static void Run(float seconds)
        {
            for (int n = Mathf.CeilToInt(seconds / FrameTime - 1e-3f); n > 0; n--) Frame();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var b in behaviours.ToArray())
                if (b && b.isActiveAndEnabled && Find(b.GetType(), "OnApplicationPause", 1) != null) Call(b, "OnApplicationPause", paused);
        }

        static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = Array.Find(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                    x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(type, name)] = m;
        }

        // Calls a message or named method by reflection; like Unity, an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Find(b.GetType(), name, args.Length);
            try
            {
                return m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                behaviours.Add(b);
                Call(b, "Awake");
            }
            SyncEnabled(b);
        }

        internal static void SyncEnabled(MonoBehaviour b)
        {
            bool on = b && b.isActiveAndEnabled;
            if (on == b.m_OnEnabled) return;
            b.m_OnEnabled = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        // The object has just become active in the hierarchy.
        internal static void Activate(GameObject g)
        {
            if (!g.m_InScene) return;
            foreach (var c in g.m_Components.ToArray())
                if (c is MonoBehaviour b && b && g.activeInHierarchy) Wake(b);
            foreach (var t in g.transform.m_Children.ToArray())
                if (t.gameObject.m_Active && g.activeInHierarchy) Activate(t.gameObject);
        }

        // The object has just become inactive in the hierarchy: OnDisable, and its coroutines stop.
        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.m_Components.ToArray())
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(x => x.m_Owner == b);
                    if (b.m_OnEnabled) SyncEnabled(b);
                }
            foreach (var t in g.transform.m_Children.ToArray()) Deactivate(t.gameObject);
        }

        static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                Kill(g);
                var t = g.transform;
                if (t.m_Parent is null) roots.Remove(g);
                else t.m_Parent.m_Children.Remove(t);
            }
            else if (o is Component c)
            {
                Kill(c);
                c.gameObject.m_Components.Remove(c);
            }
            else o.m_Destroyed = true;
        }

        // Parent first, so an OnDestroy still reaches the children (a view handing its cells back to a pool).
        static void Kill(GameObject g)
        {
            foreach (var c in g.m_Components.ToArray()) Kill(c);
            foreach (var t in g.transform.m_Children.ToArray()) Kill(t.gameObject);
            g.m_Destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour b)
            {
                StopCoroutines(x => x.m_Owner == b);
                if (b.m_OnEnabled)
                {
                    b.m_OnEnabled = false;
                    Call(b, "OnDisable");
                }
                if (b.m_Awoken) Call(b, "OnDestroy");
                invokes.RemoveAll(i => i.owner == b);
                behaviours.Remove(b);
            }
            c.m_Destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Name = name };
            c.m_Stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.FindAll(match)) c.m_Done = true;
            coroutines.RemoveAll(match);
        }

        // Runs the coroutine to its next yield and records what it waits for; once stopped it goes no further.
        static void Step(Coroutine c)
        {
            while (c.m_Stack.Count > 0 && !c.m_Done)
            {
                var top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator sub)
                {
                    c.m_Stack.Push(sub);
                    continue;
                }
                c.m_Wait = top.Current;
                c.m_Frame = Time.frameCount;
                c.m_Until = Time.t + (c.m_Wait is WaitForSeconds w ? w.m_Seconds : 0);
                return;
            }
            c.m_Done = true;
            coroutines.Remove(c);
        }
    }

    public static class Time
    {
        internal static double t, ut;
        public static float time => (float)t;
        /// <summary>
        /// The sum of the steps passed to EngineLoop.Frame, not wall-clock time since launch as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)ut;
        /// <summary>
        /// Set only by EngineLoop.Frame to its given step times timeScale, where Unity measures the
        /// real frame duration.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Always done in this base class, where Unity's operations report their real progress.
        /// </summary>
        public virtual bool isDone => true;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_Frame;
        internal double m_Until;
        internal bool m_Done;

        internal bool Ready()
        {
            switch (m_Wait)
            {
                case WaitForSeconds _: return Time.t >= m_Until;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return Time.frameCount > m_Frame;
            }
        }
    }
}
