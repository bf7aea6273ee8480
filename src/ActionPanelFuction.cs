using System.Collections.Generic;
using MVCS;
using UnityEngine;

/// <summary>
/// Toolbar and right-click edit actions (copy, paste, bind/unbind) for the current selection,
/// handed on to RightClickCommon, which also holds the copied objects.
/// </summary>
public class ActionPanelFuction : MonoBehaviour
{
    private static RightClickCommon Common { get { return ControllerManager.Instance.rightClickCommon; } }

    public List<GameObject> m_CopyGameList { get { return Common.m_CopyGameList; } }

    public GameObject m_CopyGameObj { get { return Common.m_CopyGameObj; } }

    public void ToolbarCopySelectItem()
    {
        Common.CopySelectItem();
    }

    public void ToolbarPasteSelectItem()
    {
        Common.PasteSelectItem();
    }

    /// <summary>
    /// True while no selected item belongs to a bound group, i.e. the selection can be bound
    /// (the toolbar then offers "绑定"); false when it is bound ("解绑").
    /// </summary>
    public bool ToolbarUnBindingSelectItem()
    {
        AllItemControl items = ControllerManager.Instance.allItemControl;
        foreach (List<GameObject> group in Common.bindDic.Values)
        {
            foreach (GameObject item in items.CtrlSelectItems)
            {
                if (group.Contains(item))
                    return false;
            }
            if (items.SelectItemGo != null && group.Contains(items.SelectItemGo))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Binds an unbound selection, unbinds a bound one.
    /// </summary>
    public void Btn_BindingAndUnBindingBool()
    {
        if (ToolbarUnBindingSelectItem())
            Common.BindingSelectItem();
        else
            Common.UnBindingSelectItem();
    }
}
