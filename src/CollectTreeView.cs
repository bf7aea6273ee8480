/*
 * Builds a one-level category menu: Init sets one parent name and a comma list of five child
 * names, and InitData turns them into a flat list of TreeViewData where each child points at its
 * parent by list index, then hands it to TreeViewControl, builds and refreshes the tree and
 * subscribes the click callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 类别树状菜单
/// </summary>
public class CollectTreeView : BaseTreeView {
    protected override void Init ()
    {
        parentData = "外景";
        childData = "建筑,植物,指示牌,公共设施,其它";

    }
    protected override void InitData (string ParentData)
    {
        // Awake runs before the base Start assigns the controller, so it is looked up here.
        if (!mTreeViewController)
        {
            mTreeViewController= gameObject.GetComponent<TreeViewControl>();
        }
        string[] parentSplit = parentData.Split('_');
        string[] childSplit = childData.Split(',');
        //解析父类数据
        for(int parent =0; parent < parentSplit.Length; parent++)
        {
            TreeViewData parentViewData = new TreeViewData();
            parentViewData.ParentID = -1;
            parentViewData.Name = parentSplit[parent];
            mTreeViewDatas.Add(parentViewData);

            List<string> temp = new List<string>();
            //解析子类数据
            foreach (var iter in childSplit)
            {
                temp.Add(iter);
            }
            //获取当前父类索引
            int parentIndex = mTreeViewDatas.Count - 1;
            // Children follow their parent in the list: the parent lands at index 0 with ParentID
            // -1 and the five children at 1–5 with ParentID 0.
            for (int child = 0; child < temp.Count; child++)
            {
                TreeViewData childViewData = new TreeViewData();
                childViewData.ParentID = parentIndex;
                childViewData.Name = temp[child];
                mTreeViewDatas.Add(childViewData);

            }
        }
        mTreeViewController.Data = mTreeViewDatas;
        mTreeViewController.GenerateTreeView();
        mTreeViewController.RefreshTreeView();
        mTreeViewController.ClickItemEvent += OnItemClick;
    }
    /// <summary>
    /// 菜单元素点击回调
    /// </summary>
    /// <param name="itemGo"></param>
    public void OnItemClick(GameObject itemGo)
    {
    }
   
}
