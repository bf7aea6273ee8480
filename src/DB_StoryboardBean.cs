/*
 * Holds one storyboard row, which can be built from a SQLite reader or from explicit values. ToMap
 * and FromMap exchange eight fields through a dictionary keyed by column name, and GetData returns
 * them plus status as an ordered array.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

public class DB_StoryboardBean {
    public long ID;
    public string draw_path_2d;
    public string all_shot_path;
    public int weight;
    public int status;
    public string content;
    public string dialogue;
    public string time;
    public long project_Id;
    public long sig_Id;

    public string sign;

    public DB_StoryboardBean() { }

    /// <summary>
    /// Reads every column directly with no NULL check, so it expects each listed column to hold a
    /// value.
    /// </summary>
    public DB_StoryboardBean(SqliteDataReader reader) {
        ID = reader.GetInt64(reader.GetOrdinal("ID"));
        draw_path_2d = reader.GetString(reader.GetOrdinal("draw_path_2d"));
        all_shot_path = reader.GetString(reader.GetOrdinal("all_shot_path"));
        weight = reader.GetInt32(reader.GetOrdinal("weight"));
        this.content = reader.GetString(reader.GetOrdinal("content"));
        this.dialogue = reader.GetString(reader.GetOrdinal("dialogue"));
        this.time = reader.GetString(reader.GetOrdinal("time"));
        project_Id = reader.GetInt64(reader.GetOrdinal("project_id"));
        sig_Id = reader.GetInt64(reader.GetOrdinal("sig_id"));
        this.status = reader.GetInt32(reader.GetOrdinal("status"));
    }

    /// <summary>
    /// ID and status are not set here and stay 0.
    /// </summary>
    public DB_StoryboardBean(string draw_path_2d, string all_shot_path, int weight, string content, string dialogue, string time, long project_Id, long sig_Id) {
        this.draw_path_2d = draw_path_2d;
        this.all_shot_path = all_shot_path;
        this.weight = weight;
        this.content = content;
        this.dialogue = dialogue;
        this.time = time;
        this.project_Id = project_Id;
        this.sig_Id = sig_Id;
    }

    /// <summary>
    /// The keys are column names, with project_id and sig_id in lowercase. ID and status are not
    /// included.
    /// </summary>
    public Dictionary<string, object> ToMap()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("draw_path_2d", draw_path_2d);
        dic.Add("all_shot_path", all_shot_path);
        dic.Add("weight", weight);
        dic.Add("content", content);
        dic.Add("dialogue", dialogue);
        dic.Add("time", time);
        dic.Add("project_id", project_Id);
        dic.Add("sig_id", sig_Id);
        return dic;
    }

    /// <summary>
    /// The casts unbox exactly, so weight must hold a boxed int and project_id and sig_id boxed
    /// longs; a boxed int under project_id throws InvalidCastException. A missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public void FromMap(Dictionary<string, object> dict) {
        draw_path_2d = dict["draw_path_2d"].ToString();
        all_shot_path = dict["all_shot_path"].ToString();
        weight = (int)dict["weight"];
        content = dict["content"].ToString();
        dialogue = dict["dialogue"].ToString();
        time = dict["time"].ToString();
        project_Id = (long)dict["project_id"];
        sig_Id = (long)dict["sig_id"];
    }

    /// <summary>
    /// Nine values in insert order: the eight map fields first, then status. ID is omitted.
    /// </summary>
    public object[] GetData()
    {
        object[] data = { draw_path_2d, all_shot_path, weight, content, dialogue, time, project_Id, sig_Id,status};
        return data;
    }
}
