// Stand-in for the Unity engine: the player loop. The host (and the tests) register the scenes,
// load one and run frames; a frame is 0.02 s of game time scaled by Time.timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameSeconds = 0.02f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static bool loading;
        static int pendingScene = -1;
        static double fixedTime;

        public static int ActiveScene { get; private set; } = -1;

        /// <summary>Every device or OS event (intent, toast, URL, quit) printed so far, for tests to read.</summary>
        public static readonly List<string> DeviceLines = new List<string>();

        /// <summary>Set by Application.Quit; the player ends after the frame that asked.</summary>
        public static bool Quitting;

        public static IEnumerable<GameObject> AllObjects { get { return Objects; } }

        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        internal static int SceneIndex(string name)
        {
            return scenes.First(s => s.Value.name == name).Key;
        }

        /// <summary>Forgets every object, input and time, as a new start of the game; prefs are read again from the file.</summary>
        public static void Reset()
        {
            PlayerPrefs.Save();
            foreach (GameObject go in Objects.ToList())
                go.DestroyTree();
            Objects.Clear();
            behaviours.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            loads.Clear();
            DeviceLines.Clear();
            Quitting = false;
            pendingScene = ActiveScene = -1;
            fixedTime = 0;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Reload();
            UnityEditor.EditorApplication.update = null;
        }

        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject go in Objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                go.DestroyTree();
            ActiveScene = buildIndex;
            loading = true;
            try
            {
                scenes[buildIndex].build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in Objects.ToList().Where(g => g.activeInHierarchy))
                Wake(go);
        }

        internal static void LoadNextFrame(int buildIndex)
        {
            pendingScene = buildIndex;
        }

        public static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        public static void Device(string line)
        {
            Debug.Log(line);
            DeviceLines.Add(line);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++)
                Frame();
        }

        public static void Frame()
        {
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
            foreach (Action action in nextFrame.ToList())
            {
                nextFrame.Remove(action);
                action();
            }
            Time.Advance();
            foreach (MonoBehaviour b in Live())
                Begin(b);
            fixedTime += Time.deltaTime;
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Call("FixedUpdate");
                Time.inFixed = false;
            }
            Call("Update");
            ResumeCoroutines(false);
            Call("LateUpdate");
            ResumeCoroutines(true);
            foreach (Action action in endOfFrame.ToList())
            {
                endOfFrame.Remove(action);
                action();
            }
            foreach (AsyncOperation op in loads.ToList())
                op.Step();
            Input.Clear();
            PlayerPrefs.Flush();
            UnityEditor.EditorApplication.update?.Invoke();
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                foreach (Coroutine c in b.routines.ToList())
                    if (b && b.gameObject.activeInHierarchy)
                        c.Resume(endOfFrame);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToList().Where(b => b && b.enabled && b.gameObject.activeInHierarchy);
        }

        static void Begin(MonoBehaviour b)
        {
            if (!b.started && b && b.enabled && b.gameObject.activeInHierarchy)
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (!b || !b.enabled || !b.gameObject.activeInHierarchy || Message(b.GetType(), message) == null)
                    continue;
                Begin(b);
                Send(b, message);
            }
        }

        internal static MethodInfo Message(Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                messages[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Sends a message to one behaviour, with its argument when the method takes one.</summary>
        public static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo method = Message(b.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? new object[0] : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Sends a message to every behaviour of an active object, disabled ones too, as the engine does with triggers and collisions.</summary>
        public static void SendTo(GameObject go, string message, object arg = null)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy)
                    Send(b, message, arg);
        }

        internal static void Add(GameObject go)
        {
            Objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b))
                return;
            behaviours.Add(b);
            if (!loading && c.gameObject.activeInHierarchy)
                Wake(b);
        }

        internal static void Forget(Component c)
        {
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                behaviours.Remove(b);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b)
                Send(b, "OnEnable");
        }

        static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                Wake(b);
        }

        internal static void Activated(GameObject go)
        {
            if (loading)
                return;
            foreach (GameObject g in go.Tree().Where(g => g.activeInHierarchy).ToList())
                Wake(g);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (GameObject g in go.Tree().Where(g => g.activeSelf).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    b.StopAllCoroutines();
                    if (b.enabled && b.awoken)
                        Send(b, "OnDisable");
                }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = PlayerLoop.FrameSeconds;
        static float frameDelta;
        internal static bool inFixed;

        /// <summary>
        /// Inside FixedUpdate this still gives the frame's time; Unity there gives the time of the
        /// fixed step.
        /// </summary>
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }

        internal static void Advance()
        {
            frameDelta = PlayerLoop.FrameSeconds * timeScale;
            time += frameDelta;
            // Grows by 0.02 s per frame whatever the real clock does, unlike Unity, which reads
            // elapsed real time.
            realtimeSinceStartup += PlayerLoop.FrameSeconds;
        }

        internal static void Reset()
        {
            timeScale = 1;
            time = realtimeSinceStartup = frameDelta = 0;
        }
    }

    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly float until;

        public WaitForSeconds(float seconds)
        {
            // The wait counts from construction, not from the yield as in Unity, so an instance
            // yielded later ends sooner, and a cached one yielded again does not wait at all.
            until = Time.time + seconds;
        }

        internal override bool KeepWaiting { get { return Time.time < until - 1e-4f; } }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal override bool KeepWaiting { get { return !done; } }

        internal void Resume(bool endOfFrame)
        {
            if (done || (waitingOn is WaitForEndOfFrame) != endOfFrame)
                return;
            if (waitingOn is YieldInstruction y && y.KeepWaiting)
                return;
            Step();
        }

        internal void Step()
        {
            while (stack.Count > 0)
            {
                bool more;
                try
                {
                    more = stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    stack.Clear();
                }
                if (!more)
                {
                    if (stack.Count > 0)
                        stack.Pop();
                    continue;
                }
                waitingOn = stack.Peek().Current;
                if (waitingOn is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                return;
            }
            done = true;
            owner.routines.Remove(this);
        }
    }
}
