// Stand-in for UnityEngine's immediate-mode GUI (plain engine, nothing drawn): GUI, GUILayout, GUIStyle, GUISkin,
// RectOffset. Buttons and toggles answer the labels pressed through EventSystems.HostInput.PressGui, text fields
// return the text given through HostInput.TypeGui, everything else only keeps its values.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; } = new GUISkin();
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) => HostInput.Pressed(text);
        public static bool Toggle(Rect position, bool value, string text) => HostInput.Pressed(text) ? !value : value;
        public static string TextField(Rect position, string text, GUIStyle style) => HostInput.Typed(text);
        /// <summary>
        /// The scroll position comes back unchanged, where Unity returns it moved by the user's
        /// scrolling or dragging.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
        public static void EndScrollView() { }
        public static void DragWindow(Rect position) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => HostInput.Pressed(text);
        /// <summary>
        /// The width argument is dropped and the option carries nothing, unlike Unity's
        /// GUILayout.Width, whose option holds the fixed width used by layout.
        /// </summary>
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
    }

    public sealed class GUILayoutOption { }
    public class GUIStyleState { public Color textColor { get; set; } }
    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
    public sealed class GUISkin { public GUIStyle textField { get; set; } = new GUIStyle(); }
    public class RectOffset { }
}
