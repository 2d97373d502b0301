// Stand-in for UnityEngine's MonoBehaviour and the coroutine yield types (plain engine, no renderer): messages are
// sent by name by the Engine frame loop; coroutines run on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        internal override void OnAwake() { Engine.behaviours.Add(this); Engine.Send(this, "Awake"); }
        internal override void OnEnabled() => Engine.Send(this, "OnEnable");
        internal override void OnDisabled(bool byHierarchy)
        {
            Engine.Send(this, "OnDisable");
            if (byHierarchy) StopAllCoroutines();
        }
        internal override void OnDestroyed()
        {
            if (awoken && !destroyed)
            {
                StopAllCoroutines();
                Engine.Send(this, "OnDestroy");
            }
            Engine.behaviours.Remove(this);
            base.OnDestroyed();
        }
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Start(routine ?? throw new ArgumentNullException(nameof(routine)), null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Find(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Start((IEnumerator)m.Invoke(this, null), methodName);
        }
        Coroutine Start(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, method = methodName };
            co.stack.Push(routine);
            Engine.routines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in Engine.routines.ToArray())
                if (c.owner == this && which(c)) c.Finish();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
        internal void Finish() { done = true; stack.Clear(); Engine.routines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float end;
        public WaitForSecondsRealtime(float time) { end = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < end;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; protected internal set; }
        public bool allowSceneActivation { get; set; } = true;
        protected internal void Finish()
        {
            if (isDone) return;
            isDone = true;
            progress = 1f;
        }
    }
}
