/// <summary>
/// Asks for a picture to import as a wall; null when cancelled.
/// </summary>
public static class ImportPicture
{
    public static string OpenDirectory()
    {
        string path = null;
        ToolUtils.OpenImageFile(picked => path = string.IsNullOrEmpty(picked) ? null : picked);
        return path;
    }
}
