/*
 * Describes a gap or stile in a farm fence for IFeature callers. Each property returns its field
 * unchanged, and the calculated width ignores the wall's size.
 */
using solneLor.Interfaces;

namespace solneLor
{
    public class FarmFenceFeature : FeatureBase, IFeature
    {
        public enum FarmFenceFeatureStyles
        {
            Gap,
            Stile
        }

        public FarmFenceFeatureStyles Style;
        public float Width = 4;
        public float Height = 4;
        /// <summary>
        /// These two fields are private and never reassigned, so every instance reports detail
        /// level 4 and vertical offset 0.5.
        /// </summary>
        int Details = 4;
        float OffSetY = 0.5f;

        public float FeatureOffSetY { get { return OffSetY; } }

        public int DetailsLevel { get { return Details; } }

        public float FeatureWidth { get { return Width; } }

        public float FeatureHeight { get { return Height; } }

        public string StyleType { get { return Style.ToString(); } }

        /// <summary>
        /// Gap and Stile both use Width directly, with no scaling by wall height.
        /// </summary>
        public float GetCalculatedWidth(IWallSizeDetails brickWallBuilder)
        {
            return Width;
        }
    }
}
