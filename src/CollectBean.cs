/*
 * Holds one favourites item and converts between server JSON and these items. ParseCollectBean
 * reads a response object with a numeric status and a list array. It builds one CollectBean per
 * array element through the full constructor, then fills ModelName from the itemName key inside
 * each element's data string. BuildCollectBean goes the other way but writes only id, name, data
 * and tag, so cdt, cover, f0–f2 and ModelName are never written by it.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

//收藏夹Bean类
public class CollectBean 
{

    private int type;      //类型 3   动作预设       4   景别        8   剧本
    private string data;    //收藏数据项
    private string name;  //收藏夹名称
    private string tag;
    private int id;        //收藏夹Item的Id
    private long cdt; //创建时间戳
    private string modelName;//所属模型

    //收藏夹Item的封面,以后景别收藏文件的本地路径
    private string cover;
    private string f0;
    private string f1;
    private string f2;

    /// <summary>
    /// Leaves cdt at 0 and cover, f0, f1, f2 and modelName null; that still covers everything
    /// BuildCollectBean reads.
    /// </summary>
    public CollectBean(int type, string data, string name, string tag, int id)
    {
        this.type = type;
        this.data = data;
        this.name = name;
        this.tag = tag;
        this.id = id;
    }

    /// <summary>
    /// Sets every field except modelName, so ParseCollectBean assigns ModelName afterwards through
    /// the property.
    /// </summary>
    public CollectBean(int type, string data, string name, string tag, int id, long cdt, string cover
        , string f0, string f1, string f2)
    {
        this.type = type;
        this.data = data;
        this.name = name;
        this.tag = tag;
        this.id = id;
        this.cdt = cdt;
        this.cover = cover;
        this.f0 = f0;
        this.f1 = f1;
        this.f2 = f2;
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

    public string Tag
    {
        get
        {
            return tag;
        }

        set
        {
            tag = value;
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

    public string ModelName
    {
        get
        {
            return modelName;
        }

        set
        {
            modelName = value;
        }
    }

    public string Cover
    {
        get
        {
            return cover;
        }

        set
        {
            cover = value;
        }
    }

    public string F0
    {
        get
        {
            return f0;
        }

        set
        {
            f0 = value;
        }
    }

    public string F1
    {
        get
        {
            return f1;
        }

        set
        {
            f1 = value;
        }
    }

    public string F2
    {
        get
        {
            return f2;
        }

        set
        {
            f2 = value;
        }
    }
}

//收藏夹Bean类工具类
public class CollectBeanTools
{
    public static List<CollectBean> ParseCollectBean(string json)
    {
        List<CollectBean> list = new List<CollectBean>();

        // Parsing runs before the try block, so malformed json text throws to the caller instead
        // of being logged with an empty list returned.
        JsonData jsonData = JsonMapper.ToObject(json);

        try
        {
            // list is read before status is checked; a status other than 1 returns the empty list
            // without touching any element.
            JsonData jsonDataList = jsonData["list"];

            int status = int.Parse(jsonData["status"].ToString());

            if (status == 1)
            {
                foreach (JsonData item in jsonDataList)
                {
                    // data, name, cdt, id and type are required on every element. A missing key or
                    // a non-numeric cdt, id or type throws, and the catch below then returns only
                    // the items added before the failing element.
                    string data = item["data"].ToString();
                    string name = item["name"].ToString();
                    
                    long cdt = long.Parse(item["cdt"].ToString());
                    int id = int.Parse(item["id"].ToString());
                    int type = int.Parse(item["type"].ToString());

                    // Optional keys default to the empty string, not null, so a parsed item never
                    // carries null in cover, tag or f0–f2.
                    string cover = string.Empty;
                    string tag = string.Empty;
                    string f0 = string.Empty;
                    string f1 = string.Empty;
                    string f2 = string.Empty;
                    string modelName = string.Empty;

                    if (ToolsCommon.IsJsonDataKey(item, "cover"))
                        cover = item["cover"].ToString();

                    if (ToolsCommon.IsJsonDataKey(item, "tag"))
                        tag = item["tag"].ToString();

                    if (ToolsCommon.IsJsonDataKey(item, "f0"))
                        f0 = item["f0"].ToString();

                    if (ToolsCommon.IsJsonDataKey(item, "f1"))
                        f1 = item["f1"].ToString();

                    if (ToolsCommon.IsJsonDataKey(item, "f2"))
                        f2 = item["f2"].ToString();

                    // The data string itself must be JSON, and its itemName key, when present,
                    // becomes ModelName. Data that is not JSON stops the loop the same way a
                    // missing required key does.
                    JsonData itemDataValue = JsonMapper.ToObject(data);

                    if(ToolsCommon.IsJsonDataKey(itemDataValue, "itemName"))
                        modelName = itemDataValue["itemName"].ToString();

                    CollectBean collectBean = new CollectBean(type, data, name, tag, id, cdt, cover, f0, f1, f2);
                    collectBean.ModelName = modelName;
                    list.Add(collectBean);
                }
            }
        }
        catch (Exception e)
        {
            // Failures are logged rather than rethrown, so callers cannot tell a parse error from
            // an empty list.
            Debug.LogError("Parse Collect Bean Error:" + e);
        }

        return list;
    }

    public static string BuildCollectBean(CollectBean collectItem)
    {
        string resultStr = string.Empty;

        try
        {
            JsonData jsonData = new JsonData();

            jsonData["id"] = collectItem.Id;
            // Empty strings are turned into null before assignment, so an unset name, data or tag
            // reaches JsonData as null rather than as an empty string.
            jsonData["name"] = string.IsNullOrEmpty(collectItem.Name) ? null : collectItem.Name;
            jsonData["data"] = string.IsNullOrEmpty(collectItem.Data) ? null : collectItem.Data;
            jsonData["tag"] = string.IsNullOrEmpty(collectItem.Tag) ? null : collectItem.Tag;

            resultStr = jsonData.ToJson();
        }
        catch (Exception ex)
        {
            // On any failure the result stays string.Empty, which the caller gets instead of an
            // exception.
            Debug.LogError("Build Collect Bean Error:" + ex);
        }

        return resultStr;
    }
}
