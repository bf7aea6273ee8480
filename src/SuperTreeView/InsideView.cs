/*
 * Builds a two-level tree of labeled items inside the right-panel canvas and keeps one highlighted
 * item among them. Start finds the TreeView by a fixed hierarchy path, wires its callbacks, then
 * appends two roots and their children from ItemPrefab1. A click anywhere on an item runs
 * OnItemCustomEvent, which moves the highlight using mCurSelectedItemId. It then hands the item to
 * SelectItemTextName, which passes recognized labels to controller.rightPanel.InsideAllocate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SuperTreeView
{
    public class InsideView: DemoScene2Script
    {

        protected override void Start()
        {
            ResManager resManager = ResManager.Instance;//资源管理器       
            // Transform.Find follows this exact slash-separated path and returns null if any
            // segment is renamed or moved, so GetComponent would then throw and no tree is built.
            mTreeView = controller.view.rightPanelCanvas.transform.Find("ModelItem/Background/Scroll View_InsideView/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView").GetComponent<TreeView>();
            // All callbacks are assigned before InitView and the appends below, so whatever the
            // tree raises while items are added already reaches these handlers.
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
			mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
			mTreeView.OnItemExpandBegin = OnItemExpandBegin;
			mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent; //到关键事件的回调函数
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;

            // 根节点
            mTreeView.InitView();
            // Roots are appended to mTreeView and children to a root's ChildTree, giving two
            // levels: root1 with four children and root2 with three.
            TreeViewItem root1 = mTreeView.AppendItem("ItemPrefab1", null);
            root1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "建筑");//设置显示图片和文字内容
            TreeViewItem root2 = mTreeView.AppendItem("ItemPrefab1", null);
            root2.GetComponent<ItemScript2>().SetItemInfo("Favorite", "构件");//设置显示图片和文字内容
            // 第一个子节点
            TreeViewItem child1_1 = root1.ChildTree.AppendItem("ItemPrefab1", null);
            child1_1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "居民楼");//设置显示图片和文字内容
            // Sets this item's selection image to 32 by 10; items without such a line keep the
            // prefab's size.
            child1_1.GetComponent<ItemScript2>().mSelectImg.GetComponent<RectTransform>().sizeDelta = new Vector2(32, 10);//测试小尺寸目录title选中时的Img
            // 第二个子节点
            TreeViewItem child1_2 = root1.ChildTree.AppendItem("ItemPrefab1", null);
            child1_2.GetComponent<ItemScript2>().SetItemInfo("Favorite", "办公楼");//设置显示图片和文字内容
            child1_2.GetComponent<ItemScript2>().mSelectImg.GetComponent<RectTransform>().sizeDelta = new Vector2(32, 10);//测试小尺寸目录title选中时的Img
            // 第三个子节点
            TreeViewItem child1_3 = root1.ChildTree.AppendItem("ItemPrefab1", null);
            child1_3.GetComponent<ItemScript2>().SetItemInfo("Favorite", "别墅");//设置显示图片和文字内容
            // 第四个子节点
            TreeViewItem child1_4 = root1.ChildTree.AppendItem("ItemPrefab1", null);
            child1_4.GetComponent<ItemScript2>().SetItemInfo("Favorite", "其它建筑");//设置显示图片和文字内容
            child1_4.GetComponent<ItemScript2>().mSelectImg.GetComponent<RectTransform>().sizeDelta = new Vector2(43, 10);//测试小尺寸目录title选中时的Img
            // 第二个根节点的子节点
            TreeViewItem child2_1 = root2.ChildTree.AppendItem("ItemPrefab1", null);
            child2_1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "植物");//设置显示图片和文字内容
            TreeViewItem child2_2 = root2.ChildTree.AppendItem("ItemPrefab1", null);
            child2_2.GetComponent<ItemScript2>().SetItemInfo("Favorite", "标识");//设置显示图片和文字内容
            TreeViewItem child2_3 = root2.ChildTree.AppendItem("ItemPrefab1", null);
            child2_3.GetComponent<ItemScript2>().SetItemInfo("Favorite", "其它构件");//设置显示图片和文字内容
            child2_3.GetComponent<ItemScript2>().mSelectImg.GetComponent<RectTransform>().sizeDelta = new Vector2(43, 10);//测试小尺寸目录title选中时的Img

            // Stores the first root in firstChildView, whereas ItemView stores its first child.
            firstChildView = root1;

        }

        /// <summary>
        /// Handles only EventClickAnyWhere; other events and param are ignored. mCurSelectedItemId
        /// holds the highlighted item's id, any value of 0 or less meaning none, and at most one
        /// item stays highlighted.
        /// </summary>
        protected override void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, System.Object param)
        {
            if (customEvent == CustomEvent.EventClickAnyWhere)
            {
                ItemScript2 itemScript2 = item.GetComponent<ItemScript2>();
                // On the first click nothing is highlighted yet, so this block is skipped and the
                // clicked item is simply highlighted.
                if (mCurSelectedItemId > 0)//不止一次的指向性选中
                {
                    //点击到目录结构表格快捷显示
                    string itemTextName = item.transform.Find("Icon/Text").GetComponent<Text>().text;

                    // A repeat click on the highlighted item returns at once, so InsideAllocate is
                    // not called again.
                    if (item.ItemId == mCurSelectedItemId)
                    {
                        return;
                    }
                    // The previous item is found by id and reset to white text; if it is null the
                    // reset is skipped but the id is still cleared. Example: item 3 highlighted,
                    // click item 5, and 3 turns white, 5 black, mCurSelectedItemId becomes 5.
                    TreeViewItem tempItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                    if (tempItem != null)
                    {
                        tempItem.GetComponent<ItemScript2>().IsSelected = false;
                        tempItem.GetComponent<ItemScript2>().mLabelText.color = Color.white;
                    }
                    mCurSelectedItemId = 0;
                }
                itemScript2.IsSelected = true;
                itemScript2.mLabelText.color = Color.black;
                mCurSelectedItemId = item.ItemId;
                // Runs after the new id is stored, so the right panel hears of the label only once
                // the highlight has moved.
                SelectItemTextName(item);
            }
        }

        /// <summary>
        /// Reads the label from the Icon/Text child. Each listed label is passed unchanged to
        /// InsideAllocate, the list also names labels Start does not create, and an empty or
        /// unlisted label leads to no call.
        /// </summary>
        private void SelectItemTextName(TreeViewItem item)
        {
            string itemTextName = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            if (!string.IsNullOrEmpty(itemTextName))
            {
                if (itemTextName == "建筑")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "居民楼")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "办公楼")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "别墅")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "其它建筑")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "构件")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "道路")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "植物")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "标识")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "其它构件")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "主题")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "教室")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "医院")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
                else if (itemTextName == "咖啡厅")
                {
                    controller.rightPanel.InsideAllocate(itemTextName);
                }
            }
        }
    }
}
