/*
 * Builds and runs the action-category tree in the right panel: a fixed "常用" group with five
 * posture entries, a "自定义动作" entry, and a "收藏" favourites root that holds user folders. Start
 * locates the TreeView, hooks its callbacks and appends the fixed nodes. InitView then makes the
 * favourites root editable and binds the right-click menu's new, rename and delete actions, and
 * BuildTreeViewItem fills the favourites from stored JSON. Left or right clicks move a single
 * highlight tracked by mCurSelectedItemId. A left click loads a preset list chosen by label and
 * character type, and BuildMenuJson turns the tree back into MenuBean objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MVCS;
namespace SuperTreeView
{
    /// <summary>
    /// Uses the inherited controller, mTreeView, mCurSelectedItemId and firstChildView members and
    /// the tree callbacks of DemoScene2Script, and overrides Start and OnItemCustomEvent.
    /// </summary>
    public class ActionView : DemoScene2Script
    {
        private CollectViewController collectViewController;
        /// <summary>
        /// Root node of the favourites folder; Start creates it and InitView reuses it when it is
        /// already set.
        /// </summary>
        private TreeViewItem collectTreeViewItem;

        /// <summary>
        /// Right-click menu whose NewEvent, RenameEvent and DeleteEvent delegates are assigned in
        /// InitView; RightSelectItemTextName opens it.
        /// </summary>
        [SerializeField]
        private CollectRightClickView rightClickView;
        //左击的节点
        private TreeViewItem leftClickTreeViewItem;
        //右击的节点
        private TreeViewItem rightClickTreeViewItem;


        public CollectViewController CollectViewController
        {
            get { return collectViewController; }
            set { collectViewController = value; }
        }




        /// <summary>
        /// Builds the fixed tree only; the favourites root is left without edit flags until
        /// InitView runs.
        /// </summary>
        protected override void Start()
        {
            ResManager mResManager = ResManager.Instance;

            // The path is fixed under the right panel canvas. If any segment is renamed, Find
            // returns null and the GetComponent call on it throws.
            mTreeView = controller.view.rightPanelCanvas.transform.Find("ActionItem/Background/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView").GetComponent<TreeView>();
            // Routes the tree's events to the inherited handlers; of these, this class overrides
            // only OnItemCustomEvent.
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent;
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;


            // This is the TreeView's own InitView, not this class's InitView below, which must be
            // called separately to enable the favourites menu.
            mTreeView.InitView();

            // The labels set here are the exact strings SelectItemTextName switches on, so a label
            // changed here without changing that switch no longer loads anything when clicked.
            TreeViewItem treeViewItem_1 = mTreeView.AppendItem("ItemPrefab1");
            treeViewItem_1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "常用");

            TreeViewItem treeViewItem_1_1 = treeViewItem_1.ChildTree.AppendItem("ItemPrefab1");
            treeViewItem_1_1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "走姿");

            TreeViewItem treeViewItem_1_2 = treeViewItem_1.ChildTree.AppendItem("ItemPrefab1");
            treeViewItem_1_2.GetComponent<ItemScript2>().SetItemInfo("Favorite", "跑姿");

            TreeViewItem treeViewItem_1_3 = treeViewItem_1.ChildTree.AppendItem("ItemPrefab1");
            treeViewItem_1_3.GetComponent<ItemScript2>().SetItemInfo("Favorite", "坐姿");

            // Children appear in the order of the AppendItem calls, not the variable suffixes, so
            // "坐姿" comes before "站姿" and "躺姿".
            TreeViewItem treeViewItem_1_5 = treeViewItem_1.ChildTree.AppendItem("ItemPrefab1");
            treeViewItem_1_5.GetComponent<ItemScript2>().SetItemInfo("Favorite", "站姿");

            TreeViewItem treeViewItem_1_4 = treeViewItem_1.ChildTree.AppendItem("ItemPrefab1");
            treeViewItem_1_4.GetComponent<ItemScript2>().SetItemInfo("Favorite", "躺姿");

            // Keeps the "常用" node in the inherited firstChildView field.
            firstChildView = treeViewItem_1;
            TreeViewItem treeViewItem_2 = mTreeView.AppendItem("ItemPrefab1");
            // Clicking this node opens the custom-action popup instead of loading a preset list.
            treeViewItem_2.GetComponent<ItemScript2>().SetItemInfo("Favorite", "自定义动作");

            // Appends a favourites root without the edit flags; InitView reuses it and sets them.
            collectTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            collectTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "收藏");

        }

        /// <summary>
        /// Makes the favourites root editable and binds the right-click menu actions. Calling it
        /// twice reuses the root and rebinds the handlers.
        /// </summary>
        public void InitView()
        {
            // Covers a call that comes before Start has created the root.
            if (collectTreeViewItem == null)
            {
                collectTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            }
            collectTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "收藏");
            // IsEdit lets a right click on the root open the menu. IsRename and IsDelete set to
            // false are the flags passed to the menu's Show for the root itself.
            collectTreeViewItem.IsEdit = true;
            collectTreeViewItem.IsRename = false;
            collectTreeViewItem.IsDelete = false;

            // New: adds a child under the right-clicked node and opens its input field at once, so
            // the user types the real name.
            rightClickView.NewEvent = () =>
            {
                // Each menu action works on the node last recorded by RightSelectItemTextName and
                // does nothing if none has been recorded.
                if (rightClickTreeViewItem != null)
                {
                    rightClickTreeViewItem.ExpandAll(false);
                    // Placeholder label shown until the user finishes editing.
                    String newName = "未命名";
                    String parentId = rightClickTreeViewItem.Id;
                    // The new Id is the parent Id, a dash, and the parent GameObject's transform
                    // child count, which counts every child transform of the item prefab and not
                    // only tree children. For example, parent Id "4" with 3 child transforms gives
                    // "4-3".
                    String newId = string.Format("{0}-{1}", parentId, rightClickTreeViewItem.transform.childCount);
                    // CreateTreeViewItem attaches the onEndEdit listener that writes the typed
                    // text back and hides the field again.
                    TreeViewItem newItem = CreateTreeViewItem(rightClickTreeViewItem, newId, parentId, newName);

                    InputField inputField = newItem.transform.Find("InputField").GetComponent<InputField>();
                    inputField.gameObject.Show();
                    inputField.ActivateInputField();
                    // The mask stays on until editing ends; the onEndEdit listener clears it 0.3
                    // seconds later.
                    PublicAttribute.SetMask = true;

                }


            };

            // Rename reuses the node's input field. The typed text is written back by the
            // onEndEdit listener that CreateTreeViewItem attached to the node.
            rightClickView.RenameEvent = () =>
            {
                if (rightClickTreeViewItem != null)
                {
                    InputField inputField = rightClickTreeViewItem.transform.Find("InputField").GetComponent<InputField>();
                    inputField.gameObject.Show();
                    inputField.ActivateInputField();
                    PublicAttribute.SetMask = true;
                }


            };

            rightClickView.DeleteEvent = () =>
            {
                if (rightClickTreeViewItem != null)
                {
                    // Removes the right-clicked node through its parent's child tree.
                    rightClickTreeViewItem.ParentTreeItem.ChildTree.DeleteItem(rightClickTreeViewItem);
                }


            };
        }


        /// <summary>
        /// Adds stored favourite folders under collectTreeViewItem, which Start or InitView must
        /// already have set, since CreateTreeViewItem dereferences it. Existing children are kept,
        /// so a second call with the same data adds the folders again.
        /// </summary>
        public void BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {
            foreach (CollectTreeViewBean treeViewBean in treeViewBeans)
            {
                String json = treeViewBean.Data;
                // Entries without data are skipped before parsing.
                if (String.IsNullOrEmpty(json))
                {
                    continue;
                }

                // Every non-empty entry is parsed, even one that the name check below then
                // ignores.
                List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(json);
                // Only an entry whose Name is the decimal text of CollectType.Action's integer
                // value is added to the favourites.
                if (treeViewBean.Name == ((int)CollectType.Action).ToString())
                {
                    CreateMenuItem(collectTreeViewItem, menuBeans);
                }
            }

        }


        /// <summary>
        /// Left and right clicks share the same highlight rules: clicking the selected node again
        /// keeps the highlight (a right click still opens the menu) unless its label is "常用",
        /// which is let through so the common list reloads.
        /// </summary>
        protected override void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param)
        {
            // Left click: moves the highlight to the clicked node, then loads its content through
            // SelectItemTextName.
            if (customEvent == CustomEvent.ItemTextClicked)
            {
                ItemScript2 itemScript = item.GetComponent<ItemScript2>();

                // An id of 0 means no node is highlighted, so the first click skips the restore
                // step.
                if (mCurSelectedItemId > 0)
                {
                    // For example, with "走姿" selected, clicking it again returns here and nothing
                    // reloads. With "常用" selected, the click falls through, un-highlights and
                    // re-highlights the same node, and reloads its list.
                    if (item.ItemId == mCurSelectedItemId && item.transform.Find("Icon/Text").GetComponent<Text>().text != "常用")
                    {
                        return;
                    }
                    //还原之前选中的文字高亮
                    TreeViewItem lastSelectdItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                    // A null lookup skips the colour restore; the id is still cleared below.
                    if (lastSelectdItem != null)
                    {
                        lastSelectdItem.GetComponent<ItemScript2>().IsSelected = false;
                        lastSelectdItem.GetComponent<ItemScript2>().mLabelText.color = Color.white;
                    }

                    mCurSelectedItemId = 0;
                }

                // Selected labels are black and unselected ones white; the right-click branch uses
                // the same colours.
                itemScript.IsSelected = true;
                itemScript.mLabelText.color = Color.black;
                mCurSelectedItemId = item.ItemId;
                SelectItemTextName(item);

            }
            else if (customEvent == CustomEvent.ItemRightClicked)
            {
                // Right click follows the same highlight rules but ends in
                // RightSelectItemTextName, so it never loads a preset list.
                ItemScript2 itemScript = item.GetComponent<ItemScript2>();

                if (mCurSelectedItemId > 0)
                {
                    if (item.ItemId == mCurSelectedItemId && item.transform.Find("Icon/Text").GetComponent<Text>().text != "常用")
                    {
                        // Right-clicking the already selected node still records it and opens the
                        // menu, but leaves the highlight as it is.
                        RightSelectItemTextName(item);
                        return;
                    }
                    //还原之前选中的文字高亮
                    TreeViewItem lastSelectdItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                    if (lastSelectdItem != null)
                    {
                        lastSelectdItem.GetComponent<ItemScript2>().IsSelected = false;
                        lastSelectdItem.GetComponent<ItemScript2>().mLabelText.color = Color.white;
                    }

                    mCurSelectedItemId = 0;
                }

                itemScript.IsSelected = true;
                itemScript.mLabelText.color = Color.black;
                mCurSelectedItemId = item.ItemId;
                RightSelectItemTextName(item);


            }


        }


        private void RightSelectItemTextName(TreeViewItem item)
        {
            // Recorded for every right click, whether or not the node is editable.
            rightClickTreeViewItem = item;
            if (item != null && item.IsEdit == true)
            {
                // Only nodes with IsEdit set open the menu. Nodes built by CreateTreeViewItem
                // default IsRename and IsDelete to true, while InitView sets both to false on the
                // favourites root.
                rightClickView.Show(item.IsRename, item.IsDelete);
            }



        }

        private void SelectItemTextName(TreeViewItem item)
        {
            // Dispatch is by label text, not by Id, so a user folder named like one of these
            // labels triggers the same action.
            string name = item.transform.Find("Icon/Text").GetComponent<Text>().text;

            if (!string.IsNullOrEmpty(name))
            {
                // Labels with no case below, such as "收藏" and user folders, do nothing.
                switch (name)
                {
                    case "常用":
                        {
                            // Unity's null check: when there is no current character, each posture
                            // case falls back to the man's preset in its else branch.
                            if (controller.allItemControl.CharacterType)
                            {
                                // Each posture case maps the character type to a preset name by
                                // prefix plus the posture label. The prefixes do not follow the
                                // enum names; for example, Boy uses "少年", YoungMan "男孩" and
                                // OldWoman "老人女". Thus a Girl with "坐姿" loads "少女坐姿". A type not
                                // listed here loads nothing, so a new type needs an entry in all
                                // six cases.
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.MAN)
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
                                // Fallback when there is no current character.
                                controller.rightPanel.ActionAllocate("男常用");
                            }
                            break;
                        }
                    // Same type-to-prefix mapping as "常用", with the "走姿" suffix.
                    case "走姿":
                        {
                            if (controller.allItemControl.CharacterType)
                            {
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.MAN)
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
                                controller.rightPanel.ActionAllocate("男走姿");
                            }


                            break;
                        }
                    // Same type-to-prefix mapping as "常用", with the "跑姿" suffix.
                    case "跑姿":
                        {
                            if (controller.allItemControl.CharacterType)
                            {
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.MAN)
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
                                controller.rightPanel.ActionAllocate("男跑姿");
                            }


                            break;
                        }
                    // Same type-to-prefix mapping as "常用", with the "坐姿" suffix.
                    case "坐姿":
                        {
                            if (controller.allItemControl.CharacterType)
                            {
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.MAN)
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
                                controller.rightPanel.ActionAllocate("男坐姿");
                            }


                            break;
                        }
                    // Same type-to-prefix mapping as "常用", with the "站姿" suffix.
                    case "站姿":
                        {
                            if (controller.allItemControl.CharacterType)
                            {
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.MAN)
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
                                controller.rightPanel.ActionAllocate("男站姿");
                            }


                            break;
                        }
                    // Same type-to-prefix mapping as "常用", with the "躺姿" suffix.
                    case "躺姿":
                        {
                            if (controller.allItemControl.CharacterType)
                            {
                                if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.MAN)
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
                                controller.rightPanel.ActionAllocate("男躺姿");
                            }


                            break;
                        }
                    case "自定义动作":
                        {
                            // Opens the custom-action popup instead of asking the right panel for
                            // a preset list; the character type plays no part here.
                            controller.view.popupWindow.CustomAction();

                            break;
                        }
                }


            }
        }


        /// <summary>
        /// Depth-first: each bean becomes a node under parentTreeView, and its Subs are added under
        /// that node before the next sibling. A null or empty list ends the recursion.
        /// </summary>
        private void CreateMenuItem(TreeViewItem parentTreeView, List<MenuBean> menuBeans)
        {
            if (menuBeans != null && menuBeans.Count > 0)
            {
                foreach (MenuBean menuBean in menuBeans)
                {
                    // Id, Pid and Name are taken from the bean as stored, and the node gets the
                    // default rename, delete and edit flags.
                    TreeViewItem newItem = CreateTreeViewItem(parentTreeView, menuBean.Id, menuBean.Pid, menuBean.Name);
                    CreateMenuItem(newItem, menuBean.Subs);
                }
            }
        }

        /// <summary>
        /// Appends a prefab node under parentTreeView's child tree and sets its label, Id, Pid,
        /// Name and menu flags. The defaults allow rename, delete and the menu, as user folders
        /// need.
        /// </summary>
        private TreeViewItem CreateTreeViewItem(TreeViewItem parentTreeView, String id, String pid, String name, bool isRename = true,
     bool isDelete = true, bool isEdit = true)
        {
            TreeViewItem viewItem = parentTreeView.ChildTree.AppendItem("ItemPrefab1");
            ItemScript2 itemData = viewItem.GetComponent<ItemScript2>();
            itemData.SetItemInfo("Favorite", name);
            viewItem.Id = id;
            viewItem.Pid = pid;
            viewItem.Name = name;
            viewItem.IsRename = isRename;
            viewItem.IsDelete = isDelete;
            viewItem.IsEdit = isEdit;
           
            // Every node made here must have an "InputField" child, or this lookup throws.
            InputField inputFiled = viewItem.transform.Find("InputField").GetComponent<InputField>();
            // Clearing first leaves exactly one listener on this field: the one added below.
            inputFiled.onEndEdit.RemoveAllListeners();
            // The listener captures this node, so later renames through RenameEvent also update
            // its label and Name. Id and Pid stay unchanged.
            inputFiled.onEndEdit.AddListener((res) =>
            {
                itemData.SetItemInfo("Favorite", res);
                viewItem.Name = res;

                // Releases the mask 0.3 seconds after editing ends rather than at once.
                ToolsCommon.DelayedTime(0.3f, () =>
                {
                    PublicAttribute.SetMask = false;
                });
                // Hides the field again; NewEvent and RenameEvent are what show it.
                inputFiled.gameObject.Hide();

            });
            return viewItem;
        }


        /// <summary>
        /// Reverses CreateMenuItem: walks the node's child tree depth-first and appends one
        /// MenuBean per child to menuBeans, with Name, Id and Pid copied from the node. Name holds
        /// the last edited text, since the onEndEdit listener updates it.
        /// </summary>
        private void BuildMenuJson(TreeViewItem treeViewItem, List<MenuBean> menuBeans)
        {
            // A node without children adds nothing, so a leaf keeps the empty Subs list its parent
            // made for it rather than null.
            if (!treeViewItem.ChildTree.IsEmpty)
            {
                foreach (TreeViewItem viewItem in treeViewItem.ChildTree.ChildTreeViewList)
                {

                    Debug.LogError(" -------- " + viewItem.name + "  " + treeViewItem.Name);
                    MenuBean childMenuBean = new MenuBean();
                    childMenuBean.Name = viewItem.Name;
                    childMenuBean.Id = viewItem.Id;
                    childMenuBean.Pid = viewItem.Pid;
                    childMenuBean.Subs = new List<MenuBean>();
                    // Children are filled in before the bean is appended, so each bean is complete
                    // when added.
                    BuildMenuJson(viewItem, childMenuBean.Subs);
                    menuBeans.Add(childMenuBean);
                }
            }



        }



    }
}
