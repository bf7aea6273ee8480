/*
 * Converts a character item to and from a LitJson string. BuildModelData reads the root transform
 * and its CharacterItem and IKSolverFullBodyControl into itemName, scale, rotation, action, face,
 * clothes, ikData and ikSkeleton keys. LoadSaveData reads that text back, applies only the keys
 * present, and applies the IK pose last after a short delay. itemName and ikSkeleton are written
 * but not read back.
 */
using System;
using MVCS;
using UnityEngine;

public class SaveCharacterData
{
    [HideInInspector] public string modelData;

    public SaveCharacterData()
    {
    }

    public void LoadSaveData(string modelData,GameObject itemGo)
    {
        SetCharacterData(modelData,itemGo);
    }

    private void SetCharacterData(string modelData, GameObject itemGo)
    {
        // Null or empty input is logged and leaves itemGo untouched.
        if (string.IsNullOrEmpty(modelData))
        {
            Debug.Log("场景数据不能为空 "+ modelData);
            return;
        }
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(modelData);

        CharacterItem character = itemGo.GetComponentInChildren<CharacterItem>();

        if (StringUtils.CheckContains(data, "scale"))
        {
            // Scale is applied to the root itemGo, while rotation below goes to the
            // CharacterItem's own transform.
            Vector3 scale = ToolUtils.Str2Vec(data["scale"].ToString());
			itemGo.transform.localScale = scale;
        }

        if (StringUtils.CheckContains(data, "rotation"))
        {
            Vector3 eulerAngle = ToolUtils.Str2Vec(data["rotation"].ToString());
            character.transform.eulerAngles = eulerAngle;
        }
        if (StringUtils.CheckContains(data, "action"))
        {
            // int.Parse throws if the stored action is not integer text.
            character.SetStauts(int.Parse(data["action"].ToString()));
        }
        if (StringUtils.CheckContains(data, "face"))
        {
            character.SetFace(int.Parse(data["face"].ToString()));
        }

        try
        {
            if (StringUtils.CheckContains(data, "clothes"))
            {
                try
                {
                    // Clothes are passed on as JSON text; the inner catch logs any failure so the
                    // IK step below still runs.
                    character.SetClothesJson(data["clothes"].ToJson());
                }
                catch (Exception e)
                {
                    Debug.Log("服装报空：" + e.ToString());
                }
            } 
        }
        catch (Exception e)
        {
            Debug.Log("服装报空：" + e.ToString());
        }
        
        
        if (StringUtils.CheckContains(data, "ikData") && data["ikData"] != null && data["ikData"].ToString() != string.Empty)
        {
           
            // The solver is looked up now, but the pose is applied 0.1 seconds later through the
            // captured data and fullBody.
            IKSolverFullBodyControl fullBody = itemGo.GetComponentInChildren<IKSolverFullBodyControl>();
            ToolsCommon.DelayedTime(0.1f, () =>
            {
                FullIKPreserve.SetFullIKBody(data["ikData"].ToJson(), fullBody,false);
                
            });
        }
    }

    //数据为空的时候需要返回
    public string BuildModelData(Transform transform)
    {
        // GetComponentInChildren also searches the root itself. Both this lookup and the solver
        // lookup must succeed, since their results are used without checks.
        CharacterItem character = transform.GetComponentInChildren<CharacterItem>();
        LitJson.JsonData json = new LitJson.JsonData();

        json["itemName"] = transform.name;
        json["scale"] = ToolUtils.Vec2Str(transform.transform.localScale);
        // eulerAngles gives world-space angles, whereas the scale above is the local scale.
        json["rotation"] = ToolUtils.Vec2Str(transform.transform.eulerAngles);
        json["action"] = character.GetStaus();
        json["face"] = character.GetFace();
        json["clothes"] = character.GetClothesJson();

        IKSolverFullBodyControl fullBody = transform.GetComponentInChildren<IKSolverFullBodyControl>();
        json["ikData"] = FullIKPreserve.SetFullIKJsonData(fullBody);
        json["ikSkeleton"] = fullBody.Skeleton.enabled;
        
        return json.ToJson();
    }
}
