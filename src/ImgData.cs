/// <summary>A picture attached to a feedback report: its file name and bytes.</summary>
public class ImgData
{
    public string fileName;
    public byte[] buffer;
}
