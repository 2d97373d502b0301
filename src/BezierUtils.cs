using UnityEngine;

public class BezierUtils
{
    /// <summary>
    /// 计算二次贝塞尔点 
    /// </summary>
    /// <param name="t"></param> 每一段的百分比
    /// <param name="p0"></param> 起点
    /// <param name="p1"></param>控制点
    /// <param name="p2"></param> 终点
    /// <returns>返回点坐标</returns>
    static Vector3 CalculateQuadraticBezierPoint(float t, Vector2 p0, Vector2 p1, Vector2 p2)
    {
        // Three-point form: (1-t)²·p0 + 2(1-t)t·p1 + t²·p2. For example, t = 0.5 gives 0.25·p0 +
        // 0.5·p1 + 0.25·p2.
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        Vector2 p = uu * p0;
        p += 2 * u * t * p1;
        p += tt * p2;

        return p;
    }

    /// <summary>
    /// 还到贝塞尔点的组
    /// </summary>
    /// <param name="startPoint">起始坐标</param>
    /// <param name="controlPoint">控制点</param>
    /// <param name="endPoint">终点坐标</param>
    /// <param name="segmentNum">取点的分段数</param>
    /// <returns></returns>
    public static Vector3[] GetBeizerList(Vector2 startPoint, Vector2 controlPoint, Vector2 endPoint, int segmentNum)
    {
        Vector3[] path = new Vector3[segmentNum];

        // Starts at 1, so the start point is left out and the last entry is exactly endPoint.
        // segmentNum 4 samples t = 0.25, 0.5, 0.75, 1. segmentNum 0 returns an empty array.
        for (int i = 1; i <= segmentNum; i++)
        {
            float t = i / (float)segmentNum;
            Vector2 pixel = CalculateQuadraticBezierPoint(t, startPoint, controlPoint, endPoint);
            path[i - 1] = pixel;
        }
        return path;
    }
}
