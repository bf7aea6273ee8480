// Stand-in for com.Synlitec.ImageFilter (Synlitec image-filter SDK, a native plug-in): the licence check refuses
// every key (the stand-in knows none), and every filter call is refused until Init has succeeded, as an
// unlicensed SDK refuses; behind it the filters would pass the picture through unchanged.
using System;
using System.IO;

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
        static bool licensed;

        public static ImageFilterError Init(string licenseKey)
        {
            licensed = false;
            return ImageFilterError.LicenseInvalid;
        }

        // The colour layer is the picture file itself; the line layer is empty.
        public static ImageFilterError GetPreviewFilter(FilterParameter parameter, out byte[] colorLayer, out byte[] lineLayer)
        {
            lineLayer = colorLayer = null;
            if (!licensed)
                return ImageFilterError.LicenseInvalid;
            lineLayer = new byte[0];
            colorLayer = File.Exists(parameter.fileName) ? File.ReadAllBytes(parameter.fileName) : null;
            return colorLayer != null ? ImageFilterError.OK : ImageFilterError.FileError;
        }

        // The preview is the colour layer (an encoded picture) unchanged.
        public static ImageFilterError ConfigPreview(byte[] colorLayer, byte[] lineLayer, FilterParameter parameter, out byte[] filter)
        {
            filter = null;
            if (!licensed)
                return ImageFilterError.LicenseInvalid;
            filter = colorLayer;
            return colorLayer != null ? ImageFilterError.OK : ImageFilterError.FileError;
        }

        // Writes the picture unchanged as saveFolder/<its name up to the first dot>_Filtered.jpg (the name the
        // program looks for) and reports progress 1.
        public static ImageFilterError ApplyFilter(FilterParameter parameter)
        {
            if (!licensed)
                return ImageFilterError.LicenseInvalid;
            if (!File.Exists(parameter.fileName))
                return ImageFilterError.FileError;
            Directory.CreateDirectory(parameter.saveFolder);
            File.Copy(parameter.fileName, Path.Combine(parameter.saveFolder, Path.GetFileName(parameter.fileName).Split('.')[0] + "_Filtered.jpg"), true);
            if (parameter.callback != null)
                parameter.callback(1f, ImageFilterError.OK);
            return ImageFilterError.OK;
        }
    }
}
