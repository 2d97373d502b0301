// Stand-in for UnityEngine's player loop and Time (plain engine, no renderer). Engine is stand-in-only: the host
// and tests drive frames with Step/Run and hook polls; the host quits with Quit (OnApplicationQuit, then every object
// destroyed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Simply repeats deltaTime, where Unity's smoothDeltaTime is a smoothed average over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        /// <summary>
        /// Advances only as Engine.Step is called, not with wall-clock time as Unity's
        /// realtimeSinceStartup does.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        /// <summary>
        /// An internal field here, while Unity exposes Time.fixedDeltaTime as a public settable
        /// property.
        /// </summary>
        internal static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(float at, Action act)> later = new List<(float, Action)>();
        static readonly List<Func<bool>> polls = new List<Func<bool>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedAcc;

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            float scaled = dt * Time.timeScale;
            Time.time += scaled;
            Time.deltaTime = scaled;
            foreach (var b in Live()) if (!b.started) { b.started = true; Send(b, "Start"); }
            fixedAcc += scaled;
            for (int n = 0; fixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0 && n < 10; n++)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = scaled;
            Each("Update");
            Resume(c => c.frame < Time.frameCount && !(c.wait is WaitForEndOfFrame) && Ready(c));
            Each("LateUpdate");
            Each("OnGUI");
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (var l in later.ToArray())
                if (l.at <= Time.time) { later.Remove(l); Guard(l.act); }
            Func<bool>[] due;
            lock (polls) due = polls.ToArray();
            foreach (var p in due)
            {
                bool done = true;
                Guard(() => done = p());
                if (done) lock (polls) polls.Remove(p);
            }
        }

        public static void Run(float seconds, float dt = 1f / 30)
        {
            for (int i = 0, n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4)); i < n; i++) Step(dt);
        }

        public static void Quit()
        {
            foreach (var b in Live()) Send(b, "OnApplicationQuit");
            foreach (var go in GameObject.Roots) Object.DestroyImmediate(go);
        }

        public static void Poll(Func<bool> poll) { lock (polls) polls.Add(poll); }
        public static void Focus(bool focus)
        {
            foreach (var b in Live()) { Send(b, "OnApplicationFocus", focus); Send(b, "OnApplicationPause", !focus); }
        }

        internal static void Later(float delay, Action a) => later.Add((Time.time + delay, a));
        internal static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => b.isActiveAndEnabled);
        static void Each(string message)
        {
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Send(b, message);
        }
        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name, args), out var m)) return m;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                return methods[(type, name, args)] = m;
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Find(b.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                // Only Start and OnTrigger messages have a returned IEnumerator started as a
                // coroutine. Unity also runs OnCollision messages as coroutines, but here their
                // IEnumerator is discarded.
                if (m.Invoke(b, args) is IEnumerator e && (message == "Start" || message.StartsWith("OnTrigger"))) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds w: return Time.time >= c.until;
                case Coroutine o: return o.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.Finish(); continue; }
                if (due(c)) Advance(c);
            }
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.Finish(); return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.Finish(); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }
    }
}
