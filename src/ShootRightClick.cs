/*
 * Opens the shot list's right-click menu and manages the copy/cut highlight line among shot items.
 * OnPointerClick sorts the target by name or tag. The three text fields select themselves as
 * Content and clear any highlight; a shot image selects its parent item, becomes the delete target
 * and gets the highlight. A left click only clears the highlight, and
 * PublicAttribute.isStoryShootQuickBarHight records whether a line is currently shown.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShootRightClick : MonoBehaviour, IPointerClickHandler
{
    private ControllerManager controller;
    
    void Start()
    {
        controller = Singleton<ControllerManager>.Instance;
    }

    void Update()
    {
    }
        
    public void OnPointerClick(PointerEventData eventData)
    {
        
        if (eventData.button == PointerEventData.InputButton.Right)//右键点击
        {
            // In the three text-field branches the menu opens first, then the highlight is cleared
            // and the field becomes mShootNowSelectItem.
            if (gameObject.name == "ActionInPut")
            {
                RightClickSelect();
                RightClickHighClose();
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                controller.view.storyBoardPanel.mShootNowSelectItem = gameObject;
            }
            else if (gameObject.name == "ShootDialogue")
            {
                RightClickSelect();
                RightClickHighClose();
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                controller.view.storyBoardPanel.mShootNowSelectItem = gameObject;
            }
            else if (gameObject.name == "ShootTime")
            {
                RightClickSelect();
                RightClickHighClose();
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                controller.view.storyBoardPanel.mShootNowSelectItem = gameObject;
            }
            else if (gameObject.tag == "ShootSpriteObj")
            {
                // The image's parent is the whole shot item that holds CopyShearLine, so
                // mShootNowSelectItem must be set before RightClickHighLine runs.
                RightClickSelect();
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                controller.view.storyBoardPanel.mShootNowSelectItem = gameObject.transform.parent.gameObject;
                controller.view.storyBoardPanel.mShootDelectItemGo = this.gameObject;
                RightClickHighLine();
            }
            else
            {
                // Objects that match no case open no menu.
                return;
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            RightClickHighClose();
        }

    }

    //复制或剪切高亮意外点击关闭操作
    private void RightClickHighClose()
    {
        // Acts only when the flag is set. It clears the flag, then hides each visible
        // CopyShearLine found directly under the items of mStoryShootContent.
        if (PublicAttribute.isStoryShootQuickBarHight==true)
        {
            PublicAttribute.isStoryShootQuickBarHight = false;
            foreach (Transform item in controller.view.mStoryShootContent)
            {
                if (item.Find("CopyShearLine"))
                {
                    if (item.Find("CopyShearLine").gameObject.activeSelf == true)
                    {
                        item.Find("CopyShearLine").gameObject.Hide();
                    }
                }
            }
        }

    }

    //高亮功能
    private void RightClickHighLine()
    {

        // Moves the line only while an item is copied or cut: all lines are hidden, then the line
        // on the selected item is shown if that item has one, and the flag is set.
        if (controller.view.storyBoardPanel.mShootNowCopyItem || controller.view.storyBoardPanel.mShootShearItem)
        {
            foreach (Transform item in controller.view.mStoryShootContent)
            {
                if (item.Find("CopyShearLine"))
                {
                    if (item.Find("CopyShearLine").gameObject.activeSelf == true)
                    {
                        item.Find("CopyShearLine").gameObject.Hide();
                    }
                }
            }
            if (controller.view.storyBoardPanel.mShootNowSelectItem)
            {
                if (controller.view.storyBoardPanel.mShootNowSelectItem.transform.Find("CopyShearLine"))
                {
                    controller.view.storyBoardPanel.mShootNowSelectItem.transform.Find("CopyShearLine").gameObject.Show();
                    PublicAttribute.isStoryShootQuickBarHight = true;
                }
            }

        }

    }

    //右键点击分镜内容
    private void RightClickSelect()
    {
        // Shows the menu and places it 5 units right of the pointer, converting the mouse position
        // into mStoryShootBG's local space with no camera.
        StoryBoardPanel.mrightShootClickPanel.SetActive(true);
        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(controller.view.storyBoardPanel.mStoryShootBG.transform as RectTransform, Input.mousePosition, null, out local);
        StoryBoardPanel.mrightShootClickPanel.transform.localPosition = new Vector2(local.x + 5f, local.y);
    }
}
