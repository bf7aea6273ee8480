/*
 * Builds the action panel's tree and turns node clicks into action requests. Start creates fixed
 * category nodes: "常用" with five posture children, and "自定义动作". InitView adds a collection root
 * whose children come from the server and are rebuilt each time the panel becomes visible. A click
 * on a category combines its label with the current character type into a key for
 * controller.rightPanel.ActionAllocate. A click on the collection root or an editable node loads
 * collected actions instead. InitView appends through mTreeView, which Start looks up here, so
 * Start has to run first.
 */
using System.Collections.Generic;
using LitJson;
using SuperTreeView;
using UnityEngine;
using UnityEngine.UI;

namespace SuperTreeView
{
    #region

    /// <summary>
    /// Action-specific tree on top of BaseCollectTreeView. It adds the fixed posture categories and
    /// the label-to-key dispatch, and binds the inherited collection root and dictTreeData to
    /// CollectType.Action.
    /// </summary>
    public class ActionTreeView : BaseCollectTreeView
    {
        #region Attribute

        /// <summary>
        /// The "常用" top-level node created in Start. It stays null until Start has run.
        /// </summary>
        private TreeViewItem actionTreeItem;

        /// <summary>
        /// Read-only access to the "常用" node, so other code can reach the category branch without
        /// searching the tree.
        /// </summary>
        public TreeViewItem ActionTreeItem
        {
            get { return actionTreeItem; }
        }

        #endregion

        #region SystemMethod

        /// <summary>
        /// Finds the TreeView component, wires its callbacks, initialises it, then appends the
        /// fixed nodes in display order.
        /// </summary>
        protected override void Start()
        {
            var resManager = ResManager.Instance;
            // Resolved by a fixed hierarchy path under the right panel canvas. If any segment is
            // renamed, Find returns null and GetComponent throws a NullReferenceException, which
            // stops the rest of Start.
            mTreeView = controller.view.rightPanelCanvas.transform.Find("ActionItem/Background/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView").GetComponent<TreeView>();
            // The handlers are attached before InitView and before any AppendItem call below, so
            // every item appended afterwards is created with them in place.
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent;
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;
            mTreeView.InitView();

            // First top-level node. Its label text "常用" is what SelectItemTextName matches on, so
            // changing this string changes the dispatch.
            actionTreeItem = mTreeView.AppendItem("ItemPrefab1");
            actionTreeItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "常用");

            // Five children follow under "常用". Each label matches one branch of SelectItemTextName
            // and becomes the suffix of the allocation key.
            var childTreeViewItem1 = actionTreeItem.ChildTree.AppendItem("ItemPrefab1");
            childTreeViewItem1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "走姿");

            var childTreeViewItem2 = actionTreeItem.ChildTree.AppendItem("ItemPrefab1");
            childTreeViewItem2.GetComponent<ItemScript2>().SetItemInfo("Favorite", "跑姿");

            var childTreeViewItem3 = actionTreeItem.ChildTree.AppendItem("ItemPrefab1");
            childTreeViewItem3.GetComponent<ItemScript2>().SetItemInfo("Favorite", "坐姿");

            var childTreeViewItem4 = actionTreeItem.ChildTree.AppendItem("ItemPrefab1");
            childTreeViewItem4.GetComponent<ItemScript2>().SetItemInfo("Favorite", "站姿");

            var childTreeViewItem5 = actionTreeItem.ChildTree.AppendItem("ItemPrefab1");
            childTreeViewItem5.GetComponent<ItemScript2>().SetItemInfo("Favorite", "躺姿");

            // Stores the "常用" node in the inherited firstChildView field as well as in
            // actionTreeItem.
            firstChildView = actionTreeItem;

            // Second fixed top-level node, with no children. Selecting it opens the custom-action
            // popup instead of allocating an action.
            var customActionTreeItem = mTreeView.AppendItem("ItemPrefab1");
            customActionTreeItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "自定义动作");
        }

        /// <summary>
        /// The base OnItemCustomEvent calls this for every custom event before it checks IsEnable.
        /// A disabled item therefore clears the right panel's actions through RecycleAction, and
        /// nothing else happens for that event.
        /// </summary>
        protected override void OnItemIsEnable(bool isEnable)
        {
            if (!isEnable)
            {
                controller.rightPanel.RecycleAction();
            }
        }

        /// <summary>
        /// Dispatch for a selected node, in two independent parts. First the label picks an
        /// allocation key or the popup. Then the root or editable check may load collected data.
        /// Both parts can fire for the same click: a user-created node renamed to "走姿" under the
        /// collection root is editable, so it allocates and also loads its collection.
        /// </summary>
        protected override void SelectItemTextName(TreeViewItem item)
        {
            // The label is read from the node's "Icon/Text" child, not from item.Name. A node
            // without that child throws here, before any dispatch happens.
            var text = item.transform.Find("Icon/Text").GetComponent<Text>().text;

            // An empty label skips the whole label dispatch, but the collection check below still
            // runs.
            if (!string.IsNullOrEmpty(text))
            {
                if (text == "常用")
                {
                    // Unity's bool conversion on a component is false when it is missing or
                    // destroyed. In that case the else branch falls back to the Man key.
                    if (controller.allItemControl.CharacterType)
                    {
                        // The key is the character-type prefix followed by "常用". For example,
                        // Woman gives "女常用" and Baby gives "婴儿常用". A character type outside these
                        // eleven cases sends no request.
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.ActionAllocate("男常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.ActionAllocate("女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.ActionAllocate("少年常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.ActionAllocate("少女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.ActionAllocate("男孩常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.ActionAllocate("女孩常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.ActionAllocate("老人常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.ActionAllocate("老人女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.ActionAllocate("男二常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.ActionAllocate("女二常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.ActionAllocate("婴儿常用");
                        }
                    }
                    else
                    {
                        // Used when no CharacterType component is set: the same key as the Man
                        // case.
                        controller.rightPanel.ActionAllocate("男常用");
                    }
                }
                else if (text == "走姿")
                {
                    // Same prefix table as "常用", with suffix "走姿". For example, OldWoman gives
                    // "老人女走姿".
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.ActionAllocate("男走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.ActionAllocate("女走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.ActionAllocate("少年走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.ActionAllocate("少女走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.ActionAllocate("男孩走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.ActionAllocate("女孩走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.ActionAllocate("老人走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.ActionAllocate("老人女走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.ActionAllocate("男二走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.ActionAllocate("女二走姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.ActionAllocate("婴儿走姿");
                        }
                    }
                    else
                    {
                        // With no CharacterType, walking falls back to "男走姿".
                        controller.rightPanel.ActionAllocate("男走姿");
                    }
                }
                else if (text == "跑姿")
                {
                    // Same prefix table with suffix "跑姿". For example, Girl gives "少女跑姿".
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.ActionAllocate("男跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.ActionAllocate("女跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.ActionAllocate("少年跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.ActionAllocate("少女跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.ActionAllocate("男孩跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.ActionAllocate("女孩跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.ActionAllocate("老人跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.ActionAllocate("老人女跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.ActionAllocate("男二跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.ActionAllocate("女二跑姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.ActionAllocate("婴儿跑姿");
                        }
                    }
                    else
                    {
                        // Fallback to the Man running key when no character type is set.
                        controller.rightPanel.ActionAllocate("男跑姿");
                    }
                }
                else if (text == "坐姿")
                {
                    // Same prefix table with suffix "坐姿". For example, NewMan gives "男二坐姿".
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.ActionAllocate("男坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.ActionAllocate("女坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.ActionAllocate("少年坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.ActionAllocate("少女坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.ActionAllocate("男孩坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.ActionAllocate("女孩坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.ActionAllocate("老人坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.ActionAllocate("老人女坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.ActionAllocate("男二坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.ActionAllocate("女二坐姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.ActionAllocate("婴儿坐姿");
                        }
                    }
                    else
                    {
                        // Fallback to the Man sitting key when no character type is set.
                        controller.rightPanel.ActionAllocate("男坐姿");
                    }
                }
                else if (text == "站姿")
                {
                    // Same prefix table with suffix "站姿". For example, YoungWoman gives "女孩站姿".
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.ActionAllocate("男站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.ActionAllocate("女站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.ActionAllocate("少年站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.ActionAllocate("少女站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.ActionAllocate("男孩站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.ActionAllocate("女孩站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.ActionAllocate("老人站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.ActionAllocate("老人女站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.ActionAllocate("男二站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.ActionAllocate("女二站姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.ActionAllocate("婴儿站姿");
                        }
                    }
                    else
                    {
                        // Fallback to the Man standing key when no character type is set.
                        controller.rightPanel.ActionAllocate("男站姿");
                    }
                }
                else if (text == "躺姿")
                {
                    // Same prefix table with suffix "躺姿". For example, Boy gives "少年躺姿".
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.ActionAllocate("男躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.ActionAllocate("女躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.ActionAllocate("少年躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.ActionAllocate("少女躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.ActionAllocate("男孩躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.ActionAllocate("女孩躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.ActionAllocate("老人躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.ActionAllocate("老人女躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.ActionAllocate("男二躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.ActionAllocate("女二躺姿");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.ActionAllocate("婴儿躺姿");
                        }
                    }
                    else
                    {
                        // Fallback to the Man lying key when no character type is set.
                        controller.rightPanel.ActionAllocate("男躺姿");
                    }
                }
                else if (text == "自定义动作")
                {
                    // The custom-action entry does not call ActionAllocate. It only opens the
                    // popup window.
                    controller.view.popupWindow.CustomAction();
                }
            }

            // Runs whatever the label matched. The collection root loads every collected action of
            // this type. Other editable nodes load only the entries filed under their own Id.
            if (item == rootTreeViewItem)
            {
                // The global:: qualifier is needed because the inherited property named
                // CollectViewController hides the type name inside this class. This path uses the
                // static shareInstance, not the injected collectViewController field.
                global::CollectViewController.shareInstance.LoadCollectDataWithType(CollectType.Action, (responce) =>
                {
                    var datas = CollectBeanTools.ParseCollectBean(responce);
                    // The parsed beans replace what the right panel shows. This happens
                    // asynchronously, whenever the response arrives.
                    controller.rightPanel.LoadCollectWithAction(datas);
                });
            }
            else if (item.IsEdit)
            {
                var name = item.Name;
                var id = item.Id;
                // Queries by the clicked node's Id with an empty second argument. The Id is the
                // server-side menu id, or the "pid-timestamp" string given to nodes created from
                // the right-click menu.
                global::CollectViewController.shareInstance.LoadCollectData(CollectType.Action, string.Empty, id, (responce) =>
                {
                    var datas = CollectBeanTools.ParseCollectBean(responce);
                    controller.rightPanel.LoadCollectWithAction(datas);
                });
            }
        }

        #endregion

        #region

        /// <summary>
        /// Creates the collection root "收藏" and hooks reloading to visibility, then lets the base
        /// class wire the right-click handlers.
        /// </summary>
        public override void InitView()
        {
            rootTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            rootTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "收藏");
            // Pid "-1" marks a node with no parent menu. Id and Type both hold the numeric value
            // of CollectType.Action as a string, and every descendant copies Type from its parent
            // in CreateTreeViewItem.
            rootTreeViewItem.Pid = "-1";
            rootTreeViewItem.Id = ((int)CollectType.Action).ToString();
            // IsEdit true makes right-click open the menu, but IsRename and IsDelete false
            // restrict it. The root can be a parent for new folders but cannot itself be renamed
            // or removed.
            rootTreeViewItem.IsEdit = true;
            rootTreeViewItem.IsRename = false;
            rootTreeViewItem.IsDelete = false;
            rootTreeViewItem.Type = ((int)CollectType.Action).ToString();

            // Reloads on every show and ignores hide, so tree contents refresh each time the panel
            // opens rather than once.
            visibleEvent.OnVisibleEvent.AddListener((visible) =>
            {
                if (!visible)
                {
                    return;
                }
                // Each show triggers a fresh server request.
                ReloadTreeData();
            });

            // Called last, once rootTreeViewItem exists, because the base class's New handler
            // builds children under whichever node was right-clicked, including this root.
            base.InitView();
        }

        /// <summary>
        /// Collapses the root immediately. The old children stay in place until the request
        /// returns, and only then are they cleared and rebuilt, so the tree never sits empty while
        /// waiting.
        /// </summary>
        public override void ReloadTreeData()
        {
            rootTreeViewItem.CollapseAll(false);

            collectViewController.RequestTreeData((collectTreeDatas) =>
            {
                rootTreeViewItem.Clear();
                BuildTreeViewItem(collectTreeDatas);
            });
        }

        /// <summary>
        /// Scans all returned trees for the one whose Name is the numeric value of
        /// CollectType.Action, then builds its menu JSON under the root. If several beans match,
        /// each adds its nodes, and the last one ends up in dictTreeData.
        /// </summary>
        public override void BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {
            foreach (var collectTreeViewBean in treeViewBeans)
            {
                if (collectTreeViewBean.Name == ((int)CollectType.Action).ToString())
                {
                    var data = collectTreeViewBean.Data;
                    // Empty Data leaves the root childless, but the bean is still recorded below
                    // so later saves have a record Id to update.
                    if (!string.IsNullOrEmpty(data))
                    {
                        var menus = MenuBeanTools.ParseFromJson(data);
                        CreateMenuItem(rootTreeViewItem, menus);
                    }

                    // Remove is needed before Add, because Dictionary.Add throws on a key that
                    // already exists, and each reload reuses the same root node.
                    if (dictTreeData.ContainsKey(rootTreeViewItem))
                    {
                        dictTreeData.Remove(rootTreeViewItem);
                    }
                    dictTreeData.Add(rootTreeViewItem, collectTreeViewBean);
                }
            }
        }

        #endregion
    }

    #endregion
}
