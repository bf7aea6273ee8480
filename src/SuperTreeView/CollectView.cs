/*
 * Builds one favorites tree with three fixed category roots: people, actions and backdrops. Each
 * root is tied to its own CollectType through matching Id and Type strings. InitView hooks the
 * TreeView callbacks, adds the roots and reloads on every show. ReloadTreeData collapses and
 * clears all three roots, then rebuilds them from the server entries whose Name matches each type.
 * Clicking a root or right-clicking any row moves rootTreeViewItem to that category's root, while
 * clicking a folder leaves it unchanged.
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
    public class CollectView : BaseCollectTreeView
    {
        /// <summary>
        /// Root for CollectType.People. The next two fields hold the Action and BgEdit roots.
        /// </summary>
        private TreeViewItem peopleTreeViewItem;

        private TreeViewItem actionTreeViewItem;

        private TreeViewItem bgEditTreeViewItem;

        // Use this for initialization
        protected override void Start()
        {
           
        }

       

        /// <summary>
        /// dictTreeData holds only the three category roots. Clicking a root also makes it the
        /// current root.
        /// </summary>
        protected override void SelectItemTextName(TreeViewItem item)
        {
            // Only roots are keys, and only after a reload has registered them. Before the first
            // server reply, a root click takes the folder branch and loads with the root's own Id
            // and Type.
            if (dictTreeData.ContainsKey(item)) {
                rootTreeViewItem = item;
                // Type holds the enum's integer as a string, so parsing it and casting recovers
                // the category.
                CollectType collectType = (CollectType)int.Parse(rootTreeViewItem.Type);
                collectViewController.LoadCollectDataWithType(collectType,
               (responce) =>
               {
                   List<CollectBean> collectBeans = CollectBeanTools.ParseCollectBean(responce);
                   controller.rightPanel.LoadCollectView(collectType, collectBeans);
               });
            }
            else
            {
                // A folder is given its root's Type when it is made, so it chooses its own collection.
                CollectType collectType = (CollectType)int.Parse(item.Type);
                // The folder's Id is the filter for its entries. The Type parsed above picks which
                // collection is searched.
                string nameId = item.Id;
                collectViewController.LoadCollectData(collectType, string.Empty, nameId,
                     (responce) =>
                     {
                         List<CollectBean> collectBeans = CollectBeanTools.ParseCollectBean(responce);
                         controller.rightPanel.LoadCollectView(collectType, collectBeans);
                     });
            }
           
           
        }

        /// <summary>
        /// A right-click makes the root above the row current, so the menu's edits save that root's
        /// tree.
        /// </summary>
        protected override void RightSelectItemTextName(TreeViewItem item)
        {
            // The climb ends at the topmost ancestor of the row. For a root row, that is the root
            // itself.
            rootTreeViewItem = item;
            while (rootTreeViewItem.ParentTreeItem != null) rootTreeViewItem = rootTreeViewItem.ParentTreeItem;
            base.RightSelectItemTextName(item);
        }

        public override void InitView()
        {
            ResManager resManager = ResManager.Instance;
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
            // Id and Type both hold the enum value string. BuildTreeViewItem matches the same
            // string against each entry's Name.
            peopleTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            peopleTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "人物");
            peopleTreeViewItem.Id = ((int)CollectType.People).ToString();
            peopleTreeViewItem.Pid = "-1";
            peopleTreeViewItem.Type = ((int)CollectType.People).ToString();
            peopleTreeViewItem.IsEdit = true;
            peopleTreeViewItem.IsDelete = false;
            peopleTreeViewItem.IsRename = false;

            actionTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            actionTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "动作");
            actionTreeViewItem.Id = ((int)CollectType.Action).ToString();
            actionTreeViewItem.Pid = "-1";
            actionTreeViewItem.Type = ((int)CollectType.Action).ToString();
            actionTreeViewItem.IsEdit = true;
            actionTreeViewItem.IsDelete = false;
            actionTreeViewItem.IsRename = false;

            bgEditTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            bgEditTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "背景板");
            bgEditTreeViewItem.Id = ((int)CollectType.BgEdit).ToString();
            bgEditTreeViewItem.Pid = "-1";
            bgEditTreeViewItem.Type = ((int)CollectType.BgEdit).ToString();
            bgEditTreeViewItem.IsEdit = true;
            bgEditTreeViewItem.IsDelete = false;
            bgEditTreeViewItem.IsRename = false;

            // The people root is stored as firstChildView.
            firstChildView = peopleTreeViewItem;

            // Reloads on every show. A hide event does nothing.
            visibleEvent.OnVisibleEvent.AddListener((visible) =>
            {
                if (!visible) return;
                ReloadTreeData();
            });
            base.InitView();
        }

        public override void ReloadTreeData()
        {
            // All three roots collapse at once. Clearing waits for the asynchronous reply, so rows
            // from the previous load remain until then and are never doubled.
            peopleTreeViewItem.CollapseAll(false);
            actionTreeViewItem.CollapseAll(false);
            bgEditTreeViewItem.CollapseAll(false);
            collectViewController.RequestTreeData((collectTreeData) =>
            {
                peopleTreeViewItem.Clear();
                actionTreeViewItem.Clear();
                bgEditTreeViewItem.Clear();

                BuildTreeViewItem(collectTreeData);
            });

        }
        public override void  BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {
            
            // Entries whose Name matches none of the three types are ignored. An entry with empty
            // Data still registers its root, which lets root clicks take the collection branch in
            // SelectItemTextName.
            foreach (CollectTreeViewBean cBean in treeViewBeans)
            {
                if (cBean.Name == ((int)CollectType.People).ToString())
                {
                    string data = cBean.Data;
                    if (!string.IsNullOrEmpty(data))
                    {
                        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(data);
                        CreateMenuItem(peopleTreeViewItem, menuBeans);
                    }
                    // Dictionary.Add throws on a duplicate key, so each root's old entry is
                    // removed and replaced on every reload. The same holds for the other two
                    // roots.
                    if (dictTreeData.ContainsKey(peopleTreeViewItem))
                    {
                        dictTreeData.Remove(peopleTreeViewItem);
                    }
                    dictTreeData.Add(peopleTreeViewItem, cBean);
                    
                }else if (cBean.Name == ((int)CollectType.Action).ToString())
                {
                    string data = cBean.Data;
                    if (!string.IsNullOrEmpty(data))
                    {
                        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(data);
                        CreateMenuItem(actionTreeViewItem, menuBeans);
                    }
                    if (dictTreeData.ContainsKey(actionTreeViewItem))
                    {
                        dictTreeData.Remove(actionTreeViewItem);
                    }
                    dictTreeData.Add(actionTreeViewItem, cBean);
                }else if (cBean.Name == ((int)CollectType.BgEdit).ToString())
                {
                    string data = cBean.Data;
                    if (!string.IsNullOrEmpty(data))
                    {
                        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(data);
                        CreateMenuItem(bgEditTreeViewItem, menuBeans);
                    }
                    if (dictTreeData.ContainsKey(bgEditTreeViewItem))
                    {
                        dictTreeData.Remove(bgEditTreeViewItem);
                    }
                    dictTreeData.Add(bgEditTreeViewItem, cBean);
                }
            }
        }
    }

}
