namespace Manager
{
    /// <summary>
    /// 场景中内嵌UI的物体基类
    /// </summary>
    public class InsideViewItem : BaseItem
    {
    }
}
