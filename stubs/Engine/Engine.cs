// Stand-in for the Unity engine: the player loop that the host drives (scenes, frames, the
// messages found by reflection, coroutines, destruction at the end of a frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the stand-in engine: it registers scene builders, runs frames and
    /// sends the application messages.
    /// </summary>
    public static class Engine
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int pendingScene = -1;
        private static AsyncOperation pendingLoad;

        internal static double time;
        internal static int frameCount;

        /// <summary>
        /// Game time that one frame lasts.
        /// </summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>
        /// The file that PlayerPrefs keeps its keys in.
        /// </summary>
        public static string PlayerPrefsFile
        {
            get { return PlayerPrefs.FilePath; }
            set { PlayerPrefs.FilePath = value; }
        }

        /// <summary>
        /// The folder that Resources.Load reads.
        /// </summary>
        public static string ResourcesFolder
        {
            get { return Resources.Root; }
            set { Resources.Root = value; }
        }

        /// <summary>
        /// Root objects of the loaded scenes and of the kept objects, in creation order.
        /// </summary>
        public static IList<GameObject> Roots
        {
            get { return roots.AsReadOnly(); }
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>
        /// Loads a scene at once: every object not kept by DontDestroyOnLoad is destroyed, then the
        /// scene's builder runs.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            scenes[index]();
        }

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            if (!scenes.ContainsKey(index))
            {
                throw new ArgumentException("Scene with build index " + index + " is not in the build.");
            }
            pendingScene = index;
            pendingLoad = new AsyncOperation();
            // Progress reads 0.9 at once, and the scene loads in one step at the end of the next
            // Frame. Unity instead loads over several frames and raises progress gradually.
            pendingLoad.progress = 0.9f;
            return pendingLoad;
        }

        /// <summary>
        /// One frame: Start of the behaviours enabled since the last one, Update, the coroutines
        /// whose wait is over, then the destructions and the scene load asked for.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            time += FrameTime;
            // deltaTime is always FrameTime here, whereas Unity measures each frame's real
            // duration.
            Time.deltaTime = FrameTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.enabledState && !b.destroyed)
                {
                    b.started = true;
                    // As in Unity, an object hears OnApplicationPause(false) as it starts.
                    Call(b, "OnApplicationPause", false);
                    if (Call(b, "Start") is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.enabledState && !b.destroyed)
                {
                    Call(b, "Update");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                foreach (Coroutine coroutine in b.coroutines.ToArray())
                {
                    if (!coroutine.done && coroutine.Ready())
                    {
                        coroutine.Step();
                    }
                }
            }
            FlushDestroys();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                AsyncOperation load = pendingLoad;
                pendingScene = -1;
                LoadScene(index);
                load.progress = 1f;
                load.isDone = true;
            }
        }

        /// <summary>
        /// Runs frames for that much game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (double end = time + seconds - FrameTime / 2; time < end;)
            {
                Frame();
            }
        }

        public static void SendApplicationPause(bool pause)
        {
            Send("OnApplicationPause", pause);
        }

        public static void SendApplicationQuit()
        {
            Send("OnApplicationQuit");
        }

        /// <summary>
        /// The touches that Input reports from the next frame on.
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches;
        }

        public static void Seed(int seed)
        {
            Random.generator = new System.Random(seed);
        }

        private static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.enabledState && !b.destroyed)
                {
                    Call(b, message, args);
                }
            }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots)
            {
                Gather(root.transform, all);
            }
            return all;
        }

        private static void Gather(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Gather(child, all);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!go.template && !roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void AddBehaviour(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        /// <summary>
        /// Brings a tree built as a template to life: it joins the scene, then Awake and OnEnable
        /// run on its active objects.
        /// </summary>
        internal static void Activate(GameObject root)
        {
            Adopt(root.transform);
            AddRoot(root);
            Sync(root);
        }

        private static void Adopt(Transform t)
        {
            t.gameObject.template = false;
            foreach (Component c in t.gameObject.components)
            {
                if (c is MonoBehaviour behaviour)
                {
                    AddBehaviour(behaviour);
                }
            }
            foreach (Transform child in t.children)
            {
                Adopt(child);
            }
        }

        /// <summary>
        /// Brings the messages of a tree in line with its activation: Awake once an object is
        /// active, OnEnable and OnDisable as each behaviour's state changes, coroutines stopped on
        /// the objects that went inactive.
        /// </summary>
        internal static void Sync(GameObject go)
        {
            if (go.template || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed || b.go != go)
                {
                    continue;
                }
                if (!b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool wanted = go.activeInHierarchy && b.enabled && b.awoken && !b.destroyed;
                if (wanted && !b.enabledState)
                {
                    b.enabledState = true;
                    Call(b, "OnEnable");
                }
                else if (!wanted && b.enabledState)
                {
                    b.enabledState = false;
                    Call(b, "OnDisable");
                }
                if (!go.activeInHierarchy && b is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Sync(child.gameObject);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        private static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyTree(go);
                go.transform.Detach();
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (c is Behaviour b)
            {
                if (b.enabledState)
                {
                    b.enabledState = false;
                    Call(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                if (b is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    behaviours.Remove(mb);
                }
            }
            c.destroyed = true;
        }

        /// <summary>
        /// Calls a message on its most derived declaration, public or not; an exception is logged
        /// and the frame goes on, as in Unity.
        /// </summary>
        internal static object Call(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                Type[] types = Array.ConvertAll(args, a => a.GetType());
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        private static float delta = 1f / 30f;

        /// <summary>
        /// The game time of the last frame; never 0.
        /// </summary>
        public static float deltaTime
        {
            get { return delta; }
            internal set { delta = value; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard error with a prefix rather than to Unity's console.
            Console.Error.WriteLine("Log: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone is an internal field here. Unity's AsyncOperation exposes a public read-only
        /// isDone property, which code built against this stub cannot read.
        /// </summary>
        internal bool isDone;

        public float progress { get; internal set; }
    }

    /// <summary>
    /// A routine run by its MonoBehaviour, one step each time what it yielded is over.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private Func<bool> ready;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            return ready();
        }

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || done)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            int frame = Engine.frameCount;
            switch (routine.Current)
            {
                case WaitForSeconds wait:
                    double end = Engine.time + wait.seconds - 1e-6;
                    ready = () => Engine.time >= end;
                    break;
                case CustomYieldInstruction custom:
                    ready = () => !custom.keepWaiting;
                    break;
                case AsyncOperation operation:
                    ready = () => operation.isDone;
                    break;
                case Coroutine other:
                    ready = () => other.done;
                    break;
                default:
                    ready = () => Engine.frameCount > frame;
                    break;
            }
        }
    }
}
