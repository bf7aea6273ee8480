/*
 * Builds the character tree for the right panel. Start hooks the TreeView callbacks and adds fixed
 * rows for lead, supporting role and extras, with male and female rows under the first two.
 * InitView adds a favorites root for the People collection. Each time the view becomes visible,
 * ReloadTreeData collapses that root, asks the server for the saved trees, clears the root's
 * children and rebuilds them from the People entry. Clicking a row forwards a known label to the
 * right panel. For the favorites root or an editable folder, the click also loads the matching
 * People entries.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
namespace SuperTreeView
{
    /// <summary>
    /// 演示：演示TreeView可以方便的自定义扩展后台服务器功能和显示外观界面(Favorites树型结构界面)。
    /// </summary>
    public class CharactorTreeView : BaseCollectTreeView
    {

        // Use this for initialization
        protected override void Start()
        {
            ResManager resManager = ResManager.Instance;
            // The path is fixed to the character tab's scroll view. If that hierarchy changes,
            // Transform.Find returns null and the GetComponent call throws here.
            mTreeView = controller.view.rightPanelCanvas.transform.Find("ModelItem/Background/Scroll View_Charactor/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView").GetComponent<TreeView>();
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
            favItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "主角");

            //配角
            TreeViewItem otherItem = mTreeView.AppendItem("ItemPrefab1");
            otherItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "配角");
            //主角的男女
           
            TreeViewItem favItemMale = favItem.ChildTree.AppendItem("ItemPrefab1");
            favItemMale.GetComponent<ItemScript2>().SetItemInfo("Favorite", "男");

            TreeViewItem favItemFemale = favItem.ChildTree.AppendItem("ItemPrefab1");
            favItemFemale.GetComponent<ItemScript2>().SetItemInfo("Favorite", "女");
            
            //配角的男女

            TreeViewItem otherItemMale = otherItem.ChildTree.AppendItem("ItemPrefab1");
            // The trailing space keeps the supporting role's male row distinct from the lead's "男"
            // row, so SelectItemTextName can tell them apart by text alone. "女 " below works the
            // same way.
            otherItemMale.GetComponent<ItemScript2>().SetItemInfo("Favorite", "男 ");

            TreeViewItem otherItemFemale = otherItem.ChildTree.AppendItem("ItemPrefab1");
            otherItemFemale.GetComponent<ItemScript2>().SetItemInfo("Favorite", "女 ");

            //群演
            TreeViewItem cItem = mTreeView.AppendItem("ItemPrefab1");
            cItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "群演");
            firstChildView = favItem;

        }

        protected override void SelectItemTextName(TreeViewItem item)
        {
            // The label is read back from the row's Icon/Text child rather than from stored data,
            // so it must match the strings given to SetItemInfo exactly, trailing spaces included.
            string textValue = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            if (!string.IsNullOrEmpty(textValue))
            {
                // Each of the seven fixed labels is passed unchanged to PerSonAlloCate. Any other
                // text, such as a user folder name, forwards nothing here.
                if (textValue == "男")
                {
                    //男
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "主角")
                {
                    //主角
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "女")
                {
                    //女
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "配角")
                {
                    //配角
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "男 ")
                {
                    //男点击添加
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "女 ")
                {
                    //女点击添加
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "群演")
                {
                    //群演左右两边
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
            }
            // The favorites root loads every People entry, while an editable folder loads only the
            // entries filed under its own Id. Rows that are neither load nothing.
            if (item == rootTreeViewItem)
            {
                CollectViewController.shareInstance.LoadCollectDataWithType(CollectType.People, (responce) =>
                {
                    // The right panel updates only inside the callback, after the request returns
                    // and the response is parsed into CollectBean items.
                    List<CollectBean> collectBeans = CollectBeanTools.ParseCollectBean(responce);
                    controller.rightPanel.LoadCollectWithPeople(collectBeans);
                });
            }
            else if (item.IsEdit)
            {
                string CollectId = item.Id;
                CollectViewController.shareInstance.LoadCollectData(CollectType.People, string.Empty, CollectId, (responce) =>
                {
                    List<CollectBean> collectBeans = CollectBeanTools.ParseCollectBean(responce);
                    controller.rightPanel.LoadCollectWithPeople(collectBeans);
                });
            }
          
          
           
        }

        public override void InitView()
        {
            // Id and Type both hold the People enum value as a string. BuildTreeViewItem matches
            // that same string against the server entry's Name. The root may be edited under, but
            // not renamed or deleted.
            rootTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            rootTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "收藏");
            rootTreeViewItem.Pid = "-1";
            rootTreeViewItem.Id = ((int)CollectType.People).ToString();
            rootTreeViewItem.IsEdit = true;
            rootTreeViewItem.IsRename = false;
            rootTreeViewItem.IsDelete = false;
            rootTreeViewItem.Type = ((int)CollectType.People).ToString();
            // The listener reloads only when the view becomes visible. A hide event returns
            // without doing anything.
            visibleEvent.OnVisibleEvent.AddListener((visible) =>
            {
                if (!visible) return;
                ReloadTreeData();
            });
            base.InitView();
            // The root is collapsed after the base setup, so it starts closed.
            rootTreeViewItem.Collapse(false);
        }
        public override void ReloadTreeData()
        {
            // The root collapses at once, but its old children stay until the asynchronous
            // callback clears them. Because of that clear, a rebuild never adds to existing rows.
            rootTreeViewItem.CollapseAll(false);
            collectViewController.RequestTreeData((collectTreeDatas) =>
            {
                rootTreeViewItem.Clear();
                BuildTreeViewItem(collectTreeDatas);
            });
        }
        public override void BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {
            foreach (CollectTreeViewBean cBean in treeViewBeans)
            {
                // Only the entry whose Name equals the People enum value string is used, and all
                // others are skipped. An entry with empty Data adds no rows but is still recorded
                // in dictTreeData against the root.
                if (cBean.Name == ((int)CollectType.People).ToString())
                {
                    string data = cBean.Data;
                    if (!string.IsNullOrEmpty(data))
                    {
                        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(data);
                        CreateMenuItem(rootTreeViewItem, menuBeans);
                    }
                    // Dictionary.Add throws on an existing key, so the entry from an earlier
                    // reload is removed first and then replaced.
                    if (dictTreeData.ContainsKey(rootTreeViewItem))
                    {
                        dictTreeData.Remove(rootTreeViewItem);
                    }
                    dictTreeData.Add(rootTreeViewItem, cBean);

                }


            }
        }
    }

}
