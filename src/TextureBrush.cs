using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pixel work shared by the drawing components (EraseMask, ChangeTexturePixel, ScreenShotPainter):
/// maps a pointer on a RawImage to a texture pixel and paints filled circles and strokes.
/// </summary>
internal static class TextureBrush
{
    /// <summary>
    /// The texture pixel under the pointer; false when the pointer is outside the image's rect.
    /// </summary>
    public static bool ToPixel(RawImage image, Texture texture, PointerEventData eventData, out Vector2 pixel)
    {
        pixel = Vector2.zero;
        Vector2 local;
        if (image == null || texture == null ||
            !RectTransformUtility.ScreenPointToLocalPointInRectangle(image.rectTransform, eventData.position, eventData.pressEventCamera, out local))
            return false;
        Rect rect = image.rectTransform.rect;
        if (rect.width <= 0 || rect.height <= 0)
            return false;
        float u = (local.x - rect.x) / rect.width;
        float v = (local.y - rect.y) / rect.height;
        if (u < 0 || u > 1 || v < 0 || v > 1)
            return false;
        pixel = new Vector2(u * texture.width, v * texture.height);
        return true;
    }

    public static void Circle(Texture2D texture, Vector2 center, float radius, Color color)
    {
        int r = Mathf.Max(0, Mathf.CeilToInt(radius));
        int cx = (int)center.x, cy = (int)center.y;
        for (int y = cy - r; y <= cy + r; y++)
        {
            for (int x = cx - r; x <= cx + r; x++)
            {
                if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
                    texture.SetPixel(x, y, color);
            }
        }
    }

    public static void Line(Texture2D texture, Vector2 from, Vector2 to, float radius, Color color)
    {
        float step = Mathf.Max(1f, radius * 0.5f);
        int count = Mathf.CeilToInt(Vector2.Distance(from, to) / step);
        for (int i = 0; i <= count; i++)
            Circle(texture, count == 0 ? to : Vector2.Lerp(from, to, (float)i / count), radius, color);
        texture.Apply();
    }

    /// <summary>
    /// A readable RGBA copy of a texture's pixels (blank when the texture holds no readable pixels).
    /// </summary>
    public static Texture2D Copy(Texture source)
    {
        Texture2D copy = new Texture2D(source.width, source.height, TextureFormat.RGBA32, false);
        Texture2D texture = source as Texture2D;
        if (texture != null)
            copy.SetPixels(texture.GetPixels());
        copy.Apply();
        return copy;
    }
}
