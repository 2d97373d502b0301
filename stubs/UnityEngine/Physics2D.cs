// Stand-in for UnityEngine's 2D physics (and the 3D Collider, a type only) (plain engine, no renderer): box and circle colliders in world space
// (offset, size or radius, lossy scale), overlap queries with layer masks, and trigger messages between
// overlapping colliders (at least one a trigger; never within one object's own hierarchy) each fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int m) => new LayerMask { mask = m };
    }

    public class Collider : Component { }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal Vector2 Center => transform.TransformPoint(offset);
        internal Vector2 Scale { get { var s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal abstract bool Hits(Vector2 p, Vector2 half, float radius);
        /// <summary>
        /// Boxes are always axis-aligned here and ignore the transform's rotation. Unity rotates 2D
        /// colliders with their transform.
        /// </summary>
        internal bool Touches(Collider2D o) => o is CircleCollider2D c ? Hits(c.Center, Vector2.zero, c.Radius) : Hits(o.Center, ((BoxCollider2D)o).Half, 0);
        internal override void OnAwake() => Physics2D.colliders.Add(this);
        internal override void OnDestroyed() { Physics2D.colliders.Remove(this); base.OnDestroyed(); }
        internal static bool BoxCircle(Vector2 c, Vector2 h, Vector2 p, Vector2 ph, float r)
        {
            float dx = Math.Max(Math.Abs(p.x - c.x) - h.x - ph.x, 0), dy = Math.Max(Math.Abs(p.y - c.y) - h.y - ph.y, 0);
            return r > 0 ? dx * dx + dy * dy < r * r : Math.Abs(p.x - c.x) < h.x + ph.x && Math.Abs(p.y - c.y) < h.y + ph.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        internal Vector2 Half => new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2);
        internal override bool Hits(Vector2 p, Vector2 half, float radius) => BoxCircle(Center, Half, p, half, radius);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float Radius => radius * Math.Max(Scale.x, Scale.y);
        internal override bool Hits(Vector2 p, Vector2 half, float r)
        {
            if (half.x > 0 || half.y > 0) return BoxCircle(p, half, Center, Vector2.zero, Radius);
            return (p - Center).magnitude < Radius + r;
        }
    }

    public static class Physics2D
    {
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static IEnumerable<Collider2D> Live(int mask) => colliders.ToArray().Where(c => c.isActiveAndEnabled && (mask & 1 << c.gameObject.layer) != 0);
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = -1) =>
            Live(layerMask).Where(c => c.Hits(point, Vector2.zero, 0)).ToArray();
        /// <summary>
        /// The angle argument is ignored, and the box is always axis-aligned. Unity rotates the
        /// query box by the angle.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = -1) =>
            Live(layerMask).Where(c => c.Hits(point, new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2), 0)).ToArray();
        internal static void Step()
        {
            var live = Live(-1).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // No Rigidbody2D is needed for a trigger pair here. Unity sends trigger
                    // messages only when at least one collider of the pair has a Rigidbody2D.
                    if ((a.isTrigger || b.isTrigger) && !a.transform.IsChildOf(b.transform) && !b.transform.IsChildOf(a.transform) && a.Touches(b))
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            var old = contacts;
            contacts = now;
            foreach (var p in old) if (!now.Contains(p)) Tell(p, "OnTriggerExit2D");
            foreach (var p in now) Tell(p, old.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }
        static void Tell((Collider2D a, Collider2D b) p, string message)
        {
            Send(p.a, p.b, message);
            Send(p.b, p.a, message);
        }
        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (var m in to.gameObject.comps.OfType<MonoBehaviour>().ToArray()) if (m.awoken && !m.destroyed) Engine.Send(m, message, other);
        }
    }
}
