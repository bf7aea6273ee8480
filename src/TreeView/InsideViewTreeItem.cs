/*
 * Builds a fixed list of top-level indoor categories in the TreeViewControl on the same
 * GameObject, and keeps the control's pixel rectangle matched to its parent RectTransform. Start
 * stores the UIRoot x scale in a static field and then calls PopulateExampleData, which reads that
 * field, so the scale has to be set first. Update repeats the same size and position formula every
 * frame. Category items get ClickHandler on their Click field, which logs the event type and the
 * item header.
 */
using Manager;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TreeView
{
    public class InsideViewTreeItem : MonoBehaviour
    {
        /// <summary>
        /// Cache behind the ModelItemPanel property, filled on its first read.
        /// </summary>
        private static ModelItemPanel m_ModelItemPanel;
        /// <summary>
        /// Static, so every instance of this class shares whichever UIRoot scale was read last.
        /// </summary>
        private static float scale;

        public TreeViewControl m_myTreeView;
        private RightPanel OtherPanel;

        private static ModelItemPanel ModelItemPanel
        {
            get
            {
                // UnityEngine.Object's bool conversion is false for null and for a destroyed
                // panel, so either case triggers a new scene search.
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
            // Needs a scene object named UIRoot with a RectTransform; only the x component is
            // read.
            scale = GameObject.Find("UIRoot").GetComponent<RectTransform>().localScale.x;
            OtherPanel = FindObjectOfType<RightPanel>();
            if (null == m_myTreeView)
            {
                Debug.LogError("Use the tree view menu to add the control");
                return;
            }
            // PopulateExampleData sizes the control from the static scale, so it must run after
            // the assignment above; with scale 0 every size would come out as -10.
            PopulateExampleData(m_myTreeView);
        }

        public static void  Handler(object sender, EventArgs args)
        {
            // Expects sender to be a TreeViewItem, because the as cast gives null for any other
            // type.
            Debug.Log(string.Format("{0} detected: {1}", args.GetType().Name, (sender as TreeViewItem).Header));
        }

        private static void AddHandlerEvent(out EventHandler handler)
        {
            // Assigning through out replaces whatever delegate the field held rather than
            // combining with it.
            handler = new EventHandler(Handler);
        }

        /// <summary>
        /// Points all five item events at the same logging Handler; out only accepts variables, so
        /// these members must be fields.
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
            // Recomputed each frame so the tree follows parent resizes; a 400-wide parent at scale
            // 0.5 gives (int)200 - 10 = 190, leaving 5 pixels on each side.
            m_myTreeView.Width = (int)((m_myTreeView.transform.parent.GetComponent<RectTransform>().rect.width) * scale) - 10;
            m_myTreeView.Height = (int)((m_myTreeView.transform.parent.GetComponent<RectTransform>().rect.height) * scale) - 10;
            m_myTreeView.X = (int)m_myTreeView.transform.parent.position.x + 5;
            // Subtracting the parent's y from Screen.height measures from the top of the screen;
            // with height 1080 and y 300 this gives 1080 - 300 + 5 = 785.
            m_myTreeView.Y = Screen.height - (int)m_myTreeView.transform.parent.position.y + 5;
        }

        public static void PopulateExampleData(TreeViewControl item)
        {
            // Same geometry as Update, so the control already has a size before its first frame.
            item.Width = (int)((item.transform.parent.GetComponent<RectTransform>().rect.width) * scale) - 10;
            item.Height = (int)((item.transform.parent.GetComponent<RectTransform>().rect.height) * scale) - 10;
            item.X = (int)(item.transform.parent.position.x) + 5;
            item.Y = Screen.height - (int)(item.transform.parent.position.y) + 5;
            item.Header = "室内";

            // Each AddItem puts a direct child under RootItem, tagged with its TreeViewItemType
            // for later lookup by category.
            TreeViewItem floorWork = item.RootItem.AddItem("床", TreeViewItemType.FloorWork);
            AddClickEvent(floorWork);

            TreeViewItem desk = item.RootItem.AddItem("桌子", TreeViewItemType.Desk);
            AddClickEvent(desk);

            TreeViewItem chair = item.RootItem.AddItem("椅子", TreeViewItemType.Chair);
            AddClickEvent(chair);

            TreeViewItem sofa = item.RootItem.AddItem("沙发", TreeViewItemType.Sofa);
            AddClickEvent(sofa);

            TreeViewItem rug = item.RootItem.AddItem("地毯", TreeViewItemType.Rug);
            AddClickEvent(rug);

            TreeViewItem kitchenware = item.RootItem.AddItem("厨具", TreeViewItemType.Kitchenware);
            AddClickEvent(kitchenware);

            TreeViewItem electricalApplianced = item.RootItem.AddItem("电器", TreeViewItemType.ElectricalApplianced);
            AddClickEvent(electricalApplianced);

            TreeViewItem sanitaryCleaning = item.RootItem.AddItem("卫生用品", TreeViewItemType.SanitaryCleaning);

            Debug.Log("item:" + item.Items.Count);
        }

        private static EventHandler ClickItem(object sender, AssetSmallType assetSmallType)
        {
            return null;
        }

        private static void ClickItem(out EventHandler handler)
        {
            // Reached through AddClickEvent, which passes the item's Click field here.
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
