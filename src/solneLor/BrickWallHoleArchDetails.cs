/*
 * Builds an arch hole profile. The round base constructor runs first and produces the curved
 * corner. This constructor then calls ClearBottoms, adds straight edges to the bottom lists only
 * (one at x 0.5 and one at the height derived from half the feature width), and adds a depth strip
 * along x 0.
 */
using UnityEngine;
using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor
{
    public class BrickWallHoleArchDetails : BrickWallHoleRoundDetails
    {
        public BrickWallHoleArchDetails(IFeature featureDetails)
            : base(featureDetails)
        {
            var offSetY = featureDetails.FeatureOffSetY;

            // This is set only after the base constructor has finished, so it changes _maxOffSet
            // handling for later segments, not for the round arc.
            _updateMaxGreaterThenZero = true;

            var length = GetSize(featureDetails);
            // Example: FeatureWidth 0.6 gives 0.3, so length is 0.2. With zero offset, the inner
            // strip at x 0 then spans y 0.5 to 0.8.
            length = 0.5f - length;

            // add the point to create a greater top
            _verticesHolder.ClearBottoms();
            var v1f = new Vector2(0.5f, length);
            var lastPos = new Vector2(0.5f, 0.0f);
            AddVectoreToBottomLists(v1f, lastPos, offSetY, true, true);
            lastPos = new Vector2(0.5f, length);
            v1f = new Vector2(0.0f, length);
            AddVectoreToBottomLists(v1f, lastPos, offSetY, false, false);

            v1f = new Vector2(0f, 0.5f - offSetY);
            lastPos = new Vector2(0f, 1f - length - offSetY);

            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 0));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));

            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 1));
            _verticesHolder.InnerAdd(new Vector3(v1f.x, v1f.y, 1));
            _verticesHolder.InnerAdd(new Vector3(lastPos.x, lastPos.y, 0));
        }

        public virtual float GetSize(IFeature featureDetails)
        {
            return featureDetails.FeatureWidth / 2f;
        }
    }

}
