/*
 * Sits between the UI controller and the QESQLite store: most public methods forward their
 * arguments to the QESQLite instance created in Awake, while a few build beans before inserting
 * them or turn query results into UI items. Picture rows (DB_SigPictrureBean) carry a status and a
 * weight. The loaders create a quick-picture item with a cached image for each row that has a shot
 * path and passes their status test. The save methods give a new row a weight one above the
 * largest weight they count. Project rows keep their scene list as JSON in scene_name, and scene
 * edits read that list, change it, write it back and rebuild the project tree through the
 * controller. Awake must run before any other member, because it creates the database wrapper and
 * finds the ControllerManager that the UI-facing methods go through.
 */
using MVCS;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Must sit under a parent that also has a child named Controller holding a ControllerManager,
/// because Awake looks the controller up there.
/// </summary>
public class ModeManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; every method that touches the view, the recycle list or the project tree
    /// goes through it, so those methods need Awake to have run first.
    /// </summary>
    [HideInInspector]
    public ControllerManager controller;

    /// <summary>
    /// Created in Awake and shared by every database call in this class; TypeInit calls Init on
    /// this same instance.
    /// </summary>
    private QESQLite mQESql;
    [HideInInspector]
    public CharacterItem charactertype;
    /// <summary>
    /// Read-only access to the charactertype field, which itself stays publicly writable.
    /// </summary>
    public CharacterItem CharacterType
    {
        get
        {
            return charactertype;
        }
    }
    [HideInInspector]
    public SceneData sceneData = new SceneData();


    public SceneTypeDate sceneTypeDate;

    /// <summary>
    /// Found lazily under the controller view at MinMap/Camera and cached. Unity's boolean test on
    /// a destroyed component is false, so if the camera component is destroyed, the next read looks
    /// it up again.
    /// </summary>
    public SceneTypeDate SceneTypeDate
    {
        get
        {
            if (!sceneTypeDate)
            {
                sceneTypeDate = controller.view.transform.Find("MinMap/Camera").GetComponent<SceneTypeDate>();
            }
            return sceneTypeDate;
        }
    }

    GameObject ObjectPool;
    /// <summary>
    /// Finds the scene object named ObjectPool on first use and caches it. GameObject.Find returns
    /// only active objects, so this yields null while that object is inactive and keeps searching
    /// on later reads.
    /// </summary>
    public GameObject m_ObjectPool
    {
        get
        {
            if (!ObjectPool)
            {
                ObjectPool = GameObject.Find("ObjectPool");
            }
            return ObjectPool;
        }
    }
    void Awake()
    {
        mQESql = new QESQLite();
        // Find returns null when the parent has no child named Controller, and the GetComponent
        // call on it then throws a NullReferenceException.
        controller = transform.parent.Find("Controller").GetComponent<ControllerManager>();
        // Every picture row saved later copies this value into its dimension field, so a freshly
        // awoken manager starts in three-dimensional mode.
        PublicAttribute.mDimension = EnumController.Dimension.THREE;
    }
    void Start()
    {
    }

    /// <summary>
    /// Opens the database through the wrapper made in Awake, so it can only be called after Awake
    /// has run.
    /// </summary>
    public void TypeInit()
    {
        Debug.Log("打开数据库");
        mQESql.Init();
    }
    /// <summary>
    /// 加载拍照数据库数据
    /// </summary>
    /// <param name="projectId"></param>
    /// <param name="sceneId"></param>
    public void SigPictureLoad_Old(long projectId, int sceneId, Action callback = null)
    {
        Debug.LogError("isAllScene:" + PublicAttribute.isAllScene);
        //根据项目Id和场景Id查询出该场景下的所有拍照数据并根据权重进行排序
        controller.controllerCommon.OnRecycle();

        // Queries a single scene's rows by project and scene id, whereas SigPictureLoad reads the
        // rows of the whole project.
        mQESql.SelectSigPictureOrderByWeight(projectId, sceneId, delegate (List<DB_SigPictrureBean> dbList)
        {
            int index = -1;
            for (int i = 0; i < dbList.Count; i++)
            {
                DB_SigPictrureBean bean = dbList[i];
                if (bean.status == (int)EnumController.StoryStatus.SceneSave)//暂存区
                {
                    index = i;
                }
                // Rows that never got a shot path, or rows with Delete status, produce no
                // quick-picture item.
                if (string.IsNullOrEmpty(bean.shot_path_3d) || bean.status == (int)EnumController.StoryStatus.Delete)
                {
                    continue;
                }

                QuickPictureItem quickPictureItem = controller.view.projectPanel.CreateQuickPicture(null, bean);
                // The stored shot path is a file name relative to Constant.CATCHPATH_CAPTURE; for
                // example, a row holding "123.jpg" loads its image from that folder joined with
                // "123.jpg".
                string shotpath = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                AsyncImageLoader.shareInstance().loadImageCached(this, shotpath, quickPictureItem.mIconImg);
            }
            // The callback runs once, inside the query callback, after every row has been handled.
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// Rebuilds the quick-picture list from every picture row of the project through
    /// GetProjectSigPicture, not just the rows of one scene.
    /// </summary>
    public void SigPictureLoad(long projectId, int sceneId, Action callback = null)
    {
        // Logs the flag's earlier value and then forces it to true, marking the list as covering
        // all scenes.
        Debug.LogError("isAllScene:" + PublicAttribute.isAllScene);
        PublicAttribute.isAllScene = true;
        controller.controllerCommon.OnRecycle();
        controller.mode.GetProjectSigPicture(projectId, delegate (List<DB_SigPictrureBean> dbList)
        {
            for (int i = 0; i < dbList.Count; i++)
            {
                DB_SigPictrureBean bean = dbList[i];

                // Same filter as the single-scene loader: a row needs a shot path and a status
                // other than Delete to be shown.
                if (string.IsNullOrEmpty(bean.shot_path_3d) || bean.status == (int)EnumController.StoryStatus.Delete)
                {
                    continue;
                }

                QuickPictureItem quickPictureItem = controller.view.projectPanel.CreateQuickPicture(null, bean);
                string shotpath = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                AsyncImageLoader.shareInstance().loadImageCached(this, shotpath, quickPictureItem.mIconImg);
            }

            // Focusing waits one second and then uses whichever storyboard object is selected at
            // that moment; FocusOnItem returns at once if that object is null.
            ToolsCommon.DelayedTime(1f, delegate ()
            {
                FocusOnItem(controller.view.storyBoardPanel.m_SelectGameObj);
                //重置分镜选择值，保证打开APP默认为非分镜聚焦
                controller.view.storyBoardPanel.m_SelectGameObj = null;
            });

            // The callback is invoked in the same pass that schedules the delay, so it does not
            // wait for the focus step.
            if (callback != null)
            {
                callback();
            }
        });
    }

    public void ResetItems(Manager.BaseItem baseItem)
    {
        if (baseItem)
        {
        }
    }
    /// <summary>
    /// 保存数据库个人所有资源数据
    /// </summary>
    public void SaveSigPictureDB(Action<DB_SigPictrureBean> action)
    {
        DB_SigPictrureBean bean = new DB_SigPictrureBean();
        // A single timestamp string fills create_time, update_time and the shot file name, so all
        // three agree for this row.
        string times = TimeStamp.GetTimeStame();
        bean.create_time = times;
        bean.create_user = Constant.USER_ID.ToString();
        bean.project_id = Constant.CURRENT_PROJECTID;
        // isShotAES picks the .tds extension instead of .jpg; the loaders build the image path
        // from whatever name is stored here.
        if (PublicAttribute.isShotAES)
        {
            bean.shot_path_3d = times + ".tds";
        }else
        {
            bean.shot_path_3d = times + ".jpg";
        }
        // Stores the current scene data string with the picture through the static
        // SceneData.SaveSceneData call.
        bean.scene_path_3d = SceneData.SaveSceneData();
        bean.scene_ID = Constant.CURRENT_SCENEID;
        bean.update_time = times;
        bean.status = Constant.STATUS;
        bean.filter_path_3d = null;
        bean.mirrorText = null;
        bean.fiterParameter = null;
        // Starts at -1 so that, when there are no counted rows, the new picture ends up with
        // weight 0.
        int weight = -1;
        GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist)
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                // SceneSave, Delete and DefaultStatus rows are left out of the maximum. For
                // example, counted weights 0, 3 and 2 leave weight at 3, so the new row gets 4.
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete || dblist[i].status == (int)EnumController.StoryStatus.DefaultStatus)
                    continue;
                int downWeight = dblist[i].weight;
                if (weight <= downWeight)
                {
                    weight = downWeight;
                }
            }
        });
        // Read right after GetPictrureBean returns, so it reflects the scan only if the query has
        // already invoked its callback; otherwise it stays at -1 + 1 = 0.
        bean.weight = weight + 1;
        bean.isLink = 0;
        bean.dimension = (int)PublicAttribute.mDimension;
        // The row is inserted before the action runs, and the action receives this same bean.
        mQESql.InsertDataToSigPicture(bean);
        if (action != null)
        {
            action(bean);
        }
    }

    /// <summary>
    /// 新建场景初始化压入数据库为状态值为100的空场景数据
    /// </summary>
    /// <param name="callback"></param>
    public void SaveDefaultSigPictureDB(Action<DB_SigPictrureBean> callback)
    {
        DB_SigPictrureBean bean = new DB_SigPictrureBean();
        string times = TimeStamp.GetTimeStame();
        bean.create_time = times;
        bean.create_user = Constant.USER_ID.ToString();
        bean.project_id = Constant.CURRENT_PROJECTID;
        bean.shot_path_3d = null;
        bean.scene_path_3d = SceneData.SaveSceneData();
        bean.scene_ID = Constant.CURRENT_SCENEID;
        bean.update_time = times;
        // A new scene gets a DefaultStatus row with no shot path and weight 0. The loaders skip it
        // for lacking a shot path, and SaveSigPictureDB leaves it out of its weight scan.
        bean.status = (int)EnumController.StoryStatus.DefaultStatus;
        bean.filter_path_3d = null;
        bean.mirrorText = null;
        bean.fiterParameter = null;
        bean.weight = 0;
        bean.isLink = 0;
        bean.dimension = (int)PublicAttribute.mDimension;
        mQESql.InsertDataToSigPicture(bean);
        if (callback != null)
        {
            callback(bean);
        }
    }

    public void SaveImportSigPictureDB(string saveTimer, Action<DB_SigPictrureBean> action)
    {
        // A null or empty name returns without inserting anything and without calling action.
        if (string.IsNullOrEmpty(saveTimer))
        {
            return;
        }
        // Keeps the text before the first dot as the timestamp: "12345.png" gives "12345", which
        // then becomes "12345.jpg" or "12345.tds". A name with no dot is used whole.
        string times = saveTimer.Split('.')[0];
        DB_SigPictrureBean bean = new DB_SigPictrureBean();
        bean.create_time =times;
        bean.create_user = Constant.USER_ID.ToString();
        bean.project_id = Constant.CURRENT_PROJECTID;
        if (PublicAttribute.isShotAES)
        {
            bean.shot_path_3d = times + ".tds";
        }
        else
        {
            bean.shot_path_3d = times + ".jpg";
        }
        // No scene data is stored for an imported picture.
        bean.scene_path_3d = null;
        bean.scene_ID = Constant.CURRENT_SCENEID;
        bean.update_time = times;
        bean.status = Constant.STATUS;
        bean.filter_path_3d = null;
        bean.mirrorText = null;
        bean.fiterParameter = null;
        int weight = -1;
        GetPictrureBean(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist)
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                // Unlike SaveSigPictureDB, this scan skips only SceneSave and Delete rows, so a
                // DefaultStatus row with weight 0 does count. With only such a row present, the
                // imported picture gets weight 1.
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    continue;
                int downWeight = dblist[i].weight;
                if (weight <= downWeight)
                {
                    weight = downWeight;
                }
            }
        });
        bean.weight = weight + 1;
        bean.isLink = 0;
        bean.dimension = (int)PublicAttribute.mDimension;
        mQESql.InsertDataToSigPicture(bean);
        if (action != null)
        {
            action(bean);
        }
    }

    /// <summary>
    /// Hands the callback to the project-wide query; the two save methods use this variant for
    /// their weight scans.
    /// </summary>
    public void GetPictrureBean(long projectId, Action<List<DB_SigPictrureBean>> beanList)
    {
        mQESql.SelectDataFromSigPictureByProjectId(projectId, beanList);
    }

    public void GetPictrureBean2(long projectId, Action<List<DB_SigPictrureBean>> beanList)
    {
        mQESql.SelectDataFromSigPictureByProjectId2(projectId, beanList);
    }

    public void SelectDelectQuickPictureData(long projectId, Action<List<DB_SigPictrureBean>> callback)
    {
        mQESql.SelectDelectQuickPictureData(projectId, callback);
    }
    public void UpdateSigPictureShotPathAndScenePath(long id, string shot_path_3d, string scene_path_3d)
    {
        mQESql.UpdateSigPictureShotPathAndScenePath(id,shot_path_3d,scene_path_3d);
    }

    /// <summary>
    /// Writes a SceneSave placeholder row that holds only ids, times, dimension and status.
    /// UpdateSceneDataSigPicture later writes scene data into the row with this status, and
    /// SelectSigPictureBySceneIdAndStatus reads that data back.
    /// </summary>
    public void SaveSigPictureNullDB()
    {
        DB_SigPictrureBean bean = new DB_SigPictrureBean();
        string times = TimeStamp.GetTimeStame();
        bean.create_time = times;
        bean.create_user = Constant.USER_ID.ToString();
        bean.project_id = (int)Constant.CURRENT_PROJECTID;
        bean.update_time = times;
        bean.status = (int)EnumController.StoryStatus.SceneSave;
        bean.isLink = 0;
        bean.dimension = (int)PublicAttribute.mDimension;
        bean.scene_ID = Constant.CURRENT_SCENEID;
        mQESql.InsertDataToSigPicture(bean);
    }
    /// <summary>
    /// Inserts a bean the caller has already filled; this overload sets no fields.
    /// </summary>
    public void SaveSigPictureNullDB(DB_SigPictrureBean bean)
    {
        mQESql.InsertDataToSigPicture(bean);
    }

    public int getDimension(long projectId, int sceneId)
    {
        return mQESql.getSigleDimension(projectId, sceneId);
    }



    public void UpdateSigPictureLink(long id, int isLink)
    {
        mQESql.UpdateLinkState(id, isLink);
    }
    public void CopySigPictureData(long id, Action<DB_SigPictrureBean> callback)
    {
        mQESql.CopyDataToSigPicture(id, callback);
    }
    public void UpdateSigPictureWeight(long id, int weight)
    {
        mQESql.UpdateWeightState(id, weight);
    }

    public void UpdateSigPictureStoryboardWeightState(long id, int storyboard_weight)
    {
        mQESql.UpdateStoryboardWeightState(id, storyboard_weight);
    }
    /// <summary>
    /// Writes the current scene data string into the project and scene's row with status SceneSave.
    /// </summary>
    public void UpdateSceneDataSigPicture(long projectId, int sceneId)
    {
        string sceneData = SceneData.SaveSceneData();
        mQESql.UpdateSigPictureSceneData(projectId, sceneId, (int)EnumController.StoryStatus.SceneSave, sceneData); ;
    }

    public void SaveScene()
    {
        // Both ids come from Constant, so this saves whichever scene and project are currently set
        // there.
        int sceneId = Constant.CURRENT_SCENEID;
        long projectId = Constant.CURRENT_PROJECTID;
        Debug.Log("当前场景id:" + Constant.CURRENT_SCENEID + "当前选择的场景：" + Constant.CURRENT_PROJECTID);
        UpdateSceneDataSigPicture(projectId, sceneId);
    }

    public void SelectSigPictureBySceneIdAndStatus(long projectId, int sceneId, Action<string> sceneData)
    {
        // The caller's callback gets only scene_path_3d of the SceneSave row, not the whole bean.
        mQESql.SelectSigPictureSceenDataByProjectIDAndSceneIdAndStatus(projectId, sceneId, (int)EnumController.StoryStatus.SceneSave, delegate (DB_SigPictrureBean sigPictureBean)
        {
            sceneData(sigPictureBean.scene_path_3d);
        });

    }

    public string SelectSigPictureStroyboadrById(long id)
    {
        return mQESql.SelectStoryboardDataFromSigPictureById(id);
    }
    public DB_SigPictrureBean SelectSigPictureFromID(long id)
    {
        return mQESql.SelectDataFromSigPictureById(id);
    }


    /// <summary>
    /// 保存数据库所有效果图数据
    /// </summary>
    public void UpdateSigPicture(DB_SigPictrureBean bean)
    {
        mQESql.UpdateDataToSigPicture(bean);
    }

    /// <summary>
    /// 更新滤镜效果图
    /// </summary>
    public void UpdateSigPictureFilterShotPath(long id, string filterShotPath)
    {
        mQESql.UpdateSigPicutreFilter(id, filterShotPath);
    }
    public void UpdateSigPictureDispatch(long id, string dispatch)
    {
        mQESql.UpdateSigPictureDispatch(id, dispatch);
    }
    public void UpdateSigPictureAmplitude(long id, string amplitude)
    {
        mQESql.UpdateSigPicutreAmplitude(id, amplitude);
    }
    public void UpdataSigPictureParameter(long id, string parameter)
    {
        mQESql.UpdataSigPictureFiterParameter(id, parameter);
    }
    public void UpdateSigPictureMirrorText(long id, string mirrorText)
    {
        mQESql.UpdateSigPictureMirrorText(id, mirrorText);
    }
    public void UpdateSigPictureStatus(long id, int status)
    {
        mQESql.UpdateSigPictureStatus(id, status);
    }

    public void UpdateSigPicutureStatusAndWeight(long id, int status, int weight)
    {
        mQESql.UpdateSigPictureStatusAndWeight(id, status, weight);

    }



    /// <summary>
    /// 刚打开项目时加载数据库中数据(废弃数据库)
    /// </summary>
    public void LoadProjectDataByProjectId(long projectId)
    {
        // Shows only rows whose status equals Save, which is stricter than the other loaders;
        // those accept any status except Delete.
        mQESql.SelectDataFromSigPictureByProjectId(projectId, delegate (List<DB_SigPictrureBean> dbList)
        {
            foreach (DB_SigPictrureBean bean in dbList)
            {
                if (string.IsNullOrEmpty(bean.shot_path_3d) || bean.status != (int)EnumController.StoryStatus.Save)
                {//状态值为1(没有被删除状态的数据才进行显示)
                    continue;
                }
                //加载快速更新列表
                QuickPictureItem quickPictureItem = controller.view.projectPanel.CreateQuickPicture(null, bean);
                string shotpath = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                AsyncImageLoader.shareInstance().loadImageCached(this, shotpath, quickPictureItem.mIconImg);
            }
        });
    }

    /// <summary>
    /// 直接返回回调，交由其他方法处理(废弃数据库)
    /// </summary>
    /// <param name="projectId"></param>
    public void LoadProjectDataByProjectId(long projectId, Action<List<DB_SigPictrureBean>> callback)
    {
        // Passes the unfiltered list straight to the caller, which decides which rows to show.
        mQESql.SelectDataFromSigPictureByProjectId(projectId, callback);
    }

    public void LoadSceneData(long projectId, int sceneId, Action<List<DB_SigPictrureBean>> beanList)
    {
        mQESql.SelectSigPictureOrderByWeight(projectId, sceneId, beanList);
    }
    public void GetProjectSigPicture(long projectId, Action<List<DB_SigPictrureBean>> beanlist)
    {
        mQESql.SelectProjectSigPictureOrderByweight(projectId, beanlist);
    }

    public void DecreaseSigPictureIsLink(int weight)
    {
        // Always uses Constant.CURRENT_PROJECTID rather than taking a project id parameter; the
        // same holds for DecreaseStroyboardWeight.
        mQESql.DecreaseSigPictureWeight(Constant.CURRENT_PROJECTID, weight);
    }

    public void DecreaseStroyboardWeight(int weight)
    {
        mQESql.DecreaseStoryboardWeight(Constant.CURRENT_PROJECTID, weight);
    }

    //更新分镜数据
    public void UpdateStroyboardStatusBySigId(long sigId, int status)
    {
        mQESql.UpdateStroyboardStatusBySigId(sigId, status);
    }

    public void UpdateStroyboardWeightBySigId(long sigId, int weight)
    {
        mQESql.UpdateStroyboardWeightBySigId(sigId, weight);
    }

    public void UpdateStoryboardWeight(long id, int weight)
    {
        mQESql.UpdateStoryboardWeight(id, weight);
    }

    public void UpdateStoryboard(DB_StoryboardBean bean)
    {
        mQESql.UpdateStoryboard(bean);
    }

    public void InsertToStroyboard(GameObject pictureItem, GameObject storyboardGo, int weight)
    {
        DB_StoryboardBean sb_bean = new DB_StoryboardBean();

        if (pictureItem)
        {
            // The sig id is the third '_'-separated part of the picture object's name, so a name
            // shaped like a_b_42 gives 42. long.Parse throws if that part is not a number, and the
            // index throws if there are fewer than three parts. Without a picture object, sig_Id
            // keeps its default value.
            sb_bean.sig_Id = long.Parse(pictureItem.name.Split('_')[2]);
        }
        sb_bean.weight = weight;
        sb_bean.status = 1;
        sb_bean.project_Id = Constant.CURRENT_PROJECTID;
        // Stored weights are shifted before the new row is inserted, as in the other overload, so
        // the shift only touches rows that already exist.
        mQESql.IncreaseStoryboardWeight(Constant.CURRENT_PROJECTID, sb_bean.weight);
        mQESql.InsertDataToStoryboard(sb_bean);
        //获取控制组件更新信息
        if (storyboardGo)
        {
            // After the insert, the StoryboardItem on the view object receives the bean so the
            // item and the database row refer to the same data.
            storyboardGo.GetComponent<StoryboardItem>().SetStoryboardBean(sb_bean);
        }

    }

    public void InsertToStroyboard(long id, GameObject storyboardGo)
    {
        DB_StoryboardBean sb_bean = new DB_StoryboardBean();
        sb_bean.sig_Id = id;
        // The storyboard object's sibling index becomes its weight, so the third child gets weight
        // 2.
        sb_bean.weight = storyboardGo.transform.GetSiblingIndex();
        mQESql.IncreaseStoryboardWeight(Constant.CURRENT_PROJECTID, sb_bean.weight);
        sb_bean.status = 1;
        sb_bean.project_Id = Constant.CURRENT_PROJECTID;
        mQESql.InsertDataToStoryboard(sb_bean);
        if (storyboardGo)
        {
            storyboardGo.GetComponent<StoryboardItem>().SetStoryboardBean(sb_bean);
        }

    }

    //获取最大场景id
    public int GetMaxSceneId()
    {
        // Returns the stored maximum as it is, unlike the weight and link helpers below, which add
        // one.
        return mQESql.GetMaxSceneId();
    }
    //获取最大拍摄权重
    public int GetMaxWeight(long projectId, int sceneId)
    {
        // Adds 1 to the stored maximum to give the next free weight; a stored maximum of 4 gives
        // 5.
        return mQESql.GetMaxWeight(projectId, sceneId) + 1;
    }

    //获取最大分镜权重
    public int GetMaxStoryboardWeight(long projectId, int sceneId)
    {
        // Same plus-one rule as GetMaxWeight, applied to storyboard weights within one scene.
        return mQESql.GetMaxStoryboardWeight(projectId, sceneId) + 1;
    }

    public long GetMaxStoryboardId()
    {
        return mQESql.GetMaxStoryboardId();
    }

    public int GetMaxStoryboardWeight(long projectId)
    {
        // Project-wide form of the storyboard rule: one above the largest storyboard weight in the
        // project.
        return mQESql.GetMaxStoryboardWeight(projectId) + 1;
    }

    //获取最大Link
    public int GetMaxLink(long projectId)
    {
        // One above the largest link value stored for the project.
        return mQESql.GetMaxLinkByPid(projectId) + 1;
    }
    //修改项目名称
    public void UpdateProjectName(long projectId, string projectName)
    {
        mQESql.UpdateProjectName(projectId, projectName);
    }



    #region 全景场景树

    public void UpdateSceneName(int sceneId, string name)
    {
        // The project row keeps its scenes as one JSON list, so renaming a scene means reading,
        // parsing, changing and rewriting the whole list.
        string sceneJson = mQESql.GetSceneNameFromProjectTable(Constant.CURRENT_PROJECTID);
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(sceneJson);
        // Every entry whose id matches is renamed. An unknown id leaves the list unchanged, yet it
        // is still written back and the tree is still rebuilt.
        sceneBeanList.ForEach(delegate (SceneBean sceneBean)
        {
            if (sceneBean.sceneId == sceneId)
            {
                sceneBean.sceneName = name;
            }
        });
        string json = JsonUtils.GetSceneJson(sceneBeanList);
        mQESql.UpdateSceneMsgToProjectTable(Constant.CURRENT_PROJECTID, json);
        LoadProjectData(Constant.CURRENT_PROJECTID);
    }

    public void UpdateProjectTabelSceneMsg(SceneBean sceneBean)
    {
        string sceneJsonMsg = mQESql.GetSceneNameFromProjectTable(Constant.CURRENT_PROJECTID);
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(sceneJsonMsg);
        // Appends without checking for an entry that already has this id and without rebuilding
        // the tree, so the new scene appears only after LoadProjectData or an equivalent call
        // runs.
        sceneBeanList.Add(sceneBean);
        string sceneJson = JsonUtils.GetSceneJson(sceneBeanList);
        mQESql.UpdateSceneMsgToProjectTable(Constant.CURRENT_PROJECTID, sceneJson);
    }

    /// <summary>
    /// 项目入库
    /// </summary>
    /// <param name="projectName"></param>
    public void SaveDataToProject(string projectName)
    {
        DB_ProjectBean db_ProjectBean = new DB_ProjectBean();
        db_ProjectBean.create_user = Constant.USER_ID.ToString();
        string creatime = TimeStamp.GetTimeStame();
        db_ProjectBean.create_time = creatime;
        db_ProjectBean.update_time = creatime;
        // Status 1 marks a live project; DelectProject later sets this to 0 instead of removing
        // the row.
        db_ProjectBean.status = 1;
        db_ProjectBean.scene_id = Constant.CURRENT_SCENEID;
        db_ProjectBean.project_name = projectName;
        // This overload leaves project_patn, isThis and scene_name empty, whereas the
        // three-argument overload fills them and sets isThis to "1".
        db_ProjectBean.project_patn = null;
        db_ProjectBean.isThis = null;
        mQESql.InsertDataToProjectTable(db_ProjectBean);
    }
    public void SaveDataToProject(string projectName, string projectPath, string scene_name)
    {
        DB_ProjectBean db_ProjectBean = new DB_ProjectBean();
        db_ProjectBean.create_user = Constant.USER_ID.ToString();
        string creatime = TimeStamp.GetTimeStame();
        db_ProjectBean.create_time = creatime;
        db_ProjectBean.update_time = creatime;
        db_ProjectBean.project_patn = projectPath;
        db_ProjectBean.status = 1;
        // scene_name is later parsed with JsonUtils.ParseSceneJson by LoadProjectData and the
        // scene-tree methods, so it must hold the scene list in that JSON form.
        db_ProjectBean.scene_name = scene_name;
        db_ProjectBean.scene_id = Constant.CURRENT_SCENEID;
        db_ProjectBean.project_name = projectName;
        db_ProjectBean.isThis = "1";
        mQESql.InsertDataToProjectTable(db_ProjectBean);
    }
    public void GetPojectID(string time, Action<DB_ProjectBean> action)
    {
        mQESql.SelectDataTableTime(time, action);
    }

    public void SaveDataToProject(DB_ProjectBean bean)
    {
        mQESql.InsertDataToProjectTable(bean);
    }

    public DB_ProjectBean GetDataToProject(long id)
    {
        // A null callback makes the query's return value the result; the overload below passes the
        // caller's action instead.
        return mQESql.SelectDataFromProjectTableById(id, null);
    }

    public void GetDataToProject(long id, Action<DB_ProjectBean> action)
    {
        mQESql.SelectDataFromProjectTableById(id, action);
    }

    public void UpdateDataToProjectTable(DB_ProjectBean bean)
    {
        mQESql.UpdateDataToProjectTable(bean);
    }

    /// <summary>
    /// 删除场景
    /// </summary>
    /// <param name="sceneId"></param>
    public void DeleteScene(int sceneId)
    {
        //修改场景Json重新保存在project表中
        string sceneJson = mQESql.GetSceneNameFromProjectTable(Constant.CURRENT_PROJECTID);
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(sceneJson);
        List<SceneBean> newSceneBeanList = new List<SceneBean>();
        // Copies only entries whose id differs, so every entry with the given id is dropped. An id
        // not in the list leaves it unchanged, although the JSON is still rewritten and the tree
        // rebuilt.
        sceneBeanList.ForEach(delegate (SceneBean sceneBean)
        {
            if (sceneBean.sceneId != sceneId)
            {
                newSceneBeanList.Add(sceneBean);
            }
        });
        string json = JsonUtils.GetSceneJson(newSceneBeanList);
        mQESql.UpdateSceneMsgToProjectTable(Constant.CURRENT_PROJECTID, json);
        LoadProjectData(Constant.CURRENT_PROJECTID);
    }
    /// <summary>
    /// 删除项目
    /// </summary>
    public void DelectProject(long projectId)
    {
        // Soft delete: the project row stays, with status 0.
        mQESql.UpdateStatusToProjectTable(projectId, 0);
    }
    public void DeleteSigPictureData(long id)
    {
        mQESql.DeleteSigPictureData(id);
    }

    /// <summary>
    /// 刚载入场景时加载项目数据
    /// </summary>
    public void LoadProjectData(long projectId)
    {
        // Reads the project row through the return value (null callback), parses its scene_name
        // JSON and gives the controller a one-project list to build the tree from.
        DB_ProjectBean db_ProjectBean = mQESql.SelectDataFromProjectTableById(projectId, null);
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(db_ProjectBean.scene_name);
        ProjectBean projectBean = new ProjectBean(db_ProjectBean.project_name, db_ProjectBean.id, sceneBeanList);
        List<ProjectBean> projectList = new List<ProjectBean>();
        projectList.Add(projectBean);
        controller.controllerCommon.CreateProjectTreeview(projectList);
    }


    public void LoadProjectData(DB_ProjectBean db_ProjectBean)
    {
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(db_ProjectBean.scene_name);
        ProjectBean projectBean = new ProjectBean(db_ProjectBean.project_name, db_ProjectBean.id, sceneBeanList);
        List<ProjectBean> projectList = new List<ProjectBean>();
        projectList.Add(projectBean);
        controller.controllerCommon.CreateProjectTreeview(projectList);
        // Unlike the id overload, this one also makes the loaded project the current one for every
        // later call that reads Constant.CURRENT_PROJECTID.
        Constant.CURRENT_PROJECTID = projectBean.projectId;
    }

    public void GetSceneList(long projectId)
    {
        DB_ProjectBean db_ProjectBean = mQESql.SelectDataFromProjectTableById(projectId, null);
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(db_ProjectBean.scene_name);
        ProjectBean projectBean = new ProjectBean(db_ProjectBean.project_name, db_ProjectBean.id, sceneBeanList);
    }

    /// <summary>
    /// 载入主场景时加载项目数据
    /// </summary>
    public void LoadProjectDatas(Action<List<DB_ProjectBean>> callback)
    {
        mQESql.SelectFullProjectTableData(delegate (List<DB_ProjectBean> dbList)
        {
            // Wrapping the store callback lets a null caller callback be skipped instead of
            // invoked.
            if (callback != null)
            {
                callback(dbList);
            }
        });
    }

    public long GetMaxProjectId()
    {
        return mQESql.GetMaxProjectId();
    }


    public void LoadProjectDataById(long id, Action<List<SceneBean>> callback)
    {
        DB_ProjectBean db_ProjectBean = mQESql.SelectDataFromProjectTableById(id, null);
        // Returns the parsed scene list through the callback instead of building the tree.
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(db_ProjectBean.scene_name);
        if (callback != null)
        {
            callback(sceneBeanList);
        }
    }

    public void InsertToSigPicture(DB_SigPictrureBean bean)
    {
        mQESql.InsertDataToSigPicture(bean);
    }


    /// <summary>
    /// 查库
    /// </summary>
    /// <param name="callback"></param>
    public void SelectResourceDataFromType(EnumController.AssetType assetType, Action<List<DB_ResourceBean>> callback)
    {
        // The enum values in these resource queries are passed to the store as their underlying
        // int values.
        mQESql.SelectOrderDataByResourceType((int)assetType, callback);
    }

    /// <summary>
    /// 查库(独角戏,MR地图工具)
    /// </summary>
    /// <param name="assetType">资源类型</param>
    /// <param name="sceneType">场景类型</param>
    /// <param name="callback"></param>
    public void SelectResourceSceneDataFromType(EnumController.AssetType assetType, EnumController.SceneType sceneType, SmallSceneType smallSceneType, Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectOrderDataByResourceSceneType((int)assetType, (int)sceneType, (int)smallSceneType, callback);
    }
    /// <summary>
    /// 查库(场景工具,全景工具)
    /// </summary>
    /// <param name="callback"></param>
    public void SelectResourceSceneTypeData(EnumController.AssetType assetType, EnumController.SceneType sceneType, Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectOrderDataByResourceSceneType((int)assetType, (int)sceneType, callback);
    }

    /// <summary>
    /// 查库
    /// </summary>
    /// <param name="callback"></param>
    public void SelectResourceDataFromAssetTypeAndSmallClass(EnumController.AssetType assetType, EnumController.AssetSmallType smallClass, Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectOrderDataByResourceTypeAndSmallClass((int)assetType, (int)smallClass, callback);
    }
    /// <summary>
    /// 查库
    /// </summary>
    /// <param name="callback"></param>
    public void SelecetResourceDataFromAssetTypeAndTheme(EnumController.AssetType assetType, EnumController.AssetTheme assetTheme, Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectOrderDataByResourceTypeAndTheme((int)assetType, (int)assetTheme, callback);
    }
    /// <summary>
    /// 模型，人物，场景生成创建清单时调用，全览资源相关
    /// </summary>
    public void SelectResourceAllAssetItem(Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectAllAssetDataByResourceTable(callback);
    }

    /// <summary>
    /// 个人资源库调用
    /// </summary>
    public void SelectUserResoureceAllAssetItem(Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectAllUserResourceTable(callback);
    }
    /// <summary>
    /// 动作查询库
    /// </summary>
    /// <param name="professiontype"></param>
    /// <param name="actiontype"></param>
    /// <param name="callback"></param>
    public void SelectActionByProfessionTypeAndActionType(EnumController.ProfessionType professiontype, EnumController.SmallActionType actiontype, Action<List<DB_ActionBean>> callback)
    {
        mQESql.SelectActionTableByProfessionTypeAndActionType((int)professiontype, (int)actiontype, callback);
    }
    /// <summary>
    /// 动作生成创建清单时调用，全览动作相关
    /// </summary>
    public void SelectActionAllAssetItem(Action<List<DB_ActionBean>> callback)
    {
        mQESql.SelectAllAssetDataByActionTable(callback);
    }

    /// <summary>
    /// 写库
    /// </summary>
    /// <param name="dbBean"></param>
    public void SelectSetDataFromType(DB_ResourceBean dbBean)
    {
        mQESql.InsertDataToResourceTable(dbBean);
    }

    public DB_ResourceBean GetResourceName(string resourceName)
    {
        return mQESql.GetResourceName(resourceName);
    }

    public void SelectResoureceDataWall(Action<List<DB_WallBean>> callback)
    {
        mQESql.SelectFullWallCustom(callback);
    }

    public void SetResoureceDataWall(DB_WallBean wallBean)
    {
        mQESql.InsertDataWallCustom(wallBean);
    }
    public void SetDeleteDataWall(long value)
    {
        mQESql.DelectFullWallCustom(value);
    }

    public void SelectFaceFullData()
    {
        mQESql.SelectFullFaceTableData();
    }

    public void SelectProjectPicture(long projectId, Action<string> callback)
    {
        mQESql.SelectProjectPictrue(projectId, callback);
    }

    public void SelectStoryboard(long projectId, Action<List<DB_StoryboardBean>> callback)
    {
        mQESql.SelectStoryboardByProjectId(projectId, callback
           );
    }

    public void SelectStoryboardLeftJoin(DB_StoryboardBean bean, string[] msgArray)
    {
        mQESql.SelectStoryboardLeftJoin(bean, msgArray);
    }

    public void ExChangeStoryboardLeftJoin(long id1, long id2)
    {
        mQESql.ExChangeStoryboardLeftJoin(id1, id2);
    }

    public void ExChangeStoryboardLeftJoin(DB_StoryboardBean bean1, DB_StoryboardBean bean2)
    {
        mQESql.ExChangeStoryboardLeftJoin(bean1, bean2);
    }

    /// <summary>
    /// 个人资源使用替换数据库
    /// </summary>
    /// <param name="dbBean"></param>
    public void UserDataResourceInterposition(DB_ResourceBean dbBean)
    {
        mQESql.UserDataResourceInterposition(dbBean);
    }

    public void GetUserResourceName(string resourceName, Action<DB_ResourceBean> action)
    {
        mQESql.GetUserResourceName(resourceName, action);
    }

    public void GetHttpDownload(string resourceName, Action<DB_ResourceBean> action)
    {
        mQESql.GetHttpDownload(resourceName, action);
    }

    public void GetSceneResourceName(string resourceName, Action<DB_ResourceBean> action)
    {
        mQESql.GetSceneResourceName(resourceName, action);
    }

    public void SelectOrderUserDataByResourceType(int resourceType, Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectOrderUserDataByResourceType(resourceType, callback);
    }

    public void SelectOrderUserDataByResourceSceneType(EnumController.AssetType assetType, EnumController.SceneType sceneType, Action<List<DB_ResourceBean>> callback)
    {
        // The user-resource table is queried first and its list discarded. The scene-type query
        // starts inside that callback, so it runs only after the first query has reported back.
        SelectAllAssetUserDataByResourceTable(delegate (List<DB_ResourceBean> bean)
        {
            mQESql.SelectOrderUserDataByResourceSceneType((int)assetType, (int)sceneType, callback);
        });
    }

    public void SelectAllAssetUserDataByResourceTable(Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectAllAssetUserDataByResourceTable(callback);
    }

    public void SelectOrderUserDataByResourceTypeAndSmallClass(int resourceType, int smallCalss, Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectOrderUserDataByResourceTypeAndSmallClass(resourceType, smallCalss, callback);
    }

    public void SelectOrderUserDataByResourceTypeAndTheme(int resourceType, int assetTheme, Action<List<DB_ResourceBean>> callback)
    {
        mQESql.SelectOrderUserDataByResourceTypeAndTheme(resourceType, assetTheme, callback);
    }

    public void DelectDownloadTableCustom(long id)
    {
        mQESql.DelectDownloadTableCustom(id);
    }
    public void DeleteAllUserData()
    {
        mQESql.DeleteAllUserData();
    }
    #endregion

    public void SelectOrderClothingTableData(int charactortype, Action<List<DB_ClothingTable>> action)
    {
        mQESql.SelectOrderClothingTableData(charactortype, action);
    }

    #region 导出点数据

    public void UserDataPointsexport(DB_PointsexportBean bean)
    {
        mQESql.UserDataPointsexport(bean);
    }

    public void SelectAllAssetUserDataPointsexport(Action<List<DB_PointsexportBean>> callback)
    {
        mQESql.SelectAllAssetUserDataPointsexport(callback);
    }
    public void UpdateUserDataPointsexport(DB_PointsexportBean bean)
    {
        mQESql.UpdateUserDataPointsexport(bean);

    }
    #endregion

    /// <summary>
    ///聚焦相应的拍照图片
    /// </summary>
    public void FocusOnItem(GameObject item)
    {
        // Returns at once for a null or destroyed item, which SigPictureLoad relies on when
        // nothing is selected.
        if (!item)
        {
            return;
        }
        // The id is taken from the name of the item's great-grandparent, which must parse as a
        // long; a name of "57" gives 57, and a non-numeric name makes long.Parse throw.
        string name = item.transform.parent.parent.parent.name;
        long projectId = long.Parse(name);
        int index = -1;
        QuickPictureItem quickPictureItem = null;
        // Scans the recycle content's children in order and stops at the first quick-picture item
        // whose id equals that number.
        for (int i = 0; i < controller.view.mRecyleContentTrans.childCount; i++)
        {
            quickPictureItem = controller.view.mRecyleContentTrans.GetChild(i).GetComponent<QuickPictureItem>();
            if (projectId == quickPictureItem.id)
            {
                index = i;
                break;
            }
        }
        // index stays -1 when no child matches. In that case nothing is selected, even though
        // quickPictureItem then holds the last child checked.
        if (index > -1 && quickPictureItem)
        {
            // For a match, the list scrolls to the item, selects it with mode 1, turns the delete
            // flag on and the depth-focus flag off, and shows the item's raw image.
            controller.view.projectPanel.SetScorllBarValue(quickPictureItem);
            controller.view.projectPanel.SetCurrentSelectItem(quickPictureItem, 1);
            PublicAttribute.CanDeletePic = true;
            PublicAttribute.isFocusDepth = false;
            quickPictureItem.SetRawImgGo(true);
        }
    }
}
