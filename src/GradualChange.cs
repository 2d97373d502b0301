/*
 * Gives a UI Text a two-colour gradient. ModifyMesh expands the mesh into a triangle stream,
 * ModifyVertices paints each six-vertex group with colorTop and colorBottom, and the recoloured
 * stream replaces the mesh. Nothing changes while the component is inactive.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 文字渐变色脚本
/// </summary>
[RequireComponent(typeof(Text))]
public class GradualChange: BaseMeshEffect {
    public Color colorTop = new Color(253/255f, 255/255f, 244 / 255f);            //渐变颜色 上
    public Color colorBottom = new Color(216 / 255f, 53/ 255f, 26 / 255f);            //渐变颜色 下

    protected GradualChange()
    {

    }

    private static void setColor(List<UIVertex> verts, int index, Color32 c)
    {
        // UIVertex is a struct, so the copy is edited and then written back to the list.
        UIVertex v = verts[index];
        v.color = c;
        verts[index] = v;
    }

    void ModifyVertices(List<UIVertex> verts)
    {
        // Steps six vertices at a time, one quad of two triangles, so it expects a vertex count
        // that is a multiple of six.
        for (int i = 0; i < verts.Count; i += 6)
        {
            //两个三角形的第一个顶点和第二个顶点颜色值相同
            //从第一个三角形的的第三个顶点开始，两个三角形以逆时针的方式进行定点设置

            //left top
            setColor(verts, i + 0, colorTop);
            setColor(verts, i + 1, colorTop);

            //right bottom
            setColor(verts, i + 2, colorBottom);
            setColor(verts, i + 3, colorBottom);
            setColor(verts, i + 4, colorBottom);
            setColor(verts, i + 5, colorTop);
        }
    }

    /// <summary>
    /// 所有要更新颜色渐变的UIVertex都会在这儿处理
    /// </summary>
    /// <param name="vh"></param>
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> verts = new List<UIVertex>(vh.currentVertCount);
        vh.GetUIVertexStream(verts);
        ModifyVertices(verts);
        // Clear comes before re-adding; otherwise the recoloured triangles would be added on top
        // of the old geometry.
        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }
}
