/*
 * Builds a scrolling list of scene buttons under Viewport/GroupLayout by cloning a child template
 * named SceneItem, one clone per SceneBean, and keeps the add-scene button last. Each clone is
 * named by its scene ID, which is how highlighting and renaming find it later. Clicking a clone
 * saves the current scene, switches the global current scene ID and loads the new scene's data. A
 * flag blocks further switches until a timed callback clears it.
 */
using LitJson;
using MVCS;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 方案场景管理
/// </summary>
public class SceneItemList : MonoBehaviour
{
    /// <summary>
    /// Cache for the lazy getters below. Unity's null check treats a destroyed object as missing,
    /// so a lost reference is looked up again.
    /// </summary>
    private GameObject mPrivateSourceSceneItem;
    private Transform mPrivateGroupLayout;

    /// <summary>
    /// The template item, found by name under the layout on first use. recycle skips it, so it
    /// survives clearing and can be cloned again.
    /// </summary>
    public GameObject sourceSceneItem
    {
        get
        {
            if (!mPrivateSourceSceneItem)
            {
                mPrivateSourceSceneItem = mGroupLayout.Find("SceneItem").gameObject;
            }

            return mPrivateSourceSceneItem;
        }
    }

    private Transform mGroupLayout
    {
        get
        {
            if (!mPrivateGroupLayout)
            {
                mPrivateGroupLayout = transform.Find("Viewport/GroupLayout");
            }

            return mPrivateGroupLayout;
        }
    }

    Button btn_Scene;                       // 初始场景
    private bool isInit;                    // 是否初始化
    private bool LoadScene = true;          // 是否允许加载

    /// <summary>
    /// Assigned only in Start.
    /// </summary>
    private ModeManager mode;

    void Start()
    {
        mode = ControllerManager.Instance.mode;
        initViews();
    }

    /// <summary>
    /// 初始化所有控件
    /// </summary>
    private void initViews()
    {
        // The guard makes this method idempotent, so public methods can call it before Start has
        // run.
        if (isInit)
        {
            return;
        }

        btn_Scene = transform.Find("Viewport/GroupLayout/Btn_AddScene").GetComponent<Button>();

        btn_Scene.onClick.AddListener(delegate ()
        {
        });

        isInit = true;
    }

    /// <summary>
    /// 生成场景List
    /// </summary>
    /// <param name="sceneBeanList"></param>
    public void generateSceneList(List<SceneBean> sceneBeanList)
    {
        Debug.Log("列表数量" + sceneBeanList.Count);
        // Clears earlier clones first, so calling this again replaces the list rather than
        // appending to it.
        recycle();
        sceneBeanList.ForEach(delegate (SceneBean sceneBean)
        {
            generateScene(sceneBean);
        });
    }

    /// <summary>
    /// 生成scene
    /// </summary>
    /// <param name="sceneBean"></param>
    public void generateScene(SceneBean sceneBean)
    {
        // A project can open in the frame the panel is first shown, before its Start.
        initViews();
        GameObject go = GameObject.Instantiate(sourceSceneItem);
        go.transform.localScale = new Vector3(1, 1, 1);
        // OnClickHighlight and updateSceneName find items by matching this sceneId-based name.
        go.name = sceneBean.sceneId.ToString();
        go.transform.Find("Text").GetComponent<Text>().text = sceneBean.sceneName;
        // Passing false keeps the clone's local position, rotation and scale instead of its world
        // values.
        go.transform.SetParent(mGroupLayout, false);

        Button button = go.GetComponent<Button>();

        // Adds a Button only when the template lacks one.
        if (!button)
        {
            button = go.AddComponent<Button>();
        }

        // The delegate captures this sceneBean, so each item switches to its own scene.
        button.onClick.AddListener(delegate ()
        {
            PublicAttribute.isFocusDepth = false;
            onSceneItemClick(sceneBean);
        });

        // Moving the add button to the end after every insert keeps it after all scene items.
        btn_Scene.transform.SetAsLastSibling();
        go.Show();
    }

    /// <summary>
    /// 高亮
    /// </summary>
    /// <param name="nowCurrentSceneId"></param>
    public void OnClickHighlight(int nowCurrentSceneId)
    {
        // Skips the add button. Every other child with an Image is reset to white, since 255/255
        // is integer 1. Only the child whose name matches the ID gets the other tint, e.g. ID 7
        // matches child "7".
        foreach (Transform trans in mGroupLayout)
        {
            if (trans.name == "Btn_AddScene")
            {
                continue;
            }

            if (trans.transform.GetComponent<Image>())
            {
                trans.transform.GetComponent<Image>().color = new Color(255 / 255, 255 / 255, 255 / 255);

                if (trans.name == nowCurrentSceneId.ToString())
                {
                    trans.transform.GetComponent<Image>().color = new Color(2f / 255, 2f / 255, 23f / 255, 112f / 255);
                }
            }
        }
    }

    /// <summary>
    /// 点击Itme切换场景
    /// </summary>
    /// <param name="sceneBean"></param>
    public void onSceneItemClick(SceneBean sceneBean)
    {
        // LoadScene stays false from the start of a switch until the delayed callback runs, so
        // clicks in that window are dropped.
        if (!LoadScene)
        {
            Debug.Log("退出");
            return;
        }

        // Clicking the scene that is already current does nothing.
        if (Constant.CURRENT_SCENEID == sceneBean.sceneId)
        {
            return;
        }

        LoadScene = false;
        Debug.Log("点击按钮保存人物状态");
        // Saves before CURRENT_SCENEID changes. Then it clears the common controller and loads the
        // new scene's data twice, once for each callback.
        mode.SaveScene();

        Constant.CURRENT_SCENEID = sceneBean.sceneId;
        ControllerManager.Instance.controllerCommon.OnRecycle();

        mode.LoadSceneData(Constant.CURRENT_PROJECTID, sceneBean.sceneId, ControllerManager.Instance.controllerCommon.GetNowScenePicCount);

        // 加载最新的快照
        mode.LoadSceneData(Constant.CURRENT_PROJECTID, sceneBean.sceneId, ControllerManager.Instance.controllerCommon.LoadLastSnapshot);
        ControllerManager.Instance.view.sceneTreePanel.ImageOlickShow(sceneBean.sceneId);

        OnClickHighlight(sceneBean.sceneId);
        ControllerManager.Instance.controllerCommon.InitScenceView();
        // 添加加载成功后允许加载
        ToolsCommon.DelayedTime(PublicAttribute.Timer, delegate ()
        {
            // Runs after PublicAttribute.Timer has elapsed. It re-enables switching and hides the
            // loading indicator.
            LoadScene = true;
            ControllerManager.Instance.view.hintCanvas.LoadingSchedule(false);
        });
    }

    void Update()
    {

    }

    /// <summary>
    /// 更新场景名字
    /// </summary>
    /// <param name="itemGoName"></param>
    /// <param name="sceneName"></param>
    public void updateSceneName(string itemGoName, string sceneName)
    {
        initViews();
        // Takes the segment between the first and second underscore, e.g. "Scene_12" gives "12". A
        // name with no underscore throws IndexOutOfRangeException.
        string sceneId = itemGoName.Split('_')[1];

        // Renames only the first child whose name equals that ID.
        foreach (Transform t in mGroupLayout)
        {
            if (t.name == sceneId)
            {
                t.Find("Text").GetComponent<Text>().text = sceneName;
                break;
            }
        }
    }

    /// <summary>
    /// 场景回收
    /// </summary>
    public void recycle()
    {
        initViews();

        // Destroy takes effect at the end of the frame, so removing children inside this loop does
        // not disturb the iteration.
        foreach (Transform t in mGroupLayout)
        {
            if (t == btn_Scene.transform || t == sourceSceneItem.transform)
            {
                continue;
            }

            Destroy(t.gameObject);
        }
    }
}
