/// <summary>
/// 素材管理数据实体
/// </summary>
using LitJson;
using UnityEngine;

/// <summary>
/// Its public members are plain get/set properties, and only the JSON constructor fills them from
/// data.
/// </summary>
public class AssetBeanOne
{
    public bool isTable = false;

    public AssetBeanOne() { }
    /// <summary>
    /// Reads six keys and calls ToString on each value, so id and time must be numeric text or
    /// int.Parse and long.Parse throw FormatException. CategoryName, IsDownload, SingleITem and
    /// isTable keep their defaults.
    /// </summary>
    public AssetBeanOne(JsonData json)
    {
        Id = int.Parse(json["id"].ToString());
        Name = json["name"].ToString();
        Time = long.Parse(json["time"].ToString());
        PostUrl = json["postUrl"].ToString();
        Url = json["url"].ToString();
        UrlOX = json["urlOsx"].ToString();
    }

    public int Id { get; set; }
    public string Name { get; set; }

    public long Time { get; set; }

    public string PostUrl { get; set; }
    public string Url { get; set; }

    public string UrlOX { get; set; }

    public GameObject SingleITem { get; set; }

    public bool IsDownload { get; set; }
    public string CategoryName { get; set; }
}
