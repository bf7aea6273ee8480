namespace Manager
{
    /// <summary>Marker of a draggable window (help, settings, account).</summary>
    public interface IWindow
    {
    }
}
