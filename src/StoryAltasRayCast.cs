/*
 * Handles right clicks on the story atlas grid: a hit tagged StoryAltasLine or BgPanel opens
 * StoryPageControl's shared right-click panel beside the mouse, in the grid panel's local space. A
 * StoryAltasLine hit becomes m_RightMouseSelectObj; a BgPanel hit stores the click point in
 * mousePosInGridPanel instead. enter and Exit turn raycasting off and on for the Image or Text
 * components under this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StoryAltasRayCast : MonoBehaviour,IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
    private bool  firstEnter=true;
	
	public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)//鼠标右键
        {
            // Other buttons, and clicks that hit nothing or another tag, leave the panel as it
            // was.
            if (eventData.pointerCurrentRaycast.gameObject!= null)
            {
                if (eventData.pointerCurrentRaycast.gameObject.tag == "StoryAltasLine")
                {
                    StoryPageControl.m_rightClickPanel.SetActive(true);
                    Vector2 localRightClickPos;
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(StoryPageControl.m_StoryPanel_GridPanel.GetComponent<RectTransform>(), Input.mousePosition, Camera.main, out localRightClickPos);
                    // Placed 5 units right of the pointer; a click at local (120, -40) puts the
                    // panel at (125, -40).
                    StoryPageControl.m_rightClickPanel.transform.localPosition = new Vector2(localRightClickPos.x + 5, localRightClickPos.y);
                    StoryPageControl.m_RightMouseSelectObj = eventData.pointerCurrentRaycast.gameObject;
                    Debug.Log(StoryPageControl.m_RightMouseSelectObj);
                }
                else if(eventData.pointerCurrentRaycast.gameObject.tag == "BgPanel")
                {
                    StoryPageControl.m_rightClickPanel.SetActive(true);
                    Vector2 localRightClickPos;
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(StoryPageControl.m_StoryPanel_GridPanel.GetComponent<RectTransform>(), Input.mousePosition, Camera.main, out localRightClickPos);
                    StoryPageControl.m_rightClickPanel.transform.localPosition = new Vector2(localRightClickPos.x + 5, localRightClickPos.y);
                    // This branch leaves m_RightMouseSelectObj unchanged, so the log shows
                    // whatever an earlier StoryAltasLine click stored.
                    Debug.Log(StoryPageControl.m_RightMouseSelectObj);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(StoryPageControl.m_StoryPanel_GridPanel.GetComponent<RectTransform>(),Input.mousePosition, Camera.main, out StoryPageControl.mousePosInGridPanel);
                }
                else
                {
                    return;
                }
            }
        }
    }
    public void OnPointerEnter(PointerEventData eventData)//不使用
    {
    }
    void enter(Transform trans)
    {

        // GetComponentsInChildren includes this object itself; where a transform has both
        // components only the Image changes, as Text is checked only when there is no Image.
        Transform[] ts = gameObject.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts)
        {
            if (t.gameObject.activeInHierarchy)
            {
                //when the mouse is entering, set 'raycastTarget' to false, because we use a transparent cube to detect mouse positio 
                if (t.GetComponent<Image>() != null)
                    t.GetComponent<Image>().raycastTarget = false;
                else if (t.GetComponent<Text>() != null)
                    t.GetComponent<Text>().raycastTarget = false;

            }
        }
    }
    void Exit(Transform trans)
    {
        // Reverses enter by setting raycastTarget back to true on the same components, even ones
        // that were already off before enter.
        Transform[] ts = gameObject.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts)
        {
            if (t.gameObject.activeInHierarchy)
            {
                //set back
                if (t.GetComponent<Image>() != null)
                    t.GetComponent<Image>().raycastTarget = true;
                else if (t.GetComponent<Text>() != null)
                    t.GetComponent<Text>().raycastTarget = true;

            }
        }
    }
    public void OnPointerExit(PointerEventData eventData)//不使用
    {
    }
}
