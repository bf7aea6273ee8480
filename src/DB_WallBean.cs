/*
 * A 3D wall record whose private fields are exposed through properties. GetData returns name, url
 * and imageUrl, while id stays 0 unless set through Id.
 */
using Mono.Data.Sqlite;

/// <summary>
/// 3d 场景
/// </summary>
public class DB_WallBean {
    private long id = 0;//"ID"+//3d场景表ID
    private string name;//"name text,"+//3d墙面名称
    private string url;//"url text,"+//3d墙面地址
    private string imageUrl;//"image_url text)";//

    public DB_WallBean() { }

    /// <summary>
    /// Setting name and url through their properties and imageUrl through its field has the same
    /// effect, because the accessors only assign.
    /// </summary>
    public DB_WallBean(string name, string url, string imageUrl) {
        Name = name;
        Url = url;
        this.imageUrl = imageUrl;
    }

    public long Id { get => id; set => id = value; }
    public string Name { get => name; set => name = value; }
    public string Url { get => url; set => url = value; }
    public string ImageUrl { get => imageUrl; set => imageUrl = value; }

    public object[] GetData()
    {
        object[] data = { name, url, imageUrl};
        return data;
    }
}
