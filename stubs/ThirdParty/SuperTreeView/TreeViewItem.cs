// Stand-in for SuperTreeView.TreeViewItem (SuperTreeView uGUI asset, in the project's modified copy, which added
// Id, Pid, Name, Type, IsEdit, IsRename, IsDelete): one row of the tree with its child list and expand state.
using UnityEngine;

namespace SuperTreeView
{
    public class TreeViewItem : MonoBehaviour
    {
        private TreeList mParentTreeList;
        private RectTransform mCachedRectTransform;
        private bool mIsExpand = true;

        public int ItemId { get; private set; }
        public TreeList ChildTree { get; private set; }
        public bool IsEnable { get; set; }

        public string Id { get; set; }
        public string Pid { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public bool IsEdit { get; set; }
        public bool IsRename { get; set; }
        public bool IsDelete { get; set; }

        internal void Setup(int itemId, TreeList parentList, TreeList childTree)
        {
            ItemId = itemId;
            mParentTreeList = parentList;
            ChildTree = childTree;
            IsEnable = true;
        }

        public TreeView RootTreeView
        {
            get { return mParentTreeList.RootTreeView; }
        }

        public TreeViewItem ParentTreeItem
        {
            get { return mParentTreeList != null ? mParentTreeList.ParentTreeItem : null; }
        }

        public RectTransform CachedRectTransform
        {
            get
            {
                if (mCachedRectTransform == null)
                {
                    mCachedRectTransform = GetComponent<RectTransform>();
                }
                return mCachedRectTransform;
            }
        }

        public bool IsExpand
        {
            get { return mIsExpand; }
        }

        // The asset animates a collapse; here it ends at once.
        public bool IsCollapseEnd
        {
            get { return !mIsExpand; }
        }

        public int ChildItemCount
        {
            get { return ChildTree.ItemCount; }
        }

        public void Expand(bool immediate = false)
        {
            SetExpand(true);
            RootTreeView.Reposition();
        }

        /// <summary>
        /// The immediate argument is ignored in this stub: every call collapses the row and
        /// repositions the tree at once, and Expand, ExpandAll and CollapseAll here do the same.
        /// </summary>
        public void Collapse(bool immediate = false)
        {
            SetExpand(false);
            RootTreeView.Reposition();
        }

        public void ExpandAll(bool immediate = false)
        {
            SetExpandAll(true);
            RootTreeView.Reposition();
        }

        public void CollapseAll(bool immediate = false)
        {
            SetExpandAll(false);
            RootTreeView.Reposition();
        }

        public void DoExpandOrCollapse()
        {
            if (mIsExpand)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        }

        public void Clear()
        {
            ChildTree.Clear();
        }

        public void RaiseCustomEvent(CustomEvent customEvent, object param)
        {
            TreeView root = RootTreeView;
            if (root.OnItemCustomEvent != null)
            {
                root.OnItemCustomEvent(this, customEvent, param);
            }
        }

        private void SetExpandAll(bool expand)
        {
            SetExpand(expand);
            foreach (TreeViewItem child in ChildTree.ChildTreeViewList)
            {
                child.SetExpandAll(expand);
            }
        }

        private void SetExpand(bool expand)
        {
            if (mIsExpand == expand)
            {
                return;
            }
            TreeView root = RootTreeView;
            if (expand && root.OnItemExpandBegin != null)
            {
                root.OnItemExpandBegin(this);
            }
            else if (!expand && root.OnItemCollapseBegin != null)
            {
                root.OnItemCollapseBegin(this);
            }
            mIsExpand = expand;
        }
    }
}
