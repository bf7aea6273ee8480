/*
 * Builds a small effects tree: an effects row with a static-effects child. It keeps one row
 * highlighted on click and passes the clicked label to the right panel's EeeectAllocate. Only left
 * clicks are handled; right clicks and other custom events do nothing here.
 */
using UnityEngine.UI;
using UnityEngine;
namespace SuperTreeView
{
    public class EffectView: DemoScene2Script
    {
        // Use this for initialization
        protected override void Start()
        {
            ResManager resManager = ResManager.Instance;
            // The path is fixed to the effects tab's scroll view. A renamed hierarchy makes Find
            // return null and GetComponent throw.
            mTreeView = controller.view.rightPanelCanvas.transform.Find("ModelItem/Background/Scroll View_Effect/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView").GetComponent<TreeView>();
            //Hook回调函数。
            //TreeList每次增加一个节点时都会自动触发OnTreeListAddOneItem这个回调函数。实现这个回调函数，可以自底层CallBack上层加载相应数据新内容。
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            //TreeList每次删除一个节点时都会自动触发OnTreeListDeleteOneItem这个回调函数。实现这个回调函数，可以自底层CallBack上层加载相应数据新内容。
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            //Item展开时触发。
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            //Item收缩时触发。
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            //Item自定义事件，单击(CustomEvent.ItemRightClicked是鼠标右击，CustomEvent.ItemLoadIcon是加载Icon事件，手机CustomEvent.ItemClicked也是鼠标右击)。
            mTreeView.OnItemCustomEvent = OnItemCustomEvent;
            //CL退出时候触发。为了实现反转首行播放效果。
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;
            //初始化界面，把翻译字段传递给TreeView
            mTreeView.InitView();
            //首先添加了一个Favourites节点。
            TreeViewItem favItem = mTreeView.AppendItem("ItemPrefab1");
            favItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "特效");

            TreeViewItem favItemLeft = favItem.ChildTree.AppendItem("ItemPrefab1");
            favItemLeft.GetComponent<ItemScript2>().SetItemInfo("Favorite", "静态特效");
            // Only the child's selection image gets an explicit size of 43 by 10. The parent row
            // keeps the prefab's size.
            favItemLeft.GetComponent<ItemScript2>().mSelectImg.GetComponent<RectTransform>().sizeDelta = new Vector2(43, 10);
               
            firstChildView = favItem;

        }
        protected override void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param)
        {
            if (customEvent == CustomEvent.ItemClicked)
            {
                ItemScript2 itemData = item.GetComponent<ItemScript2>();
                // An mCurSelectedItemId of 0 means no row is highlighted. Only a positive id
                // clears the previous one.
                if (mCurSelectedItemId > 0)
                {  //用于检测对上一个Item进行消影
                    string textValue = item.transform.Find("Icon/Text").GetComponent<Text>().text;
                   
                    // Clicking the highlighted row again returns early, so the panel is not
                    // re-filled.
                    if (item.ItemId == mCurSelectedItemId)
                    {  //如果当前的Item的ID等于上一个Id
                        return;
                    }
                    TreeViewItem treeViewItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                    // A null lookup, such as a row that no longer exists, just skips clearing its
                    // highlight.
                    if (treeViewItem != null)
                    {
                        treeViewItem.GetComponent<ItemScript2>().IsSelected = false;
                        treeViewItem.GetComponent<ItemScript2>().mLabelText.color = Color.white;
                    }
                    mCurSelectedItemId = 0;
                }
                itemData.IsSelected = true;
                itemData.mLabelText.color = Color.black;
                // Storing the new id lets the next click find this row and reset its label to
                // white.
                mCurSelectedItemId = item.ItemId;
                SelectItemTextName(item);
            }

        }

        private void SelectItemTextName(TreeViewItem item) {
            string textValue = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            if (!string.IsNullOrEmpty(textValue))
            {
                 // The three checks are separate ifs, but one label can equal only one value, so
                 // at most one call is made. Any other text is ignored.
                 if (textValue == "特效")
                {
                    controller.rightPanel.EeeectAllocate(textValue);
                }
                   if (textValue == "静态特效")
                {
                    controller.rightPanel.EeeectAllocate(textValue);
                }
                  if (textValue == "动态特效")
                {
                    controller.rightPanel.EeeectAllocate(textValue);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
