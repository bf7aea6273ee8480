/*
 * Highlights an item in the right-side material panel through its child object named "Select" and
 * records the dragged item as the controller's NowSelectMatterItem. Hovering shows the highlight,
 * leaving hides it unless this item is the selected one, and dragging moves the highlight from the
 * previous selection to this item. Start caches the controller and the child, so the handlers
 * depend on it having run.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class RightPanelItemClick : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler, IDragHandler {
    MVCS.ControllerManager controller;
    /// <summary>
    /// 右侧素材面板资源类型（分镜或者场景）
    /// </summary>
    public EnumController.AssetDownLoadType loadType;

    GameObject childSelect;

    void Start () {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        childSelect = transform.Find("Select").transform.gameObject;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// 鼠标单击事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData) {
        
    }
    /// <summary>
    /// 鼠标移入事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData) {
        GameObjectExpansion.Show(childSelect);
    }
    /// <summary>
    /// 鼠标移除事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData) {
        // The selected item keeps its highlight after the pointer leaves.
        if (controller.NowSelectMatterItem != gameObject) {
            GameObjectExpansion.Hide(childSelect);
        }      
    }
    public void OnDrag(PointerEventData eventData) {
        // Selection happens on drag, not on click, and repeats for every drag event.
        SelectNowItem();
    }

    private void SelectNowItem() {
        // Unity's object truth test is false for a null or destroyed item. When the previous item
        // is this one, its highlight is hidden here and shown again below.
        if (controller.NowSelectMatterItem && controller.NowSelectMatterItem.transform.Find("Select").gameObject) {
            GameObjectExpansion.Hide(controller.NowSelectMatterItem.transform.Find("Select").gameObject);
            //已选择素材需要隐藏
            PublicAttribute.isFocusDepth = false;
        }
       
        controller.NowSelectMatterItem = this.gameObject;
        GameObjectExpansion.Show(childSelect);
    }
}
