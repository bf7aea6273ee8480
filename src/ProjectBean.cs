/*
 * Serializable project record holding a name, an id and its scene list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 项目Bean对象
/// </summary>
[Serializable]
public class ProjectBean {
    /// <summary>
    /// 项目名称
    /// </summary>
    public string projectName;

    /// <summary>
    /// 项目Id
    /// </summary>
    public long projectId;

    /// <summary>
    /// 场景集合
    /// </summary>
    public List<SceneBean> sceneBeanList;

    public ProjectBean()
    {
    }

    public ProjectBean(string projectName, long projectId, List<SceneBean> sceneBeanList)
    {
        this.projectName = projectName;
        this.projectId = projectId;
        this.sceneBeanList = sceneBeanList;
    }

    /// <summary>
    /// Builds the project name followed by each scene name, each with a trailing space, for example
    /// "P A B ". It throws when sceneBeanList is null, as it is after the parameterless
    /// constructor.
    /// </summary>
    public override string ToString()
    {
        string str= projectName+" ";
        for (int i = 0; i < sceneBeanList.Count; i++) {
            str = str + sceneBeanList[i].sceneName+" ";
        }
        return str;
    }

}
