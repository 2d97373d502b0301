// Stand-in for UnityEngine's rendering pieces (plain engine, nothing drawn): Renderer, MeshRenderer, SpriteRenderer,
// Material, Shader, MaterialPropertyBlock and Canvas only hold their values; RectTransform keeps the UI layout values
// (anchors, pivot, size, anchored position) and works out its rect and local position from them and its parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set => sharedMaterials = new[] { value };
        }
        /// <summary>
        /// Returns the shared array itself, unlike Unity's materials getter, which gives this
        /// renderer its own copies of the materials.
        /// </summary>
        public Material[] materials => sharedMaterials;
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Any non-empty name yields a shader, made on first request, where Unity's Shader.Find
            // returns null for a shader it cannot find.
            if (!known.TryGetValue(name, out var s) || !s) known[name] = s = new Shader { name = name };
            return s;
        }
    }

    public sealed class MaterialPropertyBlock { }

    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();
    }

    public sealed class RectTransform : Transform
    {
        public delegate void ReapplyDrivenProperties(RectTransform driven);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);
        public Rect rect
        {
            get
            {
                var r = ParentRect;
                float w = r.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = r.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
    }
}
