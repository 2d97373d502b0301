using UnityEngine;

/// <summary>
/// Gizmo helper for Monster.OnDrawGizmos: outlines a map rect.
/// </summary>
public static class otherTest
{
    public static void DrawRect(Rect r, Color color)
    {
        Vector3 a = new Vector3(r.x, r.y), b = new Vector3(r.x + r.width, r.y);
        Vector3 c = new Vector3(r.x + r.width, r.y + r.height), d = new Vector3(r.x, r.y + r.height);
        Gizmos.color = color;
        Gizmos.DrawLine(a, b);
        Gizmos.DrawLine(b, c);
        Gizmos.DrawLine(c, d);
        Gizmos.DrawLine(d, a);
    }
}
