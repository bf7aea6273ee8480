namespace solneLor.Interfaces
{
    /// <summary>
    /// Texture coordinates for each face of a cuboid (see RectangleBuilder).
    /// </summary>
    public interface ICuboidUVs
    {
        UVSet Top { get; }
        UVSet Back { get; }
        UVSet Front { get; }
        UVSet LeftSide { get; }
        UVSet RightSide { get; }
    }
}
