/*
 * Describes an opening cut into a hedge, with four styles. Height and vertical offset are private
 * and stay fixed at 0.5. The two hole styles treat Width as a fraction capped at 1, which
 * GetCalculatedWidth multiplies by the wall's DetailsHeight; Gap and Arch return Width unchanged.
 */
using solneLor.Builders;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class HedgeFeature : FeatureBase, IFeature
    {
        public enum HedgeFeatureStyles
        {
            Gap,
            Arch,
            HoleRound,
            HoleSquare
        }

        public HedgeFeatureStyles Style;
        public float Width = 4;
        float Height = 0.5f;
        int Details = 4;
        float OffSetY = 0.5f;

        public float FeatureOffSetY { get { return OffSetY; } }

        public int DetailsLevel
        {
            get
            {
                if (Details < 1)
                {
                    Details = 1;
                }

                return Details;
            }
        }

        public float FeatureWidth
        {
            get
            {
                // Each hole style caps Width at 1 by writing to the field, so the stored value
                // changes the first time it is read.
                if (Style == HedgeFeatureStyles.HoleRound && Width > 1)
                {
                    Width = 1;
                }

                if (Style == HedgeFeatureStyles.HoleSquare && Width > 1)
                { 
                    Width = 1;
                }


                return Width;
            }
        } //max is 1
        public float FeatureHeight { get { return Height; } }

        public string StyleType { get { return Style.ToString(); } }

        public float GetCalculatedWidth(IWallSizeDetails brickWallBuilder)
        {

            // For example, Width 0.8 with DetailsHeight 2 gives 1.6. Width 3 would first be cut to
            // 1 by FeatureWidth, giving 2.
            if (Style == HedgeFeatureStyles.HoleRound || Style == HedgeFeatureStyles.HoleSquare)
                {
                    return brickWallBuilder.DetailsHeight * FeatureWidth;
                }
                else
                {
                    return FeatureWidth;
                }
          
        }
    }
}
