// Stand-in for com.Synlitec.ImageFilter (Synlitec image-filter SDK, a native plug-in): the licence check refuses
// every key (the stand-in knows none), so every filter call is refused, as an unlicensed SDK refuses it.
using System;

namespace com.Synlitec
{
    public enum ImageFilterError
    {
        OK,
        LicenseInvalid,
        FileError
    }

    public enum ImageFilterType
    {
        Null,
        ThreeD,
        Pencil,
        ColorPencil,
        Cartoon
    }

    public class FilterParameter
    {
        public string fileName;
        public string saveFolder;
        public Action<float, ImageFilterError> callback;
        public ImageFilterType type;
        public bool colorEnable;
        public float colorContrast, colorBrightness, colorSaturation;
        public float lineBrightness, lineContrast, lineSaturaion, lineStrength;
    }

    public static class ImageFilter
    {
        public static ImageFilterError Init(string licenseKey)
        {
            return ImageFilterError.LicenseInvalid;
        }

        public static ImageFilterError GetPreviewFilter(FilterParameter parameter, out byte[] colorLayer, out byte[] lineLayer)
        {
            lineLayer = colorLayer = null;
            return ImageFilterError.LicenseInvalid;
        }

        public static ImageFilterError ConfigPreview(byte[] colorLayer, byte[] lineLayer, FilterParameter parameter, out byte[] filter)
        {
            filter = null;
            return ImageFilterError.LicenseInvalid;
        }

        public static ImageFilterError ApplyFilter(FilterParameter parameter)
        {
            return ImageFilterError.LicenseInvalid;
        }
    }
}
