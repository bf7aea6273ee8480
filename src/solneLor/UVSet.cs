using UnityEngine;

namespace solneLor
{
    /// <summary>
    /// Texture coordinates for the four corners of a quad. WallMeshBuilder.BuildQuad gives BL, TL,
    /// BR and TR to its bottom-left, top-left, bottom-right and top-right corners.
    /// </summary>
    public class UVSet
    {
        /// <summary>
        /// Cells of the 4 x 4 texture atlas that TextureSetHolder names.
        /// </summary>
        public const int AtlasCells = 4;

        public Vector2 TL;
        public Vector2 TR;
        public Vector2 BL;
        public Vector2 BR;

        /// <summary>
        /// The whole texture.
        /// </summary>
        public UVSet()
            : this(new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0))
        {
        }

        /// <summary>
        /// One atlas cell: columns run left to right, rows top to bottom, so (3, 0) is u 0.75..1, v 0.75..1.
        /// </summary>
        public UVSet(int col, int row)
        {
            float size = 1f / AtlasCells;
            float left = col * size;
            float top = 1f - row * size;
            TL = new Vector2(left, top);
            TR = new Vector2(left + size, top);
            BL = new Vector2(left, top - size);
            BR = new Vector2(left + size, top - size);
        }

        public UVSet(Vector2 tl, Vector2 tr, Vector2 bl, Vector2 br)
        {
            TL = tl;
            TR = tr;
            BL = bl;
            BR = br;
        }
    }
}
