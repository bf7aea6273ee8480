/*
 * Makes a UI element follow the mouse on drag start and every drag event, kept inside the canvas
 * found in Awake. Each call projects the mouse onto the element's plane, moves there, then clamps
 * the local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragDemo : MonoBehaviour, IBeginDragHandler, IDragHandler
{

    private Canvas currentCavas;//用于转换的cavas;
    public void OnBeginDrag(PointerEventData eventData)
    {
        move();
    }

    public void OnDrag(PointerEventData eventData)
    {
        move();
    }
    /// <summary>
    /// Moves this element to the mouse and clamps it so it stays fully inside the canvas rect,
    /// measured against the canvas rect's local bounds.
    /// </summary>
    public void move()
    {
        Vector3 globalMousePos;
        Vector2 imgSize = ((RectTransform)this.transform).sizeDelta;
        Rect canvasRect = currentCavas.GetComponent<RectTransform>().rect;
        float imgWidth = imgSize.x;
        float imgHeight = imgSize.y;
        // When the mouse point cannot be projected onto the element's plane, the element stays
        // put.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle((RectTransform)this.transform, Input.mousePosition, currentCavas.worldCamera, out globalMousePos))
        {
            transform.position = globalMousePos;
            Vector2 localImgPos = transform.localPosition;
            // Local position is compared with the canvas's own rect, so bounds line up only in the
            // canvas's local space. Example: canvas x from -480 to 480 and width 100 clamp x to
            // -430..430.
            if (transform.localPosition.x - imgSize.x * 0.5f < canvasRect.xMin || transform.localPosition.x + imgSize.x * 0.5f > canvasRect.xMax)
            {
                localImgPos.x = Mathf.Clamp(localImgPos.x, canvasRect.xMin + imgSize.x * 0.5f, canvasRect.xMax - imgSize.x * 0.5f);
            }
            if (transform.localPosition.y - imgSize.y * 0.5f < canvasRect.yMin || transform.localPosition.y + imgSize.y * 0.5f > canvasRect.yMax)
            {
                localImgPos.y = Mathf.Clamp(localImgPos.y, canvasRect.yMin + imgSize.y * 0.5f, canvasRect.yMax - imgSize.y * 0.5f);
            }
            transform.localPosition = localImgPos;
        }
    }
    // Use this for initialization
    void Awake()
    {
        // With several active canvases, which one FindObjectOfType returns is not defined.
        currentCavas = FindObjectOfType<Canvas>();
    }
}
