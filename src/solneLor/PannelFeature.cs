/*
 * Describes a gap or gate in a panel wall, defaulting to the Gate style. Width and Height are
 * public, Details 4 and offset 0.5 are fixed, and every member returns its field unchanged.
 * GetCalculatedWidth does not use the wall passed in.
 */
using solneLor.Builders;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class PannelFeature : FeatureBase, IFeature
    {
        public enum PannelFeatureStyles
        {
            Gap,
            Gate
        }

        public PannelFeatureStyles Style = PannelFeatureStyles.Gate;
        public float Width = 4;
        public float Height = 4;
        int Details = 4;
        float OffSetY = 0.5f;

        public float FeatureOffSetY { get { return OffSetY; } }

        public float FeatureWidth { get { return Width; } }

        public float FeatureHeight { get { return Height; } }

        public int DetailsLevel { get { return Details; } }

        public string StyleType { get { return Style.ToString(); } }

        public float GetCalculatedWidth(IWallSizeDetails brickWallBuilder)
        {
            return Width;
        }
    }
}
