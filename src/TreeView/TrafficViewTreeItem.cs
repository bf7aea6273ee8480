/*
 * Adds a single transport category to the TreeViewControl on the same GameObject and keeps that
 * control sized and placed over its parent RectTransform. Start reads the UIRoot x scale into a
 * static field before calling PopulateExampleData, which depends on it. Update applies the same
 * geometry every frame. The category item's Click is set to ClickHandler, which logs the event
 * type and header.
 */
using Manager;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace TreeView
{
    public class TrafficViewTreeItem : MonoBehaviour
    {
        private static ModelItemPanel m_ModelItemPanel;

        /// <summary>
        /// Shared by all instances; PopulateExampleData and Update both read it.
        /// </summary>
        private static float scale;
        public TreeViewControl m_myTreeView;

        private static ModelItemPanel ModelItemPanel
        {
            get
            {
                // Unity treats a destroyed object as false here, so the lookup reruns.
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
            // Must come before PopulateExampleData, which reads this static value.
            scale = GameObject.Find("UIRoot").GetComponent<RectTransform>().localScale.x;
            if (null == m_myTreeView)
            {
                Debug.LogError("Use the tree view menu to add the control");
                return;
            }
            PopulateExampleData(m_myTreeView);
        }

        public static void Handler(object sender, EventArgs args)
        {
            // Reads Header through an as cast, so sender is expected to be a TreeViewItem.
            Debug.Log(string.Format("{0} detected: {1}", args.GetType().Name, (sender as TreeViewItem).Header));
        }


        private static void AddHandlerEvent(out EventHandler handler)
        {
            // Plain assignment: any delegate already in the field is dropped.
            handler = new EventHandler(Handler);
        }

        private static void AddEvents(TreeViewItem item)
        {
            // All five events share one Handler; each line passes an item field by out.
            AddHandlerEvent(out item.Click);
            AddHandlerEvent(out item.Checked);
            AddHandlerEvent(out item.Unchecked);
            AddHandlerEvent(out item.Selected);
            AddHandlerEvent(out item.Unselected);
        }

        private void Update()
        {
            // Width in pixels is the parent width times scale, minus a 10-pixel margin.
            m_myTreeView.Width = (int)((m_myTreeView.transform.parent.GetComponent<RectTransform>().rect.width) * scale) - 10;
            m_myTreeView.Height = (int)((m_myTreeView.transform.parent.GetComponent<RectTransform>().rect.height) * scale) - 10;
            m_myTreeView.X = (int)m_myTreeView.transform.parent.position.x + 5;
            // Screen.height minus the parent y turns a bottom-up coordinate into a top-down one,
            // then adds 5.
            m_myTreeView.Y = Screen.height - (int)m_myTreeView.transform.parent.position.y + 5;
        }

        public static void PopulateExampleData(TreeViewControl item)
        {
            item.Width = (int)((item.transform.parent.GetComponent<RectTransform>().rect.width) * scale) - 10;
            item.Height = (int)((item.transform.parent.GetComponent<RectTransform>().rect.height) * scale) - 10;
            item.X = (int)(item.transform.parent.position.x) + 5;
            item.Y = Screen.height - (int)(item.transform.parent.position.y) + 5;
            item.Header = "交通";

            // The only child under RootItem, tagged with its TreeViewItemType.
            TreeViewItem automobile = item.RootItem.AddItem("汽车", TreeViewItemType.Automobile);
            AddClickEvent(automobile);
        }

        private static EventHandler ClickItem(object sender, AssetSmallType assetSmallType)
        {
            return null;
        }

        private static void ClickItem(out EventHandler handler)
        {
            handler = new EventHandler(ClickHandler);
        }

        public static void ClickHandler(object sender, EventArgs args)
        {
            Debug.Log(string.Format("{0} detected: {1}", args.GetType().Name, (sender as TreeViewItem).Header));
        }

        public static void AddClickEvent(TreeViewItem item)
        {
            // Sets Click to ClickHandler, overwriting any previous delegate.
            ClickItem(out item.Click);
        }
    }
}
