using LitJson;
using UnityEngine;

/// <summary>
/// 台词类
/// </summary>
public class StoryboardBean
{
    /// <summary>
    /// 是否镜像 1 是 0 否
    /// </summary>
    public int mirror { get; set; }
    /// <summary>
    /// 文字内容
    /// </summary>
    public string content { get; set; }
    /// <summary>
    /// 台词
    /// </summary>
    public string dialogue { get; set; }
    /// <summary>
    /// 时间
    /// </summary>
    public string time { get; set; }

    /// <summary>
    /// 构造
    /// </summary>
    public StoryboardBean() { }

    /// <summary>
    /// Json构造
    /// </summary>
    /// <param name="jsonStr"></param>
    public StoryboardBean(string jsonStr) {
         
        // These capitalized keys must match the ones ToJson writes, so a saved line reads back.
        JsonData jsonNoDecode = JsonMapper.ToObject(jsonStr);
        
        // Mirror is parsed as an int, where 1 means mirrored and 0 not.
        this.mirror = int.Parse(jsonNoDecode["Mirror"].ToString());

        this.content = jsonNoDecode["Content"].ToString();

        this.dialogue = jsonNoDecode["Dialogue"].ToString();

        this.time = jsonNoDecode["Time"].ToString();

    }

    /// <summary>
    /// Writes the same four keys the JSON constructor reads. Mirror is written as a number, so
    /// int.Parse of its text works on read-back.
    /// </summary>
    public string ToJson()
    {
        string jsonStr = string.Empty;

        JsonData jsonData = new JsonData();
        jsonData["Mirror"] = mirror;
        jsonData["Content"] = content;
        jsonData["Dialogue"] = dialogue;
        jsonData["Time"] = time;

        jsonStr = jsonData.ToJson();

        return jsonStr;
    }

}
