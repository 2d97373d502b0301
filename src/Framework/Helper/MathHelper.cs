/*
 * Small numeric helpers: two-digit padding for time display and a Bézier curve point from any
 * number of control points.
 */
using UnityEngine;

namespace Framework.Helper
{
    public static class MathHelper
    {
        public static string SupplementZero(int value)
        {
            // Pads 0 to 9 to two digits: 5 gives "05", 12 stays "12".
            return value < 10 ? "0" + value : value.ToString();
        }

        /// <summary>
        /// 贝塞尔曲线
        /// </summary>
        /// <param name="path">控制点位置集合</param>
        /// <param name="percentage">当前时间的百分比</param>
        public static Vector3 Bezier(Vector3[] path, float percentage)
        {
            //当前点数
            int pointCount = path.Length - 1;
            Vector3 position = Vector3.zero;
            float coefficient = 1f;

            for (int index = 0; index < path.Length; index++)
            {
                Vector3 itemPos = coefficient * Mathf.Pow(1 - percentage, (pointCount - index)) * Mathf.Pow(percentage, (index)) * path[index];
                position += itemPos;
                // coefficient walks the binomial row C(n, index); with 3 points n is 2, so at
                // percentage 0.5 the weights are 0.25, 0.5 and 0.25.
                coefficient = coefficient * (pointCount - index) / (index + 1);
            }
            return position;
        }
    }
}
