/*
 * Manages the collection panels: it loads stored entries by category from the store manager,
 * shares the parsed results with five views, and saves the current scene selection as a new entry.
 * Awake registers the instance in a static field. Start then gives itself to every view and calls
 * LoadData, whose All-category response fills the shared tree list and triggers InitView.
 * CollectData captures a cover image of the selected object, sends it with category-specific JSON
 * through DataStoreAdd, and on a status of 1 tells the visible views to reload their items. Every
 * store call reports back through a callback that receives the raw response string.
 */
using System.Collections.Generic;
using UnityEngine;
using SuperTreeView;
using LitJson;

public class CollectViewController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke most recently. It stays null until some instance has
    /// run Awake, and nothing here clears it when that instance is destroyed.
    /// </summary>
    private static CollectViewController instance;

    public static CollectViewController shareInstance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The five views below are assigned in the Inspector. Start and InitView use each of them
    /// without a null check, so all five must be set.
    /// </summary>
    [SerializeField]
    private CollectOptiontView collecOptiontTreeView;
    [SerializeField]
    private CharactorTreeView charactorView;
    [SerializeField]
    private ActionTreeView actionView;
    [SerializeField]
    private CollectView collectTreeView;
    [SerializeField]
    private EditObjView editObjView;

    /// <summary>
    /// Holds whatever tree item other code assigns through CurrentTreeViewItem. Nothing in this
    /// class reads or writes it apart from the property.
    /// </summary>
    private TreeViewItem currentTreeViewItem;

    public TreeViewItem CurrentTreeViewItem
    {
        get { return currentTreeViewItem; }
        set { currentTreeViewItem = value; }
    }

    /// <summary>
    /// Shared cache of parsed responses. LoadData and RequestTreeData rebuild the tree list in
    /// place rather than replacing it, so views and callers that hold a reference to the list see
    /// each refresh.
    /// </summary>
    private CollectViewData collectViewData = new CollectViewData();



    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Each view gets its back-reference before LoadData runs, because the load callback goes
        // on to call InitView on these same views.
        collecOptiontTreeView.CollectViewController = this;
        charactorView.CollectViewController = this;
        actionView.CollectViewController = this;
        collectTreeView.CollectViewController = this;
        editObjView.CollectViewController = this;
        LoadData();
    }

    public void LoadData()
    {
        // The All category supplies the hierarchy. Its list is cleared before refilling, so a
        // reload replaces the entries instead of extending them, and InitView runs only once this
        // response arrives.
        LoadCollectDataWithType(CollectType.All, (res) =>
      {
          collectViewData.CollectTreeViewDataList.Clear();
          List<CollectTreeViewBean> newDatas = CollectBeanTreeViewTools.ParseCollectTreeViewBean(res);
          collectViewData.CollectTreeViewDataList.AddRange(newDatas);
          InitView();
      });

        // Unlike the All branch, the per-category lists for People, Action and BGPanel are
        // appended to without being cleared first.
        LoadCollectDataWithType(CollectType.People, (res) =>
        {
            List<CollectBean> newDatas = CollectBeanTools.ParseCollectBean(res);
            collectViewData.CollectPeopleData.AddRange(newDatas);
        });

        LoadCollectDataWithType(CollectType.Action, (res) =>
        {
            List<CollectBean> newDatas = CollectBeanTools.ParseCollectBean(res);
            collectViewData.CollectActionData.AddRange(newDatas);
        });

        LoadCollectDataWithType(CollectType.BGPanel, (res) =>
        {
            List<CollectBean> newDatas = CollectBeanTools.ParseCollectBean(res);
            collectViewData.CollectMoreData.AddRange(newDatas);
        });
    }

    /// <summary>
    /// Gives every view, including the option view, a fresh setup and then the same shared tree
    /// list. It is called from the All-category callback in LoadData.
    /// </summary>
    private void InitView()
    {
        collecOptiontTreeView.InitView();
        collecOptiontTreeView.BuildTreeViewItem(collectViewData.CollectTreeViewDataList);

        charactorView.InitView();
        charactorView.BuildTreeViewItem(collectViewData.CollectTreeViewDataList);
        actionView.InitView();
        actionView.BuildTreeViewItem(collectViewData.CollectTreeViewDataList);
        collectTreeView.InitView();
        collectTreeView.BuildTreeViewItem(collectViewData.CollectTreeViewDataList);
        editObjView.InitView();
        editObjView.BuildTreeViewItem(collectViewData.CollectTreeViewDataList);
    }

    /// <summary>
    /// Reloads tree data only in the four content views that are currently visible. The option view
    /// and any hidden view are skipped.
    /// </summary>
    public void NotifyUpdateTreeView()
    {
        if (charactorView.Visible)
        {
            charactorView.ReloadTreeData();
        }
        if (actionView.Visible)
        {
            actionView.ReloadTreeData();
        }
        if (collectTreeView.Visible)
        {
            collectTreeView.ReloadTreeData();
        }
        if (editObjView.Visible)
        {
            editObjView.ReloadTreeData();
        }
    }

    /// <summary>
    /// Uses the same visibility filter as NotifyUpdateTreeView but reloads item data instead.
    /// CollectData calls it after each successful add.
    /// </summary>
    public void NotifyUpdateItemView()
    {
        if (charactorView.Visible)
        {
            charactorView.ReloadItemData();
        }
        if (actionView.Visible)
        {
            actionView.ReloadItemData();
        }
        if (collectTreeView.Visible)
        {
            collectTreeView.ReloadItemData();
        }
        if (editObjView.Visible)
        {
            editObjView.ReloadItemData();
        }
    }

    /// <summary>
    /// 加载不同类型数据
    /// </summary>
    /// <param name="collectType"></param>
    /// <param name="callback"></param>
    public void LoadCollectDataWithType(CollectType collectType, System.Action<string> callback)
    {
        // The category is sent to the store as its integer value. A null callback is allowed, and
        // in that case the response is simply dropped.
        var storeMgr = MVCS.Singleton<MVCS.ControllerManager>.Instance.stores;
        storeMgr.DataStoreList((int)collectType, (responceData) =>
        {
            if (callback != null)
            {
                callback(responceData);
            }
        });
    }

    /// <summary>
    /// 加载特定分类具体某一条目
    /// </summary>
    /// <param name="collectType"></param>
    /// <param name="name"></param>
    /// <param name="tag"></param>
    /// <param name="callback"></param>
    public void LoadCollectData(CollectType collectType, string name, string tag, System.Action<string> callback)
    {
        // Follows the same pattern as LoadCollectDataWithType, narrowed by name and tag through
        // the store's four-argument overload.
        var storeMgr = MVCS.Singleton<MVCS.ControllerManager>.Instance.stores;
        storeMgr.DataStoreList((int)collectType, name, tag, (responceData) =>
        {
            if (callback != null)
            {
                callback(responceData);
            }
        });
    }

    /// <summary>
    /// 更新树状列表数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="data"></param>
    /// <param name="callback"></param>
    public void UpdateCollectTreeData(int id, string data, System.Action<string> callback)
    {
        var storeMgr = MVCS.Singleton<MVCS.ControllerManager>.Instance.stores;
        storeMgr.DataStoreUpdate(id, data, (responceData) =>
        {
            if (callback != null)
            {
                callback(responceData);
            }
        });
    }


    /// <summary>
    /// 请求更新列表树状层级数据
    /// </summary>
    /// <param name="callback"></param>
    public void RequestTreeData(System.Action<List<CollectTreeViewBean>> callback)
    {
        // Refreshes the shared tree list exactly as LoadData does, but hands the list to the
        // caller instead of rebuilding the views. The caller receives the cached list itself,
        // which the next refresh clears and refills.
        LoadCollectDataWithType(CollectType.All, (res) =>
        {
            collectViewData.CollectTreeViewDataList.Clear();
            List<CollectTreeViewBean> newDatas = CollectBeanTreeViewTools.ParseCollectTreeViewBean(res);
            collectViewData.CollectTreeViewDataList.AddRange(newDatas);
            if (callback != null)
            {
                callback(collectViewData.CollectTreeViewDataList);
            }
        });
    }

    /// <summary>
    /// 收藏相应数据
    /// </summary>
    /// <param name="collectType"></param>
    /// <param name="name">名称</param>
    /// <param name="tag">标签</param>
    public void CollectData(CollectType collectType, string name, string tag = null)
    {
        Debug.LogError(tag);
        var propControl = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        var storeMgr = propControl.stores;

        //人物模型收藏
        switch (collectType)
        {
            // The selected object is captured first. The model JSON is built inside the capture
            // callback from whatever is selected when the capture completes, not from the
            // selection at the time CollectData was called.
            case CollectType.People:
                MonoSingleton<CaptureCameraMgr>.Instance.capture(propControl.allItemControl.SelectItemGo, string.Empty, (buffer) =>
                {
                    Debug.LogError("进来了吗2");
                    Dictionary<string, byte[]> addFilesDic = new Dictionary<string, byte[]>();
                    // The capture result is always attached under the key cover.jpg, alongside the
                    // entry data.
                    addFilesDic.Add("cover.jpg", buffer);
                    Transform itemTransform = MVCS.Singleton<MVCS.ControllerManager>.Instance.allItemControl.SelectItemGo.transform;
                    SaveCharacterData saveCharacterData = new SaveCharacterData();
                    string modelJsonData = saveCharacterData.BuildModelData(itemTransform);
                    storeMgr.DataStoreAdd((int)CollectType.People, name, modelJsonData, tag, addFilesDic, (responceData) =>
                    {
                        Debug.LogError(responceData);
                        JsonData jsonData = JsonMapper.ToObject(responceData);
                        // The store replies with JSON that carries a numeric status. A status of 1
                        // shows a one-second success toast and reloads the item views; any other
                        // value shows the response's info text for two seconds.
                        int status = int.Parse(jsonData["status"].ToString());
                        if (status == 1)
                        {
                            int result = int.Parse(jsonData["result"].ToString());
                            MVCS.Singleton<MVCS.ControllerManager>.Instance.view.hintCanvas.ToastPanel("收藏成功", 1f);
                            Debug.LogError("收藏成功");
                            NotifyUpdateItemView();
                        }
                        else
                        {
                            string message = jsonData["info"].ToString();
                            MVCS.Singleton<MVCS.ControllerManager>.Instance.view.hintCanvas.ToastPanel(message, 2f);
                        }
                    });
                });
                break;

            // The entry data here is the full-body IK pose serialized by FullIKPreserve. If the
            // selected object itself has no IKSolverFullBodyControl, the capture still runs, but
            // nothing is stored and no toast appears.
            case CollectType.Action:
                MonoSingleton<CaptureCameraMgr>.Instance.capture(propControl.allItemControl.SelectItemGo, string.Empty, (buffer) =>
                {
                    Dictionary<string, byte[]> addFilesDic = new Dictionary<string, byte[]>();
                    addFilesDic.Add("cover.jpg", buffer);
                    Transform itemExportHelperGo = MVCS.Singleton<MVCS.ControllerManager>.Instance.allItemControl.SelectItemGo.transform;
                    if (itemExportHelperGo.GetComponent<IKSolverFullBodyControl>())
                    {
                        // GetComponentInChildren searches the object itself before its children,
                        // so it normally returns the same component the check above found.
                        IKSolverFullBodyControl ikSolverFullBodyControl = itemExportHelperGo.GetComponentInChildren<IKSolverFullBodyControl>();
                        string fullIkJsonData = FullIKPreserve.SetFullIKJsonData(ikSolverFullBodyControl);

                        // The pose JSON is also copied to the system clipboard before it is
                        // stored.
                        GUIUtility.systemCopyBuffer = fullIkJsonData;
                        Debug.LogError(fullIkJsonData);

                        storeMgr.DataStoreAdd((int)CollectType.Action, name, fullIkJsonData, tag, addFilesDic, (responceData) =>
                        {
                            JsonData jsonData = JsonMapper.ToObject(responceData);
                            int status = int.Parse(jsonData["status"].ToString());
                            if (status == 1)
                            {
                                int result = int.Parse(jsonData["result"].ToString());
                                MVCS.Singleton<MVCS.ControllerManager>.Instance.view.hintCanvas.ToastPanel("收藏成功", 1f);
                                NotifyUpdateItemView();
                            }
                            else
                            {
                                string message = jsonData["info"].ToString();
                                MVCS.Singleton<MVCS.ControllerManager>.Instance.view.hintCanvas.ToastPanel(message, 2f);
                            }
                        });
                    }
                });
                break;

            // Only a single selected object tagged uiselect is stored. If CtrlSelectItems is
            // non-empty, if nothing is selected, or if the selection has the Charactor tag or any
            // other tag, this case does nothing.
            case CollectType.BGPanel:
                GameObject selectObj = propControl.allItemControl.SelectItemGo;
                // 首先获取组合对象栈：如果组合对象栈中无对象，则使用鼠标选中物体逻辑
                List<GameObject> ctrlObjList = propControl.allItemControl.CtrlSelectItems;
                if (ctrlObjList != null && ctrlObjList.Count > 0)
                {
                }
                else
                {
                    if (selectObj != null)
                    {
                        string objTag = selectObj.tag;
                        if (objTag == Constant.TAG_CHARACTOR)
                        {
                        }
                        else if (objTag == "uiselect")
                        {
                            PictureObjItem picObjItem = selectObj.GetComponentInChildren<PictureObjItem>();
                            // The outline is hidden for the capture and shown again in its
                            // callback, so the cover image is taken without it.
                            picObjItem.SetOutlineVisible(false);
                            MonoSingleton<CaptureCameraMgr>.Instance.capture(selectObj, "cover", (buffer) =>
                            {
                                picObjItem.SetOutlineVisible(true);
                                Dictionary<string, byte[]> addFilesDic = new Dictionary<string, byte[]>();
                                addFilesDic.Add("cover.jpg", buffer);
                                // Missing picture data is detected only after the capture has
                                // finished. By the time this toast appears and the callback
                                // returns, the outline has already been restored.
                                if (picObjItem.pictureData == null)
                                {
                                    Debug.Log("picture data is null...");
                                    MVCS.Singleton<MVCS.ControllerManager>.Instance.view.hintCanvas.ToastPanel("未选择背景板背景", 1f);
                                    return;
                                }
                                // The background, graffiti and text layers are read from their
                                // stored paths and attached as f0, f1 and f2, in that order, next
                                // to cover.jpg.
                                byte[] bgBytes = FileUtils.FileToBytes(picObjItem.pictureData.BgPath);
                                byte[] graffitiBytes = FileUtils.FileToBytes(picObjItem.pictureData.GraffitiPath);
                                byte[] textBytes = FileUtils.FileToBytes(picObjItem.pictureData.TextPath);

                                addFilesDic.Add("f0.png", bgBytes);
                                addFilesDic.Add("f1.png", graffitiBytes);
                                addFilesDic.Add("f2.png", textBytes);

                                // The stored info wraps the object's name and its item JSON,
                                // produced by GetItemJson(false), under the keys itemName and
                                // data.
                                JsonData data = new JsonData();
                                data["itemName"] = selectObj.name;
                                data["data"] = picObjItem.GetItemJson(false);
                                string info = data.ToJson();

                                storeMgr.DataStoreAdd((int)CollectType.BGPanel, name, info,tag, addFilesDic, (responce) =>
                                {
                                    JsonData data1 = JsonMapper.ToObject(responce);
                                    int status = int.Parse(data1["status"].ToString());
                                    if (status == 1)
                                    {
                                        MVCS.Singleton<MVCS.ControllerManager>.Instance.view.hintCanvas.ToastPanel("收藏成功", 1f);
                                        NotifyUpdateItemView();
                                    }
                                    else
                                    {
                                        string message = data1["info"].ToString();
                                        MVCS.Singleton<MVCS.ControllerManager>.Instance.view.hintCanvas.ToastPanel(message, 2f);
                                    }
                                });
                            });
                        }
                    }
                }
                break;
        }
    }

    public void UpdateCollectData(int id, string name, string data, string tag, System.Action<string> callback)
    {
        Debug.LogError("UpdateCollectTreeData" + "---- "+tag);
        var propControl = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        var storeMgr = propControl.stores;

        // The store overload takes tag before data, the reverse of this method's own parameter
        // order, so the arguments are reordered here rather than passed straight through. No toast
        // or view refresh follows; the callback receives only the raw response.
        storeMgr.DataStoreUpdate(id,name,tag, data, (responce) =>
        {
            if (callback != null)
            {
                callback(responce);
            }
        });

    }

}
