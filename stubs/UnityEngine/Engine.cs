// Stand-in for the Unity engine's player loop (UnityEngine, internal): object lists, lifecycle messages, frames, Invoke, coroutines, Destroy and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public double Due;
        }

        internal sealed class PendingDestroy
        {
            public Object Target;
            public double Due;
        }

        const double Epsilon = 1e-6;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> Templates = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<PendingDestroy> PendingDestroys = new List<PendingDestroy>();
        internal static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool Building;
        internal static bool TemplateMode;
        internal static int PendingScene = -1;
        internal static double Time;
        internal static float DeltaTime;
        internal static float TimeScale = 1f;
        internal static int FrameCount;
        static double s_FixedTime;

        internal static HashSet<KeyCode> KeysPending = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> MouseButtons = new HashSet<int>();
        internal static Vector3 MousePosition;
        internal static int QualityLevel;
        internal static System.Random Random = new System.Random(1);

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (s_Methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters);
            }
            s_Methods[(type, name, parameters)] = found;
            return found;
        }

        static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            Debug.LogError(e);
            EngineHost.Exceptions.Add(e);
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m != null)
            {
                Run(mb, m, null);
            }
        }

        // SendMessage: a method taking the value, or else one taking nothing.
        internal static void Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            if (m != null)
            {
                Run(mb, m, new object[] { value });
            }
            else
            {
                // When no method of that name exists, this does nothing; Unity's SendMessage, with
                // its default RequireReceiver option, logs an error when no script on the object
                // receives the message.
                Call(mb, name);
            }
        }

        // ---- lifecycle ----

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Stack<Transform> todo = new Stack<Transform>();
            todo.Push(root.transform);
            while (todo.Count > 0)
            {
                Transform t = todo.Pop();
                list.Add(t.gameObject);
                for (int i = t.m_Children.Count - 1; i >= 0; i--)
                {
                    todo.Push(t.m_Children[i]);
                }
            }
            return list;
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (go.m_Template || wasActive == now)
            {
                return;
            }
            if (now && !Building)
            {
                Activate(go);
            }
            else if (!now)
            {
                foreach (GameObject g in Subtree(go))
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            Disable(mb);
                        }
                    }
                }
                Coroutines.RemoveAll(c => !c.Owner.gameObject.activeInHierarchy);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && g.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.gameObject.m_Template || !mb.m_Awoken || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabled && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.enabled)
            {
                Disable(mb);
            }
        }

        static void WakeAll()
        {
            foreach (Component c in Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
        }

        /// <summary>
        /// A Transform is skipped without a message here, where Unity logs an error. Only OnDisable
        /// is sent: no OnDestroy reaches the destroyed scripts, while Unity calls OnDestroy on each
        /// destroyed script that had run Awake.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed || o is Transform)
            {
                return;
            }
            if (o is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            Disable(mb);
                        }
                    }
                }
                Transform parent = go.transform.m_Parent;
                if ((object)parent != null)
                {
                    parent.m_Children.Remove(go.transform);
                }
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components)
                    {
                        c.m_Destroyed = true;
                    }
                }
                Objects.RemoveAll(g => g.m_Destroyed);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                o.m_Destroyed = true;
            }
            Components.RemoveAll(c => c.m_Destroyed);
            Invokes.RemoveAll(i => i.Target.m_Destroyed);
            Coroutines.RemoveAll(c => c.Owner.m_Destroyed);
        }

        // ---- coroutines ----

        internal static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                Coroutines.Remove(c);
                return;
            }
            c.ResumeFrame = FrameCount + 1;
            // Every yielded value but WaitForSeconds resumes on the next frame, including a
            // yielded Coroutine, which Unity instead waits on until that coroutine finishes.
            c.ResumeTime = c.Routine.Current is WaitForSeconds w ? Time + w.m_Seconds : 0.0;
        }

        // ---- scenes ----

        internal static void LoadScene(int index)
        {
            if (!Scenes.TryGetValue(index, out Action build))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject g in Objects.ToArray())
            {
                if (!g.m_Destroyed && (object)g.transform.m_Parent == null && !g.m_Kept)
                {
                    DestroyNow(g);
                }
            }
            Building = true;
            try
            {
                build();
            }
            finally
            {
                Building = false;
            }
            WakeAll();
        }

        internal static GameObject BuildTemplate(Func<GameObject> build)
        {
            TemplateMode = true;
            try
            {
                return build();
            }
            finally
            {
                TemplateMode = false;
            }
        }

        internal static void Reset()
        {
            foreach (GameObject g in Objects.Concat(Templates))
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            Objects.Clear();
            Templates.Clear();
            Components.Clear();
            Invokes.Clear();
            Coroutines.Clear();
            PendingDestroys.Clear();
            Scenes.Clear();
            Prefabs.Clear();
            Building = false;
            TemplateMode = false;
            PendingScene = -1;
            Time = 0.0;
            DeltaTime = 0f;
            TimeScale = 1f;
            FrameCount = 0;
            s_FixedTime = 0.0;
            KeysPending.Clear();
            KeysDown.Clear();
            MouseButtons.Clear();
            MousePosition = Vector3.zero;
            QualityLevel = 0;
            Random = new System.Random(1);
        }

        // ---- the frame ----

        static bool Running(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.enabled && mb.m_Awoken && mb.gameObject.activeInHierarchy;
        }

        static void Broadcast(string name)
        {
            foreach (Component c in Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_Started && Running(mb))
                {
                    Call(mb, name);
                }
            }
        }

        internal static void Frame()
        {
            FrameCount++;
            DeltaTime = EngineHost.FrameTime * TimeScale;
            // Time always gains 0.02 scaled seconds per frame, whatever DeltaTime takes from
            // EngineHost.FrameTime, and the fixed steps below follow that; Unity advances its time
            // by deltaTime itself. With TimeScale 2, each frame adds 0.04, so FixedUpdate runs
            // twice: first 0.04, then 0.02, which passes the Epsilon test.
            Time += 0.02 * TimeScale;
            if (PendingScene >= 0)
            {
                int scene = PendingScene;
                PendingScene = -1;
                LoadScene(scene);
            }
            KeysDown = KeysPending;
            KeysPending = new HashSet<KeyCode>();

            foreach (Component c in Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Started && Running(mb))
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }

            s_FixedTime += 0.02 * TimeScale;
            while (s_FixedTime >= 0.02 - Epsilon)
            {
                s_FixedTime -= 0.02;
                float scaled = DeltaTime;
                DeltaTime = 0.02f;
                Broadcast("FixedUpdate");
                DeltaTime = scaled;
            }

            Broadcast("Update");

            foreach (Component c in Components.ToArray())
            {
                if (c is NavMeshAgent agent && !agent.m_Destroyed && agent.enabled && agent.gameObject.activeInHierarchy)
                {
                    agent.Move(DeltaTime);
                }
            }

            foreach (InvokeEntry e in Invokes.Where(i => i.Due <= Time + Epsilon).OrderBy(i => i.Due).ToList())
            {
                if (!Invokes.Remove(e) || e.Target.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = Find(e.Target.GetType(), e.Method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Method + " couldn't be called.");
                }
                else
                {
                    Run(e.Target, m, null);
                }
            }

            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (Coroutines.Contains(c) && FrameCount >= c.ResumeFrame && Time >= c.ResumeTime - Epsilon)
                {
                    Advance(c);
                }
            }

            Broadcast("LateUpdate");

            foreach (PendingDestroy p in PendingDestroys.ToArray())
            {
                if (p.Due <= Time + Epsilon)
                {
                    PendingDestroys.Remove(p);
                    DestroyNow(p.Target);
                }
            }
            KeysDown.Clear();
        }
    }
}
