// Stand-in for SynlitecImageFilter.ImageFilterType2 (Synlitec image-filter SDK, native plug-in): the filter styles.
namespace SynlitecImageFilter
{
    public enum ImageFilterType2
    {
        Null,
        ThreeD,
        Pencil,
        ColorPencil,
        Cartoon,
        WaterColor
    }
}
