/*
 * Builds a square-cornered hole profile from the half size that GetSize returns. It adds a
 * side-only vertical edge at x 0.5, a horizontal edge at the derived height, and a depth strip
 * along x 0. When the horizontal edge raised _maxOffSet, it also adds a depth strip along y 0.
 */
using UnityEngine;
using solneLor.Interfaces;

namespace solneLor
{
    public class BrickWallHoleSquareDetails : BrickWallHolesBase 
    {
        public BrickWallHoleSquareDetails(IFeature featureDetails)
        {
            var offSetY = featureDetails.FeatureOffSetY;

            // With this set, _maxOffSet only grows from segments whose end point stays above zero
            // after the offset is subtracted.
            _updateMaxGreaterThenZero = true;

            var width = GetSize(featureDetails);
            // Example: FeatureWidth 0.6 gives 0.3, so width becomes 0.2 and the horizontal edge
            // runs from (0, 0.2) to (0.5, 0.2).
            width = 0.5f - width;

            // add the point to create a greater top
            var v1f = new Vector2(0.5f, width);
            var lastPos = new Vector2(0.5f, 0.0f);
            // The arguments go in as (start, end), so this edge runs from y width down to y 0 and
            // adds side triangles only.
            AddVectoreToLists(v1f, lastPos, offSetY,true,true);
            lastPos = new Vector2(0.5f, width);
            v1f = new Vector2(0.0f, width);
            AddVectoreToLists(v1f, lastPos, offSetY);

            lastPos = new Vector2(0.0f, width - offSetY);
            // With width 0.2 and no offset, this strip spans y 0.2 to 0.8 at x 0.
            v1f = new Vector2(0, 1f - width - offSetY);
            

            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));

            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));

            if (_maxOffSet > 0)
            {
                //auto generate this if we are doing stuff with offsets in x
                lastPos = new Vector2(0f, 0f);
                v1f = new Vector2(_maxOffSet, 0);
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));

                _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));
                _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
            }
        }

        public virtual float GetSize(IFeature featureDetails)
        {
            return featureDetails.FeatureWidth / 2f;
        }
    }

}
