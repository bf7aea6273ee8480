/*
 * Describes an opening placed in a brick wall: its style, size, vertical offset and detail level,
 * read through the IFeature members. The hole styles keep Width as a fraction capped at 1 and turn
 * it into a real width with the wall's DetailsHeight. The other styles use Width as it stands.
 */
using solneLor.Builders;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class BrickWallFeature : FeatureBase, IFeature
    {
        public enum BrickWallFeatureStyles
        {
            Gap,
            Arch,
            ArchLarge,
            HoleRound,
            HoleSquare,
            HoleRectangle,
            HoleArch
        }

        public BrickWallFeatureStyles Style;
        public float OffSetY = 0;
        public float Width = 4;
        public float Height = 1;
        public int Details = 4;
 
        public float FeatureOffSetY { get { return OffSetY ; } }

        public int DetailsLevel
        {
            get
            {
                // Clamps the value to at least 1 and writes the result back into the field, so a
                // zero or negative value stays corrected once it has been read.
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
                // For the four hole styles, a Width above 1 is overwritten with 1 in the field
                // itself, not only in the returned value.
                if (Width > 1) {
                    if (Style == BrickWallFeatureStyles.HoleRound || Style == BrickWallFeatureStyles.HoleSquare|| Style == BrickWallFeatureStyles.HoleRectangle|| Style == BrickWallFeatureStyles.HoleArch ) {
                        Width = 1;
                    }
                }


                return Width;
            } } //max is 1
        public float FeatureHeight { get { return Height; } }

        public string StyleType { get { return Style.ToString(); } }


        public float GetCalculatedWidth(IWallSizeDetails brickWallBuilder)
        {
           
            // Hole widths are scaled by the wall's DetailsHeight; for example, Width 0.5 with
            // DetailsHeight 3 gives 1.5. This goes through FeatureWidth, so the cap of 1 applies
            // first.
            if (Style == BrickWallFeatureStyles.HoleRound || Style == BrickWallFeatureStyles.HoleSquare || Style == BrickWallFeatureStyles.HoleRectangle || Style == BrickWallFeatureStyles.HoleArch)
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
