// The project's modified copy of SuperTreeView's demo script: the base of its tree views. It keeps the
// tree, the selected item id and the first item to select, and gives the row callbacks shared by all views.
using UnityEngine;

namespace SuperTreeView
{
    public class DemoScene2Script : MonoBehaviour
    {
        [SerializeField]
        protected TreeView mTreeView;
        protected MVCS.ControllerManager controller;
        protected TreeViewItem firstChildView;
        // 0 means nothing is selected; item ids start at 1.
        protected int mCurSelectedItemId;

        protected virtual void Awake()
        {
            controller = MVCS.ControllerManager.Instance;
        }

        protected virtual void Start()
        {
        }

        /// <summary>
        /// Sends the first item each selection event the views listen for; each view handles the one it
        /// uses. Does nothing before a view sets firstChildView.
        /// </summary>
        public void SetFirstSelected()
        {
            if (firstChildView == null)
            {
                return;
            }
            OnItemCustomEvent(firstChildView, CustomEvent.ItemClicked);
            OnItemCustomEvent(firstChildView, CustomEvent.ItemTextClicked);
            OnItemCustomEvent(firstChildView, CustomEvent.NodeSelected);
            OnItemCustomEvent(firstChildView, CustomEvent.SelectedItem);
            OnItemCustomEvent(firstChildView, CustomEvent.EventClickAnyWhere);
        }

        protected virtual void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param = null)
        {
        }

        protected virtual void OnItemExpandBegin(TreeViewItem item)
        {
            item.GetComponent<ItemScript2>().SetExpandStatus(true);
        }

        protected virtual void OnItemCollapseBegin(TreeViewItem item)
        {
            item.GetComponent<ItemScript2>().SetExpandStatus(false);
        }

        /// <summary>
        /// A row shows its expand button once it has a child.
        /// </summary>
        protected virtual void OnTreeListAddOneItem(TreeList treeList)
        {
            TreeViewItem parent = treeList.ParentTreeItem;
            if (parent != null && treeList.ItemCount > 0)
            {
                ItemScript2 script = parent.GetComponent<ItemScript2>();
                script.SetExpandBtnVisible(true);
                script.SetExpandStatus(parent.IsExpand);
            }
        }

        protected virtual void OnTreeListDeleteOneItem(TreeList treeList)
        {
            TreeViewItem parent = treeList.ParentTreeItem;
            if (parent != null && treeList.ItemCount == 0)
            {
                parent.GetComponent<ItemScript2>().SetExpandBtnVisible(false);
            }
        }

        protected virtual void OnTreeListRepositionFinish(TreeList treeList)
        {
        }
    }
}
