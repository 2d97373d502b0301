// Stand-in for UnityEngine.UI (plain engine, no renderer): UI components that hold their values, buttons, toggles
// and input fields that answer pointer clicks and typed text (see EventSystems.HostInput), and the mesh-effect
// pieces (BaseMeshEffect, VertexHelper holding a triangle stream of UIVertex).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        internal bool Usable => IsActive() && interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
        /// <summary>
        /// eventData is never read, so any pointer button presses it; Unity's Button returns unless
        /// the left button clicked.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (Usable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn { get; set; }
        /// <summary>
        /// The clicking button is ignored and there is no onValueChanged to raise; Unity's Toggle
        /// reacts only to the left button and raises that event.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (Usable) isOn = !isOn; }
    }

    public class InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        string value = "";
        public OnValidateInput onValidateInput { get; set; }
        public string text
        {
            get => value;
            set => this.value = value ?? "";
        }
        internal void TypeChar(char c)
        {
            if (onValidateInput != null) c = onValidateInput(value, value.Length, c);
            if (c != '\0') text = value + c;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        public int currentVertCount => verts.Count;
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(verts); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => this.verts.AddRange(verts);
        public void Clear() => verts.Clear();
    }
}

namespace UnityEngine
{
    public struct UIVertex
    {
        public Color32 color;
    }
}
