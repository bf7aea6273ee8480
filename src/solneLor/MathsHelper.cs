/*
 * Small static geometry helpers for points on a wall line and angles.
 */
using UnityEngine;

namespace solneLor
{
    public class MathsHelper
    {
        /// <summary>
        /// Projects vPoint onto the segment from vA to vB and clamps the result to its ends. For
        /// example, A (0,0,0), B (4,0,0) and point (2,3,0) give t = 2 and return (2,0,0); any t at
        /// or below 0 returns vA.
        /// </summary>
        public static Vector3 ClosestPointOnLine(Vector3 vA, Vector3 vB, Vector3 vPoint)
        {
            var vVector1 = vPoint - vA;
            var vVector2 = (vB - vA).normalized;

            var d = Vector3.Distance(vA, vB);
            var t = Vector3.Dot(vVector2, vVector1);

            if (t <= 0)
                return vA;

            if (t >= d)
                return vB;

            var vVector3 = vVector2*t;

            return vA + vVector3;
        }

        /// <summary>
        /// Mathf.Atan2 takes y first, so passing x then y gives the angle in radians measured from
        /// the y axis towards x.
        /// </summary>
        public static float GetAngle(float x, float y)
        {
            return Mathf.Atan2(x, y);        }
    }
}
