// The stand-in's frame loop, in place of the Unity player: it keeps the scene's objects, sends the messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), steps animators, coroutines and Invoke calls
// on its own clock, destroys at the end of the frame, and loads scenes through the host's SceneBuilder. Work that a
// plug-in's own thread hands on (a socket's message) runs at the start of a frame, on the loop's thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static string pendingScene;
        static readonly List<string> pendingAdditive = new List<string>();
        static bool quitting, loading;
        static List<Action> handed = new List<Action>();
        static readonly HashSet<object> awaited = new HashSet<object>();

        /// <summary>Set by the host: builds the root objects of the scene of that name.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Set by the host: whether the build has the scene of that name (unset: every scene).</summary>
        public static Func<string, bool> HasScene;

        class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var g in SceneObjects().Where(g => g.activeInHierarchy).ToList())
            {
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c))) yield return c;
            }
        }

        static bool IsLive(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

        /// <summary>A component was added: Awake and OnEnable when its object is active.</summary>
        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            Track(b);
            if (IsLive(b)) Wake(b);
        }

        internal static void Track(MonoBehaviour b) { behaviours.Add(b); }

        static void Wake(MonoBehaviour b)
        {
            if (loading) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
            }
            if (b.enabled && IsLive(b)) Messages.Call(b, "OnEnable");
        }

        internal static void ActivationChanged(List<GameObject> before, List<GameObject> after)
        {
            foreach (var g in before.Except(after))
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Stop(b, c => true);
                    if (b.awoken && b.enabled) Messages.Call(b, "OnDisable");
                }
            foreach (var g in after.Except(before).ToList())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    if (IsLive(b)) Wake(b);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            var b = behaviour as MonoBehaviour;
            if (b == null || !IsLive(b)) return;
            if (!b.awoken) Wake(b);
            else Messages.Call(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            c.waitUntil = null;
            c.atEndOfFrame = false;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.done) { c.done = true; return; }
            // As Unity's scheduler, coroutines resume in the order they yielded (one started inside another's step
            // yields first, so it resumes first).
            coroutines.Remove(c);
            coroutines.Add(c);
            var y = c.routine.Current;
            if (y is WaitForSeconds)
            {
                var until = Time.time + ((WaitForSeconds)y).seconds;
                c.waitUntil = () => Time.time >= until;
            }
            else if (y is WaitForEndOfFrame) c.atEndOfFrame = true;
            else if (y is Coroutine) { var other = (Coroutine)y; c.waitUntil = () => other.done; }
            else if (y is AsyncOperation) { var op = (AsyncOperation)y; c.waitUntil = () => op.isDone; }
            else if (y is IEnumerator) { var inner = Start(c.owner, (IEnumerator)y, null); c.waitUntil = () => inner.done; }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.atEndOfFrame != endOfFrame) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (c.waitUntil == null || c.waitUntil()) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, at = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.Skip(1).ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.transform.OnDestroyedByEngine();
                objects.Remove(go);
                go.OnDestroyedByEngine();
                return;
            }
            var comp = obj as Component;
            if (comp is Transform && !comp.gameObject.destroyed) { DestroyNow(comp.gameObject); return; }
            var b = comp as MonoBehaviour;
            if (b != null)
            {
                Stop(b, c => true);
                CancelInvoke(b, null);
                if (b.awoken && b.enabled && IsLive(b)) Messages.Call(b, "OnDisable");
                if (b.awoken) Messages.Call(b, "OnDestroy");
                behaviours.Remove(b);
            }
            obj.OnDestroyedByEngine();
            if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
        }

        // ---- work of other threads ----

        /// <summary>Hands actions of another thread on to the frame loop, which runs them at the start of the next frame, in
        /// order. What a reset finds still handed on, or what comes later through a poster taken before it, is dropped.</summary>
        public static Action<Action> Poster() { var list = handed; return a => { lock (list) list.Add(a); }; }

        /// <summary>Work of another thread that a script waits for (a socket's connect or answer) is under way, or over: the
        /// frame loop then keeps to real time, as for a WWW.</summary>
        public static void Awaiting(object work, bool on) { lock (awaited) if (on) awaited.Add(work); else awaited.Remove(work); }

        // ---- the frame ----

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame, destroys, scene load.</summary>
        public static void Frame()
        {
            List<Action> actions;
            lock (handed) { actions = handed.ToList(); handed.Clear(); }
            foreach (var a in actions)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            foreach (var b in behaviours.ToList())
                if (!b.started && b.enabled && IsLive(b))
                {
                    b.started = true;
                    var r = Messages.Call(b, "Start") as IEnumerator;
                    if (r != null && IsLive(b)) Start(b, r, "Start");
                }
            foreach (var b in behaviours.ToList()) if (b.started && b.enabled && IsLive(b)) Messages.Call(b, "FixedUpdate");
            foreach (var b in behaviours.ToList()) if (b.started && b.enabled && IsLive(b)) Messages.Call(b, "Update");
            foreach (var a in Animator.Playing.ToList()) a.Step();
            StepCoroutines(false);
            foreach (var i in invocations.Where(i => Time.time >= i.at).ToList())
            {
                if (i.repeat >= 0) i.at += Math.Max(i.repeat, Time.deltaTime); else invocations.Remove(i);
                if (!i.target.destroyed) Messages.Send(i.target, i.method, null);
            }
            foreach (var b in behaviours.ToList()) if (b.started && b.enabled && IsLive(b)) Messages.Call(b, "LateUpdate");
            StepCoroutines(true);
            foreach (var d in destroyQueue.Where(d => d.Key <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Value);
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            foreach (var scene in pendingAdditive.ToList())
            {
                pendingAdditive.Remove(scene);
                Build(scene, true);
            }
            Time.NextFrame();
            bool waiting;
            lock (awaited) waiting = awaited.Count > 0;
            if (WWW.AnyLoading || waiting) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(Time.unscaledDeltaTime));
        }

        /// <summary>Runs that many frames, or fewer when a script quits; answers how many ran.</summary>
        public static int Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
                if (!quitting) continue;
                foreach (var b in behaviours.ToList()) if (IsLive(b)) Messages.Call(b, "OnApplicationQuit");
                return i + 1;
            }
            return frames;
        }

        internal static void RequestQuit() { quitting = true; }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>The scene of that name is built beside the loaded ones at the end of the frame; the operation is done then.
        /// A scene that the build does not have is not loaded, as in Unity: an error, and no operation.</summary>
        internal static AsyncOperation RequestAdditiveScene(string name)
        {
            if (HasScene != null && !HasScene(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingAdditive.Add(name);
            return new AsyncOperation { finished = () => !pendingAdditive.Contains(name) };
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            Build(name, false);
        }

        /// <summary>Builds the named scene's objects, beside the loaded ones when additive (the loaded level keeps its name).</summary>
        static void Build(string name, bool additive)
        {
            Debug.Log("[Player] load scene \"" + name + "\"" + (additive ? " (additive)" : ""));
            if (!additive) Application.loadedLevelName = name;
            // As in Unity, every object of the scene exists before the first Awake.
            loading = true;
            try { SceneBuilder?.Invoke(name); }
            finally { loading = false; }
            foreach (var b in behaviours.ToList()) if (!b.awoken && IsLive(b)) Wake(b);
        }

        /// <summary>Forgets every object and clock, and the prefs read (written first, as the player exits): a fresh player (the
        /// tests start each case from here).</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) if (g.transform.parent == null) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); invocations.Clear(); Animator.Playing.Clear();
            pendingScene = null;
            pendingAdditive.Clear();
            handed = new List<Action>();
            lock (awaited) awaited.Clear();
            quitting = false;
            Time.Reset();
            PlayerPrefs.Unload();
        }
    }
}
