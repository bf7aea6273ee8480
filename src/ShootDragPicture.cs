/*
 * Relays drag events from a shot picture to storyBoardPanel and gives hover feedback by scaling
 * the picture's parent to 1.03. isOri is false between begin and end drag, so the pointer leaving
 * during a drag does not undo the scale. OnEndDrag restores scale 1 itself.
 */
using EnumController;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShootDragPicture : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler,IPointerEnterHandler,IPointerExitHandler {

    private ControllerManager controller;
    private Transform tranParent;
    private bool isOri;
	
	void Start () {
        isOri = true;
        tranParent = transform.parent;
        controller = Singleton<ControllerManager>.Instance;
	}
	
	void Update () {
		
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        isOri = false;
        controller.view.storyBoardPanel.BeginDrag(gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        controller.view.storyBoardPanel.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isOri = true;
        // The scale is reset here because OnPointerExit skipped the reset while the drag was
        // running.
        tranParent.localScale = Vector3.one;
        controller.view.storyBoardPanel.EndDrag();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        tranParent.localScale = new Vector3(1.03f, 1.03f, 1f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isOri)
        {
            tranParent.localScale = Vector3.one;
        }
    }
}
