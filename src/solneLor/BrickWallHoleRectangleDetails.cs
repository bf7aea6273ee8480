/*
 * Square hole profile whose edges are sized from half the feature height; the base constructor's
 * virtual GetSize call dispatches to this override.
 */
using UnityEngine;
using solneLor.Builders;

using solneLor.Interfaces;

namespace solneLor
{
    public class BrickWallHoleRectangleDetails : BrickWallHoleSquareDetails
    {
        public BrickWallHoleRectangleDetails(IFeature featureDetails)
            : base(featureDetails)
        {
        }

        public override float GetSize(IFeature featureDetails)
        {
            return featureDetails.FeatureHeight / 2f;
        }
    }
}
