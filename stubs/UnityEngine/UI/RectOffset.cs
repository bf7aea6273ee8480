// Stand-in for UnityEngine.RectOffset (Unity engine): the four edge offsets of a layout's padding.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left, top, bottom;
    }
}
