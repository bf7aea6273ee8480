/*
 * Builds the indoor menu with two parents, where the child string holds one comma list per parent
 * separated by '_'; InitData flattens them into TreeViewData entries linked by list index and
 * hands the list to TreeViewControl to build, refresh and watch for clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 室内树状菜单UI
/// </summary>
public class InsideTreeView : BaseTreeView
{
    protected override void Init ()
    {
        parentData = "室内_主题室内";
        childData = "床,桌子,椅子,沙发,地毯,厨具,电器,卫生用品,盆栽,柜子,其它_教室,医院";

    }
    protected override void InitData (string ParentData)
    {
        if (!mTreeViewController)
        {
            mTreeViewController= gameObject.GetComponent<TreeViewControl>();
        }
        string[] parentSplit = parentData.Split('_');
        // Group 0 goes under the first parent and group 1 under every later parent, so childData
        // needs at least two '_' groups or indexing childSplit[1] throws.
        string[] childSplit = childData.Split('_');
        string[] mainIndoorSplit = childSplit[0].Split(',');
        string[] themIndoorSplit = childSplit[1].Split(',');




        //解析父类数据
        for (int parent = 0; parent < parentSplit.Length; parent++)
        {
            TreeViewData parentViewData = new TreeViewData();
            parentViewData.ParentID = -1;
            parentViewData.Name = parentSplit[parent];
            mTreeViewDatas.Add(parentViewData);

            List<string> temp = new List<string>();
            //解析子类数据
            if (parent == 0)
            {
                foreach (var iter in mainIndoorSplit)
                {
                    temp.Add(iter);
                }
            }
            else
            {
                foreach (var iter in themIndoorSplit)
                {
                    temp.Add(iter);
                }
            }
            //获取当前父类索引
            int parentIndex = mTreeViewDatas.Count - 1;
            // Indices come out as: first parent 0 with its 11 children at 1–11 (ParentID 0),
            // second parent 12 with its two children at 13–14 (ParentID 12).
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
