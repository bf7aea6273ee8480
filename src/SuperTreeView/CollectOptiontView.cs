/*
 * Runs a dialog that shows one collection tree so the user can pick a target folder. In Add mode
 * it saves a new collected entry with the typed name; in Move mode it moves the entry identified
 * by OptionId. Show stores the collect type and mode, which the visibility handler and the OK
 * handler read later. When the view becomes visible, the handler saves the global operating type
 * and switches it to InInteractive. It then requests tree data and rebuilds the tree from the
 * entry whose Name matches the collect type. When the view is hidden, it notifies the tree to
 * update and restores the saved operating type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using MVCS;
using DG.Tweening;
namespace SuperTreeView
{
    public class CollectOptiontView : BaseCollectTreeView
    {
        [SerializeField]
        private InputField inputFiledName;
        [SerializeField]
        private Button btnOk;
        [SerializeField]
        private Button btnCancel;

        private EnumController.OperatingType operatingType;
        private CollectOptionType mCollectOptionType;
        private CollectType mCollectType;
        private TreeViewItem selectTreeViewItem;
        /// <summary>
        /// Id of the entry being moved; it is read only in Move mode, so it must be set before OK
        /// is pressed there.
        /// </summary>
        private Int32 optionId;
        public Int32 OptionId
        {
            set { optionId = value; }
            get { return optionId; }
        }
        protected override void Start()
        {
            btnOk.onClick.AddListener(delegate
            {
                Debug.LogError("是这里吗");
                // With nothing selected, OK does nothing and the dialog stays open.
                if (selectTreeViewItem == null)
                {
                    return;
                }
                Debug.LogError("进来了吗");
                if (mCollectOptionType == CollectOptionType.Add)
                {
                    var text = inputFiledName.text;
                    // Trimming makes a name of only spaces fail the check: "  " becomes "", a
                    // toast is shown and the dialog stays open.
                    text = text.Trim();
                    if (String.IsNullOrEmpty(text))
                    {
                        Debug.Log("inputfiled content is empty...");
                        ControllerManager.Instance.view.hintCanvas.ToastPanel("名称不能为空", 1.0f);
                        return;
                    }
                    String selectedId = selectTreeViewItem.Id;
                    // Creates the new entry under the selected item's Id.
                    collectViewController.CollectData(mCollectType, text, selectedId);
                }
                else if (mCollectOptionType == CollectOptionType.Move)
                {
                    String selectedId = selectTreeViewItem.Id;
                    // Passes only the selected Id, as the new location, and null for every other
                    // argument.
                    collectViewController.UpdateCollectData(optionId, null, null, selectedId, null);
                }
                // The dialog closes after Add or Move, and also for any other option type.
                Hide();
            });
            btnCancel.onClick.AddListener(delegate
            {
                Hide();
            });
        }

        private void InitTreeView()
        {
            ResManager resManager = ResManager.Instance;
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent;
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;
            mTreeView.InitView();
            // The root is editable but can be neither renamed nor deleted, and it is also recorded
            // as firstChildView.
            rootTreeViewItem = mTreeView.AppendItem("ItemPrefab1");
            rootTreeViewItem.IsEdit = true;
            rootTreeViewItem.IsRename = false;
            rootTreeViewItem.IsDelete = false;

            firstChildView = rootTreeViewItem;
        }

        protected override void SelectItemTextName(TreeViewItem item)
        {
            selectTreeViewItem = item;
        }

        public override void InitView()
        {
            InitTreeView();

            visibleEvent.OnVisibleEvent.AddListener(delegate(Boolean visible)
            {
                if (visible)
                {
                    // Saves the global operating type so that hiding the view can restore it.
                    operatingType = PublicAttribute.mOperatingType;
                    PublicAttribute.mOperatingType = EnumController.OperatingType.InInteractive;
                    mCurSelectedItemId = 0;
                    rootTreeViewItem.CollapseAll();
                    collectViewController.RequestTreeData(delegate(List<CollectTreeViewBean> collectTreeData)
                    {
                        // Resets the root label to white before the rebuild.
                        Text text = rootTreeViewItem.GetComponent<ItemScript2>().mLabelText;
                        text.color = Color.white;

                        // Clears both the items and the map first, so showing the view again does
                        // not duplicate nodes.
                        rootTreeViewItem.Clear();
                        dictTreeData.Clear();
                        BuildTreeViewItem(collectTreeData);
                        // Raises ItemClicked on the root once the rebuild is done.
                        OnItemCustomEvent(rootTreeViewItem, CustomEvent.ItemClicked);
                    });
                }
                else
                {
                    // On hide, the tree update is triggered before the saved operating type is
                    // restored.
                    collectViewController.NotifyUpdateTreeView();
                    PublicAttribute.mOperatingType = operatingType;
                }
            });
            

            base.InitView();
        }

        public override void BuildTreeViewItem(List<CollectTreeViewBean> treeViewBeans)
        {
            foreach (CollectTreeViewBean treeViewBean in treeViewBeans)
            {
                // Beans are matched by the collect type's integer written as a string; if Action
                // were 2, only a bean named "2" would match.
                if (treeViewBean.Name == ((Int32)mCollectType).ToString())
                {
                    // Character and Action get their own captions, and every other type falls
                    // through to the third caption.
                    string caption = mCollectType == CollectType.Character ? "人物" : (mCollectType == CollectType.Action ? "动作" : "背景板");
                    rootTreeViewItem.GetComponent<ItemScript2>().SetItemInfo("Favorite", caption);
                    rootTreeViewItem.Id = ((Int32)mCollectType).ToString();
                    // A Pid of "-1" marks this item as the top of the tree.
                    rootTreeViewItem.Pid = "-1";
                    rootTreeViewItem.Type = ((Int32)mCollectType).ToString();
                    var treeData = treeViewBean.Data;
                    if (!String.IsNullOrEmpty(treeData))
                    {
                        List<MenuBean> menuBeans = MenuBeanTools.ParseFromJson(treeData);
                        CreateMenuItem(rootTreeViewItem, menuBeans);
                        // The tree is expanded only when there was data to build from.
                        rootTreeViewItem.ExpandAll();
                    }
                    // Dictionary.Add throws on a duplicate key, so the old entry is removed first;
                    // if several beans match, the last one wins.
                    if (dictTreeData.ContainsKey(rootTreeViewItem))
                    {
                        dictTreeData.Remove(rootTreeViewItem);
                    }
                    dictTreeData.Add(rootTreeViewItem, treeViewBean);
                }
            }
        }

        public void Show(CollectType collectType, CollectOptionType collectOptionType)
        {
            Debug.LogError("CollectShow");
            this.mCollectOptionType = collectOptionType;
            mCollectType = collectType;
            // The name field is shown only in Add mode and is cleared on every Show.
            inputFiledName.gameObject.SetActive(collectOptionType == CollectOptionType.Add);
            inputFiledName.text = String.Empty;

            GameObjectExpansion.Show(gameObject);
        }

        public void Hide()
        {
            GameObjectExpansion.Hide(gameObject);
        }
    }
}
