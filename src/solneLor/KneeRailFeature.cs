/*
 * Describes a gap in a knee rail. Only Style and Width are public, while height 4, details 4 and
 * vertical offset 0.5 stay at their defaults. Every member returns its field unchanged, with no
 * clamping, and GetCalculatedWidth ignores the wall it is given.
 */
using solneLor.Builders;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class KneeRailFeature : FeatureBase, IFeature
    {
        public enum KneeRailFeatureStyles
        {
            Gap           
        }

        public KneeRailFeatureStyles Style;
        public float Width = 4;
        float Height = 4;
        int Details = 4;
        float OffSetY = 0.5f;

        public float FeatureOffSetY { get { return OffSetY; } }

        public int DetailsLevel { get { return Details;  } }
        public float FeatureWidth { get { return Width; }}

        public float FeatureHeight { get { return Height; }}

        public string StyleType { get { return Style.ToString(); } }

        public float GetCalculatedWidth(IWallSizeDetails brickWallBuilder)
        {
            return Width;
        }
    }
}
