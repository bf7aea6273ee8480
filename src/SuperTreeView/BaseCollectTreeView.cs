/*
 * Shared logic for collection trees: single-selection highlighting, a right-click menu for new,
 * rename and delete, building nodes from nested MenuBean lists, and saving the whole tree back as
 * menu JSON. Subclasses create rootTreeViewItem, fill dictTreeData in BuildTreeViewItem, and
 * override SelectItemTextName and OnItemIsEnable. Every finished name edit and every delete calls
 * BuildMenuData, which serialises from rootTreeViewItem down. It uploads only when dictTreeData
 * holds a server record for that root.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace SuperTreeView
{
    #region

    /// <summary>
    /// Base class for collection tree panels. It tracks the selected node through the inherited
    /// mCurSelectedItemId, where 0 means nothing is selected.
    /// </summary>
    public class BaseCollectTreeView : DemoScene2Script
    {
        #region Attribute

        /// <summary>
        /// Menu shown on right-click. InitView assigns its New, Rename and Delete callbacks.
        /// </summary>
        [SerializeField] protected CollectRightClickView rightClickView;
        /// <summary>
        /// Raises visibility changes. Subclasses listen to it in their InitView.
        /// </summary>
        [SerializeField] protected VisibleEvent visibleEvent;

        protected TreeViewItem rootTreeViewItem;
        /// <summary>
        /// The node the menu actions apply to. It is overwritten on every right-click, even for
        /// nodes whose menu is not shown.
        /// </summary>
        protected TreeViewItem rightClickTreeViewItem;

        protected CollectViewController collectViewController;

        /// <summary>
        /// Maps the collection root to the server record it was loaded from. BuildMenuData takes
        /// that record's Id for uploads.
        /// </summary>
        protected Dictionary<TreeViewItem, CollectTreeViewBean> dictTreeData = new Dictionary<TreeViewItem, CollectTreeViewBean>();

        public CollectViewController CollectViewController
        {
            set { collectViewController = value; }
            get
            {
                return collectViewController;
            }
        }

        /// <summary>
        /// True when the tree's GameObject is itself active. A parent being inactive is not
        /// considered.
        /// </summary>
        public bool Visible { get { return mTreeView.gameObject.activeSelf; } }

        #endregion

        #region SystemMethod

        /// <summary>
        /// On selection, the previous node is unhighlighted and the new one is highlighted and
        /// dispatched. Clicking the already selected node returns early, so its data is not
        /// reloaded; ReloadItemData exists for that case.
        /// </summary>
        protected override void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param = null)
        {
            // The enable state is reported first and for every event type, so a disabled node
            // still notifies the subclass before being ignored.
            OnItemIsEnable(item.IsEnable);
            if (!item.IsEnable)
            {
                return;
            }

            if (customEvent == CustomEvent.NodeSelected)
            {
                var itemScript2 = item.GetComponent<ItemScript2>();

                if (mCurSelectedItemId > 0)
                {
                    if (item.ItemId == mCurSelectedItemId)
                    {
                        return;
                    }
                    else
                    {
                        // The previous item may already be gone, for example after a tree rebuild.
                        // A null lookup only skips the colour reset, and the id is still cleared.
                        var lastSelectedItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                        if (lastSelectedItem != null)
                        {
                            lastSelectedItem.GetComponent<ItemScript2>().IsSelected = false;
                            lastSelectedItem.GetComponent<ItemScript2>().mLabelText.color = Color.white;
                        }

                        mCurSelectedItemId = 0;
                    }
                }

                // The selected node gets black text and unselected ones white. CreateTreeViewItem
                // and the rename handler reproduce the same pairing.
                itemScript2.IsSelected = true;
                itemScript2.mLabelText.color = Color.black;
                mCurSelectedItemId = item.ItemId;
                SelectItemTextName(item);
            }
            else if (customEvent == CustomEvent.ItemRightClicked)
            {
                RightSelectItemTextName(item);
            }
        }

        /// <summary>
        /// Opens the menu only for editable nodes, passing which of rename and delete to enable.
        /// </summary>
        protected virtual void RightSelectItemTextName(TreeViewItem item)
        {
            rightClickTreeViewItem = item;
            if (item != null && item.IsEdit)
            {
                rightClickView.Show(item.IsRename, item.IsDelete);
            }
        }

        protected virtual void SelectItemTextName(TreeViewItem item)
        {
        }

        /// <summary>
        /// Sets up the right-click menu actions. Each acts on rightClickTreeViewItem and does
        /// nothing when it is null.
        /// </summary>
        public virtual void InitView()
        {
            rightClickView.NewEvent = () =>
            {
                if (rightClickTreeViewItem != null)
                {
                    var name = "未命名";
                    var pid = rightClickTreeViewItem.Id;
                    rightClickTreeViewItem.Collapse(false);
                    // The new child starts with an empty Id and is named "未命名". It is not uploaded
                    // until its input field finishes editing, which triggers BuildMenuData.
                    var treeViewItem = CreateTreeViewItem(rightClickTreeViewItem, string.Empty, pid, name);
                    rightClickTreeViewItem.Expand(false);

                    var timeStamp = TimeStamp.GetTimeStame();
                    // The Id is the parent's Id and a timestamp joined by "-". For example, parent
                    // "3" with stamp 12345 gives "3-12345".
                    var menuId = string.Format("{0}-{1}", pid, timeStamp);
                    treeViewItem.Id = menuId;

                    var inputField = treeViewItem.transform.Find("InputField").GetComponent<InputField>();
                    inputField.gameObject.Show();
                    inputField.ActivateInputField();

                    // The mask stays on while the name is being edited. The end-edit handler
                    // clears it 0.3 seconds after editing finishes.
                    PublicAttribute.SetMask = true;
                }
            };

            rightClickView.RenameEvent = () =>
            {
                if (rightClickTreeViewItem != null)
                {
                    var inputField = rightClickTreeViewItem.transform.Find("InputField").GetComponent<InputField>();
                    inputField.gameObject.Show();
                    inputField.ActivateInputField();

                    PublicAttribute.SetMask = true;
                }
            };

            rightClickView.DeleteEvent = () =>
            {
                if (rightClickTreeViewItem != null)
                {
                    // Removes the node and its subtree from its parent, then re-uploads the whole
                    // tree right away.
                    rightClickTreeViewItem.ParentTreeItem.ChildTree.DeleteItem(rightClickTreeViewItem);
                    BuildMenuData();
                }
            };
        }

        /// <summary>
        /// Clears the highlight and the stored selection without dispatching anything, so the next
        /// click on any node, including the same one, is handled as a new selection.
        /// </summary>
        public void ResetCurrentItemID()
        {
            if (mCurSelectedItemId > 0)
            {
                var lastSelectedItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                if (lastSelectedItem != null)
                {
                    lastSelectedItem.GetComponent<ItemScript2>().IsSelected = false;
                    lastSelectedItem.GetComponent<ItemScript2>().mLabelText.color = Color.white;
                }

                mCurSelectedItemId = 0;
            }
        }

        public virtual void ReloadTreeData()
        {

        }

        /// <summary>
        /// Re-runs the subclass dispatch for the current selection. It does nothing if nothing is
        /// selected or the node no longer exists.
        /// </summary>
        public void ReloadItemData()
        {
            if (mCurSelectedItemId > 0)
            {
                var lastSelectedItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                if (lastSelectedItem != null)
                {
                    SelectItemTextName(lastSelectedItem);
                }
            }
        }

        protected virtual void OnItemIsEnable(bool isEnable)
        {

        }

        public virtual void BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {

        }

        /// <summary>
        /// Depth-first: each bean becomes a child of parentTreeView, and its Subs are built beneath
        /// it. A null or empty list ends that branch.
        /// </summary>
        protected void CreateMenuItem(TreeViewItem parentTreeView, List<MenuBean> menuBeans)
        {
            if (menuBeans == null || menuBeans.Count <= 0)
            {
                return;
            }

            foreach (var menuBean in menuBeans)
            {
                var treeData = CreateTreeViewItem(parentTreeView, menuBean.Id, menuBean.Pid, menuBean.Name);
                CreateMenuItem(treeData, menuBean.Subs);
            }
        }

        /// <summary>
        /// Appends one child node, copies the ids and flags onto it, inherits Type from the parent,
        /// and attaches the rename handler that saves the tree.
        /// </summary>
        protected TreeViewItem CreateTreeViewItem(TreeViewItem parentTreeView, string id, string pid, string name, bool isRename = true, bool isDelete = true, bool isEdit = true)
        {
            var viewItem = parentTreeView.ChildTree.AppendItem("ItemPrefab1");
            var itemData = viewItem.GetComponent<ItemScript2>();
            itemData.SetItemInfo("Favorite", name);
            itemData.IsSelected = false;
            itemData.mLabelText.color = Color.white;
            viewItem.Id = id;
            viewItem.Pid = pid;
            viewItem.Name = name;
            viewItem.IsRename = isRename;
            viewItem.IsDelete = isDelete;
            viewItem.IsEdit = isEdit;
            viewItem.Type = parentTreeView.Type;

            var inputFiled = viewItem.transform.Find("InputField").GetComponent<InputField>();
            // Clearing existing listeners first ensures that ending an edit runs only this node's
            // handler.
            inputFiled.onEndEdit.RemoveAllListeners();
            inputFiled.onEndEdit.AddListener((res) =>
            {
                // Blank input keeps the previous name, or "未命名" when the node never had one. For
                // example, "  " on a node named "A" leaves "A".
                res = res.Trim();
                if (string.IsNullOrEmpty(res))
                {
                    if (string.IsNullOrEmpty(viewItem.Name))
                    {
                        res = "未命名";
                    }
                    else
                    {
                        res = viewItem.Name;
                    }
                }
                itemData.mLabelText.text = res;
                // Colours are recomputed because the node may be the current selection, which must
                // keep black text after a rename.
                var isSelected = mCurSelectedItemId == viewItem.ItemId;
                itemData.IsSelected = isSelected;
                itemData.mLabelText.color = isSelected ? Color.black : Color.white;
                viewItem.Name = res;
                inputFiled.gameObject.Hide();

                ToolsCommon.DelayedTime(0.3f, () => { PublicAttribute.SetMask = false; });
                // Each finished edit uploads the whole tree, even when the name did not change.
                BuildMenuData();
            });

            return viewItem;
        }

        /// <summary>
        /// Serialises the full tree from the root into MenuBean JSON. It is sent only when
        /// dictTreeData holds the root's record, so before the first load no save happens.
        /// </summary>
        protected void BuildMenuData()
        {
            var menuBeans = new List<MenuBean>();
            BuildMenuJson(rootTreeViewItem, menuBeans);
            var menuString = MenuBeanTools.BuildJsonFromBean(menuBeans);

            if (dictTreeData.ContainsKey(rootTreeViewItem))
            {
                var id = dictTreeData[rootTreeViewItem].Id;
                collectViewController.UpdateCollectTreeData(id, menuString, (responceStr) =>
                {
                    var json = JsonMapper.ToObject(responceStr);
                    var status = int.Parse(json["status"].ToString());
                });
            }
        }

        /// <summary>
        /// Pre-order walk that mirrors the node hierarchy into beans. Leaf nodes get an empty Subs
        /// list, not null.
        /// </summary>
        protected void BuildMenuJson(TreeViewItem treeViewItem, List<MenuBean> menuBeans)
        {
            if (!treeViewItem.ChildTree.IsEmpty)
            {
                foreach (var childTreeViewItem in treeViewItem.ChildTree.ChildTreeViewList)
                {
                    var menuBean = new MenuBean();
                    menuBean.Name = childTreeViewItem.Name;
                    menuBean.Id = childTreeViewItem.Id;
                    menuBean.Pid = childTreeViewItem.Pid;
                    menuBean.Subs = new List<MenuBean>();
                    BuildMenuJson(childTreeViewItem, menuBean.Subs);
                    menuBeans.Add(menuBean);
                }
            }
        }

        #endregion
    }

    #endregion
}
