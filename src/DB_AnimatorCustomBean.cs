/*
 * Holds a named entry with a URL, a JSON payload and an image URL, and flattens those four values
 * into an array through GetData.
 */
using UnityEngine;

public class DB_AnimatorCustomBean
{
    public DB_AnimatorCustomBean() { }

    /// <summary>
    /// Id is not a parameter here, so it stays 0 until it is set through the property.
    /// </summary>
    public DB_AnimatorCustomBean(string name, string url, string jsonData, string imageUrl)
    {
        Name = name;
        Url = url;
        JsonData = jsonData;
        this.imageUrl = imageUrl;
    }
    private long id;

    public long Id
    {
        get { return id; }
        set { id = value; }
    }
    private string name;

    public string Name
    {
        get { return name; }
        set { name = value; }

    }
    private string url;

    public string Url
    {
        get { return url; }
        set { url = value; }
    }

    private string jsonData;

    public string JsonData
    {
        get { return jsonData; }
        set { jsonData = value; }
    }

    private string imageUrl;

    public string ImageUrl
    {
        get { return imageUrl; }
        set { imageUrl = value; }
    }

    /// <summary>
    /// Returns name, url, jsonData and imageUrl in that fixed order and leaves Id out, so the array
    /// always has four slots.
    /// </summary>
    public object[] GetData()
    {
        object[] obj = new object[] { name, url, jsonData, imageUrl };
        return obj;
    }
}
