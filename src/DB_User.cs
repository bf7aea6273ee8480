/*
 * A user record that converts to and from a dictionary keyed "ID", "path", "name" and "weight".
 */
using System.Collections.Generic;

public class DB_User {

    public long id;
    public string path;
    public string name;
    public int weight;

    public DB_User() {
        
    }

    public DB_User(long id,string path,string name,int weight) {
        this.id = id;
        this.path = path;
        this.name = name;
        this.weight = weight;
    }

    public Dictionary<string, object> ParseDict() {

        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("ID", id);
        dict.Add("path", path);
        dict.Add("name", name);
        dict.Add("weight", weight);
        return dict;
    }

    /// <summary>
    /// Expects the exact boxed types ToDict-style ParseDict produces: long for "ID" and int for
    /// "weight". A missing key throws KeyNotFoundException.
    /// </summary>
    public void FromDict(Dictionary<string, object> dict) {
        id = (long)dict["ID"];
        path = dict["path"].ToString();
        name = dict["name"].ToString();
        weight = (int)dict["weight"];
    }

}
