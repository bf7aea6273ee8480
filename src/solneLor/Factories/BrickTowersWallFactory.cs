using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for brick walls with a square tower at every panel joint.
    /// </summary>
    public class BrickTowersWallFactory : IWallBuilderStrategy
    {
        /// <summary>
        /// The values are the style indexes passed to BuilderFactory.
        /// </summary>
        public enum BrickTowersWallStyles
        {
            BrickWallWithTowers = 0
        }

        public string Material
        {
            get { return "BrickWallWithTowers"; }
        }

        /// <summary>
        /// A panel builder set up for the style; null for an index outside the styles.
        /// </summary>
        public WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
        {
            BuildingUnits units = wallBuilderContext.BuildingUnitsContext;

            // No tower builder exists; PannelWallBuilder is the closest plain builder.
            if ((BrickTowersWallStyles) styleIndex != BrickTowersWallStyles.BrickWallWithTowers)
                return null;

            PannelWallBuilder pannelWall = new PannelWallBuilder(meshBuilder, wallType);
            pannelWall.PannelHeight = units.Height * 0.75f;
            pannelWall.PannelLength = units.Width;
            pannelWall.PannelGateHeight = pannelWall.PannelHeight;
            pannelWall.PannelWidth = units.Height * 0.05f;
            pannelWall.PostWidth = units.Height * 0.15f;
            pannelWall.PostHeight = units.Height;
            pannelWall.GetUVS = PannelWallBuilder.GetPannel;
            return pannelWall;
        }
    }
}
