// Stand-in for UnityEngine's Transform (plain engine, no renderer): the parent/children tree, local position,
// rotation and scale, and the world values composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [System.NonSerialized] Transform pt;
        [System.NonSerialized] internal List<Transform> children = new List<Transform>();
        [System.NonSerialized] Vector3 lp, ls = Vector3.one;
        [System.NonSerialized] Quaternion lr = Quaternion.identity;
        protected internal Transform() { }
        public Transform parent { get => pt; set => SetParent(value); }
        public Transform root => pt == null ? this : pt.root;
        public int childCount => children.Count;
        /// <summary>
        /// An index outside 0 to childCount - 1 throws List's ArgumentOutOfRangeException here,
        /// while Unity throws a UnityException ("Transform child out of bounds").
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == pt) return;
            for (var t = p; t != null; t = t.pt) if (t == this) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            Detach();
            if (p != null) Link(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = pt == null ? Vector3.one : pt.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            gameObject.ActiveChanged(was);
        }
        internal void Detach() { pt?.children.Remove(this); pt = null; }
        internal void Link(Transform p) { pt = p; p.children.Add(this); }
        internal void CopyLocal(Transform o) { lp = o.lp; lr = o.lr; ls = o.ls; }
        internal void Take(Transform old)
        {
            CopyLocal(old);
            children = old.children;
            old.children = new List<Transform>();
            foreach (var c in children) c.pt = this;
            pt = old.pt;
            if (pt != null) pt.children[pt.children.IndexOf(old)] = this;
            old.pt = null;
        }
        internal IEnumerable<Transform> Tree(bool includeInactive = true)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) yield break;
            yield return this;
            foreach (var c in children.ToArray())
                foreach (var t in c.Tree(includeInactive)) yield return t;
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part == "") continue;
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        internal bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.pt) if (t == p) return true;
            return false;
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => pt == null ? lp : pt.TransformPoint(lp);
            set => lp = pt == null ? value : pt.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => pt == null ? lr : pt.rotation * lr;
            set => lr = pt == null ? value : Quaternion.Inverse(pt.rotation) * value;
        }
        /// <summary>
        /// Unity's Transform exposes lossyScale and TransformPoint publicly, but both are internal
        /// in this stub. Here lossyScale is simply each parent's local scale multiplied into this
        /// one, up the chain.
        /// </summary>
        internal Vector3 lossyScale => pt == null ? ls : Vector3.Scale(pt.lossyScale, ls);
        internal Vector3 TransformPoint(Vector3 p)
        {
            var x = lp + lr * Vector3.Scale(ls, p);
            return pt == null ? x : pt.TransformPoint(x);
        }
        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            var x = Quaternion.Inverse(lr) * ((pt == null ? w : pt.InverseTransformPoint(w)) - lp);
            return new Vector3(Div(x.x, ls.x), Div(x.y, ls.y), Div(x.z, ls.z));
        }
    }
}
