/*
 * Opens the drop-down for the toolbar button under the pointer and records that button in
 * ToolBarPanel.lastUI, so only one drop-down is shown at a time. Each button's drop-down is its
 * last child. A pointer press sets ToolBarPanel.ToolBar; hovering switches the open drop-down only
 * while ChildToolBar.ToolBar is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Manager;

public class InputToolbar : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    private ToolBarPanel ToolBar;
    // Start is called before the first frame update
    void Start()
    {
        ToolBar = transform.parent.GetComponent<ToolBarPanel>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        ToolBarPanel.ToolBar = true;
        // With no previous button, this one's drop-down is opened; otherwise the previous one is
        // closed first.
        if (ToolBar.lastUI == null)
        {
            ToolBar.lastUI = gameObject;
            ToolBar.lastUI.transform.GetChild((ToolBar.lastUI.transform.childCount - 1)).gameObject.SetActive(true);
        }
        else if (ToolBar.lastUI)
        {
            ToolBar.lastUI.transform.GetChild((ToolBar.lastUI.transform.childCount - 1)).gameObject.SetActive(false);
            ToolBar.lastUI = gameObject;
            ToolBar.lastUI.transform.GetChild((ToolBar.lastUI.transform.childCount - 1)).gameObject.SetActive(true);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ChildToolBar.ToolBar)
            if (ToolBar.lastUI && ToolBar.lastUI.name != gameObject.name)
            {
                Debug.Log("nihao");
                ToolBar.lastUI.transform.GetChild((ToolBar.lastUI.transform.childCount - 1)).gameObject.SetActive(false);
                ToolBar.lastUI = gameObject;
                ToolBar.lastUI.transform.GetChild((ToolBar.lastUI.transform.childCount - 1)).gameObject.SetActive(true);
            }
    }
}
