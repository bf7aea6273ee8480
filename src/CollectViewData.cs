/*
 * Holds the data behind the favourites screen: the tree-view node list plus three CollectBean
 * lists for separate tables. It only stores these lists, and it does no filling or binding itself.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 收藏夹界面数据
/// </summary>
public class CollectViewData {

    #region TreeView数据
    /// <summary>
    /// Kept apart from the three table lists because it holds CollectTreeViewBean nodes, not
    /// CollectBean items.
    /// </summary>
    private List<CollectTreeViewBean> collectTreeViewDataList;
    #endregion

    #region 人物表格
    //人物数据源
    private List<CollectBean> collectPeopleData;
    #endregion

    #region 执行动作表格
    //执行动作数据源
    private List<CollectBean> collectActionData;
    #endregion

    #region 运镜表格
    //运镜数据源
    private List<CollectBean> collectMoreData;
    #endregion

    /// <summary>
    /// All four lists start empty rather than null, so readers can iterate or Add right after
    /// construction. The setters, however, accept any list, including null.
    /// </summary>
    public CollectViewData()
    {
        collectTreeViewDataList = new List<CollectTreeViewBean>();
        collectPeopleData = new List<CollectBean>();
        collectActionData = new List<CollectBean>();
        collectMoreData = new List<CollectBean>();
    }


    /// <summary>
    /// 左侧树形视图数据
    /// </summary>
    public List<CollectTreeViewBean> CollectTreeViewDataList
    {
        get
        {
            return collectTreeViewDataList;
        }

        set
        {
            collectTreeViewDataList = value;
        }
    }

	/// <summary>
	/// 人物表格数据
	/// </summary>
	public List<CollectBean> CollectPeopleData
	{
		get
		{
			return collectPeopleData;
		}

		set
		{
			collectPeopleData = value;
		}
	}

	/// <summary>
	/// 执行动作表格数据
	/// </summary>
	public List<CollectBean> CollectActionData
    {
        get
        {
            return collectActionData;
        }

        set
        {
            collectActionData = value;
        }
    }

    /// <summary>
    /// 运镜表格数据
    /// </summary>
    public List<CollectBean> CollectMoreData
    {
        get
        {
            return collectMoreData;
        }

        set
        {
            collectMoreData = value;
        }
    }

   
}
