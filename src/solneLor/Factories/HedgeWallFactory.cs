using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for hedges: a thick solid row of hedge panels.
    /// </summary>
    public class HedgeWallFactory : IWallBuilderStrategy
    {
        /// <summary>
        /// The values are the style indexes passed to BuilderFactory.
        /// </summary>
        public enum HedgeStyles
        {
            Hedge = 0
        }

        public string Material
        {
            get { return "Hedge"; }
        }

        /// <summary>
        /// A panel builder set up for the style; null for an index outside the styles.
        /// </summary>
        public WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
        {
            BuildingUnits units = wallBuilderContext.BuildingUnitsContext;

            // No hedge builder exists; PannelWallBuilder is the closest plain builder.
            if ((HedgeStyles) styleIndex != HedgeStyles.Hedge)
                return null;

            PannelWallBuilder pannelWall = new PannelWallBuilder(meshBuilder, wallType);
            pannelWall.PannelHeight = units.Height;
            pannelWall.PannelLength = units.Width;
            pannelWall.PannelGateHeight = pannelWall.PannelHeight;
            pannelWall.PannelWidth = units.Height * 0.15f;
            pannelWall.GetUVS = PannelWallBuilder.GetPannel;
            return pannelWall;
        }
    }
}
