/*
 * Describes an opening in a brick wall with towers, offering three styles. OffSetY and Details are
 * private and keep their defaults of 0 and 4, so only Style, Width and Height are set from
 * outside. The calculated width is always the raw Width with no scaling.
 */
using solneLor.Builders;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class BrickWallWithTowersFeature : FeatureBase, IFeature
    {
        public enum BrickWallWithTowersFeatureStyles
        {
            Gap,
            Arch,
            ArchLarge
        }

        public BrickWallWithTowersFeatureStyles Style;
        float OffSetY = 0;
        public float Width = 4;
        public float Height = 4;
        int Details = 4;

        public float FeatureOffSetY { get { return OffSetY; } }

        public int DetailsLevel
        {
            get
            {
                // Raises a value below 1 to 1 and stores it back in the field.
                if (Details < 1)
                {
                    Details = 1;
                }

                return Details;
            }
        }

        public float FeatureWidth { get { return Width; } }
        public float FeatureHeight { get { return Height; } }

        public string StyleType { get { return Style.ToString(); } }

        public float GetCalculatedWidth(IWallSizeDetails brickWallBuilder)
        {
            return FeatureWidth;
        }

    }
}
