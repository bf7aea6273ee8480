/*
 * Supplies a fixed arch profile from hard-coded vertex tables instead of building it at run time.
 * The tables hold a band of triangles across the full width, depth quads for the left half of its
 * upper edge, and extra depth quads along its whole lower edge. The properties return the shared
 * static arrays themselves, not copies, so a write into one is seen through every instance.
 */
using UnityEngine;
using solneLor.Builders;

using solneLor.Interfaces;

namespace solneLor
{
    public class BrickWallLargeArchDetails : IMeshVers
    {
        /// <summary>
        /// There is nothing to set up, since all data lives in the static tables.
        /// </summary>
        public BrickWallLargeArchDetails()
        {

        }

        public Vector2[] Array { get { return _arch; } }

        public Vector3[] ArrayInner { get { return _innerArch; } }
        public Vector3[] ArrayInnerExtra { get { return _innerArchExtra; } }

        /// <summary>
        /// 36 points grouped as 12 triangles, forming a band mirrored about x 0.5. Going inward,
        /// the upper edge runs y 0.5, 0.27, 0.13, 0.11 and the lower edge runs 0, -0.03, -0.17,
        /// -0.19. Inside the ends the band is 0.3 tall, for example 0.27 - (-0.03). At x 0 and x 1
        /// it narrows to a span from 0 to 0.5.
        /// </summary>
        public static Vector2[] _arch = new Vector2[]
        { new Vector2(0.0f, 0.0f),
            new Vector2(0.0f, 0.5f),
            new Vector2(0.09f, 0.27f),
            new Vector2(0.0f, 0.0f),
            new Vector2(0.09f, 0.27f),
            new Vector2(0.09f, -0.030000001f),
            new Vector2(0.09f, -0.030000001f),
            new Vector2(0.09f, 0.27f),
            new Vector2(0.29f, 0.13f),
            new Vector2(0.29f, 0.13f),
            new Vector2(0.29f, -0.17000002f),
            new Vector2(0.09f, -0.030000001f),
            new Vector2(0.29f, -0.17000002f),
            new Vector2(0.29f, 0.13f),
            new Vector2(0.5f, 0.11f),
            new Vector2(0.5f, 0.11f),
            new Vector2(0.5f, -0.19000001f),
            new Vector2(0.29f, -0.17000002f),
            new Vector2(0.71000004f, -0.17000002f),
            new Vector2(0.5f, 0.11f),
            new Vector2(0.71000004f, 0.13f),
            new Vector2(0.5f, 0.11f),
            new Vector2(0.71000004f, -0.17000002f),
            new Vector2(0.5f, -0.19000001f),
            new Vector2(0.90999997f, -0.030000001f),
            new Vector2(0.71000004f, 0.13f),
            new Vector2(0.90999997f, 0.27f),
            new Vector2(0.71000004f, 0.13f),
            new Vector2(0.90999997f, -0.030000001f),
            new Vector2(0.71000004f, -0.17000002f),
            new Vector2(1f, 0f),
            new Vector2(0.90999997f, 0.27f),
            new Vector2(1f, 0.5f),
            new Vector2(1f, 0f),
            new Vector2(0.90999997f, -0.030000001f),
            new Vector2(0.90999997f, 0.27f),
        }; 

        /// <summary>
        /// 24 points grouped as 8 triangles. They form one depth quad (z 0 to 1) at x 0 from y 0.5
        /// to 1, then one quad per upper-edge step from x 0 to 0.5.
        /// </summary>
        public static Vector3[] _innerArch = new Vector3[]
        {  new Vector3(0.0f, 0.5f, 1f),
            new Vector3(0.0f, 0.5f, 0f),
            new Vector3(0f, 1f, 0f),
            new Vector3(0.0f, 0.5f, 1f),
            new Vector3(0f, 1f, 0f),
            new Vector3(0f, 1f, 1f),
            new Vector3(0.09f, 0.27f, 0f),
            new Vector3(0.0f, 0.5f, 0f),
            new Vector3(0.0f, 0.5f, 1f),
            new Vector3(0.0f, 0.5f, 1f),
            new Vector3(0.09f, 0.27f, 1f),
            new Vector3(0.09f, 0.27f, 0f),
            new Vector3(0.29f, 0.13f, 0f),
            new Vector3(0.09f, 0.27f, 0f),
            new Vector3(0.09f, 0.27f, 1f),
            new Vector3(0.09f, 0.27f, 1f),
            new Vector3(0.29f, 0.13f, 1f),
            new Vector3(0.29f, 0.13f, 0f),
            new Vector3(0.5f, 0.11f, 0f),
            new Vector3(0.29f, 0.13f, 0f),
            new Vector3(0.29f, 0.13f, 1f),
            new Vector3(0.29f, 0.13f, 1f),
            new Vector3(0.5f, 0.11f, 1f),
            new Vector3(0.5f, 0.11f, 0f)
        };
        /// <summary>
        /// 36 points grouped as 12 triangles, one depth quad per lower-edge step from (0, 0)
        /// through (0.5, -0.19) to (1, 0). These cover the full width, unlike the upper-edge table.
        /// </summary>
        public static Vector3[] _innerArchExtra = new Vector3[]
        {
            new Vector3(0.0f, 0f, 1f),
            new Vector3(0.0f, 0f, 0f),
            new Vector3(0.09f, -0.030000001f,0f),
            new Vector3(0.0f, 0f, 1f),
            new Vector3(0.09f, -0.030000001f, 0f),
            new Vector3(0.09f, -0.030000001f, 1f),
            new Vector3(0.09f, -0.030000001f, 1f),
            new Vector3(0.09f, -0.030000001f, 0f),
            new Vector3(0.29f, -0.17000002f,0f),
            new Vector3(0.09f, -0.030000001f, 1f),
            new Vector3(0.29f, -0.17000002f,0f),
            new Vector3(0.29f, -0.17000002f, 1f),
            new Vector3(0.29f, -0.17000002f, 1f),
            new Vector3(0.29f, -0.17000002f, 0f),
            new Vector3(0.5f, -0.19000001f,0f),
            new Vector3(0.29f, -0.17000002f, 1f),
            new Vector3(0.5f, -0.19000001f, 0f),
            new Vector3(0.5f, -0.19000001f, 1f),
            new Vector3(0.71000004f, -0.17000002f, 1f),
            new Vector3(0.5f, -0.19000001f, 1f),
            new Vector3(0.5f, -0.19000001f, 0f),
            new Vector3(0.71000004f, -0.17000002f, 1f),
            new  Vector3(0.5f, -0.19000001f, 0f),
            new  Vector3(0.71000004f, -0.17000002f, 0f),
            new  Vector3(0.90999997f, -0.030000001f, 1f),
            new  Vector3(0.71000004f, -0.17000002f, 1f),
            new  Vector3(0.71000004f, -0.17000002f, 0f),
            new  Vector3(0.90999997f, -0.030000001f, 1f),
            new Vector3(0.71000004f, -0.17000002f, 0f),
            new  Vector3(0.90999997f, -0.030000001f, 0f),
            new  Vector3(1f, 0f, 1f),
            new Vector3(0.90999997f, -0.030000001f, 1f),
            new  Vector3(0.90999997f, -0.030000001f, 0f),
            new  Vector3(1f, 0f, 1f),
            new  Vector3(0.90999997f, -0.030000001f, 0f),
            new  Vector3(1f, 0f, 0f)
        };
    }

}
