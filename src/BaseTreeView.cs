/*
 * Base for the tree menus: Awake calls Init, where subclasses fill the parent and child data
 * strings, then hands parentData to InitData to build the tree entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 树状菜单UI基类
/// </summary>
public abstract class BaseTreeView : MonoBehaviour {
    protected List<TreeViewData> mTreeViewDatas=new List<TreeViewData>();
    protected TreeViewControl mTreeViewController;
    //父类数据字符串
    protected string parentData;
    //子类数据字符串
    protected string childData;

    protected virtual void Awake()
    {
        Init();
        InitData(parentData);
    }
    protected void Start()
    {
        // Start runs after Awake, so InitData overrides fetch the controller themselves.
        mTreeViewController = gameObject.GetComponent<TreeViewControl>();
    }

    /// <summary>
    /// 转化父类，子类数据字符串为数据类型
    /// </summary>
    /// <param name="str">父类数据字符串</param>
    protected virtual void InitData (string str)
    {

    }
    /// <summary>
    /// 初始化树状菜单父类，子类数据字符串
    /// </summary>
    protected virtual void Init ()
    {

    }
}
