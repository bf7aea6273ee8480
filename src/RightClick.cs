/*
 * Opens the storyboard grid's right-click menu at the mouse and records what the menu will act on.
 * OnPointerClick picks the target from this object's name and its place in the hierarchy. It
 * writes the copy/cut kind into PublicAttribute and the selection and delete targets into static
 * fields on StoryBoardPanel, then calls RightClickSelect. That method shows and positions the
 * shared menu and, when a copy or cut is pending, moves the highlight line to the selected cell.
 * Start must run before a click, because every path that opens the menu uses the controller it
 * caches.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;

public class RightClick : MonoBehaviour, IPointerClickHandler
{
    private ControllerManager controller;
    void Start()
    {
        controller = Singleton<ControllerManager>.Instance;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)//右键点击
        {
            // A mirror number field sits directly in a grid cell, so its parent is the cell that
            // becomes both the selection and the delete target.
            if (gameObject.name == "MirrorNumber")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                StoryBoardPanel.m_RightMouseSelectObj = transform.parent.gameObject;
                StoryBoardPanel.m_RightMouseSelectDelete = transform.parent.gameObject;
                RightClickSelect();
            }
            else if (gameObject.name == "Content")
            {
                // The Content, Dialogue and Time fields select themselves as the Content kind and
                // set the delete target to null.
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                StoryBoardPanel.m_RightMouseSelectObj = this.gameObject;
                StoryBoardPanel.m_RightMouseSelectDelete = null;
                RightClickSelect();
            }
            else if (gameObject.name == "Dialogue")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                StoryBoardPanel.m_RightMouseSelectObj = this.gameObject;
                StoryBoardPanel.m_RightMouseSelectDelete = null;
                RightClickSelect();
            }
            else if (gameObject.name == "Time")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                StoryBoardPanel.m_RightMouseSelectObj = this.gameObject;
                StoryBoardPanel.m_RightMouseSelectDelete = null;
                RightClickSelect();
            }
            else if (gameObject.name == "GridPanel" || gameObject.tag == "BgPanel")
            {
                // The grid itself and background panels open no menu and leave the earlier
                // selection untouched.
                return;
            }
            else
            {
                // Any other object belongs to a cell. A direct child of the grid is taken as the
                // cell itself; otherwise the cell is the object three levels up.
                if (gameObject.transform.parent == controller.view.storyGridPanel)
                {
                    PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                    StoryBoardPanel.m_RightMouseSelectObj = transform.gameObject;
                    StoryBoardPanel.m_RightMouseSelectDelete = transform.gameObject;
                    RightClickSelect();
                }
                else
                {
                    PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                    StoryBoardPanel.m_RightMouseSelectObj = transform.parent.parent.parent.gameObject;
                    StoryBoardPanel.m_RightMouseSelectDelete = transform.parent.parent.parent.gameObject;
                    RightClickSelect();
                    // Walks the menu entries under the panel's first child and activates the one
                    // named Delete.
                    for (int i = 0; i < StoryBoardPanel.m_rightClickPanel.transform.GetChild(0).childCount; i++)
                    {
                        if (StoryBoardPanel.m_rightClickPanel.transform.GetChild(0).GetChild(i).name == "Delete")
                        {
                            StoryBoardPanel.m_rightClickPanel.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                        }
                    }
                }

            }
        }
    }

    private void LeftClickSelect()
    {
    }

    //右键点击分镜内容
    private void RightClickSelect()
    {
        // The menu entries live under the panel's first child, and every one of them is activated
        // each time the menu opens.
        StoryBoardPanel.m_rightClickPanel.SetActive(true);
        for (int i = 0; i < StoryBoardPanel.m_rightClickPanel.transform.GetChild(0).childCount; i++)
        {
            StoryBoardPanel.m_rightClickPanel.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }
        Vector2 local;
        // Converts the mouse position into mStoryPanel's local space; the null camera is the form
        // used for a Screen Space Overlay canvas. The menu is then placed 5 units right of the
        // pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(controller.view.storyBoardPanel.mStoryPanel as RectTransform, Input.mousePosition, null, out local);
        StoryBoardPanel.m_rightClickPanel.transform.localPosition = new Vector2(local.x + 5f, local.y);


        //高亮功能
        if (StoryBoardPanel.m_RightSelectCopyObj || StoryBoardPanel.msherTrans)
        {
            // When m_RightSelectCopyObj or msherTrans is set, every visible
            // MirrorNumber/CopyShearLine in the grid is hidden first, so at most one cell shows
            // the line afterwards.
            foreach (Transform item in controller.view.storyGridPanel)
            {
                if (item.transform.Find("MirrorNumber") && item.transform.Find("MirrorNumber/CopyShearLine"))
                {
                    if (item.transform.Find("MirrorNumber/CopyShearLine").gameObject.activeSelf)
                    {
                        item.transform.Find("MirrorNumber/CopyShearLine").gameObject.Hide();
                    }
                }
            }
            // Only a selected object with its own MirrorNumber/CopyShearLine child gets the line
            // and sets isStoryBoaedQuickBarHigh; otherwise all lines stay hidden.
            if (StoryBoardPanel.m_RightMouseSelectObj)
            {
                if (StoryBoardPanel.m_RightMouseSelectObj.transform.Find("MirrorNumber"))
                {
                    if (StoryBoardPanel.m_RightMouseSelectObj.transform.Find("MirrorNumber/CopyShearLine"))
                    {
                        StoryBoardPanel.m_RightMouseSelectObj.transform.Find("MirrorNumber/CopyShearLine").gameObject.Show();
                        PublicAttribute.isStoryBoaedQuickBarHigh = true;
                    }
                }

            }
        }


    }
}
