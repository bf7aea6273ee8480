/*
 * Holds fixed unit-space triangle lists for an arched opening and hands them out through three
 * read-only properties. Each array is a flat list in which every three entries form one triangle.
 * The 2D outline fills the area between the y = 0 edge and a curve. That curve dips from height
 * 0.5 at both sides to 0.11 at x = 0.5. The 3D lists describe faces stretched from z = 0 to z = 1.
 */
using solneLor.Builders;
using UnityEngine;

namespace solneLor
{
    public class BrickWallArchADetails : IMeshVers
    {
        /// <summary>
        /// This array is static, so every instance shares it. It holds eight triangles,
        /// mirror-symmetric about x = 0.5, fanned from the bottom points (0,0), (0.5,0) and (1,0)
        /// up to the curve points.
        /// </summary>
        private static Vector2[] _arch = new[]
        {
            new Vector2(0, 0),
            new Vector2(0, 0.5f),
            new Vector2(0.09f, 0.27f),

            new Vector2(0, 0),
            new Vector2(0.09f, 0.27f),
            new Vector2(0.29f, 0.13f),

            new Vector2(0, 0),
            new Vector2(0.29f, 0.13f),
            new Vector2(0.5f, 0),

            new Vector2(0.50f, 0),
            new Vector2(0.29f, 0.13f),
            new Vector2(0.50f, 0.11f),

            new Vector2(0.50f, 0),
            new Vector2(0.50f, 0.11f),
            new Vector2(0.71000004f, 0.13f),

            new Vector2(1, 0),
            new Vector2(0.50f, 0),
            new Vector2(0.71000004f, 0.13f),

            new Vector2(1, 0),
            new Vector2(0.71000004f, 0.13f),
            new Vector2(0.90999997f, 0.27f),

            new Vector2(1, 0),
            new Vector2(0.90999997f, 0.27f),
            new Vector2(1, 0.5f),
        };

        /// <summary>
        /// Eight triangles form four quads of two triangles each. The first quad is the x = 0 face
        /// from y = 0.5 to 1. Each of the others is one face per curve segment from (0,0.5) to
        /// (0.5,0.11), so this list spans only the left half of the curve.
        /// </summary>
        private Vector3[] _innerArch = new[]
        {
            new Vector3(0, 0.5f, 1),
            new Vector3(0, 0.5f, 0),
            new Vector3(0, 1, 0),

            new Vector3(0, 0.5f, 1),
            new Vector3(0, 1, 0),
            new Vector3(0, 1, 1),


            new Vector3(0.09f, 0.27f, 0),
            new Vector3(0, 0.5f, 0),
            new Vector3(0, 0.5f, 1),

            new Vector3(0, 0.5f, 1),
            new Vector3(0.09f, 0.27f, 1),
            new Vector3(0.09f, 0.27f, 0),

            new Vector3(0.29f, 0.13f, 0),
            new Vector3(0.09f, 0.27f, 0),
            new Vector3(0.09f, 0.27f, 1),

            new Vector3(0.09f, 0.27f, 1),
            new Vector3(0.29f, 0.13f, 1),
            new Vector3(0.29f, 0.13f, 0),

            new Vector3(0.5f, 0.11f, 0),
            new Vector3(0.29f, 0.13f, 0),
            new Vector3(0.29f, 0.13f, 1),

            new Vector3(0.29f, 0.13f, 1),
            new Vector3(0.5f, 0.11f, 1),
            new Vector3(0.5f, 0.11f, 0),
        };

        /// <summary>
        /// A single quad in the y = 0 plane, covering x and z from 0 to 1.
        /// </summary>
        public static Vector3[] _innerArchExtra = new[]
          {
            new Vector3(0, 0, 0),
            new Vector3(1, 0, 0),
            new Vector3(1, 0, 1),

            new Vector3(0, 0, 0),
            new Vector3(1, 0, 1),
            new Vector3(0, 0, 1),
          };

        /// <summary>
        /// Each getter returns the array itself rather than a copy, so changes made through it
        /// alter the stored data; for the static arrays that affects every instance.
        /// </summary>
        public Vector2[] Array
        {

            get
            {
                return _arch;
            }
        }

        public Vector3[] ArrayInner
        {

            get
            {
                return _innerArch;
            }
        }

        public Vector3[] ArrayInnerExtra
        {
            get
            {
                return _innerArchExtra;
            }

        }
    }
}
