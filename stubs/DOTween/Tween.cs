// Stand-in for DOTween's tween core (DG.Tweening): tweens and sequences advanced by the stand-in engine's frame loop
// (one Engine.Poll per running tween, scaled Time.deltaTime), with the eases, callbacks and kills the game uses.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, OutQuad, OutBack }

    public abstract class Tween
    {
        internal static readonly List<Tween> Active = new List<Tween>();
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart, onComplete;
        internal bool started, completed, dead, nested, launched;

        internal void Launch()
        {
            if (launched) return;
            launched = true;
            Active.Add(this);
            Engine.Poll(() =>
            {
                if (dead || nested) return true;
                Goto(elapsed + Time.deltaTime, false);
                if (completed) Kill();
                return dead;
            });
        }

        internal void Goto(float time, bool force)
        {
            if (target is UnityEngine.Object o && o == null) { Kill(); return; }
            if (!started) { started = true; Startup(); onStart?.Invoke(); }
            elapsed = Math.Min(time, duration);
            Render(duration > 0 ? elapsed / duration : 1, force);
            if (!completed && elapsed >= duration && (force || !dead)) { completed = true; onComplete?.Invoke(); }
        }

        internal virtual void Startup() { }
        internal abstract void Render(float p, bool force);
        internal virtual void Killed() { }

        public void Kill(bool complete = false)
        {
            if (dead) return;
            dead = true;
            Active.Remove(this);
            if (complete && !completed) Goto(duration, true);
            Killed();
        }
    }

    public class Tweener : Tween
    {
        internal Action start;
        internal Action<float> render;
        internal override void Startup() => start?.Invoke();

        internal override void Render(float p, bool force)
        {
            switch (ease)
            {
                case Ease.Linear: break;
                case Ease.OutBack: p -= 1; p = p * p * (2.70158f * p + 1.70158f) + 1; break;
                default: p = p * (2 - p); break;
            }
            render(p);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        public Sequence Append(Tween t)
        {
            t.nested = true;
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.duration;
            Launch();
            return this;
        }

        /// <summary>
        /// p is not used, so a Sequence's own ease has no effect in this stub, unlike DOTween,
        /// which eases the whole sequence timeline.
        /// </summary>
        internal override void Render(float p, bool force)
        {
            foreach (var it in items.ToArray())
            {
                if (dead && !force) return;
                if (elapsed >= it.Key && !it.Value.dead) it.Value.Goto(elapsed - it.Key, force);
            }
        }

        internal override void Killed()
        {
            foreach (var it in items) it.Value.Kill();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        /// <summary>
        /// useSafeMode is not read in this stub, because Goto always kills a tween whose Unity
        /// target is destroyed, which DOTween does only with safe mode on.
        /// </summary>
        public static bool useSafeMode = true;
        public static Sequence Sequence() => new Sequence();

        public static Tweener To(Core.DOSetter<float> setter, float startValue, float endValue, float duration) =>
            ShortcutExtensions.Make(new Tweener(), null, duration, null, p => setter(startValue + (endValue - startValue) * p));
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T pNewValue);
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener { }
}
