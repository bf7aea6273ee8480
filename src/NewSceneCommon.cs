using System;
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// New-scene and new-project controller (ControllerManager.newScene): adds a scene to the open
/// project, starts a project, switches the editor to 2D or 3D, and fills and searches the sample
/// scene lists of the ready panel (itemGo*) and of the new-scene panel (NewItem*).
/// </summary>
public class NewSceneCommon
{
    /// <summary>
    /// An empty scene: floor, preset camera position, directional light and main camera.
    /// </summary>
    private const string DefaultSceneJson = "{\"name\":\"\",\"status\":1,\"face\":0,\"size\":4,\"data\":[" +
        "{\"itemName\":\"Floor\",\"position\":\"(0,-2.9999,0)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1000,1000,1000)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"}," +
        "{\"itemName\":\"PreSetCameraPosDefault\",\"position\":\"(-28.90479,1.697015,2.353918)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"}," +
        "{\"itemName\":\"default_cj_DirectionalLight\",\"position\":\"(0,8.7628,0)\",\"rotation\":\"(68.00001,325.689,338.748)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"}," +
        "{\"itemName\":\"MainCamera\",\"position\":\"(0,0,0)\",\"rotation\":\"(0,0,0)\",\"fieldOfView\":60}]}";

    public List<GameObject> itemGoOutSideList = new List<GameObject>();
    public List<GameObject> itemGoInSideList = new List<GameObject>();
    public List<GameObject> NewItemOutSideList = new List<GameObject>();
    public List<GameObject> NewItemInSideList = new List<GameObject>();

    private ControllerManager controller;

    /// <summary>
    /// Counts NewScene calls, so ShowProjectWindow knows whether its callback made a scene.
    /// </summary>
    private int scenesMade;

    public NewSceneCommon()
    {
        controller = ControllerManager.Instance;
    }

    /// <summary>
    /// Saves the current scene, clears the editor and adds a scene with the next scene id to the
    /// current project (project table, staging row, scene list), then calls onDone.
    /// </summary>
    public void NewScene(string name, Action onDone)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        scenesMade++;
        if (Constant.CURRENT_SCENEID > 0)
        {
            controller.mode.SaveScene();
        }
        controller.controllerCommon.RecycleAllItemClearCatch(false);
        Constant.CURRENT_SCENEID = controller.mode.GetMaxSceneId() + 1;
        SceneBean bean = new SceneBean(name, Constant.CURRENT_SCENEID);
        controller.mode.UpdateProjectTabelSceneMsg(bean);
        controller.mode.SaveSigPictureNullDB();
        controller.view.sceneItemList.generateScene(bean);
        controller.mode.LoadProjectData(Constant.CURRENT_PROJECTID);
        if (onDone != null)
        {
            onDone();
        }
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
    }

    public void enterTwoDEdit()
    {
        controller.controllerCommon.enterTwoDEdit();
    }

    public void EnterTwoDEdit()
    {
        controller.controllerCommon.enterTwoDEdit();
    }

    public void enterThreeEdit()
    {
        controller.controllerCommon.enterThreeEdit();
    }

    /// <summary>
    /// Adds an empty 3D scene to the project and opens it.
    /// </summary>
    public void ShowNewSceneWindow()
    {
        PublicAttribute.mDimension = EnumController.Dimension.THREE;
        NewScene("空场景1", () =>
        {
            SceneData.LoadSceneData(DefaultSceneJson);
            enterThreeEdit();
        });
    }

    /// <summary>
    /// Starts a project with the next project id: the editor is cleared, callback creates the
    /// project, and if it made no scene an empty one is added and opened. Without a name typed in
    /// the ready panel nothing changes (callback makes no project then).
    /// </summary>
    public void ShowProjectWindow(Action callback)
    {
        if (string.IsNullOrEmpty(controller.view.readyPanel.input_ProjectName.text))
        {
            return;
        }
        controller.controllerCommon.RecycleAllItemClearCatch(false);
        Constant.CURRENT_PROJECTID = controller.mode.GetMaxProjectId() + 1;
        int made = scenesMade;
        if (callback != null)
        {
            callback();
        }
        if (scenesMade == made)
        {
            NewScene("场景一", () => SceneData.LoadSceneData(DefaultSceneJson));
        }
    }

    public void ShowSampleNewSceneData(Transform parent, EnumController.SceneType sceneType, Action onChoose)
    {
        ShowSamples(parent, sceneType, onChoose, false);
    }

    public void ShowSampleNewProjectSceneData(Transform parent, EnumController.SceneType sceneType, Action onChoose)
    {
        ShowSamples(parent, sceneType, onChoose, true);
    }

    /// <summary>
    /// Shows every sample of the ready panel again (the search starts from the full list).
    /// </summary>
    public void LoadSearchSceneData()
    {
        SearchSceneData(string.Empty, true);
    }

    public void LoadSearchSceneDataNew()
    {
        SearchSceneData(string.Empty, false);
    }

    /// <summary>
    /// Shows only the samples whose name contains text, in the ready panel's lists (isProject) or
    /// the new-scene panel's.
    /// </summary>
    public void SearchSceneData(string text, bool isProject)
    {
        List<GameObject> all = new List<GameObject>(isProject ? itemGoOutSideList : NewItemOutSideList);
        all.AddRange(isProject ? itemGoInSideList : NewItemInSideList);
        foreach (GameObject item in all)
        {
            if (item)
            {
                SceneItemEnterShow show = item.GetComponent<SceneItemEnterShow>();
                string name = show ? show.scenesName : item.name;
                item.SetActive(string.IsNullOrEmpty(text) || (name != null && name.Contains(text)));
            }
        }
    }

    /// <summary>
    /// Rebuilds one sample list under parent: the scenes already downloaded (from the user's
    /// resource table; double-clicking one selects it and runs onChoose), then the server's scenes
    /// that are not downloaded yet (ResourceDownload).
    /// </summary>
    private void ShowSamples(Transform parent, EnumController.SceneType sceneType, Action onChoose, bool isProject)
    {
        List<GameObject> list = sceneType == EnumController.SceneType.Inside
            ? (isProject ? itemGoInSideList : NewItemInSideList)
            : (isProject ? itemGoOutSideList : NewItemOutSideList);
        // Both types share the panel's parent: the other type's list goes too.
        foreach (List<GameObject> shown in isProject ? new[] { itemGoInSideList, itemGoOutSideList } : new[] { NewItemInSideList, NewItemOutSideList })
        {
            foreach (GameObject old in shown)
            {
                if (old)
                {
                    UnityEngine.Object.Destroy(old);
                }
            }
            shown.Clear();
        }
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Btn_SampleSceneItem");
        List<GameObject> all = new List<GameObject>();
        controller.mode.SelectOrderUserDataByResourceSceneType(EnumController.AssetType.Scene, sceneType, beans =>
        {
            foreach (DB_ResourceBean bean in beans)
            {
                GameObject item = controller.NewInstantiate(prefab);
                item.transform.SetParent(parent, false);
                item.name = bean.ResourceName;
                item.transform.Find("Txt_Name").GetComponent<Text>().text = bean.ResourceName;
                SceneItemEnterShow show = item.GetComponent<SceneItemEnterShow>();
                show.scenesName = bean.ResourceName;
                show.isProject = isProject ? 1 : 0;
                show.sceneType = sceneType;
                DoubleClikeButton button = item.GetComponent<DoubleClikeButton>();
                if (button)
                {
                    button.OnDoubleClick.AddListener(() =>
                    {
                        controller.view.newPanel.mCurrentSelectSceneItme = item;
                        if (onChoose != null)
                        {
                            onChoose();
                        }
                    });
                }
                list.Add(item);
                all.Add(item);
            }
        });
        controller.resourceDownload.RequestConnectedLoad(parent, sceneType, prefab, list, all, null, isProject);
    }
}
