/*
 * Drives window dragging: from pointer-down until release, or until the pointer leaves this
 * object, each frame calls Drag on the WindowsToolMgr singleton, which is created on first use.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class WindowDragObject : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
    private bool isDrag;

    void Update()
    {
        if (isDrag)
        {
            Singletons<WindowsToolMgr>.Instance.Drag();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDrag = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDrag = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDrag = true;
    }
}
