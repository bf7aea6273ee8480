/// <summary>
/// 此类用于解析文本数据
/// </summary>
public class DrawTextData
{
    /// <summary>
    /// One saved text label; the fields match the JSON keys except colorHex, stored as "color".
    /// </summary>
    public string content; //文本内容
    public string colorHex; //颜色 Hex
    public int fontSize; //文字大小
    public float posX;
    public float posY;
}
