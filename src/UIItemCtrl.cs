/*
 * Lets a UI entry be dragged up or down to reorder it. On drag start it notes its sibling index,
 * leaves the layout panel through UICtrl and moves only on y. On drop it rejoins the panel and
 * takes the index UICtrl picks by nearest y.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIItemCtrl : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler
{

    private RectTransform rectTransform;
    private int indexLayer;
    private Vector3 oldPos;
    private bool isUp;

    // Use this for initialization
    void Start () {
		rectTransform = this.transform.GetComponent<RectTransform>();
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        indexLayer = this.transform.GetSiblingIndex();
        UICtrl.Instance.CtrlLayoutGroupStatus(false, this.transform);
        // Moving it last makes it draw above its siblings while dragged.
        this.transform.SetAsLastSibling();
        oldPos = this.transform.localPosition;
    }
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform,
        eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            // Only y follows the pointer; x and z are kept.
            rectTransform.position = new Vector3(rectTransform.position.x, globalMousePos.y, rectTransform.position.z);
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        float offNum = oldPos.y - this.transform.localPosition.y;
        isUp = offNum < 0 ? true : false;

        // Rejoining puts it last in the panel, where GetChildIndex skips it.
        UICtrl.Instance.CtrlLayoutGroupStatus(true, this.transform);

        int curIndex = UICtrl.Instance.GetChildIndex(this.transform,indexLayer, isUp);
        this.transform.SetSiblingIndex(curIndex);
    }
}
