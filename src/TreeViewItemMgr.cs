/*
 * Converts a JSON menu tree into tree view items and back, through MenuBean lists. Building
 * appends one child item per bean under the given item and recurses into Subs; serializing walks
 * that item's children depth first into beans. The given root item itself is never part of the
 * data.
 */
using UnityEngine;
using SuperTreeView;
using System.Collections.Generic;

public class TreeViewItemMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so ShareInstance is null before any instance wakes, and afterwards it refers
    /// to the last one that did.
    /// </summary>
    private static TreeViewItemMgr instance;

    public static TreeViewItemMgr ShareInstance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void BuildTreeViewFromJson(SuperTreeView.TreeViewItem treeViewItem, string data)
    {
        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(data);
        CreateMenuItem(treeViewItem, menuBeans);
    }

    public string ParseTreeViewToJson(SuperTreeView.TreeViewItem treeViewItem)
    {
        string data = string.Empty;
        List<MenuBean> menuBeans = new List<MenuBean>();
        BuildMenuJson(treeViewItem, menuBeans);
        data = MenuBeanTools.BuildJsonFromBean(menuBeans);
        return data;
    }

    private void CreateMenuItem(SuperTreeView.TreeViewItem parentTreeView, List<MenuBean> menuBeans)
    {
        // Null or empty lists end the recursion at leaves.
        if (menuBeans == null || menuBeans.Count <= 0)
        {
            return;
        }

        foreach (var menuBean in menuBeans)
        {
            // Each bean gets a new item from ItemPrefab1, labelled with its name.
            SuperTreeView.TreeViewItem item = parentTreeView.ChildTree.AppendItem("ItemPrefab1", null);
            ItemScript2 childprefabItemScript2 = item.GetComponent<ItemScript2>();
            childprefabItemScript2.SetItemInfo("Favorite", menuBean.Name);

            item.Id = menuBean.Id;
            item.Pid = menuBean.Pid;
            item.Name = menuBean.Name;
            CreateMenuItem(item, menuBean.Subs);
        }
    }

    private void BuildMenuJson(TreeViewItem treeViewItem, List<MenuBean> menuBeans)
    {
        if (!treeViewItem.ChildTree.IsEmpty)
        {
            foreach (SuperTreeView.TreeViewItem temp in treeViewItem.ChildTree.ChildTreeViewList)
            {
                MenuBean temp2 = new MenuBean();
                temp2.Name = temp.Name;
                temp2.Id = temp.Id;
                temp2.Pid = temp.Pid;
                // Leaves get an empty Subs list, never null.
                temp2.Subs = new List<MenuBean>();
                BuildMenuJson(temp, temp2.Subs);
                // Added after its subtree is built; order follows ChildTreeViewList.
                menuBeans.Add(temp2);
            }
        }
    }
}
