// Stand-in for UnityEngine's asset types (plain engine, no renderer): an AssetBundle file is a zip whose entries are
// its assets; LoadAsset gives a placeholder of the asked type named after the entry: a GameObject for a .prefab
// (its text lists the tree, one "child/path: ComponentType ..." per line, "" or "." for the root; a "field=value"
// after a component sets that field or property: a plain value, or for an asset the entry of that name in the same
// bundle), a Texture2D or Sprite for PNG/JPEG bytes, an AudioClip for .wav/.ogg/.mp3, the AssetBundleManifest for
// the entry of that name (one "bundle: dep1 dep2" per line), else a TextAsset (text and bytes) or the asked TextAsset
// subclass. Also Texture2D.LoadImage (reads PNG/JPEG width and height), Sprite.Create and new TextAsset(text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        Dictionary<string, byte[]> entries;
        readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return Open(File.ReadAllBytes(path), Path.GetFileName(path));
        }

        internal static AssetBundle Open(byte[] data, string name)
        {
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    var b = new AssetBundle { name = name, entries = new Dictionary<string, byte[]>() };
                    foreach (var e in zip.Entries.Where(e => !e.FullName.EndsWith("/")))
                        using (var s = e.Open())
                        using (var m = new MemoryStream())
                        {
                            s.CopyTo(m);
                            b.entries[e.FullName] = m.ToArray();
                        }
                    return b;
                }
            }
            catch (InvalidDataException) { Debug.LogError("The AssetBundle '" + name + "' could not be loaded: not an asset bundle"); return null; }
        }

        string Entry(string name)
        {
            if (entries == null || string.IsNullOrEmpty(name)) return null;
            bool Same(string a) => string.Equals(a, name, StringComparison.OrdinalIgnoreCase);
            return entries.Keys.FirstOrDefault(Same) ?? entries.Keys.FirstOrDefault(k => Same(Path.GetFileName(k)) || Same(Path.GetFileNameWithoutExtension(k)));
        }

        public string[] GetAllAssetNames() => entries == null ? new string[0] : entries.Keys.Select(k => k.ToLowerInvariant()).ToArray();

        public Object LoadAsset(string name, Type type)
        {
            if (entries == null) { Debug.LogError("The AssetBundle '" + this.name + "' is not loaded"); return null; }
            var e = Entry(name);
            return e == null ? null : Load(e, type);
        }

        Object Load(string entry, Type type)
        {
            var kind = Assets.Kind(entry, entries[entry], type ?? typeof(Object));
            if (kind == null) return null;
            if (!loaded.TryGetValue((entry, kind), out var o) || !o) loaded[(entry, kind)] = o = Assets.Make(entry, entries[entry], kind, this);
            return o;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(() => LoadAsset(name, type));
        public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
        public Object[] LoadAllAssets(Type type) => entries == null ? new Object[0] : entries.Keys.ToList().Select(e => Load(e, type)).Where(o => o != null).ToArray();

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in loaded.Values) DestroyImmediate(o);
            loaded.Clear();
            entries = null;
            OnDestroyed();
        }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; private set; }
        internal AssetBundleRequest(Func<Object> load)
        {
            Engine.Poll(() => { asset = load(); Finish(); return true; });
        }
    }

    public sealed class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>();
        internal AssetBundleManifest(string text)
        {
            foreach (var line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                int c = line.IndexOf(':');
                deps[c < 0 ? line : line.Substring(0, c).Trim()] = c < 0 ? new string[0] : line.Substring(c + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
        public string[] GetAllAssetBundles() => deps.Keys.ToArray();
        public string[] GetDirectDependencies(string assetBundleName) => deps.TryGetValue(assetBundleName, out var d) ? d.ToArray() : new string[0];
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32, RGBA32 }

    public class Texture2D : Texture
    {
        static Texture2D white;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Format and mip chain are ignored: only width and height are kept, with no pixel storage.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
        public static Texture2D whiteTexture => white ? white : white = new Texture2D(4, 4) { name = "White" };
        /// <summary>
        /// Only the size is read from the PNG or JPEG header and no pixels are decoded, unlike
        /// Unity's LoadImage.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (!Size(data, out int w, out int h)) return false;
            width = w;
            height = h;
            return true;
        }
        internal static bool Size(byte[] d, out int w, out int h)
        {
            w = h = 0;
            int Be16(int at) => d[at] << 8 | d[at + 1];
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = Be16(16) << 16 | Be16(18);
                h = Be16(20) << 16 | Be16(22);
                return true;
            }
            if (d[0] != 0xFF || d[1] != 0xD8) return false;
            for (int at = 2; at + 9 < d.Length && d[at] == 0xFF;)
            {
                int m = d[at + 1];
                if (m == 0xFF) { at++; continue; }
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    h = Be16(at + 5);
                    w = Be16(at + 7);
                    return true;
                }
                at += m == 0x01 || m >= 0xD0 && m <= 0xD8 ? 2 : 2 + Be16(at + 2);
            }
            return false;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot is ignored, where Unity's Sprite keeps it in its pivot property.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture ? texture.name : "" };
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        public string text { get; internal set; } = "";
        public byte[] bytes { get; internal set; } = new byte[0];
    }

    static class Assets
    {
        internal static Type Kind(string entry, byte[] data, Type want)
        {
            var ext = Path.GetExtension(entry).ToLowerInvariant();
            Type kind = Path.GetFileName(entry) == "AssetBundleManifest" ? typeof(AssetBundleManifest)
                : ext == ".prefab" ? typeof(GameObject)
                : Texture2D.Size(data, out _, out _) ? (want == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D))
                : ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? typeof(AudioClip)
                : typeof(TextAsset).IsAssignableFrom(want) && !want.IsAbstract ? want : typeof(TextAsset);
            return want.IsAssignableFrom(kind) ? kind : null;
        }

        internal static Object Make(string entry, byte[] data, Type kind, AssetBundle bundle)
        {
            string name = Path.GetFileNameWithoutExtension(entry), text = Fetch.Text(data);
            Object o;
            if (kind == typeof(GameObject)) return Prefab(name, text, bundle);
            if (kind == typeof(AssetBundleManifest)) o = new AssetBundleManifest(text);
            else if (kind == typeof(AudioClip)) o = AudioClip.FromBytes(name, data);
            else if (kind == typeof(Texture2D) || kind == typeof(Sprite))
            {
                var t = new Texture2D(1, 1) { name = name };
                t.LoadImage(data);
                o = kind == typeof(Texture2D) ? (Object)t : Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                var ta = (TextAsset)Activator.CreateInstance(kind, true);
                ta.text = text;
                ta.bytes = data;
                o = ta;
            }
            o.name = name;
            return o;
        }

        static GameObject Prefab(string name, string text, AssetBundle bundle)
        {
            var root = Detached(name);
            root.selfActive = false;
            foreach (var line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && l[0] != '#'))
            {
                int c = line.IndexOf(':');
                var t = root.transform;
                foreach (var part in (c < 0 ? line : line.Substring(0, c)).Split('/').Select(p => p.Trim()).Where(p => p != "" && p != "."))
                {
                    var next = t.Find(part);
                    if (next == null) { next = Detached(part).transform; next.SetParent(t, false); }
                    t = next;
                }
                if (c < 0) continue;
                Component last = null;
                foreach (var tn in line.Substring(c + 1).Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = tn.IndexOf('=');
                    var type = eq < 0 ? ComponentType(tn) : null;
                    if (eq > 0) Set(last, tn.Substring(0, eq), tn.Substring(eq + 1), bundle);
                    else if (type == null) Debug.LogWarning("Prefab " + name + ": unknown component " + tn);
                    else last = t.gameObject.AddComponent(type);
                }
            }
            root.selfActive = true;
            return root;
        }

        static void Set(Component c, string member, string value, AssetBundle bundle)
        {
            var f = c?.GetType().GetField(member);
            var p = f == null ? c?.GetType().GetProperty(member) : null;
            var type = f?.FieldType ?? p?.PropertyType;
            if (type == null) { Debug.LogWarning("Prefab: no field " + member + " on " + c); return; }
            object v = typeof(Object).IsAssignableFrom(type) ? bundle.LoadAsset(value, type)
                : type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (f != null) f.SetValue(c, v); else p.SetValue(c, v, null);
        }

        static GameObject Detached(string name)
        {
            var go = new GameObject(name);
            GameObject.all.Remove(go);
            return go;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Type ComponentType(string n)
        {
            lock (types)
            {
                if (types.TryGetValue(n, out var t)) return t;
                var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                    .Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
                return types[n] = all.FirstOrDefault(x => x.FullName == n) ?? all.FirstOrDefault(x => x.Name == n);
            }
        }
    }
}
