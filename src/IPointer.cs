/*
 * Copies, on click, the tag of the object under the pointer into the static tag fields of
 * TwoDBackGroundSetPanle and TwoDPicturePanel, and clears both when the pointer leaves.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;

public class IPointer : MonoBehaviour,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler
{
    bool choose;

    public void OnPointerEnter(PointerEventData eventData)
    {
        choose = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving resets both shared fields, so a stale tag does not outlive the hover.
        choose = false;
        TwoDBackGroundSetPanle.tags = null;
        TwoDPicturePanel.bgtags = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (choose)
        {
            TwoDBackGroundSetPanle.tags = eventData.pointerEnter.tag;
            TwoDPicturePanel.bgtags = eventData.pointerEnter.tag;
        }
    }
}
