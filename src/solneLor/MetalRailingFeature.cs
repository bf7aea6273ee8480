/*
 * Describes a gap or gate in a metal railing. Style, Width and Height are public, while Details 4
 * and vertical offset 0.5 are fixed private defaults. Members return their fields directly without
 * clamping, and GetCalculatedWidth returns Width whatever wall it is given.
 */
using solneLor.Builders;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class MetalRailingFeature : FeatureBase, IFeature
    {
        public enum MetalRailingFeatureStyles
        {
            Gap,
            Gate
        }

        public MetalRailingFeatureStyles Style;
        public float Width = 4;
        public float Height = 4;
        int Details = 4;
        float OffSetY = 0.5f;

        public float FeatureOffSetY { get { return OffSetY; } }

        public int DetailsLevel { get { return Details; } }

        public float FeatureWidth { get { return Width; } }

        public float FeatureHeight { get { return Height; } }

        public string StyleType { get { return Style.ToString(); } }

        public float GetCalculatedWidth(IWallSizeDetails brickWallBuilder)
        {
            return Width;
        }
    }
}
