/*
 * Turns the live scene under the "ObjectPool" object into JSON and rebuilds it from that JSON, and
 * does the same for the storyboard and shot-list panels and for login preferences. Saving walks
 * the pool's active children in order and writes one entry per object (transform, character state,
 * lights, effects, bindings, IK and wall data), then adds a camera entry and panel state. Loading
 * takes one of two routes, chosen by isLocal or the saved isScenesAB flag: direct pool allocation,
 * or asset-bundle loading through ObjectInformationTransfer. The bundle route first collects
 * missing bundles into the shared static listFer, downloads them one at a time, polls until the
 * queue is empty and then re-runs the load. The static fields are shared by every call, so
 * StartList must reset the queue and counter before a bundle load begins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using File = System.IO.File;
using MVCS;
using DG.Tweening;

public class SceneData 
{

    /// <summary>
    /// Scene name found by GetABUrlList or ABLoadSceneData; SaveSceneData writes it back as the
    /// top-level "name", so a save keeps the name of the last scene loaded.
    /// </summary>
    private static string sceneName;        //场景名称
    /// <summary>
    /// Reset to 0 at the start of every ABLoadSceneData call.
    /// </summary>
    private static  float time=0;           //沉睡时间
    /// <summary>
    /// Emptied at the start of each bundle scene load.
    /// </summary>
    private static List<string> abNameList = new List<string>();

    /// <summary>
    /// Queue of bundles still to fetch. SetABUrl appends to it, TheDownload removes from the front,
    /// and IsDictionaryBool polls it until it is empty. It is shared by every load and cleared by
    /// StartList.
    /// </summary>
    private static List<ObjectInformationTransfer> listFer = new List<ObjectInformationTransfer>();      //AB子项路劲

    /// <summary>
    /// Polling flag. IsDictionaryBool sets it while downloads are pending and clears it once before
    /// running its completion action. ABLoadSceneData's 3-second finish step only runs when this is
    /// false.
    /// </summary>
    private static bool isHttp;

    /// <summary>
    /// Total queue length captured when a download batch starts, used as the denominator in the
    /// "n/total" progress text.
    /// </summary>
    private static int listCount;           //ab资源数量
    /// <summary>
    /// Progress counter shown as the numerator; it is incremented before each download starts and
    /// reset to 0 by StartList.
    /// </summary>
    private static int downlondNumber;      //下载数量

    /// <summary>
    /// 保存场景数据
    /// </summary>
    public static string SaveSceneData()
    {
        // Builds one JSON document for the whole scene: header flags, one depth-of-field object,
        // one entry per active pool child, an optional main-camera entry, changeScope and optional
        // 2D brush state. LoadSceneData and ABLoadSceneData read the same keys back.
        Debug.Log("保存数据");
        // The pool must exist; if GameObject.Find returns null, the childCount access below throws
        // a NullReferenceException.
        GameObject itemPool = GameObject.Find("ObjectPool");
        JsonData json = new JsonData();
        json["name"] = sceneName;
        json["status"] = 1;
        json["face"] = 0;
        // Value 1 makes LoadSceneData treat the save as a bundle scene and send it down the
        // ABLoadSceneData route.
        json["isScenesAB"] = 1;      //场景AB包标志 1是AB包储存3D场景

        // Counts every pool child, inactive ones included, plus one; the camera entry is appended
        // to data separately after the loop.
        json["size"] = itemPool.transform.childCount + 1;

        json["isVip"] = PublicAttribute.IsVip;
        json["data"] = new JsonData();

        // Stored as an array holding a single object, which both loaders iterate with foreach.
        json["deapthfield"] = new JsonData();

        JsonData deapthData = new JsonData();
        deapthData["foucsIndex"] = Singleton<ControllerManager>.Instance.leftPanelControl.foucsIndex;

        // The focus slider value is stored only above 24. When the key is absent on load, the
        // slider keeps whatever value it already has.
        if (Singleton<ControllerManager>.Instance.view.leftPanel != null)
            if (Singleton<ControllerManager>.Instance.view.leftPanel.sliderFocus.value > 24)
            {
                deapthData["foucsIndexSliderValue"] = Singleton<ControllerManager>.Instance.view.leftPanel.sliderFocus.value;
                Debug.Log("cccccccccccccc");
            }
        deapthData["frameIndex"] = Singleton<ControllerManager>.Instance.leftPanelControl.frameIndex;
        deapthData["ison"] = Singleton<ControllerManager>.Instance.view.leftPanel.toggle_FocusDepth.isOn;
        deapthData["depth"] = Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldFocalLength;
        deapthData["distance"] = Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldDistance;
        deapthData["foregroudDis"] = Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldForegroundDistance;
           // The loaders handle this slider value differently: the direct path recomputes the
           // slider as 20 minus the foreground distance, while the bundle path restores this saved
           // value and derives the distance from it.
           deapthData["SliderVilue"] = Singleton<ControllerManager>.Instance.view.leftPanel.Slider_Foreground.value;
        deapthData["depthView"] = PublicAttribute.Length;

        json["deapthfield"].Add(deapthData);

        // Entries follow sibling order, and the bind keys below store sibling indices, so
        // reloading matches bindings against the pool's order at that time.
        foreach (Transform item in itemPool.transform)
        {
            // Inactive children are skipped. They still count in sibling indices and in "size",
            // though.
            if (!item.gameObject.activeSelf)
                continue;

            JsonData msgJson = new JsonData();
            msgJson["itemName"] = item.name;
            // isAB is written only for objects carrying ItemData. Loaders treat an entry without
            // the key like isAB 0 and allocate it straight from the pool.
            if (item.GetComponent<ItemData>())
            {
                //是否是AB包物体
                if (!item.GetComponent<ItemData>().IsAB)
                {
                    msgJson["isAB"] = 0;
                }
                else
                {
                    msgJson["isAB"] = 1;
                }
                msgJson["abPath"] = item.GetComponent<ItemData>().AbPath;
                msgJson["urlPath"] = item.GetComponent<ItemData>().UrlPaht;
            }

            //绑定物体
            if (Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.Count != 0)
                if (Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.ContainsKey(item.gameObject))
                {
                    List<GameObject> bindList = Singleton<ControllerManager>.Instance.rightClickCommon.bindDic[item.gameObject];
                    if (bindList.Contains(item.gameObject))
                    {
                        msgJson["bindData"] = new JsonData();
                        // Both the index and the name are stored, and the loaders require both to
                        // match a pool child before they restore a binding.
                        msgJson["bindkeyIndex"] = item.GetSiblingIndex();      //绑定的人物
                        msgJson["bindkey"] = item.name;      //绑定的人物

                        foreach (GameObject bingItem in bindList)
                        {
                            JsonData bindJson = new JsonData();
                            bindJson["bindValue"] = bingItem.name;      //被绑定的物体
                            bindJson["bindValueIndex"] = bingItem.transform.GetSiblingIndex();      //被绑定的物体
                            msgJson["bindData"].Add(bindJson);
                        }
                    }
                }


            //寄存本脚本物体位置信息
            msgJson["position"] = ToolUtils.Vec2Str(item.position);
            // Uses ToolUtils.Vec2Str; the loaders read these strings back with ToolUtils.Str2Vec.
            msgJson["rotation"] = ToolUtils.Vec2Str(item.eulerAngles);
            msgJson["scale"] = ToolUtils.Vec2Str(item.localScale);

            CharacterItem character = item.GetComponent<CharacterItem>();
            // The exact type check leaves out subclasses of CharacterItem, so their status, face
            // and clothes are not written here.
            if (character && character.GetType() == typeof(CharacterItem))
            {
                CharacterItem charac = character;
                msgJson["status"] = charac.GetStaus();
                msgJson["face"] = charac.GetFace();
                msgJson["clothes"] = charac.GetClothesJson();
                Debug.Log("衣服" + charac.GetClothesJson() + "状态" + charac.GetStaus());
            }

            //照片墙信息
            PictureObjItem pictureObjItem = item.GetComponent<PictureObjItem>();
            if (pictureObjItem)
            {
                msgJson["msgData"] = pictureObjItem.GetItemJson(true);
            }

            //为人物添加子项目数据
            if (item.GetComponentsInChildren<ItemStatesControl>().Length > 1)
            {
                // GetComponentsInChildren includes the object itself, so this runs only when at
                // least one descendant also has ItemStatesControl. Only direct children carrying
                // the component are recorded.
                msgJson["childData"] = new JsonData();
                foreach (Transform item1 in item)
                {
                    if (item1.GetComponent<ItemStatesControl>())
                    {
                        JsonData childMsg = new JsonData();
                        childMsg["childName"] = item1.name;
                        childMsg["childPos"] = ToolUtils.Vec2Str(item1.position);
                        childMsg["childRot"] = ToolUtils.Vec2Str(item1.eulerAngles);
                        childMsg["childScl"] = ToolUtils.Vec2Str(item1.localScale);
                        msgJson["childData"].Add(childMsg);
                    }
                }
            }

            // Background objects keep their image path under "absPath"; the loaders call
            // setAbsolutePath and then LoadPicture with it.
            if (item.GetComponent<BGObject>())
            {
                msgJson["absPath"] = item.GetComponent<BGObject>().getAbsolutePath();
            }


            // isSun and both light intensities are saved together. GetItemGO reads MaxIntensity
            // and ViceIntensity whenever isSun is present, so these three keys must stay together.
            if (item.GetComponent<ItemLight>())
            {
                msgJson["isSun"] = item.GetComponent<ItemLight>().isSun;
                msgJson["MaxIntensity"] = item.GetComponent<ItemLight>().MainLight.intensity;
                msgJson["ViceIntensity"] = item.GetComponent<ItemLight>().ViceLight.intensity;
            }

            // One ParticleTime entry is written per ParticleSystem_Test found under the effect, in
            // hierarchy order. GetItemGO reads them back by position, so the effect's children
            // must keep the same count and order.
            if (item.tag == "Effect")
            {
                ParticleSystem_Test[] particles = item.GetComponentsInChildren<ParticleSystem_Test>();
                msgJson["ParticleTime"] = new JsonData();
                for (int i = 0; i < particles.Length; i++)
                {
                    if (particles[i].GetComponent<ParticleSystem_Test>())
                    {
                        JsonData childInfoJson = new JsonData();
                        childInfoJson["childParticleTime"] = particles[i].GetComponentInChildren<ParticleSystem_Test>().GetPlaybackTime();
                        msgJson["ParticleTime"].Add(childInfoJson);
                    }
                }
            }

            // Adds the ikData, ikSkeleton and wallPath keys, as empty strings when the object has
            // no such component, so every entry carries them.
            NewSceneData(item, msgJson);

            json["data"].Add(msgJson);
        }

        // The camera is saved under its own object name with an integer field of view. The direct
        // loader restores it when the name is "MainCamera" and falls back to 30 when fieldOfView
        // is missing.
        if (Camera.main)
        {
            Transform camTrans = Camera.main.transform;
            JsonData cammsgJson = new JsonData();
            cammsgJson["itemName"] = camTrans.name;
            cammsgJson["position"] = ToolUtils.Vec2Str(camTrans.position);
            cammsgJson["rotation"] = ToolUtils.Vec2Str(camTrans.eulerAngles);
            cammsgJson["fieldOfView"] = (int)Camera.main.fieldOfView;

            json["data"].Add(cammsgJson);
        }

        // The empty JsonData is replaced straight away by the plain value, which ABLoadSceneData
        // parses as a bool.
        json["changeScope"] = new JsonData();
        json["changeScope"] = PublicAttribute.changeScope;

        // Brush state is written only when the 2D brush panel exists, and the slider value only
        // when that panel has a slider. GetBrushData checks each key separately.
        if (Singleton<ControllerManager>.Instance.view.twoDBrushPanel != null)
        {
            json["BrushState"] = new JsonData();
            JsonData BrushJson = new JsonData();
            BrushJson["ErasureTriggleState"] = PublicAttribute.isOpenErasureTriggle;
            BrushJson["BrushTriggleState"] = PublicAttribute.isOpenBrushTriggle;
            BrushJson["BgBrushPath"] = TwoDBrushControl.brushpath;
            BrushJson["NowBrushPath"] = TwoDBrushControl.changedbrushpath;
            if (Singleton<ControllerManager>.Instance.view.twoDBrushPanel.brushSlider != null)
            {
                BrushJson["BrushSlider"] = Singleton<ControllerManager>.Instance.view.twoDBrushPanel.brushSlider.value;
            }
            BrushJson["BrushTextValue"] = TwoDBrushControl.brushInitValue;
            Debug.Log(TwoDBrushControl.brushInitValue);
            json["BrushState"].Add(BrushJson);
        }

        // A null ItemData path or a null brush path serialises as JSON null. The loaders test some
        // of these with != null before using them.
        return json.ToJson();
    }

    /// <summary>
    /// 场景数据
    /// </summary>
    /// <param name="itemTrans"></param>
    /// <param name="data"></param>
    private static void NewSceneData(Transform itemTrans, JsonData data)
    {
        /// FullIK信息存储
        if (itemTrans.GetComponent<IKSolverFullBodyControl>())
        {
            // Always writes ikData, ikSkeleton and wallPath, using empty strings when the
            // component is absent. The loaders skip a value whose string form is empty, so objects
            // without these components load without attempting IK or wall restore.
            IKSolverFullBodyControl fullBody = itemTrans.GetComponent<IKSolverFullBodyControl>();
            data["ikData"] = FullIKPreserve.SetFullIKJsonData(fullBody);
            data["ikSkeleton"] = fullBody.Skeleton.enabled;
        }
        else
        {
            // An empty string, not a missing key, lets SetObjcetInformation's ContainsKey check
            // pass while its empty-string check still skips the IK restore.
            data["ikData"] = string.Empty;
            data["ikSkeleton"] = string.Empty;
        }

        /// 多图显示
        if (itemTrans.GetComponent<Wall>())
        {
            data["wallPath"] = itemTrans.GetComponent<Wall>().wallPaht;
        }
        else
        {
            data["wallPath"] = string.Empty;
        }
    }

    /// <summary>
    /// 保存场景数据
    /// </summary>
    public static string SaveSceneData(GameObject currentGo, JsonData msgData)
    {
        // Lighter snapshot: no name, depth of field, camera or brush state. The currently selected
        // object's entry is replaced by the caller's msgData, and "size" here is the raw child
        // count without the extra one.
        GameObject itemPool = GameObject.Find("ObjectPool");

        JsonData json = new JsonData();
        json["status"] = 1;
        json["face"] = 0;
        json["size"] = itemPool.transform.childCount;
        json["data"] = new JsonData();
        // Setting the array type means an empty pool still serialises "data" as an empty array.
        json["data"].SetJsonType(JsonType.Array);

        foreach (Transform item in itemPool.transform)
        {
            if (!item.gameObject.activeSelf)
                continue;

            JsonData msgJson = new JsonData();

            //是否是当前选择物体
            if (currentGo && item.gameObject == currentGo)
            {
                // The caller's JsonData is used as it is, not copied, so the NewSceneData call
                // below adds ikData, ikSkeleton and wallPath to the caller's own object.
                msgJson = msgData;
            }
            else
            {
                //寄存本脚本物体位置信息
                msgJson["itemName"] = item.name;
                msgJson["position"] = ToolUtils.Vec2Str(item.position);
                msgJson["rotation"] = ToolUtils.Vec2Str(item.eulerAngles);
                msgJson["scale"] = ToolUtils.Vec2Str(item.localScale);

                CharacterItem character = item.GetComponent<CharacterItem>();
                if (character && character.GetType() == typeof(CharacterItem))
                {
                    CharacterItem charac = character;
                    msgJson["status"] = charac.GetStaus();
                    msgJson["face"] = charac.GetFace();
                    msgJson["clothes"] = charac.GetClothesJson();
                }

                if (item.GetComponent<BGObject>())
                {
                    msgJson["absPath"] = item.GetComponent<BGObject>().getAbsolutePath();
                }
            }

            NewSceneData(item, msgJson);

            json["data"].Add(msgJson);
        }

        return json.ToJson();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public static void LoadSceneData(string jsonStr, bool isLocal = false, string urlPath = null)
    {
        // Both cache folders are created before anything else, because the bundle route lists
        // CATCHPATH_DECOMPRESSION with Directory.GetDirectories, which throws on a missing folder.
        if (!Directory.Exists(Constant.CATCHPATH_DECOMPRESSION))
        {
            Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        }
        if (!Directory.Exists(Constant.CATCHPATH_RESOURCES))
            Directory.CreateDirectory(Constant.CATCHPATH_RESOURCES);

        // The skybox is cleared and the UI switched to the 3D unselected state even when jsonStr
        // turns out to be empty just below.
        Singleton<ControllerManager>.Instance.view.skyBox.ClearSkyBox();
        Singleton<ControllerManager>.Instance.view.HideUIPanel(EnumController.UIPanelType.StoryboardPanel);
        Singleton<ControllerManager>.Instance.view.projectPanel.SetDendrogram(true);
        PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        // Only the first 50 characters are logged; shorter strings, or null, are logged whole.
        Debug.Log("加载场景数据：" + (jsonStr != null && jsonStr.Length > 50 ? jsonStr.Substring(0, 50) : jsonStr));

        // Null or empty input returns here, after the UI reset above.
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("场景数据不能为空 " + jsonStr);
            return;
        }

         // Bindings from any earlier scene are dropped before the new entries rebuild bindDic.
         Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.Clear();
         JsonData json = JsonMapper.ToObject(jsonStr);
         // The saved flag is consulted only when the caller passed isLocal false. For example,
         // isScenesAB 1 turns isLocal true, which selects the bundle route in the else branch
         // below; isScenesAB 0 keeps the direct pool route.
         if (!isLocal && ToolsCommon.IsJsonDataKey(json, "isScenesAB"))
         {
             int isScenesAB = int.Parse(json["isScenesAB"].ToString());
             if (isScenesAB == 0)
             {
                 isLocal = false;
             }
             else
             {
                 isLocal = true;
             }
             Debug.Log("Debug::" + isScenesAB);
         }


        Debug.Log("Log::" + isLocal);

        // isLoadResource true means the bundle route; false means the direct pool route.
        PublicAttribute.isLoadResource = isLocal;
        if (!PublicAttribute.isLoadResource)
        {
            Debug.Log("加载的是否本地资源");
            // Creates an empty pool at the origin if none exists, so the binding lookups below
            // have a parent to search.
            GameObject itemPool = GameObject.Find("ObjectPool");
            if (!itemPool)
            {
                itemPool = new GameObject("ObjectPool");
                itemPool.transform.localPosition = Vector3.zero;
                itemPool.transform.rotation = Quaternion.identity;
                itemPool.transform.localScale = Vector3.one;
            }
            // Every depth-of-field object must carry "ison"; depth, distance, foregroudDis and
            // depthView are parsed only when it is true, and a missing one throws.
            if (StringUtils.CheckContains(json, "deapthfield"))
            {
                foreach (JsonData d in json["deapthfield"])
                {
                    if (StringUtils.CheckContains(d, "foucsIndex"))
                    {
                        Singleton<ControllerManager>.Instance.leftPanelControl.foucsIndex = int.Parse(d["foucsIndex"].ToString());
                        Singleton<ControllerManager>.Instance.view.leftPanel.LoadSetFoucs(Singleton<ControllerManager>.Instance.leftPanelControl.foucsIndex);
                    }
                    if (StringUtils.CheckContains(d, "frameIndex"))
                    {
                        Singleton<ControllerManager>.Instance.leftPanelControl.frameIndex = int.Parse(d["frameIndex"].ToString());
                        Singleton<ControllerManager>.Instance.view.leftPanel.LoadFouceSelect(Singleton<ControllerManager>.Instance.leftPanelControl.frameIndex);
                    }

                    bool ison = bool.Parse(d["ison"].ToString());
                    if (ison == true)
                    {
                        Singleton<ControllerManager>.Instance.view.leftPanel.toggle_FocusDepth.isOn = true;
                        Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = float.Parse(d["depth"].ToString());
                        Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldDistance = float.Parse(d["distance"].ToString());
                        Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldForegroundDistance = float.Parse(d["foregroudDis"].ToString());
                        // The slider runs inversely to the foreground distance over a range of 20;
                        // for example, a saved foregroudDis of 5 puts the slider at 15.
                        Singleton<ControllerManager>.Instance.view.leftPanel.Slider_Foreground.value = 20 - Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldForegroundDistance;
                        PublicAttribute.Length = int.Parse(d["depthView"].ToString());
                        Debug.Log("加载效果" + PublicAttribute.Length);
                    }
                    else
                    {
                        Singleton<ControllerManager>.Instance.view.leftPanel.toggle_FocusDepth.isOn = false;
                    }
                }
            }

            // Entries are processed in saved order, so camera and binding data are applied as they
            // are reached.
            foreach (JsonData data in json["data"])
            {
                // Bindings are matched against the children the pool holds at this point in the
                // loop, by both sibling index and name. A key already in bindDic is not added
                // again, and its value list is then left untouched.
                if (StringUtils.CheckContains(data, "bindData") && StringUtils.CheckContains(data, "bindkey") && StringUtils.CheckContains(data, "bindkeyIndex"))
                {
                    GameObject BindData = null;
                    foreach (Transform bind in itemPool.transform)         
                    {
                        if (bind.GetSiblingIndex() == int.Parse(data["bindkeyIndex"].ToString()))
                            if (bind.name == data["bindkey"].ToString())
                                if (!Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.ContainsKey(bind.gameObject))
                                {
                                    Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.Add(bind.gameObject, new List<GameObject>());
                                    BindData = bind.gameObject;
                                }
                    }
                    // Each bound object is appended to the list of the key found above, matched
                    // the same way by name and sibling index.
                    foreach (JsonData binddata in data["bindData"])
                    {
                        if (StringUtils.CheckContains(binddata, "bindValue") && StringUtils.CheckContains(binddata, "bindValueIndex"))
                        {
                            foreach (Transform bindValue in itemPool.transform)
                            {
                                if (bindValue.name == binddata["bindValue"].ToString() && bindValue.GetSiblingIndex() == int.Parse(binddata["bindValueIndex"].ToString()))
                                    if (Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.ContainsKey(BindData))
                                        Singleton<ControllerManager>.Instance.rightClickCommon.bindDic[BindData].Add(bindValue.gameObject);
                            }                        
                        }
                    }

                }
                // position and rotation are required on every entry; a missing key throws before
                // any allocation.
                string itemName = data["itemName"].ToString();
                Vector3 pos = ToolUtils.Str2Vec(data["position"].ToString());
                Vector3 rot = ToolUtils.Str2Vec(data["rotation"].ToString());

                GameObject itemGo = null;
                // isAB 0 allocates synchronously from the pool by name. Any other value goes
                // through AllocateAB, which hands the object to a callback.
                if (ToolsCommon.IsJsonDataKey(data, "isAB"))
                {
                    if (int.Parse(data["isAB"].ToString()) == 0)
                    {
                        itemGo = Singleton<ControllerManager>.Instance.objectPool.Allocate(itemName);
                        if(itemGo != null && itemGo.transform.Find("Trigger"))
                        {
                            itemGo.transform.Find("Trigger").gameObject.SetActive(true);
                        }

                        if (itemGo && itemGo.GetComponent<ItemLight>())
                        {
                            itemGo.GetComponent<ItemLight>().isSun = bool.Parse(data["isSun"].ToString());
                        }
                    }
                    else
                    {

                        // urlPath is only ever overwritten, so an entry without its own urlPath
                        // reuses the last one seen, or the method argument.
                        if (ToolsCommon.IsJsonDataKey(data, "urlPath"))
                        {
                            urlPath = data["urlPath"].ToString();
                        }
                        string abPath = data["abPath"].ToString();
                        // The callback performs the full restore via GetItemGO. itemGo stays null
                        // for this entry, so the GetItemGO call at the end of the loop does
                        // nothing for it.
                        Singleton<ControllerManager>.Instance.objectPool.AllocateAB(itemName, abPath, urlPath, delegate (GameObject go) {
                            GetItemGO(go, data);
                            if (go != null && go.transform.Find("Trigger"))
                            {
                                go.transform.Find("Trigger").gameObject.SetActive(true);
                            }
                            if (go.GetComponent<ItemLight>())
                            {
                                if (StringUtils.CheckContains(data, "isSun"))
                                    go.GetComponent<ItemLight>().isSun = bool.Parse(data["isSun"].ToString());
                            }
                        });
                    }
                }
                else
                {
                    // Entries without an isAB key take the same direct pool route as isAB 0.
                    itemGo = Singleton<ControllerManager>.Instance.objectPool.Allocate(itemName);
                    if (itemGo != null && itemGo.transform.Find("Trigger"))
                    {
                        itemGo.transform.Find("Trigger").gameObject.SetActive(true);
                    }

                    if (itemGo)
                    {
                        if (itemGo.GetComponent<ItemLight>())
                        {
                            if (StringUtils.CheckContains(data, "isSun"))
                                itemGo.GetComponent<ItemLight>().isSun = bool.Parse(data["isSun"].ToString());
                        }
                    }
                }

                // The main camera's pose and field of view are applied here, and continue skips
                // the GetItemGO restore for this entry.
                if (itemName == "MainCamera")
                {
                    Debug.LogError("设置主相机x::" + pos.x + "y::" + pos.y + "z::" + pos.z);
                    Transform camTrans = Camera.main.transform;
                    camTrans.position = pos;
                    camTrans.eulerAngles = rot;

                    if (StringUtils.CheckContains(data, "fieldOfView"))
                    {
                        Camera.main.fieldOfView = int.Parse(data["fieldOfView"].ToString());
                    }
                    else
                    {
                        // Entries saved without a field of view get 30.
                        Camera.main.fieldOfView = 30;
                    }
                    continue;
                }

                // The background picture is loaded here, and GetItemGO below also runs its own
                // Background branch for the same entry.
                if (itemName == "Background" && StringUtils.CheckContains(data, "absPath") && data["absPath"] != null)
                {
                    if (itemGo != null && itemGo.GetComponent<BGObject>() != null)
                    {
                        BGObject bGImage = itemGo.GetComponent<BGObject>();
                        Debug.Log(data["absPath"].ToString());
                        bGImage.setAbsolutePath(data["absPath"].ToString());
                        bGImage.LoadPicture();
                    }
                }


                // Does nothing when itemGo is null, which covers bundle entries and names the pool
                // could not supply.
                GetItemGO(itemGo, data);
            }

            // Runs straight after the loop, before any bundle callbacks from AllocateAB have
            // necessarily completed.
            Singleton<ControllerManager>.Instance.view.skyBox.ForeachObjectPool(true);
        }
        else
        {
            // The download queue and counter are reset before the bundle loader starts collecting
            // missing bundles.
            StartList();
            ABLoadSceneData(jsonStr, urlPath);
        }
    }


    /// <summary>
    /// 获取绑定物体
    /// </summary>
    ///<param name="gameObject"></param>
    ///<param name="data"></param>
    private static void GetBindItemGo(GameObject bindItemGo, JsonData data)
    {
        // Restores one bound object from bindName, bindPos, bindRot and the optional bindScl, plus
        // character and IK state from each perbindData element. A null object leaves everything
        // unchanged.
        if (bindItemGo)
        {
            bindItemGo.name = data["bindName"].ToString();
            bindItemGo.transform.position = ToolUtils.Str2Vec(data["bindPos"].ToString());
            Debug.Log("loadBindPos:" + ToolUtils.Str2Vec(data["bindRot"].ToString()));
            bindItemGo.transform.eulerAngles = ToolUtils.Str2Vec(data["bindRot"].ToString());


            // The parsed itemScale is not used; the scale is parsed a second time for the
            // assignment.
            if (StringUtils.CheckContains(data, "bindScl"))
            {
                Vector3 itemScale = ToolUtils.Str2Vec(data["bindScl"].ToString());
                bindItemGo.transform.localScale = ToolUtils.Str2Vec(data["bindScl"].ToString());
            }

            // Character state is restored only on objects tagged "Charactor", and only when
            // perbindData exists.
            if (bindItemGo.tag == "Charactor")
                if (StringUtils.CheckContains(data, "perbindData"))
                {
                    foreach (JsonData personData in data["perbindData"])
                    {
                        CharacterItem characterItem = bindItemGo.GetComponent<CharacterItem>();

                        if (characterItem)
                        {
                            // NeedRecord is set for any CharacterItem, subclasses included; face,
                            // status and clothes are applied only to the exact type.
                            characterItem.NeedRecord = true;
                            if (characterItem.GetType() == typeof(CharacterItem))
                            {
                                CharacterItem charac = characterItem;
                                if (StringUtils.CheckContains(personData, "bindface"))
                                {
                                    charac.SetFace(int.Parse(personData["bindface"].ToString()));
                                }

                                // bindstatus is required here. bindface and bindclothes are
                                // optional.
                                charac.SetStauts(int.Parse(personData["bindstatus"].ToString()));

                                //老的存档从这里读取						
                                try
                                {
                                    // Clothes errors are caught and logged, so a bad clothes
                                    // string does not stop the IK restore that follows.
                                    if (StringUtils.CheckContains(personData, "bindclothes"))
                                    {
                                        try
                                        {
                                            charac.SetClothesJson(personData["bindclothes"].ToString());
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
                            }
                        }


                        // IK data is applied only when present, non-null and not empty, matching
                        // the empty strings that NewSceneData writes for objects without IK.
                        if (personData.ContainsKey("bindikData"))
                            if (personData["bindikData"] != null)
                                if (personData["bindikData"].ToString() != string.Empty)
                                {
                                    IKSolverFullBodyControl fullBody = bindItemGo.GetComponent<IKSolverFullBodyControl>();
                                    // Deferred by 0.1 through ToolsCommon.DelayedTime; the
                                    // delegate keeps personData and fullBody for when it runs.
                                    ToolsCommon.DelayedTime(0.1f, delegate {
                                        FullIKPreserve.SetFullIKBody(personData["bindikData"].ToString(), fullBody, true);
                                    });

                                }

                    }
                }
        }
    }

    /// <summary>
    /// 获取物体
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="data"></param>
    private static void GetItemGO(GameObject itemGo, JsonData data)
    {
        // Applies one saved entry to an allocated object: registration, light, effect timing,
        // background or picture panel, transform, children, character, IK and wall. Shared by the
        // direct loader, AllocateAB callbacks, LocalLoad and the download fallback. A null object
        // is ignored.
        if (itemGo)
        {
            // Every restored object is registered with the skybox's CurrentObjects, including
            // objects the direct loader has already placed.
            Singleton<ControllerManager>.Instance.view.skyBox.CurrentObjects.Add(itemGo);
            if (itemGo.GetComponent<ItemLight>())
            {
                // Each light loaded becomes currentLight, so the last light in data order wins.
                // ABLoadSceneData later activates that object.
                Singleton<ControllerManager>.Instance.lights.currentLight = itemGo;
                if (StringUtils.CheckContains(data, "isSun"))
                {
                    itemGo.GetComponent<ItemLight>().isSun = bool.Parse(data["isSun"].ToString());
                    // When isSun is present, MaxIntensity and ViceIntensity are required, and the
                    // skybox is reloaded for every such light.
                    itemGo.GetComponent<ItemLight>().MainInt = float.Parse(data["MaxIntensity"].ToString());
                    itemGo.GetComponent<ItemLight>().ViceInt = float.Parse(data["ViceIntensity"].ToString());
                    Singleton<ControllerManager>.Instance.view.skyBox.LoadSkyBox();
                }
            }

            // Particle i reads the i-th ParticleTime entry. If the effect now has more
            // ParticleSystem_Test children than were saved, the index runs past the array.
            if (itemGo.tag == "Effect")
            {
                ParticleSystem_Test[] particles = itemGo.GetComponentsInChildren<ParticleSystem_Test>();
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].LoadEffect(float.Parse(data["ParticleTime"][i]["childParticleTime"].ToString()));
                }
            }

            // Only objects named exactly "Background" or "Item_BGPanel" get picture data; the
            // panel's msgData is parsed and loaded through PictureObjItem.
            if (data["itemName"].ToString() == "Background" && StringUtils.CheckContains(data, "absPath") && data["absPath"] != null)
            {
                if(itemGo.GetComponent<BGObject>() != null)
                {
                    Debug.Log("加载背景");
                    BGObject bGImage = itemGo.GetComponent<BGObject>();
                    Debug.Log(data["absPath"].ToString());
                    bGImage.setAbsolutePath(data["absPath"].ToString());
                    bGImage.LoadPicture();
                }
            }
            else if (data["itemName"].ToString() == "Item_BGPanel")
            {
                // msgData is required for Item_BGPanel objects that carry PictureObjItem.
                PictureObjItem pictureObjItem = itemGo.GetComponent<PictureObjItem>();
                if (pictureObjItem)
                {
                    string _itemJson = data["msgData"].ToString();
                    PictureData _itemdata = pictureObjItem.ParseItemJson(_itemJson, true);
                    pictureObjItem.LoadData(_itemdata, false);
                }
            }

            // Position and rotation are set before ChildSetInfo and before scale, so child data is
            // applied with the parent already posed.
            itemGo.transform.position = ToolUtils.Str2Vec(data["position"].ToString());
            itemGo.transform.eulerAngles = ToolUtils.Str2Vec(data["rotation"].ToString());

            // Receives the whole entry, which includes any childData written at save time.
            Singleton<ControllerManager>.Instance.objectPool.ChildSetInfo(data, itemGo.transform);
            if (StringUtils.CheckContains(data, "scale"))
            {
                Vector3 itemScale = ToolUtils.Str2Vec(data["scale"].ToString());
                itemGo.transform.localScale = itemScale;
            }

            // Same exact-type rule as saving: NeedRecord is set on any CharacterItem, while face,
            // status and clothes are applied only to the plain type.
            CharacterItem characterItem = itemGo.GetComponent<CharacterItem>();
            if (characterItem)
            {
                characterItem.NeedRecord = true;
                if (characterItem.GetType() == typeof(CharacterItem))
                {
                    CharacterItem charac = characterItem;
                    if (StringUtils.CheckContains(data, "face"))
                    {
                        charac.SetFace(int.Parse(data["face"].ToString()));
                    }

                    // status is required for plain CharacterItem entries; a missing key throws out
                    // of GetItemGO.
                    charac.SetStauts(int.Parse(data["status"].ToString()));

                    //老的存档从这里读取	
                    try
                    {
                        // The nested try blocks keep a failing SetClothesJson from stopping the IK
                        // and wall restore below.
                        if (StringUtils.CheckContains(data, "clothes"))
                        {
                            try
                            {
                                charac.SetClothesJson(data["clothes"].ToString());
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
                }
            }

            //ik信息读取
            if (data.ContainsKey("ikData"))
                if (data["ikData"] != null)
                    if (data["ikData"].ToString() != string.Empty)
                    {
                        // The IK pose is applied after a 0.1 delay, unlike SetObjcetInformation,
                        // which applies it at once.
                        IKSolverFullBodyControl fullBody = itemGo.GetComponent<IKSolverFullBodyControl>();
                        ToolsCommon.DelayedTime(0.1f, delegate{
                            FullIKPreserve.SetFullIKBody(data["ikData"].ToString(), fullBody, true);
                        });

                    }

            //多图信息读取
            if (data.ContainsKey("wallPath"))
                if (data["wallPath"] != null)
                    if (data["wallPath"].ToString() != string.Empty)
                        itemGo.GetComponent<Wall>().LoadPicture(data["wallPath"].ToString());
        }
        else
        {
            //没找到物体
        }
    }


    /// <summary>
    /// 初始化列表
    /// </summary>
    public static void StartList()
    {
        // Must run before a bundle load, because listFer and downlondNumber persist across calls.
        if (listFer.Count > 0)
        {
            listFer.Clear();
        }
        downlondNumber = 0;
    }

    /// <summary>
    /// Works out the bundle file path for every entry that has abPath and queues through SetABUrl
    /// any entry whose file is missing. Returns true when listFer is non-empty after the loop. Also
    /// sets sceneName and clears isHttp.
    /// </summary>
    public static bool GetABUrlList(string jsonStr, string urlPath = null)
    {
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("场景数据不能为空");
            return false;
        }
        JsonData json = JsonMapper.ToObject(jsonStr);

        // temp ends up holding the last cache folder whose name, before the first underscore,
        // equals the scene name; it stays null when none matches.
        string temp = null;
        string StrName = null;
        if (ToolsCommon.IsJsonDataKey(json, "name"))
        {
            if (json["name"] != null)
                StrName = json["name"].ToString();
        }
        isHttp = false;

        sceneName = StrName;
        // Only the part after the last '/' is compared. For example, a folder ".../cache/Farm_01"
        // with scene name "Farm" gives "Farm" and matches.
        string[] abPathList = Directory.GetDirectories(Constant.CATCHPATH_DECOMPRESSION);
        foreach (string dir in abPathList)
        {
            string filePath = dir.Split('/')[dir.Split('/').Length - 1];
            if (filePath.Split('_')[0] == StrName)
            {
                temp = dir;
            }
        }

        // 获取当前平台
        string plat = string.Empty;
        // Produces the bundle suffix, such as "standalonewindows" from
        // PlatformName.StandaloneWindows. On any other platform plat stays empty and names end
        // with a bare dot.
        switch (UnityEngine.Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                plat = PlatformName.StandaloneWindows.ToString().ToLower(); break;
            case RuntimePlatform.WindowsEditor: plat = PlatformName.StandaloneWindows.ToString().ToLower(); break;
            case RuntimePlatform.IPhonePlayer: plat = PlatformName.iOS.ToString().ToLower(); break;
            case RuntimePlatform.Android: plat = PlatformName.Android.ToString().ToLower(); break;
        }

        // Every entry must have itemName, the camera entry included.
        foreach (JsonData data in json["data"])
        {
            string itemName = data["itemName"].ToString();

            string filePath = null;
            string abNamePath = itemName + "." + plat;

            if (StringUtils.CheckContains(data, "abPath"))
            {
                if (data["abPath"] != null)
                {
                    string abPath = data["abPath"].ToString();
                    string sceneParentDir = null;
                    // With a matched folder, the path is rebuilt under that folder's parent using
                    // the second-to-last segment of abPath. For example, temp "C:/cache/Farm_01"
                    // and abPath "x/Pack/Tree.android" on Windows give
                    // "C:/cache/Pack/Tree.standalonewindows".
                    if (temp != null)
                    {
                        for (int i = 0; i < temp.Split('/').Length - 1; i++)
                        {
                            sceneParentDir = sceneParentDir + temp.Split('/')[i] + "/";
                        }

                        filePath = sceneParentDir + abPath.Split('/')[abPath.Split('/').Length - 2] + "/" + itemName + "." + plat;
                    }
                    else
                    {
                        // With no matched folder, the saved abPath is used as it is.
                        filePath = abPath;
                    }
                }
            }


            // urlPath carries over from earlier entries when an entry has none.
            if (ToolsCommon.IsJsonDataKey(data, "urlPath"))
            {
                if (data["urlPath"] != null)
                {
                    urlPath = data["urlPath"].ToString();
                }
            }

            if (filePath != null)
            {
                ObjectInformationTransfer objectInformationTransfer = new ObjectInformationTransfer(filePath, urlPath);
                // Only bundles whose file does not exist are passed on; entries without abPath are
                // never queued.
                if (objectInformationTransfer.abPath != null && !File.Exists(objectInformationTransfer.abPath))
                {
                    SetABUrl(objectInformationTransfer);
                }
            }

        }

        // This reflects listFer after the loop; entries already in the list from earlier calls
        // also count unless StartList ran first.
        if (listFer.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 记录需要下载的资源
    /// </summary>
    /// <param name="transfer"></param>
    private static void SetABUrl(ObjectInformationTransfer transfer)
    {
        // Queues a transfer for download when GetHttpDownload reports no record (db null) for its
        // urlPath. A transfer whose urlPath is already queued is not added again, and a transfer
        // with a null urlPath is ignored.
        if (transfer.urlPath != null)
        {
            // The result only gates the request; the original urlPath, not url, is what is passed
            // to GetHttpDownload.
            string url = StringUtils.AESDncrypt(transfer.urlPath);
            bool isKey = true;

            if (url != null)
            {
                // isKey is captured by the callback, so the duplicate check and the add both
                // happen when the callback runs.
                Singleton<ControllerManager>.Instance.mode.GetHttpDownload(transfer.urlPath, delegate (DB_ResourceBean db) {
                    if (db == null)
                    {
                        if (listFer.Count > 0)
                        {
                            // The scan finishes before the add, so one match anywhere in the queue
                            // blocks the add.
                            for (int i = 0; i < listFer.Count; i++)
                            {
                                if (transfer.urlPath.Equals(listFer[i].urlPath))
                                {
                                    isKey = false;
                                }
                            }
                        }

                        if (isKey == true)
                        {
                            listFer.Add(transfer);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// 网络数据加载
    /// </summary>
    /// <param name="jsonStr"></param>
    /// <param name="urlPath"></param>
    public static void ABLoadSceneData(string jsonStr, string urlPath = null)
    {
        //为ab包资源加载
        Debug.Log("AB包 资源加载" + jsonStr);

        // Loads a bundle-based scene. If bundles are missing, it asks the user, downloads them and
        // calls itself again once the queue empties. Otherwise it restores depth of field,
        // bindings, camera, map camera and every item through LocalLoad, then the brush state.
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("场景数据不能为空");
            return;
        }

        time = 0;

        // GetABUrlList also sets sceneName and clears isHttp before this branch runs.
        if (GetABUrlList(jsonStr, urlPath))
        {
            Debug.Log("需要下载网络资源!");
            // Shows the confirmation text; the second call below attaches the confirm action plus
            // two empty delegates.
            Singleton<ControllerManager>.Instance.view.hintCanvas.HintWindo(true, "当前存档需要下载素材才能打开，是否下载？");
            Singleton<ControllerManager>.Instance.view.hintCanvas.HintWindo(false, delegate
            {
                Singleton<ControllerManager>.Instance.view.hintCanvas.SetDownloadPanel(true);
                // isOpen true captures the current queue length as the progress total before the
                // first download.
                TheDownload(true);
                // Polls every 0.2 until listFer is empty, then re-runs this method. The re-run
                // calls GetABUrlList again, so only bundles that are still missing would prompt a
                // second download.
                IsDictionaryBool(
                    delegate
                    {
                        ABLoadSceneData(jsonStr, urlPath);
                        Singleton<ControllerManager>.Instance.view.hintCanvas.SetDownloadPanel(false);
                    });
            }, delegate { }, delegate { }, "当前存档需要下载素材才能打开，是否下载？");
        }
        else
        {
            // The pool is created at the origin when absent, since every transfer below is
            // parented to it.
            GameObject itemPool = GameObject.Find("ObjectPool");
            if (!itemPool)
            {
                itemPool = new GameObject("ObjectPool");
                itemPool.transform.localPosition = Vector3.zero;
                itemPool.transform.rotation = Quaternion.identity;
                itemPool.transform.localScale = Vector3.one;
            }

            JsonData json = JsonMapper.ToObject(jsonStr);
            //作品状态
            int isVip = 0;
            // Defaults to 0 when the key is missing; a present but null value also leaves 0.
            if (ToolsCommon.IsJsonDataKey(json, "isVip"))
            {
                if (json["isVip"] != null)
                    isVip = int.Parse(json["isVip"].ToString());
            }
            else
            {
                isVip = 0;
            }

            abNameList.Clear();

            int index = 0;
            string temp = null;
            string StrName = null;
            if (ToolsCommon.IsJsonDataKey(json, "name"))
            {
                if (json["name"] != null)
                    StrName= json["name"].ToString();
            }
            sceneName = StrName;

            // Same folder match as GetABUrlList. The last folder whose prefix equals the scene
            // name becomes temp, the fallback location for bundle files.
            string[] abPathList = Directory.GetDirectories(Constant.CATCHPATH_DECOMPRESSION);
            foreach (string dir in abPathList)
            {
                string filePath = dir.Split('/')[dir.Split('/').Length - 1];
                if (filePath.Split('_')[0] == StrName)
                {
                    temp = dir;
                }
            }
            // 获取当前平台
            string plat = string.Empty;
            switch (UnityEngine.Application.platform)
            {
                case RuntimePlatform.WindowsPlayer: plat = PlatformName.StandaloneWindows.ToString().ToLower(); break;
                case RuntimePlatform.WindowsEditor: plat = PlatformName.StandaloneWindows.ToString().ToLower(); break;
                case RuntimePlatform.IPhonePlayer: plat = PlatformName.iOS.ToString().ToLower(); break;
                case RuntimePlatform.Android: plat = PlatformName.Android.ToString().ToLower(); break;
            }




            // Unlike the direct loader, this route derives the foreground distance from the saved
            // slider and the distance instead of reading foregroudDis.
            if (StringUtils.CheckContains(json, "deapthfield"))
            {
                foreach (JsonData d in json["deapthfield"])
                {
                    if (StringUtils.CheckContains(d, "foucsIndex"))
                    {
                        Singleton<ControllerManager>.Instance.leftPanelControl.foucsIndex = int.Parse(d["foucsIndex"].ToString());
                        Singleton<ControllerManager>.Instance.view.leftPanel.LoadSetFoucs(Singleton<ControllerManager>.Instance.leftPanelControl.foucsIndex);
                    }
                    if (StringUtils.CheckContains(d, "frameIndex"))
                    {
                        Singleton<ControllerManager>.Instance.leftPanelControl.frameIndex = int.Parse(d["frameIndex"].ToString());
                        Singleton<ControllerManager>.Instance.view.leftPanel.LoadFouceSelect(Singleton<ControllerManager>.Instance.leftPanelControl.frameIndex);
                    }
                    bool ison = bool.Parse(d["ison"].ToString());
                    if (ison == true)
                    {
                        Singleton<ControllerManager>.Instance.view.leftPanel.toggle_FocusDepth.isOn = true;

                        Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = float.Parse(d["depth"].ToString());
                        Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldDistance = float.Parse(d["distance"].ToString());

                        // distance becomes the foreground slider's maximum, so the computation
                        // below stays inside the slider's range.
                        if (StringUtils.CheckContains(d, "distance"))
                        {
                            Singleton<ControllerManager>.Instance.view.leftPanel.Slider_Foreground.maxValue = float.Parse(d["distance"].ToString());
                        }

                        if (StringUtils.CheckContains(d, "SliderVilue"))
                        {
                            Singleton<ControllerManager>.Instance.view.leftPanel.Slider_Foreground.value = float.Parse(d["SliderVilue"].ToString());
                        }

                        if (StringUtils.CheckContains(d, "depthView"))
                        {
                            PublicAttribute.Length = int.Parse(d["depthView"].ToString());
                        }


                        // Foreground distance is the slider's maximum minus its value. For
                        // example, distance 20 with a SliderVilue of 15 gives 20 − 15 = 5.
                        Singleton<ControllerManager>.Instance.view.leftPanel.beautify.depthOfFieldForegroundDistance = Singleton<ControllerManager>.Instance.view.leftPanel.Slider_Foreground.maxValue - Singleton<ControllerManager>.Instance.view.leftPanel.Slider_Foreground.value;
                        Singleton<ControllerManager>.Instance.view.leftPanel.ShowFocusView(true);
                    }
                    else
                    {
                        Debug.Log("关闭景深");
                        Singleton<ControllerManager>.Instance.view.leftPanel.toggle_FocusDepth.isOn = false;
                        Singleton<ControllerManager>.Instance.view.leftPanel.ShutFocusView(false);
                    }

                    // Restored after the toggle handling; absent when the saved value was 24 or
                    // lower.
                    if (StringUtils.CheckContains(d, "foucsIndexSliderValue"))
                    {
                        Singleton<ControllerManager>.Instance.view.leftPanel.sliderFocus.value = float.Parse(d["foucsIndexSliderValue"].ToString());
                    }
                    // Resets the preset button group to its default look and then re-applies the
                    // current selection.
                    Singleton<ControllerManager>.Instance.view.leftPanel.presetPanelGo.GetComponent<ButtonGroup>().SetBtnDefView();
                    Singleton<ControllerManager>.Instance.view.leftPanel.presetPanelGo.GetComponent<ButtonGroup>().SetBtnView();
                }
            }

            // A fresh list replaces the shared queue, so later SetABUrl calls append to the new
            // list.
            listFer = new List<ObjectInformationTransfer>();
            isHttp = false;
            // The loading indicator stays up until the delayed finish step below hides it, which
            // happens only when isHttp is still false.
            Singleton<ControllerManager>.Instance.view.hintCanvas.LoadingSchedule(true);
            foreach (JsonData data in json["data"])
            {
                // Same binding restore as the direct loader, matched by sibling index and name
                // against the pool's current children.
                if (StringUtils.CheckContains(data, "bindData") && StringUtils.CheckContains(data, "bindkey") && StringUtils.CheckContains(data, "bindkeyIndex"))
                {
                    GameObject BindData = null;
                    foreach (Transform bind in itemPool.transform)
                    {
                        if (bind.GetSiblingIndex() == int.Parse(data["bindkeyIndex"].ToString()))
                            if (bind.name == data["bindkey"].ToString())
                                if (!Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.ContainsKey(bind.gameObject))
                                {
                                    Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.Add(bind.gameObject, new List<GameObject>());
                                    BindData = bind.gameObject;
                                   
                                }
                    }
                    foreach (JsonData binddata in data["bindData"])
                    {
                        if (StringUtils.CheckContains(binddata, "bindValue") && StringUtils.CheckContains(binddata, "bindValueIndex"))
                        {
                            foreach (Transform bindValue in itemPool.transform)
                            {
                                if (bindValue.name == binddata["bindValue"].ToString() && bindValue.GetSiblingIndex() == int.Parse(binddata["bindValueIndex"].ToString()))
                                {
                                    if (Singleton<ControllerManager>.Instance.rightClickCommon.bindDic.ContainsKey(BindData))
                                    {
                                        Singleton<ControllerManager>.Instance.rightClickCommon.bindDic[BindData].Add(bindValue.gameObject);

                                    }
                                  
                                    Debug.Log("添加了绑定对象");
                                }
                                    
                            }
                        }
                    }

                }
                // Reads the top-level changeScope once per entry; the value is the same every
                // time.
                if (StringUtils.CheckContains(json, "changeScope"))
                {
                    PublicAttribute.changeScope = bool.Parse(json["changeScope"].ToString());
                }

                string itemName = data["itemName"].ToString();
                Vector3 pos = ToolUtils.Str2Vec(data["position"].ToString());
                Vector3 rot = ToolUtils.Str2Vec(data["rotation"].ToString());

                // Scale defaults to one when the entry has none.
                Vector3 scale = new Vector3(1, 1, 1);
                if (ToolsCommon.IsJsonDataKey(data, "scale"))
                {
                    scale = ToolUtils.Str2Vec(data["scale"].ToString());
                }


                // On this route only the camera pose is restored; fieldOfView is not applied.
                if (itemName == "MainCamera")
                {
                    Debug.Log("设置主相机x::" + pos.x + "y::" + pos.y + "z::" + pos.z);
                    Transform camTrans = Camera.main.transform;
                    camTrans.position = pos;
                    camTrans.eulerAngles = rot;
                    continue;
                }

                // MapCamera entries require CameraSize, TerrainX and TerrainY, each parsed as an
                // int.
                if (itemName == "MapCamera")
                {
                    Transform mapTrans = Singleton<ControllerManager>.Instance.mode.SceneTypeDate.transform;
                    mapTrans.position = pos;
                    mapTrans.eulerAngles = rot;
                    Singleton<ControllerManager>.Instance.mode.SceneTypeDate.GetComponent<Camera>().orthographicSize = int.Parse(data["CameraSize"].ToString());
                    Singleton<ControllerManager>.Instance.mode.SceneTypeDate.TerrainX = int.Parse(data["TerrainX"].ToString());
                    Singleton<ControllerManager>.Instance.mode.SceneTypeDate.TerrainY = int.Parse(data["TerrainY"].ToString());
                    continue;
                }

                // An abPath locates the bundle under CATCHPATH_DECOMPRESSION by its second-to-last
                // segment. For example, "x/Pack/Tree.android" gives CATCHPATH_DECOMPRESSION +
                // "Pack/Tree." + plat.
                string filePath = string.Empty;
                if (StringUtils.CheckContains(data, "abPath"))
                {
                    if (data["abPath"] != null)
                    {
                        string abPath = data["abPath"].ToString();
                        filePath = Constant.CATCHPATH_DECOMPRESSION + abPath.Split('/')[abPath.Split('/').Length - 2] + "/" + itemName + "." + plat;
                    }
                    else
                    {
                        // If no cache folder matched, temp is null and concatenates as empty,
                        // giving "/" + itemName + "." + plat.
                        filePath = temp + "/" + itemName + "." + plat;
                    }
                }
                else
                {
                    filePath = temp + "/" + itemName + "." + plat;
                }

                if (ToolsCommon.IsJsonDataKey(data, "urlPath"))
                {
                    if (data["urlPath"] != null)
                    {
                        urlPath = data["urlPath"].ToString();
                    }
                }

                // Carries everything LocalLoad and SetObjcetInformation need: vip flag, parent,
                // name, bundle path, urlPath, pose, scale and the raw entry.
                ObjectInformationTransfer objectInformationTransfer = new ObjectInformationTransfer(isVip, null, itemPool.transform, itemName, filePath, urlPath, pos, rot, scale, data);

                // index counts only entries that get this far, since camera entries continue
                // earlier. With entries [A, B, C, MainCamera], C reaches index 3 == Count − 1 and
                // is the one given the empty vAction.
                index++;
                if (json["data"].Count - 1 != index)
                {
                    LocalLoad(itemPool.transform, objectInformationTransfer, SetObjcetInformation, null);
                }
                else
                {
                    LocalLoad(itemPool.transform, objectInformationTransfer, SetObjcetInformation,delegate {
                    });
                }
            }

            // Brush data is applied after every LocalLoad call has been issued.
            GetBrushData(json);
            
            // isHttp stays false unless IsDictionaryBool has set it, so the finish step normally
            // runs.
            if (isHttp == false)
            {
                // After a fixed 3 the current light is activated, the loading indicator is hidden
                // and the pool is walked by ForeachObjectPool.
                ToolsCommon.DelayedTime(3, delegate {
                    if (null != Singleton<ControllerManager>.Instance.lights.currentLight)
                    {
                        Singleton<ControllerManager>.Instance.lights.currentLight.SetActive(true);
                    }
                    Singleton<ControllerManager>.Instance.view.hintCanvas.LoadingSchedule(false);

                    

                    Singleton<ControllerManager>.Instance.view.skyBox.ForeachObjectPool(true);
                });
            }
        }
    }


    /// <summary>
    /// Applies saved 2D brush state only when the app is in 2D mode, then switches the left panel
    /// to the 2D layout and hands both brush paths and the initial value to the brush panel.
    /// </summary>
    private static void GetBrushData(JsonData jsonData)
    {
        if(PublicAttribute.mDimension == EnumController.Dimension.TWO)
        {
            Debug.Log("加载擦除");
            if (StringUtils.CheckContains(jsonData, "BrushState"))
            {
                foreach (JsonData item in jsonData["BrushState"])
                {
                    if (StringUtils.CheckContains(item, "ErasureTriggleState"))
                    {
                        Debug.Log("设置开关值");
                        PublicAttribute.isOpenErasureTriggle = bool.Parse(item["ErasureTriggleState"].ToString());

                    }
                    if (StringUtils.CheckContains(item, "BrushTriggleState"))
                    {
                        PublicAttribute.isOpenBrushTriggle = bool.Parse(item["BrushTriggleState"].ToString());
                    }
                    if (StringUtils.CheckContains(item, "BgBrushPath"))
                    {
                        // A JSON null clears the path instead of storing the text of a null.
                        if (item["BgBrushPath"] == null)
                        {
                            TwoDBrushControl.brushpath = null;
                        }
                        else
                        {
                            TwoDBrushControl.brushpath = item["BgBrushPath"].ToString();
                        }

                    }
                    if (StringUtils.CheckContains(item, "NowBrushPath"))
                    {
                        if (item["NowBrushPath"] != null)
                        {
                            TwoDBrushControl.changedbrushpath = item["NowBrushPath"].ToString();
                        }
                        else
                        {
                            TwoDBrushControl.changedbrushpath = null;
                        }
                    }
                    // Writing the slider assumes twoDBrushPanel and its brushSlider exist, even
                    // though saving wrote this key only when they did.
                    if (StringUtils.CheckContains(item, "BrushSlider"))
                    {
                        Singleton<ControllerManager>.Instance.view.twoDBrushPanel.brushSlider.value = float.Parse(item["BrushSlider"].ToString());
                    }
                    if (StringUtils.CheckContains(item, "BrushTextValue"))
                    {
                        TwoDBrushControl.brushInitValue = int.Parse(item["BrushTextValue"].ToString());
                    }
                }
            }
            // These two calls run even without a BrushState key, using whatever static brush
            // values are already set.
            Singleton<ControllerManager>.Instance.view.leftPanel.TwoScene();
            Singleton<ControllerManager>.Instance.view.twoDBrushPanel.GetRawImageForSceneData(TwoDBrushControl.changedbrushpath, TwoDBrushControl.brushpath, TwoDBrushControl.brushInitValue);
        }
    }




    /// <summary>
    /// 判断下载
    /// </summary>
    /// <param name="action"></param>
    public static void IsDictionaryBool(string data, string urlPath, Action action = null)
    {
        // Polls every 0.2 while listFer holds entries, marking isHttp. Once the queue is empty,
        // the action runs only if isHttp was set, so an already-empty queue on the first call
        // never runs the action. data and urlPath are only passed through the recursion.
        if (listFer.Count > 0)
        {
            isHttp = true;
            ToolsCommon.DelayedTime(0.2f, delegate
            {
                IsDictionaryBool(data, urlPath, action);
            });
        }
        else
        {
            if (isHttp)
            {
                isHttp = false;
                if (action != null)
                {
                    action.Invoke();
                }
            }
        }
    }

    /// <summary>
    /// Same polling as the overload above, without the extra arguments; ABLoadSceneData uses this
    /// one to re-run itself after downloads.
    /// </summary>
    public static void IsDictionaryBool(Action action = null)
    {
        if (listFer.Count > 0)
        {
            isHttp = true;
            ToolsCommon.DelayedTime(0.2f, delegate
            {
                IsDictionaryBool(action);
            });
        }
        else
        {
            if (isHttp)
            {
                isHttp = false;
                if (action != null)
                {
                    action.Invoke();
                }
            }
        }
    }

    /// <summary>
    /// 修改获取对象位置信息
    /// </summary>
    /// <param name="transfer"></param>
    public static void SetObjcetInformation(ObjectInformationTransfer transfer)
    {
        // Completion step for bundle-loaded objects: reparents to the pool, applies pose, scale,
        // children, character, IK and wall data from the transfer's entry. A null object only
        // logs.
        if (transfer.obj)
        {
            transfer.obj.transform.parent = transfer.parent;
            transfer.obj.transform.position = transfer.position;
            transfer.obj.transform.eulerAngles = transfer.rotation;

            // Scale is read from the JSON again, not from transfer.scale.
            if (StringUtils.CheckContains(transfer.json, "scale"))
            {
                Vector3 itemScale = ToolUtils.Str2Vec(transfer.json["scale"].ToString());
                transfer.obj.transform.localScale = itemScale;
            }

            // Runs after the reparent and pose, so child data is applied relative to the placed
            // parent.
            Singleton<ControllerManager>.Instance.objectPool.ChildSetInfo(transfer.json, transfer.obj.transform);

            CharacterItem characterItem = transfer.obj.GetComponent<CharacterItem>();
            if (characterItem)
            {
                characterItem.NeedRecord = true;
                // Exact-type check, as in GetItemGO; status is required here.
                if (characterItem.GetType() == typeof(CharacterItem))
                {
                    CharacterItem charac = characterItem;
                    charac.SetStauts(int.Parse(transfer.json["status"].ToString()));

                    //老的存档从这里读取	
                    if (StringUtils.CheckContains(transfer.json, "face"))
                    {
                        charac.SetFace(int.Parse(transfer.json["face"].ToString()));
                    }

                    // Unlike GetItemGO, clothes errors are not caught here, so a failing
                    // SetClothesJson stops the IK and wall steps.
                    if (StringUtils.CheckContains(transfer.json, "clothes"))
                    {
                        charac.SetClothesJson(transfer.json["clothes"].ToString());
                    }

                }
            }
            //ik信息读取
            if (transfer.json.ContainsKey("ikData"))
                if (transfer.json["ikData"] != null)
                    if (transfer.json["ikData"].ToString() != string.Empty)
                    {
                        // Applied immediately, without the 0.1 delay used elsewhere. ikSkeleton
                        // must be present whenever ikData is non-empty, which NewSceneData
                        // guarantees for saved IK objects.
                        IKSolverFullBodyControl fullBody = transfer.obj.GetComponent<IKSolverFullBodyControl>();
                        Debug.Log("修改 物体信息");
                        FullIKPreserve.SetFullIKBody(transfer.json["ikData"].ToString(), fullBody, true);
                        fullBody.Skeleton.enabled = bool.Parse(transfer.json["ikSkeleton"].ToString());
                    }

            //多图信息读取
            if (transfer.json.ContainsKey("wallPath"))
                if (transfer.json["wallPath"] != null)
                    if (transfer.json["wallPath"].ToString() != string.Empty)
                        transfer.obj.GetComponent<Wall>().LoadPicture(transfer.json["wallPath"].ToString());
        }
        else
        {
            // Reached when AllocateAB produced no object for the transfer.
            Debug.LogFormat("请下载对应资源:");
        }
    }

    /// <summary>
    /// 下载
    /// </summary>
    public static void TheDownload(bool isOpen = false)
    {

        // Downloads the head of listFer, then removes it and recurses from the completion
        // callback, so bundles are fetched strictly one at a time. An empty queue does nothing.
        if (listFer.Count > 0)
        {
            if (isOpen)
            {
                // Only the first call of a batch passes isOpen true; the recursive calls keep the
                // same total.
                listCount = listFer.Count;
            }

            // The folder segment of abPath names the download. For example,
            // "C:/cache/Pack/Tree.android" gives "Pack".
            string fileName = listFer[0].abPath.Split('/')[listFer[0].abPath.Split('/').Length - 2];

            string url = StringUtils.AESDncrypt(listFer[0].urlPath);

            
            // With 3 queued bundles the text reads "1/3", "2/3", then "3/3" as each download
            // starts.
            downlondNumber++;
            Singleton<ControllerManager>.Instance.view.hintCanvas.TextNumber.text = downlondNumber + "/" + listCount + "  资源下载中请稍后！";
            Singleton<ControllerManager>.Instance.resourceDownload.HttpAssets(url, fileName, delegate
           {
               // The head is removed only after HttpAssets reports completion; IsDictionaryBool's
               // polling ends when the last removal empties the queue.
               listFer.Remove(listFer[0]);
               TheDownload();
           });
        }
    }


    /// <summary>
    /// 从服务器下载
    /// </summary>
    /// <param name="transfer"></param>
    /// <param name="vAction"></param>
    private static void TheDownload(ObjectInformationTransfer transfer, Action vAction)
    {
        // Either queues the transfer for download or allocates it right away: with a urlPath it
        // asks GetHttpDownload, queuing on no record and loading through AllocateAB otherwise;
        // without one it allocates straight from the pool by name.
        if (transfer.urlPath != null)
        {
            string name = transfer.abPath.Split('/')[transfer.abPath.Split('/').Length - 2];
            string url = StringUtils.AESDncrypt(transfer.urlPath);
            Debug.Log("打印ab包下载地址：" + url);
            bool isKey = true;

            if (url != null)
            {
                // The request key is url passed through StringUtils.AESEncrypt, which is not the
                // same call SetABUrl makes with the raw urlPath.
                Singleton<ControllerManager>.Instance.mode.GetHttpDownload(StringUtils.AESEncrypt(url), delegate (DB_ResourceBean db) {
                    if (db == null)
                    {
                        if (listFer.Count > 0)
                        {
                            for (int i = 0; i < listFer.Count; i++)
                            {
                                if (transfer.urlPath.Equals(listFer[i].urlPath))
                                {
                                    isKey = false;
                                }
                            }
                        }

                        if (isKey == true)
                        {
                            listFer.Add(transfer);
                        }
                    }
                    else
                    {
                        // When a record exists, the bundle is allocated and handed to
                        // SetObjcetInformation, with vAction passed along.
                        Singleton<ControllerManager>.Instance.objectPool.AllocateAB(transfer, SetObjcetInformation, vAction);
                    }
                });  
            }                      
        }
        else
        {
            // Without a urlPath the object comes straight from the pool, and GetItemGO then
            // overwrites position and rotation from the JSON.
            GameObject itemGo = Singleton<ControllerManager>.Instance.objectPool.Allocate(transfer.abName);
            if (itemGo)
            {
                itemGo.transform.position = transfer.position;
                itemGo.transform.eulerAngles = transfer.rotation;
                itemGo.transform.localScale = transfer.scale;
                GetItemGO(itemGo, transfer.json);
            }
        }
    }

    /// <summary>
    /// 从本地加载
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="transfer"></param>
    /// <param name="action"></param>
    private static void LocalLoad(Transform parent, ObjectInformationTransfer transfer, Action<ObjectInformationTransfer> action, Action vAction)
    {
        // Loads one item: a missing bundle file falls back to the pool by name; otherwise
        // AllocateAB loads the bundle, calls SetObjcetInformation and then GetItemGO with the
        // loaded object. parent is not read here, because the transfer already carries it.
        if (!File.Exists(transfer.abPath))
        {
            GameObject itemGo = Singleton<ControllerManager>.Instance.objectPool.Allocate(transfer.abName);
            if (itemGo)
            {
                itemGo.transform.position = transfer.position;
                itemGo.transform.eulerAngles = transfer.rotation;
                itemGo.transform.localScale = transfer.scale;
                GetItemGO(itemGo, transfer.json);
            }
            return;
        }
            
        // SetObjcetInformation and GetItemGO both apply the entry, so pose, character and IK data
        // may be set twice for one object.
        Singleton<ControllerManager>.Instance.objectPool.AllocateAB(transfer, SetObjcetInformation, vAction, delegate (GameObject go) {
            GetItemGO(go, transfer.json);
        });
    }
    /// <summary>
    /// 加载初始主角信息
    /// </summary>
    /// <param name="jsonStr"></param>
    public static TransStruct LoadFindMainBody(string jsonStr)
    {
        // Expects a single object with position and rotation strings, not a full scene document; a
        // missing key throws.
        JsonData json = JsonMapper.ToObject(jsonStr);
        Vector3 pos = ToolUtils.Str2Vec(json["position"].ToString());
        Vector3 rot = ToolUtils.Str2Vec(json["rotation"].ToString());

        return new TransStruct { position = pos, eulerAngle = rot };
    }

    /// <summary>
    /// 保存登陆数据
    /// </summary>
    /// <param name="isAutoLogin"></param>
    /// <param name="isRemberPassword"></param>
    /// <param name="account"></param>
    /// <param name="password"></param>
    public static void SaveLoginData(bool isAutoLogin, bool isRemberPassword, string account, string password)
    {
        // Stores the flags as 1 or 0 in PlayerPrefs. The password is kept when either remember or
        // auto-login is on; otherwise an empty string overwrites any stored one.
        int isAuto = isAutoLogin ? 1 : 0;
        int savepass = isRemberPassword ? 1 : 0;
        PlayerPrefs.SetString("Account", account);
        // With both flags false, a later LoadLoginData returns an empty password.
        PlayerPrefs.SetString("Password", (isRemberPassword || isAutoLogin) ? password : string.Empty);
        PlayerPrefs.SetInt("AutoLogin", isAuto);
        PlayerPrefs.SetInt("RemberPassword", savepass);
    }

    /// <summary>
    /// 加载登陆数据
    /// </summary>
    /// <returns></returns>
    public static LoginData LoadLoginData()
    {
        // Each value falls back to empty or false when its PlayerPrefs key has never been written.
        string acc = string.Empty;
        string pass = string.Empty;
        bool isAuto = false;
        bool savePass = false;
        if (PlayerPrefs.HasKey("Account"))
        {
            acc = PlayerPrefs.GetString("Account");
        }
        if (PlayerPrefs.HasKey("Password"))
        {
            pass = PlayerPrefs.GetString("Password");
        }
        if (PlayerPrefs.HasKey("AutoLogin"))
        {
            // Only the exact value 1 counts as true.
            isAuto = PlayerPrefs.GetInt("AutoLogin", 0) == 1 ? true : false;
        }
        if (PlayerPrefs.HasKey("RemberPassword"))
        {
            savePass = PlayerPrefs.GetInt("RemberPassword", 0) == 1 ? true : false;
        }
        return new LoginData(acc, pass, isAuto, savePass);
    }

    /// <summary>
    /// Always returns default(T), meaning null for reference types and zero or false for value
    /// types; keyCode is not read.
    /// </summary>
    static T GetPrefsData<T>(string keyCode)
    {
        return default(T);
    }

    /// <summary>
    /// 保存故事板数据
    /// </summary>
    /// <returns></returns>
    public static string SaveStoryBoardData()
    {
        // Serialises the storyboard grid: one data entry per active card with its text fields,
        // sibling index, weight and mirror text, plus sqdata for pictures whose status is neither
        // SceneSave nor Delete. Any exception is logged and null is returned.
        try
        {

            // Each card must have a first child holding Content, Dialogue and Time input fields,
            // and a name that parses as a long picture id.
            Transform pictureContent = Singleton<ControllerManager>.Instance.view.storyGridPanel;
            JsonData json = new JsonData();
            json["staus"] = 1;
            json["size"] = pictureContent.transform.childCount;
            json["data"] = new JsonData();
            json["data"].SetJsonType(JsonType.Array);
            json["sqdata"] = new JsonData();
            json["sqdata"].SetJsonType(JsonType.Array);

            foreach (Transform item in pictureContent.transform)
            {
                if (!item.gameObject.activeSelf)
                    continue;

                JsonData msgJson = new JsonData();
                msgJson["itemName"] = item.name;      //图片id
                Transform storyPanelContent = item.GetChild(0);
                msgJson["Action"] = storyPanelContent.Find("Content").GetComponent<InputField>().text;
                msgJson["Dialogue"] = storyPanelContent.Find("Dialogue").GetComponent<InputField>().text;
                msgJson["Time"] = storyPanelContent.Find("Time").GetComponent<InputField>().text;          //保存时间
                msgJson["index"] = item.GetSiblingIndex();                   //位置
                // A card name that is not numeric makes long.Parse throw, which sends the whole
                // save to the catch block.
                DB_SigPictrureBean sqdb = Singleton<ControllerManager>.Instance.mode.SelectSigPictureFromID(long.Parse(item.name));
                msgJson["weight"] = sqdb.weight;
                msgJson["mirrorText"] = sqdb.mirrorText;
                json["data"].Add(msgJson);
            }

            // sqdata entries are added inside the GetPictrureBean callback.
            Singleton<ControllerManager>.Instance.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist) {
                for (int i = 0; i < dblist.Count; i++)
                {
                    // Pictures in SceneSave or Delete status are left out of sqdata.
                    if(dblist[i].status == (int)EnumController.StoryStatus.SceneSave|| dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }

                    JsonData sqmasjson = new JsonData();
                     sqmasjson["weight"] = dblist[i].weight;        //权重
                     sqmasjson["id"] = dblist[i].id;                   //id
                     sqmasjson["mirror"] = dblist[i].mirrorText;       //镜号
                     json["sqdata"].Add(sqmasjson);
                 
                }
            });          
            return json.ToJson();
        }
        catch (Exception e)
        {
            // A null return tells the caller that saving failed.
            Debug.Log("保存故事板Z操作数据::" + e);
        }

        return null;
    }

    /// <summary>
    /// 加载故事版数据
    /// </summary>
    /// <param name="jsonStr"></param>
    public static void LoadStoryBoardData(string jsonStr)
    {
        // Restores card text and order from data, then picture weights and mirror text from
        // sqdata. Each entry has its own try block, so one bad entry is logged and the rest still
        // load.
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("加载数据不能为空");
            return;
        }

        Transform pictureContent = Singleton<ControllerManager>.Instance.view.storyGridPanel;
        Debug.Log("测试 ：" + jsonStr);
        JsonData json = JsonMapper.ToObject(jsonStr);

        if (StringUtils.CheckContains(json, "data"))
            if (json["data"] != null)
                foreach (JsonData item in json["data"])
                {
                    try
                    {

                        string itemname = item["itemName"].ToString();
                        string Action = item["Action"].ToString();
                        string Dialogue = item["Dialogue"].ToString();
                        string Time = item["Time"].ToString();
                        int weight = int.Parse(item["weight"].ToString());
                        int index = int.Parse(item["index"].ToString());
                        string mirrorText = null;
                        // A JSON null mirrorText leaves the variable null, which selects the
                        // weight-based default below.
                        if (item["mirrorText"] != null)
                        {
                            mirrorText = item["mirrorText"].ToString();
                        }

                        // Cards are matched by name. Every card with that name is updated, and a
                        // name with no card is skipped silently.
                        foreach (Transform go in pictureContent)
                        {
                            if (go.name != itemname)
                                continue;

                            Transform storyPanelContent = go.GetChild(0);
                            storyPanelContent.Find("Content").GetComponent<InputField>().text = Action;
                            storyPanelContent.Find("Dialogue").GetComponent<InputField>().text = Dialogue; ;
                            storyPanelContent.Find("Time").GetComponent<InputField>().text = Time;

                            if (!string.IsNullOrEmpty(mirrorText))
                            {
                                storyPanelContent.Find("MirrorText").GetComponent<InputField>().text = mirrorText;
                            }
                            else
                            {
                                // Without saved mirror text, the label is weight + 1; for example,
                                // weight 0 shows "1".
                                storyPanelContent.Find("MirrorText").GetComponent<InputField>().text = (weight + 1).ToString();
                            }

                            // The saved weight, not the saved index, sets the card's position.
                            go.SetSiblingIndex(weight);
                        }

                    }
                    catch (Exception e)
                    {
                        Debug.Log("故事板撤回::" + e);
                    }
                }

        // For each sqdata entry, every matching picture record gets its weight written back
        // through UpdateSigPictureWeight.
        if (StringUtils.CheckContains(json, "sqdata"))
            if (json["sqdata"] != null)

                foreach (JsonData item in json["sqdata"])
                {
                    try
                    {
                        int weight = int.Parse(item["weight"].ToString());
                        int id = int.Parse(item["id"].ToString());
                        string mirror = null;
                        if (item["mirror"] != null)
                        {
                            mirror = item["mirror"].ToString();
                        }

                        // The project's pictures are fetched once per sqdata entry. id and weight
                        // are parsed as ints before the fetch, so a bad value skips that entry.
                        Singleton<ControllerManager>.Instance.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist)
                        {                           
                                for (int i = 0; i < dblist.Count; i++)
                            {
                                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                                {
                                    continue;
                                }
                                if (dblist[i].id == id)
                                {
                                    dblist[i].weight = weight;
                                    Singleton<ControllerManager>.Instance.mode.UpdateSigPictureWeight(dblist[i].id, dblist[i].weight);
                                    if (!string.IsNullOrEmpty(mirror))
                                    {
                                        // Mirror text is written only when it differs from the
                                        // default weight + 1. For example, weight 2 with mirror
                                        // "3" writes nothing, while "3A" is stored.
                                        if (mirror != (dblist[i].weight + 1).ToString())
                                        {
                                            Singleton<ControllerManager>.Instance.mode.UpdateSigPictureMirrorText(dblist[i].id, mirror);
                                        }
                                    }
                                }
                            }
                        });

                    }
                    catch (Exception e)
                    {
                        Debug.Log("故事板撤回;:" + e);
                    }
                }
    }


    /// <summary>
    /// Shot-list counterpart of SaveStoryBoardData: the three shared inputs go at the top level,
    /// then one entry per active card with index, weight and mirror text, plus sqdata. There is no
    /// try block, so a non-numeric card name throws to the caller.
    /// </summary>
    public static string SaveShootStoryData()
    {
        Transform pictureContent = Singleton<ControllerManager>.Instance.view.mStoryShootContent;
        JsonData json = new JsonData();
        json["staus"] = 1;
        json["size"] = pictureContent.transform.childCount;
        // "Diaglogue" is the key LoadShootStoryData reads back, so the spelling must match on both
        // sides.
        json["Action"] = Singleton<ControllerManager>.Instance.view.storyBoardPanel.mShootActionInput.text;
        json["Diaglogue"] = Singleton<ControllerManager>.Instance.view.storyBoardPanel.mShootDialogue.text;
        json["Time"] = Singleton<ControllerManager>.Instance.view.storyBoardPanel.mShootTime.text;
        json["data"] = new JsonData();
        json["data"].SetJsonType(JsonType.Array);
        json["sqdata"] = new JsonData();
        json["sqdata"].SetJsonType(JsonType.Array);
        foreach (Transform item in pictureContent.transform)
        {
            if (!item.gameObject.activeSelf)
                continue;

            JsonData msgJson = new JsonData();
            msgJson["itemName"] = item.name;      //图片id
            msgJson["index"] = item.GetSiblingIndex();                   //位置
            // A card name that does not parse as a long throws here.
            DB_SigPictrureBean sqdb = Singleton<ControllerManager>.Instance.mode.SelectSigPictureFromID(long.Parse(item.name));
            msgJson["weight"] = sqdb.weight;
            msgJson["mirrorText"] = sqdb.mirrorText;
            json["data"].Add(msgJson);
        }

        // Same sqdata filter as the storyboard save: SceneSave and Delete pictures are skipped.
        Singleton<ControllerManager>.Instance.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist) {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                {
                    continue;
                }
                JsonData sqmasjson = new JsonData();
                sqmasjson["weight"] = dblist[i].weight;        //权重
                sqmasjson["id"] = dblist[i].id;                   //id
                sqmasjson["mirror"] = dblist[i].mirrorText;       //镜号
                json["sqdata"].Add(sqmasjson);
           
            }
        });
        return json.ToJson();
    }

    /// <summary>
    /// Restores the shot-list inputs, then each card's mirror number and position, then picture
    /// weights and mirror text. Each array element has its own try block.
    /// </summary>
    public static void LoadShootStoryData(string jsonStr)
    {
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("加载数据不能为空");
            return;
        }

        Transform pictureContent = Singleton<ControllerManager>.Instance.view.mStoryShootContent;
        JsonData json = JsonMapper.ToObject(jsonStr);
        // Each top-level input is set only when its key is present.
        if (StringUtils.CheckContains(json, "Action"))
            Singleton<ControllerManager>.Instance.view.storyBoardPanel.mShootActionInput.text = json["Action"].ToString();
        if (StringUtils.CheckContains(json, "Diaglogue"))
            Singleton<ControllerManager>.Instance.view.storyBoardPanel.mShootDialogue.text = json["Diaglogue"].ToString();
        if (StringUtils.CheckContains(json, "Time"))
            Singleton<ControllerManager>.Instance.view.storyBoardPanel.mShootTime.text = json["Time"].ToString();
        if (StringUtils.CheckContains(json, "data"))
            if (json["data"] != null)
                foreach (JsonData item in json["data"])
                {
                    try
                    {
                        string itemname = item["itemName"].ToString();
                        int weight = int.Parse(item["weight"].ToString());
                        int index = int.Parse(item["index"].ToString());
                        string mirrorText = null;
                        if (item["mirrorText"] != null)
                        {
                            mirrorText = item["mirrorText"].ToString();
                        }

                        foreach (Transform go in pictureContent)
                        {
                            if (go.name != itemname)
                                continue;

                            if (!string.IsNullOrEmpty(mirrorText))
                            {
                                // Saved mirror text goes into the card's MirrorNumber field;
                                // without it the label is weight + 1.
                                go.Find("MirrorNumber").GetComponent<InputField>().text = mirrorText;
                            }
                            else {
                                go.Find("MirrorNumber").GetComponent<InputField>().text = (weight + 1).ToString();
                            }

                            

                            // As on the storyboard, the card is moved to the sibling position
                            // given by its saved weight.
                            go.SetSiblingIndex(weight);
                        }

                    }
                    catch (Exception e)
                    {
                        Debug.Log("故事板分镜头模式撤回::" + e);
                    }
                }

        // Same weight and mirror write-back as LoadStoryBoardData, with the project's pictures
        // fetched once per entry.
        if (StringUtils.CheckContains(json, "sqdata"))
            if (json["sqdata"] != null)

                foreach (JsonData item in json["sqdata"])
                {
                    try
                    {
                        int weight = int.Parse(item["weight"].ToString());
                        int id = int.Parse(item["id"].ToString());
                        string mirror = null;
                        if (item["mirror"] != null)
                        {
                            mirror = item["mirror"].ToString();
                        }

                        Singleton<ControllerManager>.Instance.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist)
                        {
                            
                          
                                for (int i = 0; i < dblist.Count; i++)
                            {
                                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                                {
                                    continue;
                                }
                                if (dblist[i].id == id)
                                {
                                    dblist[i].weight = weight;
                                    Singleton<ControllerManager>.Instance.mode.UpdateSigPictureWeight(dblist[i].id, dblist[i].weight);
                                    if (!string.IsNullOrEmpty(mirror))
                                    {
                                        // Mirror text is stored only when it differs from weight +
                                        // 1; for example, weight 4 with mirror "5" writes nothing.
                                        if (mirror != (dblist[i].weight + 1).ToString())
                                        {
                                            Singleton<ControllerManager>.Instance.mode.UpdateSigPictureMirrorText(dblist[i].id, mirror);
                                        }
                                    }
                                }
                            }
                        });

                    }
                    catch (Exception e)
                    {
                        Debug.Log("故事板分镜头模式撤回::" + e);

                    }
                }
    }
}
