// Stand-in for SuperTreeView.TreeView and CustomEvent (SuperTreeView uGUI asset, in the project's modified copy):
// the root item list of a tree, its callbacks, item ids and prefab lookup. Renders nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperTreeView
{
    public enum CustomEvent
    {
        ItemClicked,
        ItemDoubleClicked,
        ItemRightClicked,
        ItemTextClicked,
        NodeSelected,
        SelectedItem,
        EventClickAnyWhere
    }

    public class TreeView : TreeList
    {
        // Item templates by name, as the asset's inspector list would give them; a name not found here
        // gets a plain row built by TreeList.
        public List<GameObject> ItemPrefabList = new List<GameObject>();
        public float ChildIndent = 20f;

        public Action<TreeList> OnTreeListAddOneItem;
        public Action<TreeList> OnTreeListDeleteOneItem;
        public Action<TreeViewItem> OnItemExpandBegin;
        public Action<TreeViewItem> OnItemCollapseBegin;
        public Action<TreeViewItem, CustomEvent, object> OnItemCustomEvent;
        public Action<TreeList> OnTreeListRepositionFinish;

        private int mLastItemId;

        public override TreeView RootTreeView
        {
            get { return this; }
        }

        public void InitView()
        {
            ParentTreeItem = null;
        }

        public TreeViewItem GetTreeItemById(int itemId)
        {
            return FindItem(this, itemId);
        }

        private static TreeViewItem FindItem(TreeList list, int itemId)
        {
            foreach (TreeViewItem item in list.ChildTreeViewList)
            {
                if (item.ItemId == itemId)
                {
                    return item;
                }
                TreeViewItem found = FindItem(item.ChildTree, itemId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal int NewItemId()
        {
            return ++mLastItemId;
        }

        internal GameObject FindPrefab(string prefabName)
        {
            return ItemPrefabList.Find(p => p != null && p.name == prefabName);
        }

        // Lays the whole tree out from the top: rows stacked down, children indented under an expanded row.
        public void Reposition()
        {
            Layout(this);
        }

        private float Layout(TreeList list)
        {
            float y = 0f;
            foreach (TreeViewItem item in list.ChildTreeViewList)
            {
                RectTransform rt = item.CachedRectTransform;
                float h = rt != null ? rt.rect.height : 0f;
                item.transform.localPosition = new Vector3(0f, -(y + h * 0.5f), 0f);
                y += h;
                bool open = item.IsExpand && !item.ChildTree.IsEmpty;
                item.ChildTree.gameObject.SetActive(open);
                if (open)
                {
                    item.ChildTree.transform.localPosition = new Vector3(ChildIndent, -h * 0.5f, 0f);
                    y += Layout(item.ChildTree);
                }
            }
            if (OnTreeListRepositionFinish != null)
            {
                OnTreeListRepositionFinish(list);
            }
            return y;
        }
    }
}
