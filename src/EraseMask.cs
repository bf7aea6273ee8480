using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 2D background eraser on the brush canvas's RawImage. The image shows a working copy of its
/// texture; while brushing (not isEndEraser and brushModelDlag) a press or drag clears a circle of
/// brushSize pixels. colorList is the history of the copy's pixels, one entry per finished stroke;
/// the last entry is the current image.
/// </summary>
public class EraseMask : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public bool isEndEraser = true;
    public bool brushModelDlag;
    public int brushSize = 10;
    public GameObject cursorTexture;
    public List<Color[]> colorList = new List<Color[]>();

    private RawImage rawImage;
    private Texture2D workTexture;
    private Vector2 lastPixel;
    private bool isStroke;

    void Awake()
    {
        rawImage = GetComponent<RawImage>();
    }

    void Update()
    {
        if (cursorTexture != null && cursorTexture.activeSelf && !isEndEraser)
            cursorTexture.transform.position = Input.mousePosition;
    }

    /// <summary>
    /// A new picture was put on the image: the history restarts from it.
    /// </summary>
    public void StartWork()
    {
        colorList.Clear();
        workTexture = null;
        EnsureWorkTexture();
    }

    /// <summary>
    /// Brush mode on: the cursor shows and the history holds at least the current image.
    /// </summary>
    public void StartWorkForBrush()
    {
        EnsureWorkTexture();
        SetImageState(true);
    }

    /// <summary>
    /// Shows or hides the brush cursor.
    /// </summary>
    public void SetImageState(bool isShow)
    {
        if (cursorTexture != null)
            cursorTexture.SetActive(isShow);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 pixel;
        if (!CanErase() || !TextureBrush.ToPixel(rawImage, workTexture, eventData, out pixel))
            return;
        isStroke = true;
        lastPixel = pixel;
        TextureBrush.Line(workTexture, pixel, pixel, brushSize, Color.clear);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 pixel;
        if (!isStroke || !CanErase() || !TextureBrush.ToPixel(rawImage, workTexture, eventData, out pixel))
            return;
        TextureBrush.Line(workTexture, lastPixel, pixel, brushSize, Color.clear);
        lastPixel = pixel;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isStroke)
            return;
        isStroke = false;
        colorList.Add(workTexture.GetPixels());
    }

    private bool CanErase()
    {
        return enabled && !isEndEraser && brushModelDlag && EnsureWorkTexture();
    }

    /// <summary>
    /// Puts a working copy of the image's texture on the image when the texture was replaced from
    /// outside (a loaded picture), starting the history with it.
    /// </summary>
    private bool EnsureWorkTexture()
    {
        if (rawImage == null || rawImage.texture == null)
            return false;
        if (rawImage.texture != workTexture)
        {
            workTexture = TextureBrush.Copy(rawImage.texture);
            rawImage.texture = workTexture;
            colorList.Clear();
            colorList.Add(workTexture.GetPixels());
        }
        return true;
    }
}
