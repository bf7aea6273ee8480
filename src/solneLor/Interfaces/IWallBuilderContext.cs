namespace solneLor.Interfaces
{
    /// <summary>
    /// What a strategy reads from the object that owns the walls: the size units that its builders scale to.
    /// </summary>
    public interface IWallBuilderContext
    {
        BuildingUnits BuildingUnitsContext { get; }
    }
}
