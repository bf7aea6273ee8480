namespace solneLor.Interfaces
{
    /// <summary>
    /// The size of a built wall that features scale by (hole widths are a fraction of DetailsHeight).
    /// </summary>
    public interface IWallSizeDetails
    {
        float DetailsHeight { get; }
    }
}
