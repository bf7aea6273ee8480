/*
 * Builds a one-level tree under a single root in mTreeView and keeps one highlighted item among
 * its entries. Start expects mTreeView to be assigned already, wires the tree's callbacks,
 * initializes the view and appends seven children of the root from ItemPrefab1. A click on an item
 * goes through OnItemCustomEvent, which moves the highlight from the item whose id is in
 * mCurSelectedItemId to the clicked one. It then passes the item to SelectItemTextName, which
 * compares its label against the labels created in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SuperTreeView
{
    public class ItemView : DemoScene2Script
    {

        protected override void Start()
        {
            ResManager resManager = ResManager.Instance;//资源管理器        

            // mTreeView is not looked up here, so it must be set before Start runs, or this first
            // use throws.
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent; //到关键事件的回调函数
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;

            // 根节点
            mTreeView.InitView();
            TreeViewItem root = mTreeView.AppendItem("ItemPrefab1", null);
            root.GetComponent<ItemScript2>().SetItemInfo("Favorite", "物品");//设置显示图片和文字内容

            TreeViewItem child1_1 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "手机");//设置显示图片和文字内容

            TreeViewItem child1_2 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_2.GetComponent<ItemScript2>().SetItemInfo("Favorite", "IPAD");//设置显示图片和文字内容

            TreeViewItem child1_3 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_3.GetComponent<ItemScript2>().SetItemInfo("Favorite", "相机");//设置显示图片和文字内容

            TreeViewItem child1_4 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_4.GetComponent<ItemScript2>().SetItemInfo("Favorite", "耳机");//设置显示图片和文字内容

            TreeViewItem child1_5 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_5.GetComponent<ItemScript2>().SetItemInfo("Favorite", "手表");//设置显示图片和文字内容

            TreeViewItem child1_6 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_6.GetComponent<ItemScript2>().SetItemInfo("Favorite", "随身物品");//设置显示图片和文字内容
            // Only this entry gets a custom selection image size, 40 by 10; the rest keep the
            // prefab's size.
            child1_6.GetComponent<ItemScript2>().mSelectImg.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 10);//测试小尺寸目录title选中时的Img

            TreeViewItem child1_7 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_7.GetComponent<ItemScript2>().SetItemInfo("Favorite", "证件");//设置显示图片和文字内容

            // Stores the first child rather than the root in firstChildView, unlike InsideView.
            firstChildView = child1_1;
           
        }

        /// <summary>
        /// Same selection rule as InsideView. An id of 0 or less means nothing is highlighted, and
        /// a repeat click on the highlighted item returns early. Otherwise the old item gets white
        /// text and the clicked one black. Example: highlight on item 2, click item 4, and
        /// mCurSelectedItemId becomes 4.
        /// </summary>
        protected override void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, System.Object param)
        {
            if (customEvent == CustomEvent.EventClickAnyWhere)
            {
                ItemScript2 itemScript2 = item.GetComponent<ItemScript2>();
                if (mCurSelectedItemId > 0)//不止一次的指向性选中
                {
                    //点击到目录结构表格快捷显示

                    if (item.ItemId == mCurSelectedItemId)
                    {
                        return;
                    }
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
                SelectItemTextName(item);
            }
        }

        /// <summary>
        /// 获取点击到右侧列表的对象名
        /// </summary>
        /// <param name="item"></param>
        private void SelectItemTextName(TreeViewItem item)
        {
            // Find returns null if the item has no Icon/Text child, in which case GetComponent
            // throws.
            string itemTextName = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            if (!string.IsNullOrEmpty(itemTextName))
            {
                if (itemTextName == "物品")
                {
                }
                else if (itemTextName == "手机")
                {
                }
                else if (itemTextName == "IPAD")
                {
                }
                else if (itemTextName == "相机")
                {
                }
                else if (itemTextName == "耳机")
                {
                }
                else if (itemTextName == "手表")
                {
                }
                else if (itemTextName == "随身物品")
                {
                }
                else if (itemTextName == "证件")
                {
                }
            }
        }

        private void Update()
        {

        }
    }

}
