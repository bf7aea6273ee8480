/*
 * Turns the active children of the scene object named ObjectPool, plus the main camera, into a
 * LitJson scene document, and rebuilds scenes from such documents. LoadSceneData takes objects
 * from the pool by item name. ABLoadSceneData builds asset bundle paths from a cached folder and
 * the platform; LocalLoad loads each bundle once and parks repeats in nameDic for LazyLoading to
 * clone from the first copy. SetObjcetInformation applies saved transform, character, IK and wall
 * data in both bundle paths, and the class also keeps login settings in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening.Plugins.Core.PathCore;
using LitJson;
using DG.Tweening.Plugins.Options;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using MVCS;
using UnityEngine;

public class SaveManager {
    /// <summary>
    /// Set only by ABLoadSceneData and written as the name key by the parameterless SaveSceneData,
    /// so a save made before any bundle load stores null.
    /// </summary>
    private static string sceneName;

    /// <summary>
    /// 保存场景数据
    /// </summary>
    public static string SaveSceneData()
    {
        // Find returns null when no ObjectPool exists, and the next lines would then throw, so the
        // pool must already be in the scene.
        GameObject objectPool = GameObject.Find("ObjectPool");
        JsonData sceneData = new JsonData();

        sceneData["name"] = sceneName;
        sceneData["status"] = 1;
        sceneData["face"] = 0;
        // size counts every child, inactive ones too, plus one for the camera: four children with
        // one inactive give size 5, but only three item entries plus the camera.
        sceneData["size"] = objectPool.transform.childCount + 1;
        sceneData["data"] = new JsonData();

        foreach (Transform itemTrans in objectPool.transform)
        {
            // Inactive children are left out of data altogether.
            if (!itemTrans.gameObject.activeSelf)
            {
                continue;
            }
            JsonData data = new JsonData();
            data["itemName"] = itemTrans.name;
            data["position"] = ToolUtils.Vec2Str(itemTrans.position);
            data["rotation"] = ToolUtils.Vec2Str(itemTrans.eulerAngles);
            data["scale"] = ToolUtils.Vec2Str(itemTrans.localScale);

            CharacterItem character = itemTrans.GetComponent<CharacterItem>();
            // The exact type check leaves out subclasses of CharacterItem, so only plain
            // CharacterItem objects get status, face and clothes.
            if (character && character.GetType() == typeof(CharacterItem))
            {
                CharacterItem item = character;
                data["status"] = item.GetStaus();
                data["face"] = item.GetFace();
                data["clothes"] = item.GetClothesJson();
            }
            if (itemTrans.GetComponent<BGObject>())
            {
                data["absPath"] = itemTrans.GetComponent<BGObject>().getAbsolutePath();
            }

            // NewSceneData adds the IK and wall keys to every item entry.
            NewSceneData(itemTrans, data);
            sceneData["data"].Add(data);
        }
        //保存相机
        if (Camera.main)
        {
            Transform item = Camera.main.transform;
            JsonData data = new JsonData();
            // The loaders restore the camera only from an entry named MainCamera, so the camera
            // object's name decides whether this entry is read back.
            data["itemName"] = item.name;
            data["position"] = ToolUtils.Vec2Str(item.position);
            data["rotation"] = ToolUtils.Vec2Str(item.eulerAngles);
            // The cast truncates the field of view; for example, 29.7 is saved as 29.
            data["fieldOfView"] = (int)Camera.main.fieldOfView;
            sceneData["data"].Add(data);
        }

        return sceneData.ToJson();
    }

    /// <summary>
    /// Always writes ikData, ikSkeleton and wallPath, using empty strings when the IK solver or
    /// Wall is absent. The loaders skip empty values, and ikSkeleton is empty exactly when ikData
    /// is.
    /// </summary>
    private static void NewSceneData(Transform itemTrans, JsonData data)
    {

        //需要兼容两种数据的格式
        if (itemTrans.GetComponent<IKSolverFullBodyControl>())
        {
            IKSolverFullBodyControl ik = itemTrans.GetComponent<IKSolverFullBodyControl>();
            data["ikData"] = FullIKPreserve.SetFullIKJsonData(ik);
            data["ikSkeleton"] = ik.Skeleton.enabled;
        }
        else
        {
            data["ikData"] = string.Empty;
            data["ikSkeleton"] = string.Empty;
        }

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
    /// <param name="currentGo">当前改动的 物体</param>
    /// <param name="msgData">改动之后 所返回的 数据 物体</param>
    public static string  SaveSceneData(GameObject currentGo, JsonData msgData)
    {
        // Unlike the parameterless overload, this writes no name and no camera entry, and size has
        // no extra one added.
        GameObject objectPool = GameObject.Find("ObjectPool");

        JsonData sceneData = new JsonData();
        sceneData["status"] = 1;
        sceneData["face"] = 0;
        sceneData["size"] = objectPool.transform.childCount;
        sceneData["data"] = new JsonData();
        // Setting the array type keeps data an array even when no child is active.
        sceneData["data"].SetJsonType(JsonType.Array);

        foreach (Transform itemTrans in objectPool.transform)
        {
            if (!itemTrans.gameObject.activeSelf)
            {
                continue;
            }
            JsonData data = new JsonData();
            //比对 如果 是改动的物品 那么需要直接将 服务器返回的数据 填充进去
            if (currentGo && itemTrans.gameObject == currentGo)
            {
                // msgData itself is used, not a copy, so NewSceneData below writes ikData,
                // ikSkeleton and wallPath into the caller's object, replacing any it had. A null
                // currentGo matches nothing, and every entry is then rebuilt from the scene.
                data = msgData;
            }
            else
            {
                data["itemName"] = itemTrans.name;
                data["position"] = ToolUtils.Vec2Str(itemTrans.position);
                data["rotation"] = ToolUtils.Vec2Str(itemTrans.eulerAngles);
                data["scale"] = ToolUtils.Vec2Str(itemTrans.localScale);

                CharacterItem character = itemTrans.GetComponent<CharacterItem>();
                if (character && character.GetType() == typeof(CharacterItem))
                {
                    CharacterItem item = character;
                    data["status"] = item.GetStaus();
                    data["face"] = item.GetFace();
                    data["clothes"] = item.GetClothesJson();
                }
                if (itemTrans.GetComponent<BGObject>())
                {
                    data["absPath"] = itemTrans.GetComponent<BGObject>().getAbsolutePath();
                }
            }
            NewSceneData(itemTrans, data);
            sceneData["data"].Add(data);
        }

        return sceneData.ToJson();
    }
    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="jsonStr"></param>
    public static void LoadSceneData(string jsonStr)
    {
        Debug.Log("加载场景");
        // Null or empty input only logs; nothing in the scene changes.
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("场景数据不能为空");
            return;
        }

        //需要是相对引用 解析根节点
        GameObject objectPool = GameObject.Find("ObjectPool");
        // A missing root is created at the origin with identity rotation and unit scale.
        if (!objectPool)
        {
            objectPool = new GameObject("ObjectPool");
            objectPool.transform.localPosition = Vector3.zero;
            objectPool.transform.rotation = Quaternion.identity;
            objectPool.transform.localScale = Vector3.one;
        }
        JsonData jsonData = LitJson.JsonMapper.ToObject(jsonStr);
        
        foreach (JsonData data in jsonData["data"])
        {
            string itemName = data["itemName"].ToString();
            Vector3 position = ToolUtils.Str2Vec(data["position"].ToString());
            Vector3 rotation = ToolUtils.Str2Vec(data["rotation"].ToString());
            // Items come from ControllerManager's pool by saved name, with one allocation per
            // entry.
            GameObject item = ControllerManager.Instance.objectPool.Allocate(itemName);

            //区分场景角色
            if (itemName == "MainCamera")
            {
                Debug.LogError("设置主相机x::" + position.x + "y::" + position.y + "z::" + position.z);

                Transform cam = Camera.main.transform;
                cam.position = position;
                cam.eulerAngles = rotation;
                //为了兼容之前 （2018年5月15日之前做的场景 仍能成功读取）
                if (StringUtils.CheckContains(data, "fieldOfView"))
                {
                    Camera.main.fieldOfView = int.Parse(data["fieldOfView"].ToString());
                }
                else
                {
                    // Without a saved field of view, the camera falls back to 30.
                    Camera.main.fieldOfView = 30;
                }
                continue;
            }
            // A Background entry must allocate an object with a BGObject, since its picture path
            // is applied before the item null check below.
            if(itemName == "Background"){
                if (StringUtils.CheckContains(data, "absPath"))
                {
                    if (data["absPath"] != null)
                    {
                        Debug.Log("架子啊");
                        BGObject BGObject = item.GetComponent<BGObject>();
                        string absolutePath = data["absPath"].ToString();
                        BGObject.setAbsolutePath(absolutePath);
                        BGObject.LoadPicture();
                    }
                }
            }

            // A failed allocation skips the rest of the entry without any message.
            if (item)
            {

                item.transform.position = position;
                item.transform.eulerAngles = rotation;
                //为了兼容之前 （2018年5月15日之前做的场景 仍能成功读取）
                if (StringUtils.CheckContains(data, "scale"))
                {
                    
                    Vector3 localSacle = ToolUtils.Str2Vec(data["scale"].ToString());

                    item.transform.localScale = localSacle;
                }

                CharacterItem character = item.GetComponent<CharacterItem>();
                if (character)
                {
                    // NeedRecord is set for any CharacterItem, including subclasses that take no
                    // state from the entry.
                    character.NeedRecord = true;
                    if (character.GetType() == typeof(CharacterItem))
                    {
                        // status is parsed without a presence check, so a plain CharacterItem
                        // entry that lacks it throws; face and clothes are optional.
                        CharacterItem subCharacter = character;
                        //动作
                        subCharacter.SetStauts(int.Parse(data["status"].ToString()));

                        //为了兼容之前 （2018年5月15日之前做的场景 仍能成功读取）
                        if (StringUtils.CheckContains(data, "face"))
                        {
                            subCharacter.SetFace(int.Parse(data["face"].ToString()));
                        }
                        //服装
                        //为了兼容之前 （2018年5月15日之前做的场景 仍能成功读取）
                        if (StringUtils.CheckContains(data, "clothes"))
                        {
                            subCharacter.SetClothesJson(data["clothes"].ToString());
                        }
                    }

                }

                //先要检查 设计需要是 需要相同 IK数据
                if (data.ContainsKey("ikData") && data["ikData"] != null && data["ikData"].ToString() != string.Empty)
                {
                    IKSolverFullBodyControl fullBody = item.GetComponent<IKSolverFullBodyControl>();

                    Debug.Log("加载场景数据");
                    Debug.Log(data["ikData"].ToString());
                    // The pose is applied 0.1 seconds later on ControllerManager; ikSkeleton is
                    // not read in this path.
                    ToolsCommon.DelayedTime(ControllerManager.Instance, 0.1f, () => {
                        FullIKPreserve.SetFullIKBody(data["ikData"].ToString(), fullBody, true);
                    });
                    
                }
                
                if (data.ContainsKey("wallPath") && data["wallPath"] != null && data["wallPath"].ToString()!=string.Empty)
                {
                    // A non-empty wallPath requires the allocated object to carry a Wall
                    // component.
                    item.GetComponent<Wall>().LoadPicture(data["wallPath"].ToString());
                }
            }

        }


    }
    /// <summary>
    /// 从AssetBundle中加载数据
    /// </summary>
    /// <param name="jsonStr"></param>
    public static void ABLoadSceneData(string jsonStr)
    {
        Debug.Log(jsonStr);
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("场景数据不能为空");
            return;
        }

        //需要是相对引用 解析根节点
        GameObject objectPool = GameObject.Find("ObjectPool");
        if (!objectPool)
        {
            objectPool = new GameObject("ObjectPool");
            objectPool.transform.localPosition = Vector3.zero;
            objectPool.transform.rotation = Quaternion.identity;
            objectPool.transform.localScale = Vector3.one;
        }

        JsonData jsonData = LitJson.JsonMapper.ToObject(jsonStr);
        // The duplicate-bundle list and dictionary are shared statics, cleared here so each bundle
        // load starts fresh.
        abNameList.Clear();
        nameDic.Clear();
        int index = 0;
        string directories = string.Empty;
        string name = jsonData["name"].ToString();
        // Kept so that a later parameterless SaveSceneData writes the same scene name.
        sceneName = name;
        foreach (var directory in Directory.GetDirectories(Constant.CATCHPATH_DECOMPRESSION))
        {
            // A folder matches when the part of its last path segment before the first underscore
            // equals the scene name, e.g. Kitchen_2 for Kitchen. The last match wins, and with no
            // match the paths start with just a slash.
            if (directory.Split('/')[directory.Split('/').Length - 1].Split('_')[0] == name)
            {
                directories = directory;
            }
        }

        string platFrom = string.Empty;
        // Any platform not listed leaves the extension empty, so paths end in a bare dot. For
        // example, folder .../Kitchen_2 and item Chair on Windows give
        // .../Kitchen_2/Chair.standalonewindows.
        switch (Application.platform)
        {

            case RuntimePlatform.WindowsPlayer:
                platFrom = "StandaloneWindows".ToLower();
                break;
            case RuntimePlatform.WindowsEditor:
                platFrom = "StandaloneWindows".ToLower();
                break;
            case RuntimePlatform.OSXEditor:
                platFrom = "StandaloneOSXUniversal".ToLower();
                break;
            case RuntimePlatform.OSXPlayer:
                platFrom = "StandaloneOSXUniversal".ToLower();
                break;
            case RuntimePlatform.IPhonePlayer:
                platFrom = "iOS".ToLower();
                break;
            case RuntimePlatform.Android:
                platFrom = "Android".ToLower();
                break;
        }
        
        foreach (JsonData data in jsonData["data"])
        {
            string itemName = data["itemName"].ToString();
            Vector3 position = ToolUtils.Str2Vec(data["position"].ToString());
            Vector3 rotation = ToolUtils.Str2Vec(data["rotation"].ToString());
            //区分场景角色
            if (itemName == "MainCamera")
            {
                // Only position and rotation are restored for the camera here; fieldOfView is
                // ignored.
                Transform cam = Camera.main.transform;
                cam.position = position;
                cam.eulerAngles = rotation;
                continue;
            }

            //拼组ab 包 对应的路径
            string abPathStr = directories + "/" + itemName + "." + platFrom;
            //解析此模型 是否是包含实体内容的，创建实体内容的模型
            ObjectInformationTransfer myValue = new ObjectInformationTransfer(null, objectPool.transform, itemName, abPathStr, position, rotation, data);
            //将数据填充到对应的  ab 地址里面
            index++;

            // index counts non-camera entries and is raised before this test, so the LazyLoading
            // callback goes to the entry where index reaches Count - 1. With three items followed
            // by the camera, Count is 4 and the third item gets it. If that item's file is
            // missing, LocalLoad returns early and the callback never runs.
            if (jsonData["data"].Count - 1 != index)
            {
                LocalLoad(objectPool.transform, myValue, SetObjcetInformation);
            }
            else
            {
                LocalLoad(objectPool.transform, myValue, SetObjcetInformation, () =>
                {
                    ControllerManager.Instance.StartCoroutine(LazyLoading(0.1f,objectPool));
                });
            }
        }
    }

    /// <summary>
    /// Clones every repeat entry parked in nameDic from the first copy of its bundle under the
    /// pool, then applies each entry's own saved data to its clone. The first wait is fixed at 0.2
    /// seconds; time only spaces out the clones.
    /// </summary>
    static IEnumerator LazyLoading(float time,GameObject objectPool)
    {

        yield return new WaitForSeconds(0.2f);
        foreach (var item in  nameDic)
        {
           
            // Keys are the bundle name followed by a suffix starting with '#', so the first part
            // gives back the bundle name; for example, Chair#10 yields Chair.
            string[] splitDrig = item.Key.Split('#');
            string objectName = splitDrig[0];

            // The template is found by its path under the pool object, e.g. ObjectPool/Chair.
            string filePaht= objectPool.name+"/" + objectName;
            GameObject tmp = GameObject.Find(filePaht);

            item.Value.obj = ControllerManager.Instance.NewInstantiate(tmp);
            item.Value.obj.name = objectName;
            item.Value.obj.transform.parent = objectPool.transform;
            SetObjcetInformation(item.Value);
            yield return new WaitForSeconds(time);
        }

    }


    /// <summary>
    /// Bundle names already seen during the current ABLoadSceneData.
    /// </summary>
    private static List<string> abNameList= new List<string>();
    /// <summary>
    /// Repeat entries waiting to be cloned by LazyLoading, keyed by bundle name plus a suffix that
    /// makes each key unique.
    /// </summary>
    private static Dictionary<string, ObjectInformationTransfer> nameDic = new Dictionary<string, ObjectInformationTransfer>();
    /// <summary>
    /// Callback for AllocateAB and LazyLoading that applies an entry's saved data to its loaded
    /// object; a null object only logs a message.
    /// </summary>
    static void SetObjcetInformation(ObjectInformationTransfer myValue)
    {

        if (myValue.obj)
        {
            // The parent is set first, so the saved scale applied below is relative to the pool.
            myValue.obj.transform.parent = myValue.parent;
            myValue.obj.transform.position = myValue.position;
            myValue.obj.transform.eulerAngles = myValue.rotation;

            //为了兼容之前 （2018年5月15日之前做的场景 仍能成功读取）
            if (StringUtils.CheckContains(myValue.json, "scale"))
            {
                Vector3 localSacle = ToolUtils.Str2Vec(myValue.json["scale"].ToString());
                myValue.obj.transform.localScale = localSacle;
            }

            CharacterItem character = myValue.obj.GetComponent<CharacterItem>();

            if (character)
            {
                character.NeedRecord = true;
                if (character.GetType() == typeof(CharacterItem))
                {
                    // As in LoadSceneData, status is required for plain CharacterItem entries and
                    // parsed as an integer.
                    CharacterItem subCharacter = character;
                    //动作
                    subCharacter.SetStauts(int.Parse(myValue.json["status"].ToString()));

                    //为了兼容之前 （2018年5月15日之前做的场景 仍能成功读取）
                    if (StringUtils.CheckContains(myValue.json, "face"))
                    {
                        subCharacter.SetFace(int.Parse(myValue.json["face"].ToString()));
                    }
                    //服装
                    //为了兼容之前 （2018年5月15日之前做的场景 仍能成功读取）
                    if (StringUtils.CheckContains(myValue.json, "clothes"))
                    {
                        subCharacter.SetClothesJson(myValue.json["clothes"].ToString());
                    }
                }
            }

            //先要检查 设计需要是 需要相同 IK数据
            if (myValue.json.ContainsKey("ikData") && myValue.json["ikData"] != null && myValue.json["ikData"].ToString() != string.Empty)
            {
                IKSolverFullBodyControl fullBody = myValue.obj.GetComponent<IKSolverFullBodyControl>();
                
                Debug.Log("修改 物体信息");
                // Unlike LoadSceneData, the pose is applied at once and ikSkeleton is read too.
                // Since NewSceneData leaves ikSkeleton empty only when ikData is empty, it holds a
                // boolean inside this branch.
                FullIKPreserve.SetFullIKBody(myValue.json["ikData"].ToString(), fullBody, true);       
                fullBody.Skeleton.enabled = bool.Parse(myValue.json["ikSkeleton"].ToString());
            }

            if (myValue.json.ContainsKey("wallPath") && myValue.json["wallPath"] != null && myValue.json["wallPath"].ToString() != string.Empty)
            {
                myValue.obj.GetComponent<Wall>().LoadPicture(myValue.json["wallPath"].ToString());
            }

        }
        else
        {
            Debug.LogFormat("请下载对应资源:");
        }
    }
    ////相同的 ab 资源 需要做一个公用
    static void LocalLoad(Transform parent,ObjectInformationTransfer myValue, Action<ObjectInformationTransfer> action, Action vAction = null)
    {
        // A missing bundle file drops the entry without running action or vAction.
        if (!File.Exists(myValue.abPath))
        {
            return;
        }
        // The first occurrence of a bundle name is recorded and loaded; later ones are parked in
        // nameDic and only vAction runs. For example, Chair, Chair, Table loads Chair once, parks
        // the second as Chair#10, and loads Table.
        if (abNameList.Count <= 0)
        {
            abNameList.Add(myValue.abName);
        }
        else
        {
            foreach (var data in abNameList)
            {
                if (data == myValue.abName)
                {
                    nameDic.Add(myValue.abName+"#1"+nameDic.Count, myValue);
                    if (vAction != null)
                    {
                        vAction();
                    }
                    return;
                }
            }
            abNameList.Add(myValue.abName);
        }

        //普通引入道具的时候需要判定 objectpool 子集中不能带有 该个实体
        ControllerManager.Instance.objectPool.AllocateAB(myValue, SetObjcetInformation, vAction, null);
        
    }

    /// <summary>
    /// 加载 主体人 的位置 数据
    /// </summary>
    /// <returns>The find main body.</returns>
    /// <param name="jsonStr">Json string.</param>
    public static TransStruct LoadFindMainBody(string jsonStr)
    {
        // Reads one entry's position and rotation into a TransStruct; other keys are ignored.
        JsonData data = LitJson.JsonMapper.ToObject(jsonStr);
        Vector3 position = ToolUtils.Str2Vec(data["position"].ToString());
        Vector3 rotation = ToolUtils.Str2Vec(data["rotation"].ToString());
        TransStruct trans = new TransStruct()
        {
            position = position,
            eulerAngle = rotation
        };
        return trans;
    }


    //保存账号密码数据
    public static void SaveLoginData(bool isAutoLogin, bool isRemberPassword ,string account, string password)
    {
        // Flags are stored as 1 or 0.
        int auto = isAutoLogin == true ? 1:0;
        int rember = isRemberPassword == true ? 1 : 0;

        PlayerPrefs.SetString("Account", account);
        // The password is kept only when remember or auto login is on; otherwise an empty string
        // replaces any earlier one.
        PlayerPrefs.SetString("Password", (isRemberPassword || isAutoLogin) ? password : string.Empty);
        PlayerPrefs.SetInt("AutoLogin", auto);
        PlayerPrefs.SetInt("RemberPassword", rember);
    }


    /// <summary>
    /// Missing keys fall back to empty strings and false, and a stored flag counts as true only
    /// when it is 1.
    /// </summary>
    public static LoginData LoadLoginData()
    {
        string account = string.Empty;
        string password = string.Empty;
        bool isAutoLogin = false;
        bool isRemberPassword = false;

        if(PlayerPrefs.HasKey("Account"))
        {
            account = PlayerPrefs.GetString("Account");
        }
        if (PlayerPrefs.HasKey("Password"))
        {
            password = PlayerPrefs.GetString("Password");
        }

        if (PlayerPrefs.HasKey("AutoLogin"))
        {
            isAutoLogin = PlayerPrefs.GetInt("AutoLogin", 0) == 1 ? true : false;  
        }

        if (PlayerPrefs.HasKey("RemberPassword"))
        {
            isRemberPassword = PlayerPrefs.GetInt("RemberPassword",0) == 1 ? true : false;
        }

        return new LoginData(account, password, isAutoLogin, isRemberPassword);
    }

    private static T GetPrefsData<T>(string keyCode)
    {
        return default(T);
    }
}
