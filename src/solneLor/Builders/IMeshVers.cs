namespace solneLor.Builders
{
    /// <summary>
    /// Outline of a feature shape in a unit cell (the implementers hold its front triangles and the
    /// inner faces through the wall's depth, three points per triangle).
    /// In solneLor.Builders, not solneLor.Interfaces: BrickWallArchADetails and BrickWallHolesBase
    /// use it with only solneLor.Builders imported.
    /// </summary>
    public interface IMeshVers
    {
    }
}
