/*
 * Builds a fixed three-level category tree in a TreeView found under the controller's right panel
 * canvas, then reacts to expand and selection events coming back from it. Start wires the view's
 * callbacks, calls InitView, appends twelve root items and then their children and grandchildren,
 * setting each label through ItemScript2 and widening the mSelectImg rectangle for longer labels.
 * Expanding an item passes its label to rightPanel.SetTwonName. Selecting an item keeps a single
 * selection through mCurSelectedItemId, recolours labels, and hands the item to
 * SelectItemTextName, which forwards known labels with a true or false flag to
 * rightPanel.OutSideAllocate.
 */
using UnityEngine;
using SuperTreeView;
using UnityEngine.UI;

namespace SuperTreeView
{
    /// <summary>
    /// Derives from DemoScene2Script and overrides its Start, OnItemExpandBegin and
    /// OnItemCustomEvent; mTreeView, controller, mCurSelectedItemId, firstChildView and the other
    /// callbacks assigned in Start are not declared here, so they come from that base type.
    /// </summary>
    public class outsideView : DemoScene2Script
    {
        /// <summary>
        /// Empty on purpose in the sense that nothing here touches the scene; all lookups and tree
        /// building happen in Start, once the hierarchy and controller are available.
        /// </summary>
        public outsideView()
        {
        }

        /// <summary>
        /// Builds the whole tree in one pass. Every parent is appended before its children, because
        /// each child is added through the ChildTree of an item that an earlier AppendItem call
        /// returned; moving a child block above its parent's block would reference an unassigned
        /// local and fail to compile.
        /// </summary>
        protected override void Start()
        {
            ResManager _main = ResManager.Instance;
            // The TreeView is reached by a fixed path below rightPanelCanvas, through two nested
            // scroll views. Transform.Find returns null when any segment of the path is missing or
            // renamed, and the GetComponent call on that null then throws, so this string must
            // follow the scene hierarchy exactly. controller.view must already be assigned when
            // Start runs.
            this.mTreeView = this.controller.view.rightPanelCanvas.transform.Find("ModelItem/Background/Scroll View_OutsideView/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView").GetComponent<TreeView>();
            // The six callbacks are assigned before InitView and before any item exists. Add,
            // delete, collapse and reposition go to base-class handlers this class does not
            // override, while expand-begin and custom-event go to the overrides further down.
            this.mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            this.mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            // From here on, expanding any item at any level reaches OnItemExpandBegin below, which
            // marks the item expanded and passes its label text to rightPanel.SetTwonName.
            this.mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            this.mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            // Selection reaches this class as a custom event; OnItemCustomEvent below acts only on
            // CustomEvent.SelectedItem and lets every other event value fall through with no
            // effect.
            this.mTreeView.OnItemCustomEvent = OnItemCustomEvent;
            this.mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;
            // InitView is called once, after the callbacks are wired and before the first
            // AppendItem; new appends belong after this call so they follow the same order the
            // rest of the method keeps.
            this.mTreeView.InitView();
            // Root level. Every item in this method comes from the prefab name ItemPrefab1 with a
            // null second argument, and every SetItemInfo call passes Favorite first and the label
            // second. The GetComponent lookups that follow rely on that prefab carrying
            // ItemScript2.
            TreeViewItem categery_first = this.mTreeView.AppendItem("ItemPrefab1", null);
            // script is one local reused for every item; each assignment comes right after an
            // AppendItem, so it always refers to the item appended most recently.
            ItemScript2 script = categery_first.GetComponent<ItemScript2>();
            // The label string here is also one of the strings SelectItemTextName compares against
            // when the item is selected, so changing a label in Start needs the same change in
            // that method or selection of the item stops reaching rightPanel.OutSideAllocate.
            script.SetItemInfo("Favorite", "建筑");

            TreeViewItem categery_second = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_second.GetComponent<ItemScript2>();
          
            script.SetItemInfo("Favorite", "公共设施");
            // Widens the mSelectImg rectangle for the four-character label 公共设施: sizeDelta becomes
            // 43 by 10. Across this method the width roughly tracks label length, about 11 units
            // per character: three-character labels get 32, four-character labels 43 and the
            // five-character 笔记本电脑 54, while most short labels keep the prefab's size.
            GameObject length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            // Height is 10 in every resize in this method; only the x component changes with the
            // label.
            length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // The third root is neither resized nor given children anywhere below, so it stays a
            // single leaf at the top level.
            TreeViewItem categery_third = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_third.GetComponent<ItemScript2>();
            
            script.SetItemInfo("Favorite", "植物");

            // The fourth root's image is reached through a local named categers3_length. These
            // _length locals are scratch variables reassigned later for unrelated items, so the
            // number in a local's name says nothing about which item it touches.
            TreeViewItem categery_fourth = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_fourth.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "房屋软装");
            GameObject categers3_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers3_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // The fifth root receives fifteen direct children further down, from 卫具 to 其他物品, plus
            // grandchildren under 箱包 and 其他物品.
            TreeViewItem categery_fifth = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_fifth.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "日常用品");
            GameObject categers2_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers2_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // The sixth root later gets four children, categers55 through categers58.
            TreeViewItem categery_sixth = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_sixth.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "食物");

            // The seventh root, like the third, eighth, eleventh and twelfth, receives no children
            // in this method and remains a leaf.
            TreeViewItem categery_seventh = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_seventh.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "武器");

            TreeViewItem categery_eighth = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_eighth.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "体育");
            GameObject categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // The ninth root later gets five children, 汽车 through 地铁, none of which are resized.
            TreeViewItem categery_nineth = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_nineth.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "交通工具");
            GameObject categers6_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers6_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // The tenth root later gets nine children, categers64 through categers72, most of them
            // widened for their longer labels.
            TreeViewItem categery_tenth = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_tenth.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "数码用品");
            GameObject categers7_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers7_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            TreeViewItem categery_eleventh = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_eleventh.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "医疗器材");
            GameObject categers8_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers8_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // Last root; all twelve now exist. Every later append goes into the ChildTree of a
            // root or of a child, and the order of blocks below fixes the order within each
            // ChildTree.
            TreeViewItem categery_twelveth = this.mTreeView.AppendItem("ItemPrefab1", null);
            script = categery_twelveth.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "实验器材");
            GameObject categers9_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers9_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // Second level under 建筑: four children appended in the order 居民楼, 办公楼, 别墅, 其他建筑. The
            // three-character 居民楼 gets width 32.
            TreeViewItem categers1 = categery_first.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers1.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "居民楼");
            GameObject categers1_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers1_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers2 = categery_first.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers2.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "办公楼");
            // categers2_length is reassigned here; it previously held the fifth root's image
            // object, which keeps its 43 width because only the local's reference changes, not the
            // earlier rectangle.
            categers2_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers2_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers3 = categery_first.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers3.GetComponent<ItemScript2>();
            // 别墅 has two characters and is left at the prefab's default width.
            script.SetItemInfo("Favorite", "别墅");

            TreeViewItem categers4 = categery_first.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers4.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "其他建筑");
            // categers3_length is reused in the same way; the fourth root keeps its 43 width, and
            // 其他建筑, also four characters, gets 43 as well.
            categers3_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers3_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // Children of the second root, 公共设施: 公共物品 and then 标识.
            TreeViewItem categers5 = categery_second.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers5.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "公共物品");
            GameObject categers4_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers4_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            TreeViewItem categers6 = categery_second.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers6.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "标识");

            // The fourth root's children start here. 桌子 is both a child of categery_fourth and,
            // through its own ChildTree, the parent of 办公桌 and 家居桌, which makes a third level.
            TreeViewItem categers9 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers9.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "桌子");

            // Appended to categers9.ChildTree rather than categery_fourth.ChildTree, so it nests
            // under 桌子 instead of becoming its sibling.
            TreeViewItem categers10 = categers9.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers10.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "办公桌");
            // From this point on, categers5_length is the scratch local for every remaining resize
            // in the method.
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers11 = categers9.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers11.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "家居桌");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            // 椅子 is the next child of categery_fourth and parent of three grandchildren: 办公椅, 家居椅
            // and 公共椅, each widened to 32.
            TreeViewItem categers12 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers12.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "椅子");

            TreeViewItem categers13 = categers12.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers13.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "办公椅");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers14 = categers12.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers14.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "家居椅");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers15 = categers12.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers15.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "公共椅");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            // 床 has one character and keeps the default width; its two grandchildren 家居床 and 特殊床
            // get 32.
            TreeViewItem categers16 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers16.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "床");

            TreeViewItem categers17 = categers16.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers17.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "家居床");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers18 = categers16.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers18.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "特殊床");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            // 柜子 follows with two grandchildren, 办公柜 and 家居柜.
            TreeViewItem categers19 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers19.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "柜子");

            TreeViewItem categers20 = categers19.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers20.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "办公柜");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers21 = categers19.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers21.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "家居柜");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers22 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers22.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "沙发");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            // 沙发 is set to width 40, a value used only for this item.
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(40f, 10f);

            TreeViewItem categers23 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers23.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "门");

            // 灯具 is the parent of four grandchildren; only the four-character 开关插座 among them is
            // widened, to 43.
            TreeViewItem categers24 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers24.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "灯具");

            TreeViewItem categers25 = categers24.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers25.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "吊灯");

            TreeViewItem categers26 = categers24.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers26.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "台灯");

            TreeViewItem categers27 = categers24.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers27.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "壁灯");

            TreeViewItem categers28 = categers24.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers28.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "开关插座");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // Back on categery_fourth.ChildTree: 枕头 follows 灯具 at the second level. The
            // grandchildren created in between went into other ChildTrees, so they do not affect
            // this level's order.
            TreeViewItem categers29 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers29.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "枕头");

            TreeViewItem categers30 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers30.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "地毯");

            TreeViewItem categers31 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers31.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "壁画");

            TreeViewItem categers32 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers32.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "窗帘");

            TreeViewItem categers33 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers33.GetComponent<ItemScript2>();
            // 宣传画 has three characters and gets 32; 家居装饰 just below has four and gets 43.
            script.SetItemInfo("Favorite", "宣传画");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers34 = categery_fourth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers34.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "家居装饰");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // Children of the fifth root begin, all appended to categery_fifth.ChildTree unless
            // noted.
            TreeViewItem categers35 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers35.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "卫具");

            TreeViewItem categers36 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers36.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "厨具");

            TreeViewItem categers37 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers37.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "空调");

            TreeViewItem categers38 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers38.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "音响");

            TreeViewItem categers39 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers39.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "风扇");

            TreeViewItem categers40 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers40.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "冰箱");

            TreeViewItem categers41 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers41.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "乐器");

            TreeViewItem categers42 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers42.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "电视");

            // 箱包 is both a child of the fifth root and the parent of four grandchildren: 背包, 挎包,
            // 手提包 and 行李箱.
            TreeViewItem categers43 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers43.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "箱包");

            TreeViewItem categers44 = categers43.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers44.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "背包");

            TreeViewItem categers45 = categers43.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers45.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "挎包");

            // Despite its categery prefix, this local holds a grandchild appended to
            // categers43.ChildTree, alongside 背包 and 挎包.
            TreeViewItem categery46 = categers43.ChildTree.AppendItem("ItemPrefab1", null);
            script = categery46.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "手提包");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers47 = categers43.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers47.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "行李箱");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            // Back on categery_fifth.ChildTree: 书籍 follows 箱包 at the second level, after 箱包's four
            // grandchildren were added to their own tree.
            TreeViewItem categers48 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers48.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "书籍");

            TreeViewItem categers49 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers49.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "雨伞");

            TreeViewItem categers50 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers50.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "时钟");

            TreeViewItem categers51 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers51.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "电吹风");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers52 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers52.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "证件");

            // 其他物品 is the last child of the fifth root and the parent of one grandchild, 游泳圈.
            TreeViewItem categery53 = categery_fifth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categery53.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "其他物品");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            TreeViewItem categers54 = categery53.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers54.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "游泳圈");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            // Children of the sixth root, 食物: 零食, 酒水, 菜 and 其他食物, with only the four-character one
            // widened.
            TreeViewItem categers55 = categery_sixth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers55.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "零食");

            TreeViewItem categers56 = categery_sixth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers56.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "酒水");

            TreeViewItem categers57 = categery_sixth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers57.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "菜");

            TreeViewItem categers58 = categery_sixth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers58.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "其他食物");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            // Children of the ninth root, 交通工具; all five have two-character labels and keep the
            // default width.
            TreeViewItem categers59 = categery_nineth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers59.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "汽车");

            TreeViewItem categers60 = categery_nineth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers60.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "舰船");

            TreeViewItem categers61 = categery_nineth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers61.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "飞机");

            TreeViewItem categers62 = categery_nineth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers62.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "火车");

            TreeViewItem categers63 = categery_nineth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers63.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "地铁");

            // Children of the tenth root, 数码用品. Widths follow label length: 电脑整机 43, 显示器 32, 机箱
            // and 手机 default, 笔记本电脑 54.
            TreeViewItem categers64 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers64.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "电脑整机");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            TreeViewItem categers65 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers65.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "显示器");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(32f, 10f);

            TreeViewItem categers66 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers66.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "机箱");

            TreeViewItem categers67 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers67.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "笔记本电脑");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            // 54 is the widest value in the method, used for the only five-character label.
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(54f, 10f);

            TreeViewItem categers68 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers68.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "平板电脑");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            TreeViewItem categers69 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers69.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "手机");

            TreeViewItem categers70 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers70.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "摄影摄像");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            TreeViewItem categers71 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers71.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "其他数码");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);

            TreeViewItem categers72 = categery_tenth.ChildTree.AppendItem("ItemPrefab1", null);
            script = categers72.GetComponent<ItemScript2>();
            script.SetItemInfo("Favorite", "数码配件");
            categers5_length = script.mSelectImg.GetComponent<RectTransform>().gameObject;
            categers5_length.GetComponent<RectTransform>().sizeDelta = new Vector2(43f, 10f);
           
            // firstChildView is set to the 建筑 root after the whole tree is built; it is a
            // base-class field and nothing else in this class reads it.
            this.firstChildView = categery_first;


        }
        /// <summary>
        /// Runs when an item begins to expand, at any level. It marks the item's ItemScript2 as
        /// expanded and sends that item's label text to rightPanel.SetTwonName, so each expand
        /// passes the newest label. Collapsing is left to the base class's OnItemCollapseBegin,
        /// which this class does not override.
        /// </summary>
        protected override void OnItemExpandBegin(TreeViewItem item)
        {
            // Relies on every item carrying ItemScript2, as Start already does for each appended
            // item.
            ItemScript2 script = item.GetComponent<ItemScript2>();
            script.SetExpandStatus(true);
            // Reads mLabelText.text from ItemScript2, whereas SelectItemTextName reads the Text
            // component under the Icon/Text child.
            this.controller.rightPanel.SetTwonName(script.mLabelText.text);
        }

        /// <summary>
        /// Keeps at most one item selected. The selected item's id lives in mCurSelectedItemId,
        /// with 0 meaning none; the previous item is looked up by that id, reset to unselected with
        /// a white label, and the new item is marked selected with a black label before its text is
        /// forwarded.
        /// </summary>
        protected override void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param)
        {
            // Any other CustomEvent value leaves selection and colours unchanged.
            if (customEvent == CustomEvent.SelectedItem)
            {
                //******************************************Selected*****************************************
                ItemScript2 script = item.GetComponent<ItemScript2>();
                // The earlier selection is cleared only when the stored id is positive; an item
                // whose id were 0 or less would never be remembered as selected.
                if (mCurSelectedItemId > 0)
                {
                    // Selecting the item that is already selected returns at once: no recolouring
                    // and no repeated SelectItemTextName call. Trace: with item 5 selected,
                    // choosing item 5 again stops here.
                    if (item.ItemId == mCurSelectedItemId)
                    {
                        return;
                    }
                    // The previous item is found by id rather than held as a reference. If the
                    // lookup returns null, the colour reset is skipped but the stored id is still
                    // cleared below.
                    TreeViewItem preItem = this.mTreeView.GetTreeItemById(mCurSelectedItemId);
                    if (preItem != null)
                    {
                        preItem.GetComponent<ItemScript2>().IsSelected = false;
                        // White marks an unselected label and black, set below, a selected one;
                        // both colours are set in this method, so any change to one belongs with
                        // the other.
                        preItem.GetComponent<ItemScript2>().mLabelText.color = UnityEngine.Color.white;
                    }
                    // Trace: with item 5 selected, choosing item 9 turns item 5 white here, drops
                    // the id to 0, and the lines below set it to 9.
                    mCurSelectedItemId = 0;
                }
            
                // IsSelected and the black colour are applied to the newly chosen item whether or
                // not an earlier selection existed.
                script.IsSelected = true;
                script.mLabelText.color = UnityEngine.Color.black;
                // The id is stored before SelectItemTextName runs, so it already names the new
                // item during that call.
                mCurSelectedItemId = item.ItemId;
                SelectItemTextName(item);
            }
        }

        /// <summary>
        /// Maps the selected item's text to one call of rightPanel.OutSideAllocate(text, flag).
        /// Every branch passes the matched text itself, so the chain only decides whether a call
        /// happens and which flag goes with it: true for 建筑, 标识, 椅子, 特殊床, 家居柜, 台灯, 壁画 and 厨具, false
        /// for every other listed label.
        /// </summary>
        private void SelectItemTextName(TreeViewItem item)
        {
            
            // The text comes from the Text component at Icon/Text under the item. If that child is
            // missing, Find returns null and the GetComponent call on it throws.
            string text = item.transform.Find("Icon/Text").GetComponent<Text>().text;
            // Null or empty text produces no call; text that matches no branch below produces no
            // call either.
            if (!string.IsNullOrEmpty(text))
            {
                // Comparison uses string ==, an exact ordinal match, so a label with extra spaces
                // or different characters skips every branch. No two branches test the same
                // string, so their order does not change the result.
                if(text == "建筑")
                {
                    // Example: selecting the 建筑 root calls OutSideAllocate("建筑", true), and
                    // selecting its child 居民楼 calls OutSideAllocate("居民楼", false).
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "居民楼")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "办公楼")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "别墅")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "其他建筑")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "公共设施")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "公共物品")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "标识")
                {
                    // 标识 passes true while its parent 公共设施 and sibling 公共物品 pass false; the flag
                    // is chosen per label, not taken from the parent.
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "植物")
                {
                   this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "房屋软装")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "桌子")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "办公桌")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "家居桌")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "椅子")
                {
                    // 椅子 passes true while its own children 办公椅, 家居椅 and 公共椅 pass false.
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "办公椅")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "家居椅")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "公共椅")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "家居床")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "特殊床")
                {
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "床")
                {
                    // 床 is tested after 家居床 and 特殊床; with exact equality that order makes no
                    // difference.
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "柜子")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "办公柜")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "家居柜")
                {
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "沙发")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "门")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "灯具")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "吊灯")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "台灯")
                {
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "壁灯")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "开关插座")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "枕头")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "地毯")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "壁画")
                {
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "窗帘")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "宣传画")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "家居装饰")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "日常用品")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "卫具")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "厨具")
                {
                    // 厨具 is the last label given true; every branch after this one passes false.
                    this.controller.rightPanel.OutSideAllocate(text,true);
                }
                else if(text == "空调")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "音响")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "风扇")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "冰箱")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "乐器")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "电视")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "箱包")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "背包")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "挎包")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "手提包")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "行李箱")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "书籍")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "雨伞")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "时钟")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "电吹风")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "证件")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "其他物品")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "游泳圈")
                {
                    // 游泳圈 is the only grandchild of 其他物品 built in Start, and it passes false like
                    // its parent.
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "其他食物")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "食物")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "零食")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "酒水")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "菜")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "武器")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "体育")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "交通工具")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "汽车")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "舰船")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "飞机")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "火车")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "地铁")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "数码用品")
                {
                    // Labels from the 数码用品 subtree, parent and children alike, all pass false.
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "电脑整机")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "显示器")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "机箱")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "笔记本电脑")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "平板电脑")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "手机")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "其他数码")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "数码配件")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "摄影摄像")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "相机")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "摄影机")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "配件")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if(text == "医疗器材")
                {
                    this.controller.rightPanel.OutSideAllocate(text,false);
                }
                else if (text == "实验器材")
                {
                    // Last branch. A label added to the tree in Start also needs a branch here;
                    // without one, selecting it still updates colours and mCurSelectedItemId but
                    // calls nothing on rightPanel.
                    this.controller.rightPanel.OutSideAllocate(text, false);
                }
            }
        }
    }
}
