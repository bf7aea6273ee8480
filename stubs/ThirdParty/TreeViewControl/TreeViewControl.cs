// Stand-in for the OnGUI "TreeViewControl" sample asset (TreeViewControl, TreeViewItem), declared in the
// project's namespace TreeView so it does not hide SuperTreeView's TreeViewItem: a tree of headers with
// their context objects and click/check/select handlers. Draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TreeView
{
    public class TreeViewControl : MonoBehaviour
    {
        public int Width;
        public int Height;
        public int X;
        public int Y;
        public string Header
        {
            get { return RootItem.Header; }
            set { RootItem.Header = value; }
        }

        public readonly TreeViewItem RootItem = new TreeViewItem(null, "Root", null);

        public List<TreeViewItem> Items
        {
            get { return RootItem.Items; }
        }
    }

    public class TreeViewItem
    {
        public string Header;
        public object Data;
        public TreeViewItem Parent;
        public readonly List<TreeViewItem> Items = new List<TreeViewItem>();

        public EventHandler Click;
        public EventHandler Checked;
        public EventHandler Unchecked;
        public EventHandler Selected;
        public EventHandler Unselected;

        public TreeViewItem(TreeViewItem parent, string header, object data)
        {
            Parent = parent;
            Header = header;
            Data = data;
        }

        public TreeViewItem AddItem(string header, object data)
        {
            TreeViewItem item = new TreeViewItem(this, header, data);
            Items.Add(item);
            return item;
        }
    }
}
