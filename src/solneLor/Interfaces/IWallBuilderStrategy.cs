using solneLor.Builders;

namespace solneLor.Interfaces
{
    /// <summary>
    /// One wall type: its main material and a builder for a style.
    /// </summary>
    public interface IWallBuilderStrategy
    {
        string Material { get; }
        WallBuilderBase BuilderFactory(WallMeshBuilder meshBuilder, WallDetails.WallTypes wallType, int styleIndex, IWallBuilderContext wallBuilderContext);
    }
}
