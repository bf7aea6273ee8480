namespace solneLor.Interfaces
{
    /// <summary>
    /// One wall type's feature details (the implementers add, find and remove its feature component).
    /// </summary>
    public interface IUseFeature
    {
    }
}
