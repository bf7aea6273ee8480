using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Background eraser of the picture editor, on the picture's RawImage: while enabled and IsEnable,
/// a press or drag clears a circle of brushSize pixels in a working copy of the picture, which
/// GetBGTexture returns for saving.
/// </summary>
public class ChangeTexturePixel : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public bool IsEnable;
    public float brushSize = 20f;

    private RawImage rawImage;
    private Texture original;
    private Texture2D workTexture;
    private Vector2 lastPixel;

    void Awake()
    {
        rawImage = GetComponent<RawImage>();
    }

    /// <summary>
    /// Drops the erased copy (putting the unerased picture back if the copy is still shown); the
    /// next erase starts again from the image's current picture.
    /// </summary>
    public void OnResetView()
    {
        if (workTexture != null && rawImage != null && rawImage.texture == workTexture)
            rawImage.texture = original;
        workTexture = null;
        original = null;
    }

    /// <summary>
    /// The picture with the erased parts transparent (the unchanged picture when nothing was
    /// erased).
    /// </summary>
    public Texture2D GetBGTexture()
    {
        return rawImage != null ? rawImage.texture as Texture2D : workTexture;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 pixel;
        if (!CanErase() || !TextureBrush.ToPixel(rawImage, workTexture, eventData, out pixel))
            return;
        lastPixel = pixel;
        TextureBrush.Line(workTexture, pixel, pixel, brushSize, Color.clear);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 pixel;
        if (!CanErase() || !TextureBrush.ToPixel(rawImage, workTexture, eventData, out pixel))
            return;
        TextureBrush.Line(workTexture, lastPixel, pixel, brushSize, Color.clear);
        lastPixel = pixel;
    }

    private bool CanErase()
    {
        if (!enabled || !IsEnable || rawImage == null || rawImage.texture == null)
            return false;
        if (rawImage.texture != workTexture)
        {
            original = rawImage.texture;
            workTexture = TextureBrush.Copy(original);
            rawImage.texture = workTexture;
        }
        return true;
    }
}
