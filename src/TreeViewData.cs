using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain data record for one tree entry, linked to its parent through ParentID.
/// </summary>
public class TreeViewData {
	/// <summary>
	/// 数显示的文件名称
	/// </summary>
	public string Name;
	/// <summary>
	/// 父节点ID
	/// </summary>
	public int ParentID;
	/// <summary>
	/// 是否为具体的工程（也就是Project）
	/// </summary>
	public bool isProject;
	/// <summary>
	/// Project的唯一Id，在之后会用这个文件Id进行F数据库推算
	/// </summary>
	public long projectId;
	/// <summary>
	/// 当前场景的Id
	/// </summary>
	public int sceneId;
}
