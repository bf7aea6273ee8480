using System;
using UnityEngine;

/// <summary>
/// 树视图数据
/// </summary>
public class SuperTreeViewData : MonoBehaviour
{
    /// <summary>
    /// 数据模型类型
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// 项目
        /// </summary>
        PROJECT,

        /// <summary>
        /// 场景
        /// </summary>
        SCENE
    }

    /// <summary>
    /// 数据模型类型
    /// </summary>
    public DataType type;

    /// <summary>
    /// 项目ID
    /// </summary>
    public long projectID;

    /// <summary>
    /// 场景ID
    /// </summary>
    public int sceneID;

    /// <summary>
    /// 服务器帮助类添加数据
    /// </summary>
    /// <param name="action">回调</param>
    public void AddServer(Action action)
    {
        // Runs the callback at once and synchronously, and does nothing when it is null.
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 节点数据维度类型
    /// </summary>
	public EnumController.Dimension dimensionType = EnumController.Dimension.THREE;

    /// <summary>
    /// 数据
    /// </summary>
    public string data;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="type">项目或场景</param>
    /// <param name="projectID">项目Id</param>
    /// <param name="sceneID">场景Id</param>
    /// <param name="data">数据</param>
    /// <param name="dimension">维度</param>
    public void Init(DataType type, long projectID, int sceneID, string data, EnumController.Dimension dimension)
    {
        // Delegates to the four-argument overload, which leaves dimensionType unchanged. Only this
        // overload sets the dimension.
        this.Init(type, projectID, sceneID, data);
        this.dimensionType = dimension;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="type">项目或场景</param>
    /// <param name="projectID">项目Id</param>
    /// <param name="sceneID">场景Id</param>
    /// <param name="data">数据</param>
    public void Init(DataType type, long projectID, int sceneID, string data)
    {
        this.type = type;
        this.projectID = projectID;
        this.sceneID = sceneID;
        this.data = data;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="type">项目或场景</param>
    /// <param name="projectID">项目Id</param>
    /// <param name="data">数据</param>
    public void Init(DataType type, long projectID, string data)
    {
        // Project nodes carry no scene, so sceneID is stored as 0.
        this.Init(type, projectID, 0, data);
    }

    /// <summary>
    /// 清空属性
    /// </summary>
    public void Clear()
    {
        // Resets every field except dimensionType, which keeps whatever value it had.
        type = DataType.PROJECT;
        projectID = 0;
        sceneID = 0;
        data = string.Empty;
    }

    public override string ToString()
    {
        return string.Format("Type:{0} ProjectID:{1} SceneID:{2} Data:{3}", type, projectID, sceneID, data);
    }
}
