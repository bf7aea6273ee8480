using LitJson;
using System;
using UnityEngine;
/// <summary>
/// 场景Bean对象
/// </summary>
[Serializable]
public class SceneBean
{
    /// <summary>
    /// 场景名称
    /// </summary>
    public string sceneName;

    /// <summary>
    /// 场景Id
    /// </summary>
    public int sceneId=0;


    /// <summary>
    /// Set only by the three-argument constructor. Both the JSON constructor and the two-argument
    /// constructor leave it at 0.
    /// </summary>
    public int sceneAB = 0;

    public SceneBean()
    {
    }

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="sceneId"></param>
    public SceneBean(string sceneName, int sceneId)
    {
        this.sceneName = sceneName;
        this.sceneId = sceneId;
    }

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="sceneId"></param>
    public SceneBean(string sceneName, int sceneId,int sceneAB)
    {
        this.sceneName = sceneName;
        this.sceneId = sceneId;
        this.sceneAB = sceneAB;
    }

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="jsonData">json</param>
    public SceneBean(JsonData jsonData)
    {
        // Reads only sceneName and sceneId, and sceneId must parse as an int.
        sceneName = jsonData["sceneName"].ToString();
        sceneId = int.Parse(jsonData["sceneId"].ToString());
    }
}
