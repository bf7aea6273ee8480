/*
 * Builds a fixed list of top-level outdoor categories in the TreeViewControl on the same
 * GameObject, and fits the control to its parent RectTransform. Start looks up the control and the
 * UIRoot scale and then calls PopulateExampleData. Update keeps the control's size and position in
 * step with the parent every frame. Each category item logs its header through ClickHandler when
 * its Click event is raised.
 */
using Manager;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TreeView
{
    public class OutSideViewTreeItem : MonoBehaviour
    {
        private static ModelItemPanel m_ModelItemPanel;
        /// <summary>
        /// Static, so all instances share the scale read most recently in Start; Update uses this
        /// value.
        /// </summary>
        private static float scale;

        public TreeViewControl m_myTreeView;

        private static ModelItemPanel ModelItemPanel
        {
            get
            {
                // A destroyed panel also tests false here, so the property searches again rather
                // than returning a dead reference.
                if (!m_ModelItemPanel)
                {
                    m_ModelItemPanel = FindObjectOfType<ModelItemPanel>();
                }
                return m_ModelItemPanel;
            }
        }

        public void Start()
        {
            m_myTreeView = gameObject.GetComponent<TreeViewControl>();
            scale = GameObject.Find("UIRoot").GetComponent<RectTransform>().localScale.x;
            // On a missing control the method stops before populating.
            if (null == m_myTreeView)
            {
                Debug.LogError("Use the tree view menu to add the control");
                return;
            }
            PopulateExampleData(m_myTreeView);
        }

        public static void Handler(object sender, EventArgs args)
        {
            // The as cast means sender has to be a TreeViewItem for Header to be read.
            Debug.Log(string.Format("{0} detected: {1}", args.GetType().Name, (sender as TreeViewItem).Header));
        }

        private static void AddHandlerEvent(out EventHandler handler)
        {
            // Overwrites the caller's delegate field instead of adding a subscriber.
            handler = new EventHandler(Handler);
        }

        /// <summary>
        /// Gives Click, Checked, Unchecked, Selected and Unselected the same Handler, one replacing
        /// assignment per field.
        /// </summary>
        private static void AddEvents(TreeViewItem item)
        {
            AddHandlerEvent(out item.Click);
            AddHandlerEvent(out item.Checked);
            AddHandlerEvent(out item.Unchecked);
            AddHandlerEvent(out item.Selected);
            AddHandlerEvent(out item.Unselected);
        }

        private void Update()
        {
            // Parent rect times UIRoot scale, less 10 pixels; a 300-high parent at scale 2 gives
            // 600 - 10 = 590.
            m_myTreeView.Width = (int)((m_myTreeView.transform.parent.GetComponent<RectTransform>().rect.width) * scale) - 10;
            m_myTreeView.Height = (int)((m_myTreeView.transform.parent.GetComponent<RectTransform>().rect.height) * scale) - 10;
            m_myTreeView.X = (int)m_myTreeView.transform.parent.position.x + 5;
            // Flips y against Screen.height so it counts down from the top edge, then shifts 5
            // pixels.
            m_myTreeView.Y = Screen.height - (int)m_myTreeView.transform.parent.position.y + 5;
        }

        public static void PopulateExampleData(TreeViewControl item)
        {
            // Local copy shadows the static field, so this method sizes correctly even when Start
            // has not stored the scale yet.
            float scale = GameObject.Find("UIRoot").GetComponent<RectTransform>().localScale.x;
            item.Width = (int)((item.transform.parent.GetComponent<RectTransform>().rect.width) * scale) - 10;
            item.Height = (int)((item.transform.parent.GetComponent<RectTransform>().rect.height) * scale) - 10;
            item.X = (int)(item.transform.parent.position.x) + 5;
            item.Y = Screen.height - (int)(item.transform.parent.position.y) + 5;
            item.Header = "外景";

            // Each new child of RootItem carries a TreeViewItemType and gets ClickHandler as its
            // Click delegate.
            TreeViewItem building = item.RootItem.AddItem("建筑", TreeViewItemType.Building);
            AddClickEvent(building);

            TreeViewItem plant = item.RootItem.AddItem("植物", TreeViewItemType.Plant);
            AddClickEvent(plant);

            TreeViewItem indicator = item.RootItem.AddItem("指示牌", TreeViewItemType.Indicator);
            AddClickEvent(indicator);

            TreeViewItem limitedFacilities = item.RootItem.AddItem("公共设施", TreeViewItemType.LimitedFacilities);
            AddClickEvent(limitedFacilities);

            TreeViewItem other = item.RootItem.AddItem("其它", TreeViewItemType.Other);
            AddClickEvent(other);
        }

        private static EventHandler ClickItem(object sender, AssetSmallType assetSmallType)
        {
            return null;
        }

        private static void ClickItem(out EventHandler handler)
        {
            // Replaces any existing Click delegate with ClickHandler.
            handler = new EventHandler(ClickHandler);
        }

        public static void ClickHandler(object sender, EventArgs args)
        {
            Debug.Log(string.Format("{0} detected: {1}", args.GetType().Name, (sender as TreeViewItem).Header));
        }

        public static void AddClickEvent(TreeViewItem item)
        {
            ClickItem(out item.Click);
        }
    }
}
