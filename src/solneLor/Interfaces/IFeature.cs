namespace solneLor.Interfaces
{
    /// <summary>
    /// A feature component on a wall (gap, gate, arch, hole...), placed along the wall by FeatureBase.Percentage.
    /// </summary>
    public interface IFeature
    {
        float FeatureOffSetY { get; }
        int DetailsLevel { get; }
        float FeatureWidth { get; }
        float FeatureHeight { get; }
        string StyleType { get; }
        float GetCalculatedWidth(IWallSizeDetails wallSizeDetails);
    }
}
