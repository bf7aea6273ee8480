using LitJson;
using UnityEngine;

/// <summary>
/// One scene item to load from an asset bundle: where the bundle is, where the object goes and its
/// saved data. The pool sets obj once the object exists.
/// </summary>
public class ObjectInformationTransfer
{
    public int isVip;
    public GameObject obj;
    public Transform parent;
    public string abName;
    public string abPath;
    public string urlPath;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale = Vector3.one;
    public JsonData json;

    public ObjectInformationTransfer(string abPath, string urlPath)
    {
        this.abPath = abPath;
        this.urlPath = urlPath;
    }

    public ObjectInformationTransfer(GameObject obj, Transform parent, string abName, string abPath, Vector3 position, Vector3 rotation, JsonData json)
    {
        this.obj = obj;
        this.parent = parent;
        this.abName = abName;
        this.abPath = abPath;
        this.position = position;
        this.rotation = rotation;
        this.json = json;
    }

    public ObjectInformationTransfer(int isVip, GameObject obj, Transform parent, string abName, string abPath, string urlPath, Vector3 position, Vector3 rotation, Vector3 scale, JsonData json)
        : this(obj, parent, abName, abPath, position, rotation, json)
    {
        this.isVip = isVip;
        this.urlPath = urlPath;
        this.scale = scale;
    }
}
