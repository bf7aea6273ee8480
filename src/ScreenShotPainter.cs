using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Graffiti layer of the picture editor: a transparent texture on a RawImage that a press or drag
/// paints with brushColor (or clears, with eraserFlag) while IsEnable. The layer is saved apart
/// from the picture (GetGraffitiTexture) and loaded back from its PNG (LoadGraffitiData).
/// </summary>
public class ScreenShotPainter : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public static ScreenShotPainter instance;

    public RawImage rawImage;
    public Color brushColor = Color.red;
    public float brushSize = 5f;
    public bool eraserFlag;
    public bool IsEnable;

    private Texture2D graffitiTexture;
    private Vector2 lastPixel;

    void Awake()
    {
        instance = this;
        if (rawImage == null)
            rawImage = GetComponent<RawImage>();
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Creates the empty layer, the size of the image's rect (the screen when the rect is empty).
    /// </summary>
    public void Init()
    {
        if (graffitiTexture != null)
            return;
        Rect rect = rawImage.rectTransform.rect;
        int width = rect.width >= 1 ? (int)rect.width : Screen.width;
        int height = rect.height >= 1 ? (int)rect.height : Screen.height;
        graffitiTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
        OnResetTexture();
    }

    /// <summary>
    /// Graffiti mode on: the layer exists and is shown.
    /// </summary>
    public void SwitchOn()
    {
        Init();
        rawImage.texture = graffitiTexture;
        rawImage.enabled = true;
    }

    public void OnResetTexture()
    {
        if (graffitiTexture == null)
        {
            Init();
            return;
        }
        Color[] pixels = new Color[graffitiTexture.width * graffitiTexture.height];
        graffitiTexture.SetPixels(pixels);
        graffitiTexture.Apply();
        rawImage.texture = graffitiTexture;
    }

    public Texture2D GetGraffitiTexture()
    {
        Init();
        return graffitiTexture;
    }

    /// <summary>
    /// Loads a saved layer (a PNG path, with or without "file:///"); an empty or missing path
    /// leaves an empty layer.
    /// </summary>
    public void LoadGraffitiData(string path)
    {
        Init();
        if (!string.IsNullOrEmpty(path) && path.StartsWith("file:"))
            path = new System.Uri(path).LocalPath;
        if (string.IsNullOrEmpty(path) || !File.Exists(path) || !graffitiTexture.LoadImage(File.ReadAllBytes(path)))
        {
            OnResetTexture();
            return;
        }
        rawImage.texture = graffitiTexture;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 pixel;
        if (!CanPaint() || !TextureBrush.ToPixel(rawImage, graffitiTexture, eventData, out pixel))
            return;
        lastPixel = pixel;
        TextureBrush.Line(graffitiTexture, pixel, pixel, brushSize, eraserFlag ? Color.clear : brushColor);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 pixel;
        if (!CanPaint() || !TextureBrush.ToPixel(rawImage, graffitiTexture, eventData, out pixel))
            return;
        TextureBrush.Line(graffitiTexture, lastPixel, pixel, brushSize, eraserFlag ? Color.clear : brushColor);
        lastPixel = pixel;
    }

    private bool CanPaint()
    {
        if (!enabled || !IsEnable)
            return false;
        Init();
        return true;
    }
}
