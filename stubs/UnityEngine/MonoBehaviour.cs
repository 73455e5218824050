// Part of the plain engine stand-in (not Unity): MonoBehaviour, its lifecycle, coroutines, Invoke, and the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

        /// <summary>
        /// Unity also has StartCoroutine(string, object), which passes one argument to the named
        /// method. This stub has only the parameterless form, and FindMethod is asked for methods
        /// with no parameters, so a coroutine method that takes an argument cannot be started by
        /// name here.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.method == methodName); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
        /// <summary>
        /// Unity also has a parameterless IsInvoking() that reports whether any invoke is pending
        /// on the script. This stub has only the form that takes a method name.
        /// </summary>
        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal int resumeFrame;
        internal double until;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// No physics step runs in this stub. A coroutine that yields this therefore falls through to
    /// true in Ready and resumes in the next frame's ordinary coroutine pass, not after FixedUpdate
    /// as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>
    /// Unity's CustomYieldInstruction implements IEnumerator, but this one does not. Ready polls
    /// keepWaiting directly, so an instance cannot be enumerated or passed where an IEnumerator is
    /// expected.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    /// <summary>
    /// Unity's AsyncOperation also has a completed event. This stub has none, so code can only poll
    /// isDone or yield the operation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// What a program in place of the engine uses: it steps frames and fills scenes.
    public static class EngineHost
    {
        /// Called with the scene name when a scene loads, after the old scene's objects are gone.
        public static Action<string> SceneLoading;
        /// Called once when Resources makes the blank prefab for a path, so the host may add the scripts it holds.
        public static Action<string, GameObject> PrefabMade;
        /// Asked by Resources.LoadAll for the names of the sprites a sheet at a path holds (none when null).
        public static Func<string, IEnumerable<string>> SheetSprites;
        /// The build's scene names by build index (for SceneManager.LoadScene(int)).
        public static readonly List<string> BuildScenes = new List<string>();
        /// Set by Application.Quit.
        public static bool QuitRequested;
        /// Debug.Log and LogWarning print to the console when true; errors always go to the error stream.
        public static bool ShowLogs = true;
        /// Every error logged (Debug.LogError*, exceptions thrown by scripts), until Reset.
        public static readonly List<string> Errors = new List<string>();

        /// All live (not destroyed) scene objects, in creation order.
        public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<Type, Messages> messages = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        internal static int frame;
        internal static string activeScene = "";
        static string pendingScene;
        static AsyncOperation pendingOp;
        static bool endOfFrame;

        sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal MethodInfo method;
            internal double next;
            internal float rate;
            internal bool cancelled;
        }

        sealed class Messages
        {
            /// <summary>
            /// Only these seven messages are looked up and sent. A script's FixedUpdate, OnGUI or
            /// any other Unity message method is never called in this stub, although Unity would
            /// call it.
            /// </summary>
            internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
        }

        /// One frame: Time advances by Time.deltaTime; Start, Update, coroutines, Invoke timers, LateUpdate,
        /// end-of-frame coroutines, then the frame's Destroy calls and a requested scene load.
        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames; f++)
            {
                frame++;
                time += Time.deltaTime;
                MonoBehaviour[] list = behaviours.ToArray();
                foreach (MonoBehaviour b in list)
                    if (b.live && !b.started) { b.started = true; Send(b, Msgs(b).Start); }
                foreach (MonoBehaviour b in list)
                    if (b.live && b.started) Send(b, Msgs(b).Update);
                Resume(false);
                RunInvokes();
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.live && b.started) Send(b, Msgs(b).LateUpdate);
                Resume(true);
                RunDestroys();
                LoadPendingScene();
            }
        }

        /// Steps frames, sleeping a little between them, until condition holds or realSeconds have passed.
        public static bool RunUntil(Func<bool> condition, double realSeconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds >= realSeconds) return condition();
                Step(1);
                Thread.Sleep(2);
            }
            return true;
        }

        /// Destroys every object (running OnDisable/OnDestroy) and clears time, scene, prefabs, PlayerPrefs and Errors.
        public static void Reset()
        {
            // OnDestroy may make new objects: a few rounds, then whatever is left is dropped.
            for (int round = 0; round < 3 && objects.Count > 0; round++)
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && (object)go.m_Transform.m_Parent == null) DestroyNow(go);
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            destroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            time = 0;
            frame = 0;
            activeScene = "";
            pendingScene = null;
            pendingOp = null;
            QuitRequested = false;
            Resources.cache.Clear();
            PlayerPrefs.Clear();
            lock (Errors) Errors.Clear();
        }

        internal static void LogError(string text)
        {
            lock (Errors) Errors.Add(text);
            Console.Error.WriteLine(text);
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- lifecycle ----

        static Messages Msgs(MonoBehaviour b)
        {
            Type t = b.GetType();
            Messages m;
            if (!messages.TryGetValue(t, out m))
            {
                m = new Messages
                {
                    Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
                    Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0),
                    OnDisable = FindMethod(t, "OnDisable", 0), OnDestroy = FindMethod(t, "OnDestroy", 0),
                };
                messages[t] = m;
            }
            return m;
        }

        /// A script's own method of that name (public or not, up to MonoBehaviour) with at most maxParams parameters.
        internal static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            var key = (type, name, maxParams);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= maxParams) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        static void Send(MonoBehaviour b, MethodInfo m)
        {
            if (m == null) return;
            object r = Call(b, m, null);
            if (r is IEnumerator e && m.Name == "Start") StartCoroutine(b, e, null);
        }

        /// Awake once, then OnEnable if enabled; Start follows before its first Update.
        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, Msgs(b).Awake); }
            if (!b.live && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.live = true; Send(b, Msgs(b).OnEnable); }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy) Wake(b);
            foreach (Transform t in go.m_Transform.children.ToArray())
                if (t.m_GameObject.m_Active && go.activeInHierarchy) Activate(t.m_GameObject);
        }

        /// OnDisable for enabled scripts; the object's coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (b.live) { b.live = false; Send(b, Msgs(b).OnDisable); }
                StopCoroutines(b, r => true);
            }
            foreach (Transform t in go.m_Transform.children.ToArray())
                if (t.m_GameObject.m_Active) Deactivate(t.m_GameObject);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.isAsset || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.live) { b.live = true; Send(b, Msgs(b).OnEnable); }
            else if (!b.enabled && b.live) { b.live = false; Send(b, Msgs(b).OnDisable); }
        }

        static void RunDestroys()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (KeyValuePair<Object, double> d in destroys.ToArray())
                {
                    if (d.Value > time + 1e-6) continue;
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                    any = true;
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.m_Transform.Link(null);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                Unlive(c);
                // by reference: a destroyed script and a supplied button both compare equal to null
                c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Unlive(c);
            foreach (Transform t in go.m_Transform.children.ToArray()) DestroyTree(t.m_GameObject);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Unlive(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.live) { b.live = false; Send(b, Msgs(b).OnDisable); }
                if (b.awoken) Send(b, Msgs(b).OnDestroy);
                behaviours.RemoveAll(x => ReferenceEquals(x, b));
                StopCoroutines(b, r => true);
                CancelInvoke(b, null);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.isAsset || owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner && which(c)) c.done = true;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = y;
                c.resumeFrame = y is WaitForEndOfFrame && !endOfFrame ? frame : frame + 1;
                if (y is WaitForSeconds w) c.until = time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (frame < c.resumeFrame) return false;
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (c.wait is WaitForSeconds) return time + 1e-6 >= c.until;
            if (c.wait is CustomYieldInstruction y) return !y.keepWaiting;
            if (c.wait is AsyncOperation op) return op.isDone;
            if (c.wait is Coroutine other) return other.done;
            return true;
        }

        static void Resume(bool endPhase)
        {
            endOfFrame = endPhase;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                bool ready;
                try { ready = Ready(c); }
                catch (Exception e) { LogException(e); c.done = true; continue; }
                if (ready) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            endOfFrame = false;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            MethodInfo m = FindMethod(owner.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new Invocation { owner = owner, name = name, method = m, next = time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (Invocation i in invokes)
                if (i.owner == owner && (name == null || i.name == name)) i.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Exists(i => !i.cancelled && i.owner == owner && i.name == name);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.cancelled || i.next > time + 1e-6) continue;
                if (i.rate < 0) i.cancelled = true;
                else i.next += i.rate;
                Call(i.owner, i.method, null);
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        // ---- scenes ----

        internal static void RequestScene(string name, AsyncOperation op)
        {
            pendingScene = name;
            pendingOp = op;
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
            string name = pendingScene;
            AsyncOperation op = pendingOp;
            pendingScene = null;
            pendingOp = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.dontDestroy && (object)go.m_Transform.m_Parent == null) DestroyNow(go);
            activeScene = name;
            // Here progress stays at 0 until the frame the scene actually loads and then jumps to
            // 1. In Unity, progress rises during loading and holds at 0.9 while
            // allowSceneActivation is false.
            if (op != null) { op.progress = 1; op.isDone = true; }
            if (SceneLoading != null) SceneLoading(name);
        }
    }
}
