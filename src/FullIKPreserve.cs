/*
 * Saves and restores a full-body IK pose as JSON text. SetFullIKJsonData walks the controller's
 * eyes, root, IK node list and the finger hierarchies under leftHand and rightHand, writing each
 * transform's world position and rotation rounded to three decimals. SetFullIKBody parses that
 * text and applies it once right away, then twice more from a coroutine, each time through
 * LoadTheBones. LoadTheBones matches node entries to ikNodeList by index and hand entries by their
 * slash-separated child path. The isBody flag decides whether positions are restored or only
 * rotations.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using LitJson;
using MVCS;
using System.Collections.Generic;

/// <summary>
/// FullIk key保存记录类
/// </summary>
public class FullIKPreserve {
    public FullIKPreserve() { }

    /// <summary>
    /// 数据转json ikBody
    /// </summary>
    public static string SetFullIKJsonData(IKSolverFullBodyControl ikControl) {
        // Entry point for saving; passes the controller's own transform as the root node.
        return SetFullIKJson(ikControl.ikNodeList, ikControl.transform, ikControl);
    }
    /// <summary>
    /// ikBody-json
    /// </summary>
    private static string SetFullIKJson(List<Transform> nodeList, Transform nodeObj, IKSolverFullBodyControl ikControl) {
        StringBuilder sb = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(sb);
        // Output is one object holding isAnimator, IKname, lEye, rEye, a property named after the
        // root, the node array and the leftHand and rightHand arrays; LoadTheBones reads only
        // lEye, rEye, node, leftHand and rightHand.
        jsonWriter.WriteObjectStart();//ik总对象

        jsonWriter.WritePropertyName("isAnimator");
        jsonWriter.Write(ikControl.Skeleton.enabled);

        jsonWriter.WritePropertyName("IKname");
        jsonWriter.Write(nodeObj.name);

        //眼睛
        jsonWriter.WritePropertyName("lEye");
        NodeMessage(jsonWriter, ikControl.lEye);//左眼

        jsonWriter.WritePropertyName("rEye");
        NodeMessage(jsonWriter, ikControl.rEye);//右眼

        jsonWriter.WritePropertyName(nodeObj.name);
        NodeMessage(jsonWriter, nodeObj);//根

        jsonWriter.WritePropertyName("node");
        jsonWriter.WriteArrayStart();
        // Array order follows ikNodeList, and loading depends on it, since SetBodyTransform maps
        // entry i back to ikNodeList[i].
        for (int i = 0; i < nodeList.Count; i++) {
            NodeMessage(jsonWriter, nodeList[i]);
        }
        jsonWriter.WriteArrayEnd();

        //左手
        jsonWriter.WritePropertyName("leftHand");
        jsonWriter.WriteArrayStart();
        for (int i = 0; i < ikControl.leftHand.childCount; i++) {
            // Each direct child starts a fresh path, and Hand appends names as it descends.
            string handName = null;
            Hand(jsonWriter, ikControl.leftHand.GetChild(i), handName);
        }
        jsonWriter.WriteArrayEnd();
        //右手

        jsonWriter.WritePropertyName("rightHand");
        jsonWriter.WriteArrayStart();
        for (int i = 0; i < ikControl.rightHand.childCount; i++) {
            string handName = null;
            Hand(jsonWriter, ikControl.rightHand.GetChild(i), handName);
        }
        jsonWriter.WriteArrayEnd();

        jsonWriter.WriteObjectEnd();//json 对象结束
        return sb.ToString();
    }

    /// <summary>
    /// 记录手链
    /// </summary>
    private static void Hand(JsonWriter json, Transform hand, string handName) {
        // Builds a path relative to the hand: with child Index1 holding Index2, the calls record
        // Index1 and then Index1/Index2, the form Transform.Find accepts when loading.
        handName += hand.name;
        NodeMessage(json, hand, handName);
        for (int i = 0; i < hand.childCount; i++) {
            Hand(json, hand.GetChild(i), handName + "/");
        }
    }

    /// <summary>
    /// 将Transform 转为json
    /// </summary>
    private static void NodeMessage(JsonWriter json, Transform node, string handName = null, float value = 0) {
        // One object per transform, holding name plus world position and world rotation
        // components; name is the hand path, or null for the eyes, root and IK nodes.
        json.WriteObjectStart();

        json.WritePropertyName("name");
        json.Write(handName);//手的每个节点名

        json.WritePropertyName("potx");
        json.Write(GetRound(node.position.x));//位置点

        json.WritePropertyName("poty");
        json.Write(GetRound(node.position.y));//位置点

        json.WritePropertyName("potz");
        json.Write(GetRound(node.position.z));//位置点

        json.WritePropertyName("rotx");
        json.Write(GetRound(node.rotation.x));

        json.WritePropertyName("roty");
        json.Write(GetRound(node.rotation.y));

        json.WritePropertyName("rotz");
        json.Write(GetRound(node.rotation.z));

        json.WritePropertyName("rotw");
        json.Write(GetRound(node.rotation.w));
        json.WriteObjectEnd();
    }

    private static double GetRound(float value, int digit = 3) {
       // The float widens to double and Math.Round rounds midpoints to even by default; 1.23456f
       // gives 1.235.
       return Math.Round(value, digit);
    }

    /// <summary>
    /// 加载IkBody
    /// </summary>
    /// <param name="json"></param>
    /// <param name="bodyControl"></param>
    public static void SetFullIKBody(string json, IKSolverFullBodyControl bodyControl,bool isBody=true) {
        bodyControl.MoveRotation(false);
        // Malformed text throws here, after MoveRotation(false) has run but before the skeleton is
        // enabled or any bone moves.
        JsonData jsonObj = JsonMapper.ToObject(json);
        bodyControl.Skeleton.enabled = true;
        bodyControl.IKBodeSynchronization();
        LoadTheBones(jsonObj, bodyControl, isBody);
        // The coroutine runs on ControllerManager.Instance, so the two later reapplications need
        // that object to stay active; it parses the text again itself.
        ControllerManager.Instance.StartCoroutine(FullikBody(json, bodyControl,isBody));
    }
    /// <summary>
    /// 加载骨骼数据
    /// </summary>
    private static void LoadTheBones(JsonData json, IKSolverFullBodyControl bodyControl, bool isBody) {      
        // Eye entries are applied only when this check finds lEye, and rEye is read under the same
        // check.
        if (StringUtils.CheckContains(json, "lEye")) {
            SetTransform(json["lEye"], bodyControl.lEye, isBody);
            SetTransform(json["rEye"], bodyControl.rEye, isBody);
        } 
        SetBodyTransform(json["node"], bodyControl.ikNodeList, isBody);
        //左手
        SetBodyHand(json["leftHand"], bodyControl, true, isBody);
        //右手
        SetBodyHand(json["rightHand"], bodyControl, false, isBody);
    }
    /// <summary>
    /// 加载手部协程
    /// </summary>
    static IEnumerator FullikBody(string json, IKSolverFullBodyControl bodyControl,bool isBody) {
        // WaitForSeconds uses scaled time, so the pose is reapplied about 0.02 s and 0.04 s after
        // the first load, and never while Time.timeScale is 0.
        yield return new WaitForSeconds(0.02f);
        JsonData js=JsonMapper.ToObject(json); 
        LoadTheBones(js, bodyControl, isBody);
        yield return new WaitForSeconds(0.02f);
        LoadTheBones(js, bodyControl, isBody);
    }
    /// <summary>
    /// 设置任意节点的数据 body 如果是ik身上的节点那么就该isBody 参数
    /// </summary>
    private static void SetTransform(JsonData json, Transform body, bool isBody) {
        // With isBody false only the rotation is restored, and the position stays where it is.
        if (isBody) {
            body.position = Getposition(json);            
        }
        body.rotation = GetQuaternion(json);
    }
    /// <summary>
    /// 从ik节点开始修改位置
    /// </summary>
    private static void SetBodyTransform(JsonData json, List<Transform> body, bool isBody) {
        // The node array must not be longer than ikNodeList, or body[i] throws; any list entries
        // beyond the array are left untouched.
        for (int i = 0; i < json.Count; i++) {
            SetTransform(json[i], body[i], isBody);
        }
    }
    /// <summary>
    /// 设置手的数据
    /// </summary>
    private static void SetBodyHand(JsonData json, IKSolverFullBodyControl bodyControl, bool isL, bool isBody) {
        // Entries without a name key fall back to this finger list, matched by index.
        List<Transform> oldHand;
        if (isL) {
            oldHand = bodyControl.fingerL;
        } else {
            oldHand = bodyControl.fingerR;
        }

        for (int i = 0; i < json.Count; i++) {
            if (ToolsCommon.IsJsonDataKey(json[i], "name")) {
                if (isL) {
                    // Find returns null for a path missing from the current hierarchy, and such an
                    // entry is skipped.
                    if (bodyControl.leftHand.Find(json[i]["name"].ToString())) {
                        if (isBody) {
                            bodyControl.leftHand.Find(json[i]["name"].ToString()).position = Getposition(json[i]);
                        }
                        bodyControl.leftHand.Find(json[i]["name"].ToString()).rotation = GetQuaternion(json[i]);
                    }
                } else {
                    if (bodyControl.rightHand.Find(json[i]["name"].ToString())) {
                        if (isBody) {
                            bodyControl.rightHand.Find(json[i]["name"].ToString()).position = Getposition(json[i]);
                        }
                        bodyControl.rightHand.Find(json[i]["name"].ToString()).rotation = GetQuaternion(json[i]);
                    }
                }
            } else {
                // For the last unnamed entry only the node itself is set; earlier entries also
                // copy their rotation to the first child and to that child's first child.
                if (i == json.Count - 1) {
                    if (isBody) {
                        oldHand[i].position = Getposition(json[i]);
                    }
                    oldHand[i].rotation = GetQuaternion(json[i]);
                } else {
                    if (isBody) {
                        oldHand[i].position = Getposition(json[i]);
                    }
                    oldHand[i].rotation = GetQuaternion(json[i]);
                    oldHand[i].GetChild(0).rotation = oldHand[i].rotation;
                    // A missing grandchild throws from GetChild and is caught and logged, keeping
                    // the rotations already set; a missing first child on the line above is not
                    // caught.
                    try {
                        oldHand[i].GetChild(0).GetChild(0).rotation = oldHand[i].rotation;
                    } catch (Exception ex) {
                        Debug.Log("Exception FullIKPreserve:: "+ex);
                    }
                }
            }
        }
    }
    private void SetHandTransform(JsonData json, Transform form) {
        form.position = Getposition(json);
        form.rotation = GetQuaternion(json);
    }
    /// <summary>
    /// 获取坐标
    /// </summary>
    private static Vector3 Getposition(JsonData json) {
        // Reads the potx, poty and potz values that NodeMessage wrote.
        return new Vector3 {
            x = GetParse(json["potx"]),
            y = GetParse(json["poty"]),
            z = GetParse(json["potz"])
        };
    }
    private static Quaternion GetQuaternion(JsonData json) {
        // Uses the four stored components as written, already rounded to three decimals at save
        // time.
        return new Quaternion {
            x = GetParse(json["rotx"]),
            y = GetParse(json["roty"]),
            z = GetParse(json["rotz"]),
            w = GetParse(json["rotw"])
        };
    }
    private static float GetParse(JsonData data) {
        // Goes through the value's text, so both integer and fractional JSON numbers become a
        // float, e.g. 1.235 becomes 1.235f.
        return float.Parse(data.ToString());
    }
}
