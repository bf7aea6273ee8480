// Stand-in for com.Synlitec.ImageFilter (Synlitec image-filter SDK, a native plug-in): the licence check refuses
// every key (the stand-in knows none); the filters pass the picture through unchanged.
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
        public static ImageFilterError Init(string licenseKey)
        {
            return ImageFilterError.LicenseInvalid;
        }

        // The colour layer is the picture file itself; the line layer is empty.
        public static ImageFilterError GetPreviewFilter(FilterParameter parameter, out byte[] colorLayer, out byte[] lineLayer)
        {
            lineLayer = new byte[0];
            colorLayer = File.Exists(parameter.fileName) ? File.ReadAllBytes(parameter.fileName) : null;
            return colorLayer != null ? ImageFilterError.OK : ImageFilterError.FileError;
        }

        // The preview is the colour layer (an encoded picture) unchanged.
        public static ImageFilterError ConfigPreview(byte[] colorLayer, byte[] lineLayer, FilterParameter parameter, out byte[] filter)
        {
            filter = colorLayer;
            return colorLayer != null ? ImageFilterError.OK : ImageFilterError.FileError;
        }

        // Writes the picture unchanged as saveFolder/<its name up to the first dot>_Filtered.jpg (the name the
        // program looks for) and reports progress 1.
        public static ImageFilterError ApplyFilter(FilterParameter parameter)
        {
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
