/*
 * Builds the profile of a wall section between towers. It makes a horizontal band from y
 * -WallTowerHeight down to that value minus width, stretching from x -xOffSet to 1 + xOffSet
 * through its mirrored copy. It adds depth strips along both heights and at x -xOffSet, then calls
 * ClearBottoms.
 */
using UnityEngine;
using solneLor.Builders;

using solneLor.Interfaces;

namespace solneLor
{
    public class BrickWallWithTowersArchDetails : BrickWallHolesBase, IMeshVers
    {
        public BrickWallWithTowersArchDetails(IFeature featureDetails, float WallTowerHeight,float xOffSet, float width)
        {
            // These are set before any segment is added. MinY -2 lets the top-list test accept
            // ends down to y -2, and MaxY 1 with zero offset admits bottom triangles only for ends
            // with y above 0.
            MinY = -2f;
            MaxY = 1f;

            var wallTowerHeight = -WallTowerHeight;
// Example: WallTowerHeight 0.5 and width 0.25 give a wallHeight of -0.75.
var wallHeight =  wallTowerHeight-width;

            // Moves the shared triangle corners out to the band's outer corners at wallHeight, so
            // both side-only segments below fan from there.
            Origin = new Vector2(-xOffSet, wallHeight);
            OriginFlip = new Vector2(1f+xOffSet, wallHeight);

            var v1f = new Vector2(.5f, -WallTowerHeight);
            var lastPos = new Vector2(.5f, wallHeight);

            AddVectoreToLists(v1f,lastPos, 0,true);
                v1f = new Vector2(-xOffSet, -WallTowerHeight);
                lastPos = new Vector2(.5f, -WallTowerHeight);
                // Together with the first call, this fills the rectangle from x -xOffSet to 0.5
                // between the two heights, provided an end is at or above -2. The mirrored copies
                // cover 0.5 to 1 + xOffSet.
                AddVectoreToLists(v1f, lastPos,0, true);

            lastPos = new Vector2(-xOffSet, wallHeight);
            v1f = new Vector2(0.5f, wallHeight);


            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));

            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));

            lastPos = new Vector2(0f, -WallTowerHeight);
            v1f = new Vector2(0.5f, -WallTowerHeight);


            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));

            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));


            lastPos = new Vector2(-xOffSet, -WallTowerHeight);
                v1f = new Vector2(-xOffSet, wallHeight);


                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));

                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));

                _verticesHolder.ClearBottoms();



        }
    }

}
