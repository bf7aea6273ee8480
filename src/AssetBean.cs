/*
 * Describes one asset entry. Its text fields come from constructor arguments or a LitJson object,
 * and its public UI fields and isTable flag are never set by either constructor.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class AssetBean
{
    /// <summary>
    /// These UI references and the isTable flag are not touched by any constructor, so they keep
    /// their defaults until something else assigns them.
    /// </summary>
    public UISceneEvent itemGo;
    public Button btnScene;
    public Image image;
    public Text text;
    public bool isTable;
    public AssetBean()
    {

    }
    public AssetBean(string postUrl, string name, int index, long id, string url, string info,string img0,string img1)
    {
        this.PostUrl = postUrl;
        this.Name = name;
        this.Index = index;
        this.Id = id;
        this.Url = url;
        this.Info = info;
        this.Img0 = img0;
        this.Img1 = img1;
    }

    /// <summary>
    /// postUrl, name, index, id, url and info are read every time. Id is parsed with long.Parse, so
    /// ids beyond the int range still load.
    /// </summary>
    public AssetBean(JsonData jsonData)
    {
        this.PostUrl = jsonData["postUrl"].ToString();
        this.Name = jsonData["name"].ToString();
        this.Index = int.Parse(jsonData["index"].ToString());
        this.Id = long.Parse(jsonData["id"].ToString());
        this.Url = jsonData["url"].ToString();
        this.Info = jsonData["info"].ToString();
        // Each image URL is read only when ToolsCommon.IsJsonDataKey returns true for its key.
        // When it does not, Img0 or Img1 keeps its default of null.
        if (ToolsCommon.IsJsonDataKey(jsonData, "img0"))
        {
            this.Img0 = jsonData["img0"].ToString();
        }
        if (ToolsCommon.IsJsonDataKey(jsonData, "img1"))
        {
            this.Img1 = jsonData["img1"].ToString();
        }
    }

    public string PostUrl { get; set; }
    public string Name { get; set; }
    public int Index { get; set; }
    public long Id { get; set; }
    public string Url { get; set; }
    public string Info { get; set; }
    public string Img0 { get; set; }
    public string Img1 { get; set; }

}
