// Stand-in for UnityEngine.EventSystems (plain engine, no renderer): the pointer handler interfaces, PointerEventData,
// UIBehaviour, and the stand-in-only HostInput through which the host feeds input: Click sends pointer down/up/click
// to the nearest handlers from the object upwards (logging a handler's exception, as Unity's event system does), Type
// types into an InputField; PressGui makes the index-th GUI button/toggle with that label in the next OnGUI pass
// answer true, TypeGui makes the index-th text field of the next pass return the text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public GameObject lastPress { get; set; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public static class HostInput
    {
        static readonly List<(string label, int index)> presses = new List<(string, int)>();
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static readonly Dictionary<string, int> seen = new Dictionary<string, int>();
        static int fields, pass = -1;
        static bool armed;

        public static void Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) { Debug.LogWarning("HostInput.Click: no active object"); return; }
            var e = new PointerEventData { position = go.transform.position };
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
        }

        static void Send<T>(GameObject go, Action<T> call)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var hs = t.gameObject.comps.Where(c => !(c is Behaviour b) || b.isActiveAndEnabled).OfType<T>().ToArray();
                if (hs.Length == 0) continue;
                foreach (var h in hs)
                    try { call(h); } catch (Exception e) { Debug.LogException(e); }
                return;
            }
        }

        public static void Type(GameObject go, string text)
        {
            var f = go == null ? null : go.GetComponent<InputField>() ?? go.GetComponentInChildren<InputField>();
            if (f == null || !f.Usable) { Debug.LogWarning("HostInput.Type: no usable InputField"); return; }
            f.text = "";
            foreach (var c in text ?? "") f.TypeChar(c);
        }

        public static void PressGui(string label, int index = 0) => presses.Add((label, index));
        public static void TypeGui(string text, int index = 0) => typed[index] = text;

        static void NewPass()
        {
            if (armed && pass == Time.frameCount) return;
            pass = Time.frameCount;
            seen.Clear();
            fields = 0;
            if (!armed) { armed = true; Engine.Poll(() => !(armed = false)); }
        }

        internal static bool Pressed(string label)
        {
            NewPass();
            seen.TryGetValue(label ?? "", out int n);
            seen[label ?? ""] = n + 1;
            int i = presses.IndexOf((label, n));
            if (i < 0) return false;
            presses.RemoveAt(i);
            return true;
        }

        internal static string Typed(string text)
        {
            NewPass();
            if (!typed.TryGetValue(fields++, out var t)) return text;
            typed.Remove(fields - 1);
            return t;
        }
    }
}
