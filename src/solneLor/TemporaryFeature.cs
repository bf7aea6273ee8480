/*
 * Describes a gap in a temporary wall, with Gap as its only style. Width and Height can be set,
 * while Details 4 and offset 0.5 stay fixed, and the values are returned unclamped.
 * GetCalculatedWidth returns Width regardless of the wall.
 */
using solneLor.Builders;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor
{
    public class TemporaryFeature : FeatureBase, IFeature
    {
        public enum TemporaryFeatureStyles
        {
            Gap           
        }
        
        public TemporaryFeatureStyles Style;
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
