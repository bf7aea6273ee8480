using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for brick walls: a solid wall of brick panels, full or half height.
    /// </summary>
    public class BrickWallFactory : IWallBuilderStrategy
    {
        /// <summary>
        /// The values are the style indexes passed to BuilderFactory.
        /// </summary>
        public enum BrickWallStyles
        {
            BrickWall = 0,
            LowBrickWall
        }

        public string Material
        {
            get { return "BrickWall"; }
        }

        /// <summary>
        /// A panel builder set up for the style; null for an index outside the styles.
        /// </summary>
        public WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
        {
            BuildingUnits units = wallBuilderContext.BuildingUnitsContext;

            // No BrickWallBuilder exists; PannelWallBuilder is the closest plain builder.
            PannelWallBuilder pannelWall = new PannelWallBuilder(meshBuilder, wallType);
            switch ((BrickWallStyles) styleIndex)
            {
                case BrickWallStyles.BrickWall:
                    pannelWall.PannelHeight = units.Height;
                    break;
                case BrickWallStyles.LowBrickWall:
                    pannelWall.PannelHeight = units.Height * 0.5f;
                    break;
                default:
                    return null;
            }

            pannelWall.PannelLength = units.Width;
            pannelWall.PannelGateHeight = pannelWall.PannelHeight;
            pannelWall.PannelWidth = units.Height * 0.05f;
            pannelWall.GetUVS = PannelWallBuilder.GetPannel;
            return pannelWall;
        }
    }
}
