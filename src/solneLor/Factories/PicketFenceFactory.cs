using System;

using solneLor.Builders;
using solneLor.Interfaces;

namespace solneLor.Factories
{
    /// <summary>
    /// Strategy for picket fences: low picket panels between posts.
    /// </summary>
    public class PicketFenceFactory : IWallBuilderStrategy
    {
        IUseFeature _feature = new GateFeatureDetails();

        /// <summary>
        /// The values are the style indexes passed to BuilderFactory, in StyleList order.
        /// </summary>
        public enum PicketFenceStyles
        {
            PicketFence = 0
        }

        public string[] StyleList
        {
            get { return Enum.GetNames(typeof(PicketFenceStyles)); }
        }

        public string Material
        {
            get { return "PicketFence"; }
        }

        public IUseFeature GetFeatureDetails
        {
            get { return _feature; }
        }

        /// <summary>
        /// A panel builder set up for the style; null for an index outside the styles.
        /// </summary>
        public WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext)
        {
            BuildingUnits units = wallBuilderContext.BuildingUnitsContext;

            if ((PicketFenceStyles) styleIndex != PicketFenceStyles.PicketFence)
                return null;

            PannelWallBuilder pannelWall = new PannelWallBuilder(meshBuilder, wallType);
            pannelWall.PannelHeight = units.Height * 0.4f;
            pannelWall.PannelLength = units.Width;
            pannelWall.PannelGateHeight = pannelWall.PannelHeight;
            pannelWall.PannelWidth = units.Height * 0.02f;
            pannelWall.PostWidth = units.Height * 0.04f;
            pannelWall.PostHeight = units.Height * 0.45f;
            pannelWall.GetUVS = PannelWallBuilder.GetPannel;
            return pannelWall;
        }
    }
}
