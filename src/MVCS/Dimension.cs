namespace MVCS
{
    /// <summary>Dimension of a camera controller; numbered as EnumController.Dimension (1 is 3D, 2 is 2D).</summary>
    public enum Dimension
    {
        THREE = 1,
        TWO = 2
    }
}
