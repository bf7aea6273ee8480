using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for farm fences: rail panels between posts.
    /// </summary>
    public class FarmFenceFactory : IWallBuilderStrategy
    {
        /// <summary>
        /// The values are the style indexes passed to BuilderFactory.
        /// </summary>
        public enum FarmFenceStyles
        {
            FarmFence = 0
        }

        public string Material
        {
            get { return "FarmFence"; }
        }

        /// <summary>
        /// A panel builder set up for the style; null for an index outside the styles.
        /// </summary>
        public WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
        {
            BuildingUnits units = wallBuilderContext.BuildingUnitsContext;

            // No rail builder exists; PannelWallBuilder is the closest plain builder.
            if ((FarmFenceStyles) styleIndex != FarmFenceStyles.FarmFence)
                return null;

            PannelWallBuilder pannelWall = new PannelWallBuilder(meshBuilder, wallType);
            pannelWall.PannelHeight = units.Height * 0.5f;
            pannelWall.PannelLength = units.Width;
            pannelWall.PannelGateHeight = pannelWall.PannelHeight;
            pannelWall.PannelWidth = units.Height * 0.02f;
            pannelWall.PostWidth = units.Height * 0.04f;
            pannelWall.PostHeight = units.Height * 0.55f;
            pannelWall.GetUVS = PannelWallBuilder.GetPannel;
            return pannelWall;
        }
    }
}
