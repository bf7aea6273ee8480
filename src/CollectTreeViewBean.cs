/*
 * Models one node of the favourites tree and maps it to and from server JSON.
 * CollectBeanTreeViewTools.ParseCollectTreeViewBean turns a status/list response into nodes.
 * BuildCollectTreeViewBean serialises a node back, carrying only id and data.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 收藏夹TreeViewBean类
/// </summary>
public class CollectTreeViewBean
{
    private long cdt;   //创建时间戳
    private string data;    //数据
    private string name;  //收藏夹名称
    private int id;  //收藏夹ID
    private int type;    //文件类型   0  收藏夹目录	5  动作预设收藏夹	8 景别收藏夹	7  剧本收藏夹
    /// <summary>
    /// Takes every field, so no node is ever partly filled; the type code is stored as given, with
    /// no range check.
    /// </summary>
    public CollectTreeViewBean(long cdt, string data, string name, int id, int type)
    {
        this.cdt = cdt;
        this.data = data;
        this.name = name;
        this.id = id;
        this.type = type;
    }

    public long Cdt
    {
        get
        {
            return cdt;
        }

        set
        {
            cdt = value;
        }
    }

    public string Data
    {
        get
        {
            return data;
        }

        set
        {
            data = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public int Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public int Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }
}

/// <summary>
/// 收藏夹TreeViewBean类工具类
/// </summary>
public class CollectBeanTreeViewTools
{
    public static List<CollectTreeViewBean> ParseCollectTreeViewBean(string json)
    {
        List<CollectTreeViewBean> list = new List<CollectTreeViewBean>();
        try
        {
            // Unlike ParseCollectBean, parsing sits inside the try, so malformed text is also
            // logged and yields an empty list.
            JsonData jsonData = JsonMapper.ToObject(json);
            JsonData jsonDataList = jsonData["list"];

            int status = int.Parse(jsonData["status"].ToString());

            if (status == 1)
            {
                foreach (JsonData item in jsonDataList)
                {
                    // All five keys are required and none is optional. One bad element stops the
                    // loop and leaves only the nodes already added.
                    long cdt = long.Parse(item["cdt"].ToString());
                    string data = item["data"].ToString();
                    string name = item["name"].ToString();
                    int id = int.Parse(item["id"].ToString());
                    int type = int.Parse(item["type"].ToString());
                    CollectTreeViewBean treeViewBean = new CollectTreeViewBean(cdt, data, name, id, type);
                    list.Add(treeViewBean);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Parse Collect Bean Error:" + e);
            // The raw response is logged after the exception so the payload that failed can be
            // inspected.
            Debug.LogError(json);
        }
        return list;
    }
    public static string BuildCollectTreeViewBean(CollectTreeViewBean collectTreeViewBean)
    {
        string resultStr = string.Empty;

        try
        {
            JsonData jsonData = new JsonData();

            jsonData["id"] = collectTreeViewBean.Id;
            // Only id and data are written; name, type and cdt are left out of the built JSON.
            // Unlike BuildCollectBean, an empty data is written as is rather than mapped to null.
            jsonData["data"] = collectTreeViewBean.Data;
            
            resultStr = jsonData.ToJson();
        }
        catch (Exception ex)
        {
            Debug.LogError("Build Collect Bean Error:" + ex);
        }

        return resultStr;
    }
}
