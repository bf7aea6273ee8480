using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for knee rail fences: a low rail between short posts.
    /// </summary>
    public class KneeRailFenceFactory : IWallBuilderStrategy
    {
        /// <summary>
        /// The values are the style indexes passed to BuilderFactory.
        /// </summary>
        public enum KneeRailFenceStyles
        {
            KneeRailFence = 0
        }

        public string Material
        {
            get { return "KneeRailFence"; }
        }

        /// <summary>
        /// A panel builder set up for the style; null for an index outside the styles.
        /// </summary>
        public WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
        {
            BuildingUnits units = wallBuilderContext.BuildingUnitsContext;

            // No rail builder exists; PannelWallBuilder is the closest plain builder.
            if ((KneeRailFenceStyles) styleIndex != KneeRailFenceStyles.KneeRailFence)
                return null;

            PannelWallBuilder pannelWall = new PannelWallBuilder(meshBuilder, wallType);
            pannelWall.PannelHeight = units.Height * 0.25f;
            pannelWall.PannelLength = units.Width;
            pannelWall.PannelGateHeight = pannelWall.PannelHeight;
            pannelWall.PannelWidth = units.Height * 0.03f;
            pannelWall.PostWidth = units.Height * 0.04f;
            pannelWall.PostHeight = units.Height * 0.25f;
            pannelWall.GetUVS = PannelWallBuilder.GetPannel;
            return pannelWall;
        }
    }
}
