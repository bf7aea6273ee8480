/*
 * Collects vertex points for a mesh in separate lists: a circle, its flipped copy, bottom variants
 * and inner 3D points. Every add method clamps the point's y into MinY..MaxY. GetMainArray and
 * GetInnerArray join the lists in a fixed order, so indices in the result depend on that order and
 * on each list's count. ClearBottoms empties only the bottom lists, leaving the top lists and the
 * Y limits intact.
 */
using System.Collections.Generic;
using UnityEngine;

namespace solneLor
{
    public class VerticesHolders
    {
        /// <summary>
        /// The list references are readonly, but their contents are public. Calling Add on a list
        /// directly skips the y clamp that the *Add methods apply.
        /// </summary>
        public readonly List<Vector2> Circle = new List<Vector2>();
        public readonly List<Vector2> CircleBottom = new List<Vector2>();
        public readonly List<Vector2> CircleBottomFlip = new List<Vector2>();
        public readonly List<Vector2> CircleFlip = new List<Vector2>();
        public readonly List<Vector3> Inner = new List<Vector3>();
        public readonly List<Vector3> InnerBottom = new List<Vector3>();
        /// <summary>
        /// MaxY defaults to 1 and MinY to 0. If MinY is set above MaxY, the MaxY check runs last
        /// and wins, so every stored point ends at y = MaxY.
        /// </summary>
        public float MaxY = 1;
        public float MinY;

        public Vector3[] GetInnerArray()
        {
            // Inner comes first, then InnerBottom, so InnerBottom item i lands at index
            // Inner.Count + i.
            var points = new List<Vector3>();
            points.AddRange(Inner);
            points.AddRange(InnerBottom);

            return points.ToArray();
        }

        /// <summary>
        /// The order is Circle, CircleFlip, CircleBottom, CircleBottomFlip. For example, with 4
        /// points in each list, CircleFlip fills indices 4 to 7 and CircleBottom 8 to 11.
        /// </summary>
        public Vector2[] GetMainArray()
        {
            var points = new List<Vector2>();
            points.AddRange(Circle);
            points.AddRange(CircleFlip);
            points.AddRange(CircleBottom);
            points.AddRange(CircleBottomFlip);

            return points.ToArray();
        }

        internal void CircleAdd(Vector2 vector2)
        {
            // The vector is a struct copy, so clamping changes only the stored point. With the
            // defaults, (0.3, 1.4) is stored as (0.3, 1) and (0.3, -0.2) as (0.3, 0), and x is
            // left unchanged.
            if (vector2.y < MinY)
                vector2.y = MinY;
            if (vector2.y > MaxY)
                vector2.y = MaxY;
            Circle.Add(vector2);
        }

        internal void CircleBottomAdd(Vector2 vector2)
        {
            if (vector2.y < MinY)
                vector2.y = MinY;
            if (vector2.y > MaxY)
                vector2.y = MaxY;
            CircleBottom.Add(vector2);
        }

        internal void CircleBottomFlipAdd(Vector2 vector2)
        {
            if (vector2.y < MinY)
                vector2.y = MinY;
            if (vector2.y > MaxY)
                vector2.y = MaxY;
            CircleBottomFlip.Add(vector2);
        }

        internal void CircleFlipAdd(Vector2 vector2)
        {
            if (vector2.y < MinY)
                vector2.y = MinY;
            if (vector2.y > MaxY)
                vector2.y = MaxY;
            CircleFlip.Add(vector2);
        }

        /// <summary>
        /// Circle, CircleFlip and Inner keep their points, and MinY and MaxY are not reset.
        /// </summary>
        internal void ClearBottoms()
        {
            CircleBottom.Clear();
            CircleBottomFlip.Clear();
            InnerBottom.Clear();
        }

        /// <summary>
        /// Only y is clamped; x and z pass through unchanged.
        /// </summary>
        internal void InnerAdd(Vector3 vector)
        {
            if (vector.y < MinY)
                vector.y = MinY;
            if (vector.y > MaxY)
                vector.y = MaxY;


            Inner.Add(vector);
        }

        internal void InnerBottomAdd(Vector3 vector)
        {
            if (vector.y < MinY)
                vector.y = MinY;
            if (vector.y > MaxY)
                vector.y = MaxY;


            InnerBottom.Add(vector);
        }
    }
}
