/*
 * Shows a character tree with an editable favorites branch. Start builds the fixed role rows.
 * InitView adds a favorites root, wires the right-click menu's new, rename and delete actions, and
 * rebuilds the root from the server each time the view is shown. Server JSON becomes rows through
 * the recursive CreateMenuItem, and rows become JSON again through BuildMenuJson, so Id, Pid and
 * Name round-trip. Every committed name edit and every delete calls BuildMenuData, which
 * serializes the whole favorites subtree and saves it under the server record kept in
 * dictTreeData. rightClickTreeViewItem carries the row picked by the last right-click into the
 * menu actions.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.Events;
using LitJson;

namespace SuperTreeView
{
    /// <summary>
    /// 演示：演示TreeView可以方便的自定义扩展后台服务器功能和显示外观界面(Favorites树型结构界面)。
    /// </summary>
    public class CharactorView : DemoScene2Script
    {
        /// <summary>
        /// Set from outside through the property. The visibility listener and BuildMenuData both
        /// call it, so it must be assigned before the view is shown or edited.
        /// </summary>
        private CollectViewController collectViewController;

        public CollectViewController CollectViewController
        {
            get { return collectViewController; }
            set { collectViewController = value; }
        }

        /// <summary>
        /// The favorites root. Its children are rebuilt from the server People tree and saved back
        /// to it.
        /// </summary>
        private TreeViewItem collectTreeViewItem;

        [SerializeField]
        private CollectRightClickView rightClickView;
        [SerializeField]
        private VisibleEvent visibleEvent;

        /// <summary>
        /// Row picked by the most recent right-click, kept even when the menu was not shown. The
        /// menu actions act on it and do nothing while it is null.
        /// </summary>
        private TreeViewItem rightClickTreeViewItem;

        /// <summary>
        /// Maps the favorites root to the server record it was built from. BuildMenuData reads that
        /// record's Id to save, and sends nothing until an entry exists.
        /// </summary>
        private Dictionary<TreeViewItem, CollectTreeViewBean> dictTreeData = new Dictionary<TreeViewItem, CollectTreeViewBean>();

        // Use this for initialization
        protected override void Start()
        {
            ResManager resManager = ResManager.Instance;
            // Same fixed scroll-view path as the other character tree. A renamed hierarchy makes
            // Find return null and GetComponent throw.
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
            // The trailing space keeps this row's text distinct from the lead's "男" row, which
            // lets SelectItemTextName tell them apart.
            otherItemMale.GetComponent<ItemScript2>().SetItemInfo("Favorite", "男 ");
           
            TreeViewItem otherItemFemale = otherItem.ChildTree.AppendItem("ItemPrefab1");
            otherItemFemale.GetComponent<ItemScript2>().SetItemInfo("Favorite", "女 ");
           

            //群演

            TreeViewItem cItem = mTreeView.AppendItem("ItemPrefab1");
            cItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "群演");
            firstChildView = favItem;

        }

        public void InitView()
        {
            // The root Id is the People enum value as a string. No Type is set on this root here.
            collectTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            collectTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", "收藏");
            collectTreeViewItem.Pid = "-1";
            collectTreeViewItem.Id = ((int)CollectType.People).ToString();
            collectTreeViewItem.IsEdit = true;
            collectTreeViewItem.IsRename = false;
            collectTreeViewItem.IsDelete = false;
            // Adds a child under the right-clicked row, named "未命名", and opens its input field for
            // naming. The id joins the parent Id and the row's GameObject child count: a parent
            // with Id "3" and 2 transform children gives "3-2". Nothing is saved yet. Saving
            // happens when editing ends, in the onEndEdit handler added by CreateTreeViewItem.
            rightClickView.NewEvent = () => {
                if (rightClickTreeViewItem != null)
                {
                    rightClickTreeViewItem.ExpandAll(false);
                    string itemName = "未命名";
                    string parentId = rightClickTreeViewItem.Id;
                    string itemId = rightClickTreeViewItem.Id + "-" + rightClickTreeViewItem.transform.childCount;
                    TreeViewItem addItem = CreateTreeViewItem(rightClickTreeViewItem, itemId, parentId, itemName);
                    InputField inputField = addItem.transform.Find("InputField").GetComponent<InputField>();
                    GameObjectExpansion.Show(inputField.gameObject);
                    inputField.ActivateInputField();
                    // The mask is raised while the field is open and lowered 0.3 seconds after
                    // editing ends.
                    PublicAttribute.SetMask = true;
                }
            };

            // Rename only opens the field. Committing the name and saving run in the onEndEdit
            // handler that CreateTreeViewItem attached to the row.
            rightClickView.RenameEvent = () => {
                if (rightClickTreeViewItem != null)
                {
                    InputField inputField = rightClickTreeViewItem.transform.Find("InputField").GetComponent<InputField>();
                    GameObjectExpansion.Show(inputField.gameObject);
                    inputField.ActivateInputField();
                    PublicAttribute.SetMask = true;
                }
            };

            rightClickView.DeleteEvent = () => {
                if(rightClickTreeViewItem != null)
                {
                    // The row is removed through its parent's ChildTree, then the remaining
                    // favorites tree is saved in full. No separate delete request is sent.
                    rightClickTreeViewItem.ParentTreeItem.ChildTree.DeleteItem(rightClickTreeViewItem);
                    BuildMenuData();
                }
            };

            // The tree is requested on every show. The old children are cleared before
            // rebuilding.
            visibleEvent.OnVisibleEvent.AddListener((visible) =>
            {
                // Nothing is collapsed before the request. The root's old children stay until the
                // reply clears them.
                if (visible)
                {
                    collectViewController.RequestTreeData((collectTreeDatas) =>
                    {
                        collectTreeViewItem.Clear();
                        BuildTreeViewItem(collectTreeDatas);
                    });
                }
            });

        }

        public void BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {
            foreach (CollectTreeViewBean cBean in treeViewBeans)
            {
                // Only the entry named with the People enum value string is used. An entry with
                // empty Data still gets recorded, so BuildMenuData can later find its Id.
                if (cBean.Name == ((int)CollectType.People).ToString())
                {
                    string data = cBean.Data;
                    if (!string.IsNullOrEmpty(data))
                    {
                        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(data);
                        CreateMenuItem(collectTreeViewItem, menuBeans);
                    }
                    // Dictionary.Add throws on a duplicate key, so the previous reload's entry is
                    // removed and replaced.
                    if (dictTreeData.ContainsKey(collectTreeViewItem))
                    {
                        dictTreeData.Remove(collectTreeViewItem);
                    }
                    dictTreeData.Add(collectTreeViewItem, cBean);

                }
            }
        }

        protected override void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param)
        {
            if (customEvent == CustomEvent.ItemClicked)
            {
                ItemScript2 itemData = item.GetComponent<ItemScript2>();
                // An mCurSelectedItemId of 0 means nothing is selected. Only a positive id
                // triggers clearing the previous highlight.
                if (mCurSelectedItemId > 0)
                {
                    if (item.ItemId == mCurSelectedItemId)
                    {
                        // Clicking the already selected row returns before SelectItemTextName, so
                        // it does not reload the panel.
                        return;
                    }
                    TreeViewItem treeViewItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                    // The previous row can be gone after a delete or a reload, and a null lookup
                    // just skips un-highlighting it.
                    if (treeViewItem != null)
                    {
                        treeViewItem.GetComponent<ItemScript2>().IsSelected = false;
                        treeViewItem.GetComponent<ItemScript2>().mLabelText.color = Color.white;
                    }
                    mCurSelectedItemId = 0;
                }
                // A selected row shows the flag and a black label. Deselected rows go back to
                // white.
                itemData.IsSelected = true;
                itemData.mLabelText.color = Color.black;
                mCurSelectedItemId = item.ItemId;
                SelectItemTextName(item);
            }
            else if (customEvent == CustomEvent.ItemRightClicked)
            {
                RightSelectItemTextName(item);
            }
           

        }
        private void RightSelectItemTextName(TreeViewItem item)
        {
            // The row is stored before the IsEdit check, so a later menu action targets the most
            // recently right-clicked row.
            rightClickTreeViewItem = item;

            if (item != null && item.IsEdit)
            {
                //只有收藏文件夹下, 时才显示
                rightClickView.Show(item.IsRename, item.IsDelete);
            }
        }
        private void SelectItemTextName(TreeViewItem item)
        {

            // The label text must match the SetItemInfo strings exactly, trailing spaces included.
            // Each of the seven fixed labels is forwarded as it is.
            string textValue = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            if (!string.IsNullOrEmpty(textValue))
            {
                if (textValue == "男")
                {
                    //男
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "主角"){
                    //主角
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "女")
                {
                    //女
                    controller.rightPanel.PerSonAlloCate(textValue);
                }
                else if (textValue == "配角"){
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
            // The favorites root loads all People entries, while an editable folder loads only the
            // entries under its own Id.
            if (item == collectTreeViewItem)
            {
                CollectViewController.shareInstance.LoadCollectDataWithType(CollectType.People, (responce) =>
                {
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

        private void CreateMenuItem(TreeViewItem parentTreeView, List<MenuBean> menuBeans)
        {
            // A null or empty list ends the recursion, so a leaf entry may carry either one.
            if (menuBeans == null || menuBeans.Count <= 0) return;
            foreach (MenuBean menuBean in menuBeans)
            {
                // Each row is created before its Subs are built beneath it, so the tree is built
                // depth-first in list order.
                TreeViewItem viewItem = CreateTreeViewItem(parentTreeView, menuBean.Id, menuBean.Pid, menuBean.Name);
                CreateMenuItem(viewItem, menuBean.Subs);
            }
        }

        /// <summary>
        /// The defaults make every server-built row editable, renamable and deletable. Only the
        /// root set up in InitView differs.
        /// </summary>
        private TreeViewItem CreateTreeViewItem(TreeViewItem parentTreeView, string id, string pid, string name, bool isRename = true,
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

            InputField inputFiled = viewItem.transform.Find("InputField").GetComponent<InputField>();
            // Clearing first leaves this handler as the only one on the field, so one edit
            // triggers one save.
            inputFiled.onEndEdit.RemoveAllListeners();
            inputFiled.onEndEdit.AddListener((res) =>
            {
                // Trimming turns "  Hero " into "Hero". An all-space entry keeps the row's
                // previous Name, or becomes "未命名" when the row had none.
                res = res.Trim();
                if (string.IsNullOrEmpty(res))
                {
                    if (string.IsNullOrEmpty(viewItem.Name)) {
                        res = "未命名";
                    }
                    else
                    {
                        res = viewItem.Name;
                    }
                }
                itemData.SetItemInfo("Favorite", res);
                viewItem.Name = res;
                GameObjectExpansion.Hide(inputFiled.gameObject);
                // The mask is lowered after a 0.3 second delay rather than right away.
                ToolsCommon.DelayedTime(0.3f, () =>
                {
                    PublicAttribute.SetMask = false;
                });

                // Every end of editing saves the whole tree, even when the name is unchanged.
                BuildMenuData();
            });
            return viewItem;
        }

        private void BuildMenuData()
        {
            // The JSON is rebuilt from the live rows, not from the last server data, so it
            // reflects every add, rename and delete made since the load.
            List<MenuBean> menuBeans = new List<MenuBean>();
            BuildMenuJson(collectTreeViewItem, menuBeans);
            string menuJson = MenuBeanTools.BuildJsonFromBean(menuBeans);

            // Without a server record for the root, nothing is sent and the change stays local.
            if (dictTreeData.ContainsKey(collectTreeViewItem))
            {
                int collectId = dictTreeData[collectTreeViewItem].Id;
                collectViewController.UpdateCollectTreeData(collectId, menuJson, (responceStr) =>
                {
                    JsonData jd = JsonMapper.ToObject(responceStr);
                    // Only status 1 is logged. Any other status gives no feedback.
                    int status = int.Parse(jd["status"].ToString());
                    if (status == 1)
                    {
                        Debug.LogError("Save OK...");
                    }
                });
            }


        }

        private void BuildMenuJson(TreeViewItem treeViewItem, List<MenuBean> menuBeans)
        {
            // The row passed in is not itself added, only its descendants. Each child gets a fresh
            // Subs list, so a leaf serializes with an empty list rather than null, and order
            // follows ChildTreeViewList.
            if (!treeViewItem.ChildTree.IsEmpty)
            {
                foreach (var item in treeViewItem.ChildTree.ChildTreeViewList)
                {
                    MenuBean menuBean = new MenuBean();
                    menuBean.Name = item.Name;
                    menuBean.Id = item.Id;
                    menuBean.Pid = item.Pid;
                    menuBean.Subs = new List<MenuBean>();
                    BuildMenuJson(item, menuBean.Subs);
                    menuBeans.Add(menuBean);
                }

            }
        }

    }

}
