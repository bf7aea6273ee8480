using System.Collections.Generic;
using LitJson;

/// <summary>
/// JSON of a project's scene list (project_table.scene_name) and of the message-list request.
/// </summary>
public static class JsonUtils
{
    /// <summary>
    /// An empty list for a project with no scenes yet (new projects store none); null for unreadable JSON.
    /// </summary>
    public static List<SceneBean> ParseSceneJson(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return new List<SceneBean>();
        }
        try
        {
            JsonData data = JsonMapper.ToObject(json);
            List<SceneBean> list = new List<SceneBean>();
            for (int i = 0; i < data.Count; i++)
            {
                list.Add(new SceneBean(data[i]));
            }
            return list;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public static string GetSceneJson(List<SceneBean> scenes)
    {
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Array);
        foreach (SceneBean scene in scenes)
        {
            JsonData item = new JsonData();
            item["sceneName"] = scene.sceneName;
            item["sceneId"] = scene.sceneId;
            data.Add(item);
        }
        return data.ToJson();
    }

    /// <summary>
    /// Lets a JsonData object be written with a collection initializer of key/value pairs.
    /// </summary>
    public static void Add(this JsonData json, string key, JsonData value)
    {
        json[key] = value;
    }

    public static string GetMsgParameter(int type)
    {
        JsonData data = new JsonData();
        data["type"] = type;
        return data.ToJson();
    }
}
