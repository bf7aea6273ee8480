/*
 * Runs a tree panel with two top-level items: a fixed background-edit entry and a root filled from
 * BGPanel collection data. Selecting an item drives the right panel. The edit entry opens BGPanel
 * editing, the root loads every BGPanel collect, and any other editable item loads the collects
 * under its Id. The tree data is requested again each time the view becomes visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using MVCS;
using DG.Tweening;

namespace SuperTreeView
{
    public class EditObjView : BaseCollectTreeView
    {
        /// <summary>
        /// Fixed entry that opens BGPanel editing; unlike the root, it is not rebuilt from data.
        /// </summary>
        private TreeViewItem bgEditTreeViewItem;

        protected override void Start()
        {
            ResManager resManager = ResManager.Instance;
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent;
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;
            mTreeView.InitView();
            bgEditTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            bgEditTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "背景板");
            // Here firstChildView is the edit entry, not the data root.
            firstChildView = bgEditTreeViewItem;
        }

        protected override void SelectItemTextName(TreeViewItem item)
        {
            var text = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            Debug.LogError("背景板Name::" + text);
            // The edit entry is checked first, then the root, then other editable items; items
            // that are not editable do nothing.
            if (bgEditTreeViewItem == item)
            {
                controller.rightPanel.RefreshEditObjtView(EnumController.EditObjType.BGPanel);
            }
            else if (item == rootTreeViewItem)
            {
                global::CollectViewController.shareInstance.LoadCollectDataWithType(CollectType.BGPanel, response =>
                {
                    List<CollectBean> collectBeans = CollectBeanTools.ParseCollectBean(response);
                    controller.rightPanel.LoadCollectWithBGPanel(collectBeans);
                });
            }
            else if (item.IsEdit)
            {
                var id = item.Id;
                // Loads only the collects stored under this node's Id, passing an empty string as
                // the second argument.
                global::CollectViewController.shareInstance.LoadCollectData(CollectType.BGPanel, "", id, response =>
                {
                    List<CollectBean> collectBeans = CollectBeanTools.ParseCollectBean(response);
                    controller.rightPanel.LoadCollectWithBGPanel(collectBeans);
                });
            }
        }

        public override void InitView()
        {
            rootTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            rootTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "收藏");
            rootTreeViewItem.Pid = "-1";
            rootTreeViewItem.Id = ((Int32)CollectType.Character).ToString();
            // The root is editable but can be neither renamed nor deleted.
            rootTreeViewItem.IsEdit = true;
            rootTreeViewItem.IsRename = false;
            rootTreeViewItem.IsDelete = false;
            rootTreeViewItem.Type = ((Int32)CollectType.Character).ToString();

            visibleEvent.OnVisibleEvent.AddListener(delegate (Boolean visible)
            {
                if (!visible)
                {
                    return;
                }

                // Reloads the tree on every show, so it reflects the latest saved data.
                ReloadTreeData();
            });

            base.InitView();
            // The root starts collapsed after the base setup has run.
            rootTreeViewItem.Collapse();
        }

        public override void ReloadTreeData()
        {
            // Collapse happens at once, but Clear waits for the response, so the old children stay
            // until the new data arrives.
            rootTreeViewItem.CollapseAll();
            collectViewController.RequestTreeData(delegate (List<CollectTreeViewBean> collectTreeDatas)
            {
                rootTreeViewItem.Clear();
                BuildTreeViewItem(collectTreeDatas);
            });
        }

        public override void BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {
            foreach (CollectTreeViewBean treeViewBean in treeViewBeans)
            {
                // Only the bean named after BGPanel's integer value fills this tree.
                if (treeViewBean.Name == ((Int32)CollectType.BGPanel).ToString())
                {
                    var treeData = treeViewBean.Data;
                    if (!String.IsNullOrEmpty(treeData))
                    {
                        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(treeData);
                        // Unlike the option dialog, this tree is not expanded after it is built.
                        CreateMenuItem(rootTreeViewItem, menuBeans);

                    }
                    // Removing before Add keeps Dictionary.Add from throwing when the tree is
                    // reloaded, because the map is not cleared between loads.
                    if (dictTreeData.ContainsKey(rootTreeViewItem))
                    {
                        dictTreeData.Remove(rootTreeViewItem);
                    }
                    dictTreeData.Add(rootTreeViewItem, treeViewBean);
                }
            }
        }
    }
}
