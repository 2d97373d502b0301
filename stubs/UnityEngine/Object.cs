// Stand-in for UnityEngine's Object, GameObject, Component and Behaviour (plain engine, no renderer): identity and
// names, the GameObject tree with its components, activation messages, Instantiate (copies the tree and the
// components' serialized fields, remapping references inside the copy), Destroy, DontDestroyOnLoad and the finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] readonly int id = Interlocked.Increment(ref lastId);
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName = "";
        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static Object Instantiate(Object original) => Cloner.Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        internal Object ShallowCopy() => (Object)MemberwiseClone();
        internal static int NewId() => Interlocked.Increment(ref lastId);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.Later(t, () => DestroyImmediate(obj));
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// The allowDestroyingAssets argument is ignored in this stub, so every object is destroyed
        /// the same way. Unity refuses to destroy a persistent asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!obj) return;
            if (obj is GameObject go) go.Kill();
            else if (obj is Transform) Debug.LogError("Destroying the Transform component is not allowed: destroy the GameObject");
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.OnDestroyed();
        }
        internal virtual void OnDestroyed() => destroyed = true;
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object here marks its root, so the whole tree survives the next single-mode
            // load. Unity honours DontDestroyOnLoad only for root objects and warns when it is
            // given a child.
            if (go) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var all = new List<Object>();
            foreach (var go in GameObject.all.ToArray())
                if (go.activeInHierarchy && !go.destroyed)
                {
                    if (type.IsInstanceOfType(go)) all.Add(go);
                    all.AddRange(go.comps.Where(c => type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)));
                }
            return all.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> comps = new List<Component>();
        internal bool keep, selfActive = true;
        Transform tr;
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            all.Add(this);
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            tr = transform;
            Attach(tr);
            all.Add(this);
        }
        void Attach(Component c) { c.go = this; comps.Add(c); }
        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is accepted as a layer here. Unity rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag is a plain string comparison. Unity
        /// rejects tags that are not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (value == selfActive || destroyed) return;
            bool was = activeInHierarchy;
            selfActive = value;
            ActiveChanged(was);
        }
        internal void ActiveChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was == now) return;
            foreach (var go in tr.Tree().Select(t => t.gameObject).ToList())
                foreach (var c in go.comps.ToArray())
                    if (c is Behaviour b)
                    {
                        if (now && go.activeInHierarchy) b.Activate();
                        else if (!now) b.Deactivate(true);
                    }
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (type.IsInstanceOfType(tr)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform nt)
            {
                var old = tr;
                nt.Take(old);
                comps[comps.IndexOf(old)] = nt;
                nt.go = this;
                tr = nt;
                old.destroyed = true;
                return nt;
            }
            Attach(c);
            if (c is Behaviour b && activeInHierarchy) b.Activate();
            return c;
        }
        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b) b.Deactivate(false);
            comps.Remove(c);
            c.OnDestroyed();
        }
        internal void Kill()
        {
            if (destroyed) return;
            foreach (var t in tr.Tree().Reverse().ToList())
            {
                var go = t.gameObject;
                foreach (var c in go.comps.ToArray()) if (c is Behaviour b) b.Deactivate(false);
            }
            tr.Detach();
            foreach (var t in tr.Tree().ToList())
            {
                foreach (var c in t.gameObject.comps.ToArray()) c.OnDestroyed();
                t.gameObject.destroyed = true;
                all.Remove(t.gameObject);
            }
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) =>
            tr.Tree(includeInactive).SelectMany(t => t.gameObject.comps.Where(type.IsInstanceOfType)).ToArray();
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            var path = name.Trim('/');
            int cut = path.IndexOf('/');
            string first = cut < 0 ? path : path.Substring(0, cut);
            foreach (var go in all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != first || rooted && go.tr.parent != null) continue;
                var t = cut < 0 ? go.tr : go.tr.Find(path.Substring(cut + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        internal static IEnumerable<GameObject> Roots => all.Where(g => g.tr.parent == null && !g.destroyed).ToList();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool on = true;
        [NonSerialized] internal bool awoken, active;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (go == null || !go.activeInHierarchy) return;
                if (value) Activate(); else Deactivate(false);
            }
        }
        public bool isActiveAndEnabled => active;
        internal void Activate()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; OnAwake(); }
            if (on && !active && go.activeInHierarchy && !destroyed) { active = true; OnEnabled(); }
        }
        internal void Deactivate(bool byHierarchy)
        {
            if (active) { active = false; OnDisabled(byHierarchy); }
        }
        internal virtual void OnAwake() { }
        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled(bool byHierarchy) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                // An Object that is neither a GameObject nor a Component is copied member by
                // member, so its lists and other reference fields stay shared with the original.
                // Unity copies its serialized data instead.
                var copy = original.ShallowCopy();
                typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, Object.NewId());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject Make(GameObject src, Transform into)
            {
                var t = (Transform)Activator.CreateInstance(src.transform.GetType(), true);
                var go = new GameObject(src.name, t) { layer = src.layer, tag = src.tag, selfActive = src.selfActive };
                map[src] = go;
                map[src.transform] = t;
                pairs.Add((src.transform, t));
                t.CopyLocal(src.transform);
                if (into != null) t.Link(into);
                foreach (var c in src.comps)
                    if (!(c is Transform))
                    {
                        var n = (Component)Activator.CreateInstance(c.GetType(), true);
                        n.go = go;
                        go.comps.Add(n);
                        map[c] = n;
                        pairs.Add((c, n));
                    }
                foreach (Transform ch in src.transform.children) Make(ch.gameObject, t);
                return go;
            }
            var top = Make(root, null);
            top.name = root.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map, 0);
            var tt = top.transform;
            if (parent == null) { tt.localPosition = root.transform.position; tt.localRotation = root.transform.rotation; tt.localScale = root.transform.lossyScale; }
            else tt.SetParent(parent, false);
            foreach (var t in top.transform.Tree().ToList())
                foreach (var c in t.gameObject.comps.ToArray())
                    if (c is Behaviour b && t.gameObject.activeInHierarchy) b.Activate();
            return (Object)map[original];
        }
        static readonly Assembly stubs = typeof(Object).Assembly;
        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (var type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // For types outside the stub assembly, only public fields are copied. Unity
                    // also copies private fields marked SerializeField, so this stub leaves them
                    // at their defaults.
                    if (type.Assembly != stubs && !f.IsPublic) continue;
                    if (Copy(f.GetValue(from), map, depth, out var v)) f.SetValue(to, v);
                }
        }
        static bool Copy(object v, Dictionary<object, object> map, int depth, out object res)
        {
            res = v;
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
            if (v is Object o) { res = map.TryGetValue(o, out var m) ? m : o; return true; }
            var t = v.GetType();
            if (depth > 7 || v is Delegate) return false;
            if (t.IsValueType) return true;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, depth + 1, out var e)) na.SetValue(e, i);
                res = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                // A null element, or one that Copy refuses, is dropped, so the copied list can
                // come out shorter than the original. Unity keeps null object references in a
                // serialized list.
                foreach (var x in (IList)v) if (Copy(x, map, depth + 1, out var e) && e != null) nl.Add(e);
                res = nl;
                return true;
            }
            if (t.IsGenericType || !(t.IsSerializable || t.Assembly == stubs) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return false;
            res = Activator.CreateInstance(t, true);
            CopyFields(v, res, map, depth + 1);
            return true;
        }
    }
}
