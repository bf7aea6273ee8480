/*
 * Turns a named list of scene GameObjects into a JSON string with LitJson. The string holds a
 * "size" count, the "name", and a "data" array with one entry per object.
 */
using System;
using System.Collections.Generic;
using MVCS;
using UnityEngine;

public class SaveMostModelData
{
    private const int charactor = 1;

    public SaveMostModelData()
    {
    }

    /// <summary>
    /// Returns "" for an empty list. Otherwise it returns the built JSON. If any step throws, it
    /// logs the error and returns "", because modelData is set only after ToJson succeeds.
    /// </summary>
    public string BuildMostModelData(string name,List<GameObject> objList)
    {
        string modelData = string.Empty;

        // A null list passes this check, but its Count read below throws inside the try, so the
        // catch logs it and "" is returned.
        if (objList != null && objList.Count <= 0)
        {
            return modelData;
        }
        try
        {
            LitJson.JsonData json = new LitJson.JsonData();
            json["size"] = objList.Count;
            json["name"] = name;
            LitJson.JsonData jsonArr = new LitJson.JsonData();
            // Typed as an array up front so each Add below appends an element in list order.
            jsonArr.SetJsonType(LitJson.JsonType.Array);

            objList.ForEach(obj => {
                LitJson.JsonData itemJson = new LitJson.JsonData();

                string objTag = obj.tag;
                switch (objTag)
                {
                    case "Charactor":
                        WonmanClothes wClothes = obj.GetComponent<WonmanClothes>();
                        if (null != wClothes)
                        {
                            MenType mType = wClothes.menType;
                        }
                        break;
                }
                // Every object adds one element, whatever its tag, so the array length matches
                // "size".
                jsonArr.Add(itemJson);
                
            });
            json["data"] = jsonArr;

            modelData = json.ToJson();
        }
        catch (Exception e)
        {
            Debug.LogError("Save Most Object Data Json Error:" + e);
            Debug.LogError(modelData);
        }

        return modelData;
    }


    public void LoadMostModelData(string json)
    {
    }
}
