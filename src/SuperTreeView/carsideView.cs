/*
 * Builds a minimal tree in mTreeView, one root with one child from ItemPrefab1, and tracks which
 * item is highlighted. Start wires the tree's callbacks before initializing and filling the view,
 * and expects mTreeView to be assigned already. OnItemCustomEvent moves the highlight on each
 * click anywhere and hands the clicked item to SelectItemTextName, which reads its label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace SuperTreeView
{
    public class carsideView : DemoScene2Script
    {
        protected override void Start()
        {
            ResManager resManager = ResManager.Instance;//资源管理器		
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent; //到关键事件的回调函数
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;

            // 根节点
            mTreeView.InitView();
            // firstChildView is not set in this class, unlike InsideView and ItemView.
            TreeViewItem root = mTreeView.AppendItem("ItemPrefab1", null);
            root.GetComponent<ItemScript2>().SetItemInfo("Favorite", "交通");//设置显示图片和文字内容
            TreeViewItem child1_1 = root.ChildTree.AppendItem("ItemPrefab1", null);
            child1_1.GetComponent<ItemScript2>().SetItemInfo("Favorite", "汽车");//设置显示图片和文字内容

        }

        /// <summary>
        /// A click on the highlighted item returns early. Any other click gives the previous item
        /// white text and the clicked item black text, then stores its id, with 0 or less meaning
        /// nothing is highlighted.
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

        private void SelectItemTextName(TreeViewItem item)
        {
            // Only the child's label is compared; the root's label falls through without a match.
            string itemTextName = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            if (!string.IsNullOrEmpty(itemTextName))
            {
                if (itemTextName == "汽车")
                {
                }
            }
        }
    }

}
