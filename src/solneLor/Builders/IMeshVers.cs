using UnityEngine;

namespace solneLor.Builders
{
    /// <summary>
    /// Outline of a feature shape in a unit cell: front triangles (Array) and the inner faces
    /// through the wall's depth (ArrayInner, ArrayInnerExtra), three points per triangle.
    /// In solneLor.Builders, not solneLor.Interfaces: BrickWallArchADetails and BrickWallHolesBase
    /// use it with only solneLor.Builders imported.
    /// </summary>
    public interface IMeshVers
    {
        Vector2[] Array { get; }
        Vector3[] ArrayInner { get; }
        Vector3[] ArrayInnerExtra { get; }
    }
}
