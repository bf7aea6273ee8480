// Stand-in for SuperTreeView.TreeList (SuperTreeView uGUI asset, in the project's modified copy):
// an ordered list of item GameObjects under one parent item (or under the TreeView itself).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperTreeView
{
    public class TreeList : MonoBehaviour
    {
        private readonly List<TreeViewItem> mItems = new List<TreeViewItem>();
        private TreeView mRootTreeView;

        public TreeViewItem ParentTreeItem { get; internal set; }

        public virtual TreeView RootTreeView
        {
            get { return mRootTreeView; }
        }

        public int ItemCount
        {
            get { return mItems.Count; }
        }

        public bool IsEmpty
        {
            get { return mItems.Count == 0; }
        }

        public IEnumerable<TreeViewItem> ChildTreeViewList
        {
            get { return mItems.ToArray(); }
        }

        public TreeViewItem GetItemByIndex(int index)
        {
            return index >= 0 && index < mItems.Count ? mItems[index] : null;
        }

        // Instantiates the named template (or builds a plain row) as the last child of this list.
        public TreeViewItem AppendItem(string prefabName, object userData = null)
        {
            TreeView root = RootTreeView;
            GameObject prefab = root.FindPrefab(prefabName);
            GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : CreateDefaultRow(prefabName);
            go.name = prefabName + "(Clone)";
            go.transform.SetParent(transform, false);
            go.SetActive(true);

            TreeViewItem item = go.GetComponent<TreeViewItem>() ?? go.AddComponent<TreeViewItem>();
            Transform childTrans = go.transform.Find("ChildTree");
            if (childTrans == null)
            {
                childTrans = NewUI("ChildTree", go.transform).transform;
            }
            TreeList childTree = childTrans.GetComponent<TreeList>() ?? childTrans.gameObject.AddComponent<TreeList>();
            childTree.mRootTreeView = root;
            childTree.ParentTreeItem = item;
            item.Setup(root.NewItemId(), this, childTree);

            mItems.Add(item);
            if (root.OnTreeListAddOneItem != null)
            {
                root.OnTreeListAddOneItem(this);
            }
            root.Reposition();
            return item;
        }

        public void DeleteItem(TreeViewItem item)
        {
            if (!mItems.Remove(item))
            {
                return;
            }
            Object.Destroy(item.gameObject);
            TreeView root = RootTreeView;
            if (root.OnTreeListDeleteOneItem != null)
            {
                root.OnTreeListDeleteOneItem(this);
            }
            root.Reposition();
        }

        public void Clear()
        {
            while (mItems.Count > 0)
            {
                DeleteItem(mItems[mItems.Count - 1]);
            }
        }

        internal static GameObject NewUI(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        // The row the asset's prefab gives: expand button, selection image, "Icon" with its "Text" label,
        // a hidden "InputField" for renaming, and an ItemScript2 wired to them.
        private static GameObject CreateDefaultRow(string prefabName)
        {
            GameObject go = NewUI(prefabName, null);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 24f);
            ItemScript2 script = go.AddComponent<ItemScript2>();

            GameObject expand = NewUI("ExpandBtn", go.transform);
            script.mExpandImg = expand.AddComponent<Image>();
            script.mExpandBtn = expand.AddComponent<Button>();
            expand.SetActive(false);

            GameObject select = NewUI("SelectImg", go.transform);
            script.mSelectImg = select.AddComponent<Image>();
            select.SetActive(false);

            GameObject icon = NewUI("Icon", go.transform);
            script.mIcon = icon.AddComponent<Image>();
            script.mLabelText = NewUI("Text", icon.transform).AddComponent<Text>();

            GameObject input = NewUI("InputField", go.transform);
            input.AddComponent<InputField>();
            input.SetActive(false);
            return go;
        }
    }
}
