using solneLor.Builders;

namespace solneLor.Interfaces
{
    /// <summary>
    /// One wall type: its style names, its main material, its feature details and a builder for a style.
    /// </summary>
    public interface IWallBuilderStrategy
    {
        string[] StyleList { get; }
        string Material { get; }
        IUseFeature GetFeatureDetails { get; }
        WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext);
    }
}
