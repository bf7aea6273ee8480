using MVCS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tool-bar controller of the MVCS scene (ControllerManager.tool): the user centre, the user's name
/// and avatar on the tool bar, the File menu and the drop-down menus. (Manager.ToolBar is the
/// legacy UIRootManager-stack twin of this.)
/// </summary>
public class ToolBarCommon
{
    private ControllerManager controller;

    public ToolBarCommon()
    {
        controller = ControllerManager.Instance;
    }

    public void ShowUserInfoPanel()
    {
        controller.view.ShowUIPanel(EnumController.UIPanelType.UserInfoPanel);
    }

    public void ShowUserInfo()
    {
        if (Constant.USER_BEAN == null)
        {
            Debug.Log("用户信息为空");
            return;
        }
        ShowUserInfo(Constant.USER_BEAN.userData);
    }

    /// <summary>
    /// Puts the name and, when there is one, the avatar on the tool bar.
    /// </summary>
    public void ShowUserInfo(UserBean.UserData userData)
    {
        ToolBarPanel toolBar = controller.view.toolBarPanel;
        if (userData == null || !toolBar)
        {
            return;
        }
        if (!string.IsNullOrEmpty(userData.Img) && toolBar.img_Icon)
        {
            controller.imageLoader.LoadImage(userData.Img, toolBar.img_Icon);
        }
        if (toolBar.txt_Name)
        {
            toolBar.txt_Name.text = userData.NickName;
        }
    }

    public void UpdateUserData()
    {
        ShowUserInfo();
    }

    /// <summary>
    /// File menu: the current scene is saved, the selection dropped and the file (ready) panel
    /// opens over the editor.
    /// </summary>
    public void OnFileClick(GameObject btn, GameObject imgProjectName, GameObject projectNameTips)
    {
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        if (Constant.CURRENT_PROJECTID > 0)
        {
            controller.mode.SaveScene();
        }
        btn.transform.SetAsFirstSibling();
        controller.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        imgProjectName.SetActive(false);
        projectNameTips.SetActive(false);
        controller.allItemControl.ResetItem();
    }

    /// <summary>
    /// A tool-bar menu was pressed; InputToolbar has already opened its drop-down. As in the
    /// legacy tool bar, the button moves to the front of the sibling order.
    /// </summary>
    public void NavigationBar(GameObject dropdown, Button btn)
    {
        btn.transform.SetAsFirstSibling();
    }
}
