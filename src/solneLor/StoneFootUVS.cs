/*
 * Provides fixed texture coordinates for the faces of a cuboid through ICuboidUVs. Each face
 * samples its own rectangle of one texture.
 */
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class StoneFootUVS:ICuboidUVs
    {
        public StoneFootUVS()
        {
            // Top covers u 0 to 0.5 and v 0.25 to 1. TL and TR share u 0 while v climbs from 0.25
            // to 1, so the face's top edge runs along v and the region is turned a quarter turn
            // against the image.
            Top = new UVSet();
            Top.TL = new Vector2(0, .25f);
            Top.TR = new Vector2(0, 1);
            Top.BL = new Vector2(0.5f, .25f);
            Top.BR = new Vector2(0.5f, 1);

            // LeftSide and RightSide use the same quarter-turn layout in the strips u 0.5 to 0.75
            // and u 0.75 to 1, both spanning v 0.25 to 1.
            LeftSide = new UVSet();
            LeftSide.TL = new Vector2(0.5f,.25f);
            LeftSide.TR = new Vector2(0.5f, 1);
            LeftSide.BL = new Vector2(0.75f, .25f);
            LeftSide.BR = new Vector2(0.75f, 1);

            RightSide = new UVSet();
            RightSide.TL = new Vector2(0.75f, .25f);
            RightSide.TR = new Vector2(0.75f, 1);
            RightSide.BL = new Vector2(1, .25f);
            RightSide.BR = new Vector2(1, 1);

            // Front and Back share the bottom strip, v 0 to 0.25. Front takes u 0.5 to 1 and Back
            // u 0 to 0.5, and in both u falls from TL to TR, so each image is mirrored left to
            // right.
            Front = new UVSet();
            Front.TL = new Vector2(1, .25f);
            Front.TR = new Vector2(.5f, .25f);
            Front.BL = new Vector2(1, 0);
            Front.BR = new Vector2(.5f, 0);

            Back = new UVSet();
            Back.TL = new Vector2(.5f, .25f);
            Back.TR = new Vector2(0, .25f);
            Back.BL = new Vector2(.5f, 0);
            Back.BR = new Vector2(0, 0);
        }

        public UVSet Top { get; private set; }
        public UVSet Back { get; private set; }
        public UVSet Front { get; private set; }
        public UVSet LeftSide { get; private set; }
        public UVSet RightSide { get; private set; }

        /// <summary>
        /// The constructor never assigns Underside, so it stays null.
        /// </summary>
        public UVSet Underside { get; private set; }
    }
}
