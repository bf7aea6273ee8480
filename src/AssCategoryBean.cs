/*
 * Holds one category record with name, index, id and url, built either from separate values or
 * from a LitJson object.
 */
using LitJson;
using UnityEngine;

public class AssCategoryBean
{
    public AssCategoryBean()
    {

    }
    public AssCategoryBean(string name, int index, int id, string url)
    {
        this.name = name;
        this.index = index;
        this.id = id;
        this.url = url;
    }

    /// <summary>
    /// All four keys are read. Index and id arrive as text and go through int.Parse, so "3" becomes
    /// 3, and non-numeric text throws a FormatException.
    /// </summary>
    public AssCategoryBean(JsonData jsonData)
    {
        this.name = jsonData["name"].ToString();
        this.index = int.Parse(jsonData["index"].ToString());
        this.id = int.Parse(jsonData["id"].ToString());
        this.url = jsonData["url"].ToString();

    }

    public string name { get; set; }
    public int index { get; set; }
    public int id { get; set; }
    public string url { get; set; }
}
