/*
 * Keeps inactive GameObjects in lists keyed by name so they can be reused instead of created
 * again. Allocate builds items from prefabs under Resources, while the two AllocateAB overloads
 * load asset bundles from local file paths in a coroutine and hand the new object to callbacks.
 * Every allocation first makes sure a list exists for the key. It then either takes the first
 * pooled object, resets it and shows it, or creates a fresh one and stamps an ItemData record on
 * it. Recycle returns an object only under its own name, so objects must keep the name the pool
 * gave them, and all of them live under one shared scene root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

namespace MVCS
{
    public class ObjectPool
    {
        /// <summary>
        /// 池的链表字典
        /// </summary>
        public Dictionary<string, List<GameObject>> mPoolCatchDict = new Dictionary<string, List<GameObject>>();

        /// <summary>
        /// 父统一节点
        /// </summary>
        Transform mPrivateParent;

        /// <summary>
        /// Finds the shared parent lazily: a cached transform that is still alive is reused,
        /// otherwise a scene object named "ObjectPool" is looked up or created at the origin.
        /// Unity's bool check on objects means a destroyed cached parent also triggers the lookup
        /// again.
        /// </summary>
        public Transform mParent
        {
            get
            {
                if (!mPrivateParent)
                {
                    // GameObject.Find returns only active objects, so an inactive root of that
                    // name leads to a second one being created.
                    GameObject found = GameObject.Find("ObjectPool");
                    Transform theObject = found ? found.transform : null;
                    if (!theObject)
                    {
                        theObject = new GameObject("ObjectPool").transform;
                        theObject.position = Vector3.zero;
                    }
                    mPrivateParent = theObject;
                }
                return mPrivateParent;
            }
        }

        /// <summary>
        /// 根据名字获取池中对象
        /// </summary>
		public GameObject Allocate(string itemName)
        {
            // This runs before the pool lookup, so the 2D panel's buttons are enabled for any name
            // but "Background", even when no prefab is found.
            if (PublicAttribute.mDimension == EnumController.Dimension.TWO && !itemName.Equals("Background"))
            {
                Singleton<ControllerManager>.Instance.view.twoDUIPanel.SetButtonInteractable(true);
            }

            GameObject item = null;
            if (!mPoolCatchDict.ContainsKey(itemName))
            {
                AddItemPoolDict(itemName);
                // After the empty list is added the recursive call always reaches the else branch,
                // so the recursion is one level deep.
                return Allocate(itemName); //继续搜索本身，防止池没有此类
            }
            else
            {
                if (mPoolCatchDict[itemName].Count > 0)
                {
                    // Index 0 is the oldest recycled object, because Recycle appends at the end.
                    item = mPoolCatchDict[itemName][0];
                    mPoolCatchDict[itemName].Remove(mPoolCatchDict[itemName][0]);
                    // The pooled path does not call RecordData, so the ItemData record keeps the
                    // values from when the object was created.
                    resetData(item);
                    item.Show();
                }
                else
                {
                    // A missing prefab makes Create return null, which the callers check.
                    item = Create(itemName);
                    // RecordData returns at once on null, so a missing prefab records nothing.
                    RecordData(item);
                    if (item)
                        item.Show();
                }
            }
            return item;
        }

        /// <summary>
        /// 创建实体
        /// </summary>
        public GameObject Create(string itemName)
        {
            // For example "Chair" loads Resources/Prefabs/Item/Chair.
            string path = "Prefabs/Item/" + itemName;
            GameObject go = Resources.Load<GameObject>(path);

            if (!go)
            {
                return null;
            }

            GameObject item = GameObject.Instantiate(go);
            // The name is set to the key because Recycle finds the list by name; Instantiate would
            // otherwise add "(Clone)".
            item.name = itemName;
            item.transform.SetParent(mParent);
            return item;
        }

        /// <summary>
        /// 记录其下属关系
        /// </summary>
        private void RecordData(GameObject obj, bool isAB = false, string abPath = null, string urlPaht = null)
        {
            // Reuses or adds an ItemData, calls its recordData, then stores the bundle flag and
            // paths; Allocate leaves them false and null.
            if (!obj)
            {
                return;
            }
            ItemData itemData = null;
            if (obj.GetComponent<ItemData>())
            {
                itemData = obj.GetComponent<ItemData>();
            }
            else
            {
                itemData = obj.AddComponent<ItemData>();
            }
            itemData.recordData();
            itemData.IsAB = isAB;
            itemData.AbPath = abPath;
            itemData.UrlPaht = urlPaht;
        }

        private void resetData(GameObject obj)
        {
            if (!obj)
            {
                return;
            }
            ItemData itemData = obj.GetComponent<ItemData>();

            // Only objects that carry ItemData and are not tagged "Charactor" get their scale set
            // back to one; characters keep their scale.
            if (itemData && obj.tag != "Charactor")
            {
                obj.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// 根据AB包名获取池中对象
        /// </summary>
        public GameObject AllocateAB(string abName, string resourcePath, string urlPath, Action<GameObject> action)
        {
            // Everything from the first dot on is dropped, so "table.ab" and "table.x.y" both
            // become the key "table", which is also the object's name.
            abName = abName.Split('.')[0];
            GameObject itemGo = null;
            if (!mPoolCatchDict.ContainsKey(abName))
            {
                AddItemPoolDict(abName);
                return AllocateAB(abName, resourcePath, urlPath, action); //继续搜索本身，防止池没有此类
            }
            else
            {
                if (mPoolCatchDict[abName].Count > 0)
                {
                    itemGo = mPoolCatchDict[abName][0];
                    mPoolCatchDict[abName].Remove(mPoolCatchDict[abName][0]);

                    resetData(itemGo);
                    itemGo.Show();
                    // On the pooled path the callback runs at once, before the method returns.
                    if (action != null)
                    {
                        action(itemGo);
                    }
                }
                else
                {
                    string abpath = "file:///" + resourcePath;

                    // ObjectPool is not a MonoBehaviour, so the coroutine runs on
                    // ControllerManager. The callback fires in a later frame, so this branch
                    // returns null and callers get the object only through action. If loading
                    // fails, action is never called.
                    Singleton<ControllerManager>.Instance.StartCoroutine(LoadFromDownload(abpath, www =>
                    {
                        AssetBundle ABFile = www.assetBundle;
                        GameObject item = null;
                        // The first asset in the bundle is tried, and the bundle's own name is the
                        // fallback.
                        item = ABFile.LoadAsset(ABFile.GetAllAssetNames()[0]) as GameObject;
                        if (null == item)
                        {
                            item = ABFile.LoadAsset(ABFile.name) as GameObject;
                        }

                        itemGo = Singleton<ControllerManager>.Instance.NewInstantiate(item);
                        itemGo.Show();
                        itemGo.name = abName;
                        itemGo.transform.SetParent(mParent);
                        RecordData(itemGo, true, resourcePath, urlPath);

                        if (action != null)
                        {
                            action(itemGo);
                        }
                        // Unload(false) frees the bundle itself but keeps the assets already
                        // loaded, so the new instance keeps its meshes and materials.
                        ABFile.Unload(false);
                    }));
                }
            }
            return itemGo;
        }

        /// <summary>
        /// 子物体信息赋值
        /// </summary>
        public void ChildSetInfo(JsonData json, Transform itemGo)
        {
            if (StringUtils.CheckContains(json, "childData"))
            {
                // Child data is applied only when more than one ItemStatesControl exists, which
                // counts the root if it has one. Child transforms below the root are matched to
                // childData entries by order, as SceneData.SaveSceneData wrote them.
                if (itemGo.GetComponentsInChildren<ItemStatesControl>().Length > 1)
                {
                    // Without includeInactive, only active objects are returned, so children that
                    // are switched off are not matched.
                    Transform[] allTransform = itemGo.GetComponentsInChildren<Transform>();
                    List<Transform> childTransform = new List<Transform>();
                    for (int i = 0; i < allTransform.Length; i++)
                    {
                        if (allTransform[i] != itemGo && allTransform[i].GetComponent<ItemStatesControl>())
                        {
                            childTransform.Add(allTransform[i]);
                        }
                    }

                    for (int i = 0; i < json["childData"].Count; i++)
                    {
                        // Position and rotation are set in world space and scale in local space.
                        // Each string is parsed by ToolUtils.Str2Vec.
                        childTransform[i].position = ToolUtils.Str2Vec(json["childData"][i]["childPos"].ToString());
                        childTransform[i].eulerAngles = ToolUtils.Str2Vec(json["childData"][i]["childRot"].ToString());
                        childTransform[i].localScale = ToolUtils.Str2Vec(json["childData"][i]["childScl"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 根据传递信息从AB包获取池中对象
        /// </summary>
        public GameObject AllocateAB(ObjectInformationTransfer transfrer, Action<ObjectInformationTransfer> action, Action done, Action<GameObject> actions = null)
        {
            GameObject itemGo = null;
            // Unlike the string overload, the key transfrer.abName is used as given, with no dot
            // stripping.
            if (!mPoolCatchDict.ContainsKey(transfrer.abName))
            {
                AddItemPoolDict(transfrer.abName);
                return AllocateAB(transfrer, action, done, actions); //继续搜索本身，防止池没有此类
            }
            else
            {
                if (mPoolCatchDict[transfrer.abName].Count > 0)
                {
                    itemGo = mPoolCatchDict[transfrer.abName][0];
                    mPoolCatchDict[transfrer.abName].Remove(mPoolCatchDict[transfrer.abName][0]);

                    resetData(itemGo);
                    // The root is placed before ChildSetInfo because the child positions are world
                    // positions; placing the root afterwards would move the children away from
                    // them.
                    itemGo.transform.position = transfrer.position;
                    itemGo.transform.eulerAngles = transfrer.rotation;
                    itemGo.transform.localScale = transfrer.scale;
                    itemGo.Show();
                    ChildSetInfo(transfrer.json, itemGo.transform);

                    if (action != null)
                    {
                        transfrer.obj = itemGo;
                        action(transfrer);
                    }
                    if (done != null)
                    {
                        done();
                    }
                    if (actions != null)
                    {
                        actions(itemGo);
                    }
                }
                else
                {
                    // Loads the bundle from transfrer.abPath; on a load error none of the three
                    // callbacks run.
                    string abpath = "file:///" + transfrer.abPath;
                    Singleton<ControllerManager>.Instance.StartCoroutine(LoadFromDownload(abpath, www =>
                    {
                        AssetBundle ABFile = www.assetBundle;
                        GameObject item = null;
                        item = ABFile.LoadAsset(ABFile.GetAllAssetNames()[0]) as GameObject;
                        if (null == item)
                        {
                            item = ABFile.LoadAsset(ABFile.name) as GameObject;
                        }
                        itemGo = Singleton<ControllerManager>.Instance.NewInstantiate(item);
                        itemGo.Show();
                        itemGo.transform.SetParent(mParent);
                        itemGo.transform.position = transfrer.position;
                        itemGo.transform.eulerAngles = transfrer.rotation;
                        itemGo.transform.localScale = transfrer.scale;
                        // Newly loaded objects that carry ItemLight are switched off again after
                        // Show.
                        if (itemGo.GetComponent<ItemLight>())
                        {
                            itemGo.SetActive(false);
                        }
                        itemGo.name = transfrer.abName;
                        ChildSetInfo(transfrer.json, itemGo.transform);
                        RecordData(itemGo, true, transfrer.abPath, transfrer.urlPath);
                        // Callbacks run in this order: the transfer object with obj set, then
                        // done, then actions. The pooled path runs them in the same order.
                        if (action != null)
                        {
                            transfrer.obj = itemGo;
                            action(transfrer);
                        }
                        if (done != null)
                        {
                            done();
                        }
                        if (actions != null)
                        {
                            actions(itemGo);
                        }

                        ABFile.Unload(false);
                    }));
                }
            }
            return itemGo;
        }

        /// <summary>
        /// Waits for the WWW download and calls action only when error is null; otherwise it only
        /// logs the error.
        /// </summary>
        System.Collections.IEnumerator LoadFromDownload(string url, Action<WWW> action)
        {
            // Wait for download in WWW object to complete.
            WWW www = new WWW(url);
            yield return www;

            if (www.error == null)
            {
                action(www);
            }
            else
            {
                ToolsCommon.Log("AB 包加载错误:" + www.error);
            }
        }

        /// <summary>
        /// Objects whose name has no key are ignored and stay active. Before the object is stored,
        /// its "Trigger" child and the object itself are switched off and StartObj resets it.
        /// </summary>
        public void Recycle(GameObject obj)
        {
            string objName = obj.name;
            if (mPoolCatchDict.ContainsKey(objName))
            {
                if (obj.transform.Find("Trigger"))
                {
                    obj.transform.Find("Trigger").gameObject.SetActive(false);
                }
                obj.SetActive(false);
                StartObj(obj);
                // The Contains check keeps a double Recycle from adding the same object twice.
                if (!mPoolCatchDict[objName].Contains(obj))
                {
                    mPoolCatchDict[objName].Add(obj);
                }
            }
        }

        /// <summary>
        /// Characters get their clothes, character state and IK skeleton reset; "uiselect" objects
        /// reset their picture data; all others are turned to world euler (-90, 0, 0). Every object
        /// ends with local scale one.
        /// </summary>
        private void StartObj(GameObject obj)
        {
            if (obj.tag == "Charactor")
            {
                obj.GetComponent<WonmanClothes>().ResetClothes();
                obj.GetComponent<CharacterItem>().OnReset();
                obj.GetComponent<IKSolverFullBodyControl>().Skeleton.enabled = false;
            }
            else if (obj.tag == "uiselect")//是2D工具
            {
                obj.GetComponent<PictureObjItem>().ResetItemData();
            }
            else
            {
                obj.transform.eulerAngles = new Vector3(-90, 0, 0);
            }
            obj.transform.localScale = Vector3.one;
        }

        public void AddItemPoolDict(string key)
        {
            // Adds an empty list only when the key is absent, so repeated calls do nothing.
            if (!mPoolCatchDict.ContainsKey(key))
            {
                mPoolCatchDict.Add(key, new List<GameObject>());
            }
        }
    }
}
