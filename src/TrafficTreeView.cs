/*
 * Builds the traffic menu: one parent with a single child, flattened by InitData into TreeViewData
 * entries linked by list index and handed to TreeViewControl, which generates and refreshes the
 * tree and reports clicks to the empty OnItemClick.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TrafficTreeView : BaseTreeView {
    protected override void Init ()
    {
        parentData = "交通";
        childData = "车辆";

    }
    protected override void InitData(string ParentData)
    {
        if (!mTreeViewController)
        {
            mTreeViewController= gameObject.GetComponent<TreeViewControl>();
        }
        string[] parentSplit = parentData.Split('_');
        // With no comma in childData, Split returns a one-element array, giving the parent at
        // index 0 (ParentID -1) and its child at index 1 (ParentID 0).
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
        // Subscribed once per Awake, after the tree is built.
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
