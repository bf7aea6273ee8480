// Stand-in for UnityEngine.ColorUtility (Unity engine): colours to and from "#RRGGBB[AA]" text.
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
        }

        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = Color.white;
            string hex = html.TrimStart('#');
            uint value;
            // Only six or eight hex digits are read, with or without '#'. Unity also takes #RGB,
            // #RGBA and colour names such as red.
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            return true;
        }
    }
}
