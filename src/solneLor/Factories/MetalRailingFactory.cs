using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for metal railings: thin railing panels between posts.
    /// </summary>
    public class MetalRailingFactory : IWallBuilderStrategy
    {
        /// <summary>
        /// The values are the style indexes passed to BuilderFactory.
        /// </summary>
        public enum MetalRailingStyles
        {
            MetalRailings = 0
        }

        public string Material
        {
            get { return "MetalRailings"; }
        }

        /// <summary>
        /// A panel builder set up for the style; null for an index outside the styles.
        /// </summary>
        public WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
        {
            BuildingUnits units = wallBuilderContext.BuildingUnitsContext;

            // No railing builder exists; PannelWallBuilder is the closest plain builder.
            if ((MetalRailingStyles) styleIndex != MetalRailingStyles.MetalRailings)
                return null;

            PannelWallBuilder pannelWall = new PannelWallBuilder(meshBuilder, wallType);
            pannelWall.PannelHeight = units.Height * 0.5f;
            pannelWall.PannelLength = units.Width;
            pannelWall.PannelGateHeight = pannelWall.PannelHeight;
            pannelWall.PannelWidth = units.Height * 0.01f;
            pannelWall.PostWidth = units.Height * 0.02f;
            pannelWall.PostHeight = units.Height * 0.55f;
            pannelWall.GetUVS = PannelWallBuilder.GetPannel;
            return pannelWall;
        }
    }
}
