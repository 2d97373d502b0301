// Stand-in for DOTween's Transform shortcuts (DG.Tweening.ShortcutExtensions) and its path types: move, local
// quaternion rotation, position shake, a path followed at even speed along straight lines through the waypoints, DOKill.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { CatmullRom }
    public enum PathMode { TopDown2D }

    public static class ShortcutExtensions
    {
        internal static T Make<T>(T t, object target, float duration, Action start, Action<float> render) where T : Tweener
        {
            t.target = target;
            t.duration = duration;
            t.start = start;
            t.render = render;
            t.Launch();
            return t;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default(Vector3);
            return Make(new Tweener(), target, duration, () => from = target.position, p =>
            {
                Vector3 v = from + (endValue - from) * p;
                target.position = snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
            });
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion a = default(Quaternion), b = endValue;
            return Make(new Tweener(), target, duration, () => a = target.localRotation, p =>
            {
                float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
                float x = a.x + (s * b.x - a.x) * p, y = a.y + (s * b.y - a.y) * p, z = a.z + (s * b.z - a.z) * p, w = a.w + (s * b.w - a.w) * p;
                float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
                target.localRotation = new Quaternion(x / m, y / m, z / m, w / m);
            });
        }

        /// <summary>
        /// Here the offset is a fixed sine along strength, vibrato cycles per second, fading
        /// linearly to zero, while DOTween's shake moves in randomized directions.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10)
        {
            Vector3 from = default(Vector3);
            var t = new Tweener { ease = Ease.Linear };
            return Make(t, target, duration, () => from = target.localPosition,
                p => target.localPosition = from + strength * ((1 - p) * (float)Math.Sin(2 * Math.PI * vibrato * duration * p)));
        }

        /// <summary>
        /// pathType, pathMode and resolution are ignored, so the stub always runs straight segments
        /// from the start through each waypoint, where DOTween's CatmullRom path curves through
        /// them.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Path line = null;
            return Make(new TweenerCore<Vector3, Path, PathOptions>(), target, duration, () => line = new Path(target.position, path),
                p => target.position = line.At(p));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            foreach (var t in Tween.Active.ToArray())
                if (t.target == (object)target && !t.dead) { t.Kill(complete); n++; }
            return n;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        readonly Vector3[] points;
        readonly float[] ends;

        internal Path(Vector3 start, Vector3[] waypoints)
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = start;
            waypoints.CopyTo(points, 1);
            ends = new float[points.Length];
            for (int i = 1; i < points.Length; i++) ends[i] = ends[i - 1] + (points[i] - points[i - 1]).magnitude;
        }

        internal Vector3 At(float p)
        {
            float d = p * ends[ends.Length - 1];
            for (int i = 1; i < points.Length; i++)
            {
                float len = ends[i] - ends[i - 1];
                if (d <= ends[i] || i == points.Length - 1)
                    return len > 0 ? points[i - 1] + (points[i] - points[i - 1]) * ((d - ends[i - 1]) / len) : points[i];
            }
            return points[0];
        }
    }
}
