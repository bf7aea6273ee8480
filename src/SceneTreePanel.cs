/*
 * Shows one project and its scenes as a SuperTreeView tree and turns clicks on it into scene loads
 * through the shared ControllerManager and its ModeManager. OnCreateTreeView builds the tree from
 * the first ProjectBean and names each scene row projectId_sceneId; the highlight methods and
 * OnItemClick find rows again by those names. Clicks arrive through the tree callbacks wired once
 * in InitTreeView. OnItemCustomEvent handles selection and passes them to OnTreeViewClick, which
 * saves the current scene, updates the static Constant ids and reloads data for the normal or the
 * storyboard panel. Update shares Constant.CURRENT_SCENEID, CURRENT_PICSCENE and
 * PublicAttribute.isAllScene, and on any key press reloads the current scene when the highlighted
 * preview differs from it.
 */
using System.Collections.Generic;
using DG.Tweening;
using MVCS;
using SuperTreeView;
using UnityEngine;
using UnityEngine.UI;


public class SceneTreePanel : UIPanel
{

    /// <summary>
    /// Public and never assigned here, so it must be set before InitViews wires the callbacks on
    /// it.
    /// </summary>
    public SuperTreeView.TreeView mTreeView;

    private Transform mTreeViewTrans;

    /// <summary>
    /// 场景列表
    /// </summary>
    private Transform imageParent;

    /// <summary>
    /// 工程文件树
    /// </summary>
    [HideInInspector] public Transform imageProject;

    /// <summary>
    /// ItemId of the row currently marked selected; 0 means none, because OnItemCustomEvent and
    /// CurSelectedItem treat only positive ids as a selection.
    /// </summary>
    private int mCurSelectedItemId;
    
    /// <summary>
    /// Guards InitTreeView so the callbacks are wired and InitView runs once, even though both
    /// InitViews and OnCreateTreeView call it.
    /// </summary>
    private bool isInitTree = false;
    private ModeManager mode;
    private ControllerManager controller;
    /// <summary>
    /// Name given to the trailing add-scene row; OnItemCustomEvent compares row names with it to
    /// send that row to leftPanel.AddServer instead of selecting it.
    /// </summary>
    private string newServer = "newServer";
    /// <summary>
    /// Every handler below reads these two cached fields.
    /// </summary>
    void Awake ()
    {
        controller = ControllerManager.Instance;
        mode = controller.mode;
    }
    protected override void InitViews()
    {
        InitTreeView();
        mTreeViewTrans = transform.Find("Viewport/TreeView");
    }

    
    protected override void InitListener()
    {
   
    }

   
    private void InitTreeView()
    {
        if (isInitTree) return;
      
        ResManager res = ResManager.Instance;
        mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
        mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
        mTreeView.OnItemExpandBegin = OnItemExpandBegin;
        mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
        mTreeView.OnItemCustomEvent = OnItemCustomEvent;
        mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;
        mTreeView.InitView();
        isInitTree = true;
    }
    /// <summary>
    /// 树形图点击回调
    /// </summary>
    /// <param name="itemGO"></param>
    public void OnItemClick(GameObject itemGO) {

        // Rows are told apart by tag. A Project row's name is its numeric project id, and a Scene
        // row's name is projectId_sceneId; a name in any other form makes int.Parse throw a
        // FormatException.
        if (itemGO.tag == "Project") {
            //点击工程
            int projectId = int.Parse(itemGO.name);
            mode.LoadProjectDataById(projectId, (sceneBeanList) =>
            {
                //加载场景
                Constant.CURRENT_PROJECTID = projectId;
                controller.controllerCommon.CreateItemScene(sceneBeanList);
                //加载最近时间的快照
                mode.LoadProjectDataByProjectId(projectId);
            });
           

        } else if (itemGO.tag == "Scene") {
            //点击项目，模式保存数据
            mode.SaveScene();//先保存然后切换
            // Runs after SaveScene and before the ids are overwritten, so the outgoing scene's
            // items are cleared before the new scene loads.
            controller.controllerCommon.RecycleAllItemClearCatch(false);
            
            // Example: a row named 3_7 splits into project 3 and scene 7, matching the names
            // OnCreateTreeView assigns.
            string[] nameStr = itemGO.name.Split('_');

            int projectId = int.Parse(nameStr[0]);
            int sceneId = int.Parse(nameStr[1]);
            mode.LoadProjectDataById(projectId, (sceneBeanList) =>
            {
                controller.controllerCommon.CreateItemScene(sceneBeanList);
            });
            
            Constant.CURRENT_PROJECTID = projectId;
            Constant.CURRENT_SCENEID = sceneId;
           
            // LoadLastSnapshot is handed over as the callback that receives the loaded scene data.
            mode.LoadSceneData(projectId, sceneId, MVCS.Singleton<ControllerManager>.Instance.controllerCommon.LoadLastSnapshot);
            
           
        }
    }

    /// <summary>
    /// 双击更变场景名称
    /// </summary>
    /// <param name="itemGO"></param>
    public void OnDoubleItemClick(GameObject itemGO) {
        // Copies the row's label into its hidden InputField, then shows and focuses the field so
        // the name can be edited in place.
        InputField ipf = itemGO.transform.Find("InputField").GetComponent<InputField>();
        string name = itemGO.transform.Find("TreeViewButton/TreeViewText").GetComponent<Text>().text;
        ipf.text = name;
        ipf.gameObject.Show();
        ipf.ActivateInputField();
    }

    //生成树形图
    public void OnCreateTreeView(List<ProjectBean> projectBeanList)
    {
        // Only projectBeanList[0] is used; an empty list builds nothing.
        if (projectBeanList.Count <= 0) return;
        
        // A project with no scenes gets a first scene created instead of a tree; the method
        // returns and builds no rows on this call.
        if(projectBeanList[0].sceneBeanList.Count<=0)
        {
            controller.newScene.NewScene("场景一", () =>
            {
                controller.controllerCommon.RecycleAllItemClearCatch(false);
                
                // Seeds the new scene with a fixed layout: a floor scaled to 1000 on each axis
                // just below the origin, a preset camera position, a directional light and a main
                // camera with a field of view of 60.
                SaveManager.LoadSceneData(
               "{" +
                        "\"name\":\"\"," +
                        "\"status\":" + 1 + "," +
                        "\"face\":" + 0 + "," +
                        "\"size\":" + 4 + "," +
                        "\"data\":[" +
                        "{\"itemName\":\"Floor\"," +
                        "\"position\":\"(0,-2.9999,0)\"," +
                        "\"rotation\":\"(0,0,0)\"," +
                        "\"scale\":\"(1000,1000,1000)\"," +
                        "\"ikData\":\"\"," +
                        "\"ikSkeleton\":\"\"," +
                        "\"wallPath\":\"" + "" + "\"}," +
                        "{\"itemName\":\"PreSetCameraPosDefault\"," +
                        "\"position\":\"(-28.90479,1.697015,2.353918)\"," +
                        "\"rotation\":\"(0,0,0)\"," +
                        "\"scale\":\"(1,1,1)\"," +
                        "\"ikData\":\"\"," +
                        "\"ikSkeleton\":\"\"," +
                        "\"wallPath\":\"" + "" + "\"}," +
                        "{\"itemName\":\"default_cj_DirectionalLight\"," +
                        "\"position\":\"(0,8.7628,0)\"," +
                        "\"rotation\":\"(68.00001,325.689,338.748)\"," +
                        "\"scale\":\"(1,1,1)\"," +
                        "\"ikData\":\"\"," +
                        "\"ikSkeleton\":\"\"," +
                        "\"wallPath\":\"" + "" + "\"}," +
                        "{\"itemName\":\"MainCamera\"," +
                        "\"position\":\"(0,0,0)\"," +
                        "\"rotation\":\"(0,0,0)\"," +
                        "\"fieldOfView\":" + 60 +
                        "}]}"
               );
            });
            return;
        }
        // Does nothing once the tree is initialised; it covers a call that arrives before
        // InitViews.
        InitTreeView();
        //添加工程
        TreeViewItem ti = mTreeView.AppendItem("ItemPrefab1", null);

        // The project row is the root, and scenes are appended to its ChildTree below.
        ti.GetComponent<SuperTreeViewItem>().SetItemInfo("whiteblock", projectBeanList[0].projectName);
        //设置树形结构值
        SuperTreeViewData superTreeViewData = ti.GetComponent<SuperTreeViewData>();
        // The prefab may lack SuperTreeViewData, so the component is added on demand; scene rows
        // get the same treatment.
        if (!superTreeViewData)
        {
            superTreeViewData = ti.gameObject.AddComponent<SuperTreeViewData>();
        }

        superTreeViewData.Init(SuperTreeViewData.DataType.PROJECT, projectBeanList[0].projectId, projectBeanList[0].projectName);

        //添加场景
        for (int i = 0; i < projectBeanList[0].sceneBeanList.Count; i++)
        {
            TreeViewItem ti2 = ti.ChildTree.AppendItem("ItemPrefab1", null);
            ti2.GetComponent<SuperTreeViewItem>().SetItemInfo("whiteblock", projectBeanList[0].sceneBeanList[i].sceneName);
            //设置树形结构值
            SuperTreeViewData superTreeViewData2 = ti2.gameObject.GetComponent<SuperTreeViewData>();
            if (!superTreeViewData2)
            {
                superTreeViewData2 = ti2.gameObject.AddComponent<SuperTreeViewData>();
            }
            // The stored dimension is an int cast straight to EnumController.Dimension.
            int dimension = controller.mode.getDimension(projectBeanList[0].projectId, projectBeanList[0].sceneBeanList[i].sceneId);
            superTreeViewData2.Init(SuperTreeViewData.DataType.SCENE,
              projectBeanList[0].projectId, projectBeanList[0].sceneBeanList[i].sceneId,
              projectBeanList[0].sceneBeanList[i].sceneName, (EnumController.Dimension)dimension);
            // This name is the lookup key: ImageOlickShow and ImageNewShow build paths from it and
            // OnItemClick parses it. For project 3 and scene 7 it is 3_7.
            ti2.gameObject.name = projectBeanList[0].projectId + "_" + projectBeanList[0].sceneBeanList[i].sceneId;
            Debug.Log("Name :" + ti2.gameObject.name);
        }

        // Both paths assume the root row instance is named ItemPrefab1(Clone). imageParent then
        // holds every scene row and also the add-scene row appended next.
        imageParent = transform.Find("Viewport/TreeView/ItemPrefab1(Clone)/ChildTree").transform;
        imageProject = transform.Find("Viewport/TreeView/ItemPrefab1(Clone)").transform;
        //添加
        TreeViewItem addServer = ti.ChildTree.AppendItem("ItemPrefab1", null);
        addServer.GetComponent<SuperTreeViewItem>().SetItemInfo("whiteblock", "新增场景");
        addServer.name = newServer;
    
        // Set before ImageOlickShow, which builds its row path from this id.
        Constant.CURRENT_PROJECTID = projectBeanList[0].projectId;
        // The empty-scene case has already returned, so every call that reaches here takes this
        // branch and highlights the current scene id in both the tree and the scene list.
        if (projectBeanList[0].sceneBeanList.Count > 0)
        {
            Debug.LogError("CURRENT_SCENEID:"+Constant.CURRENT_SCENEID);
            ImageOlickShow(Constant.CURRENT_SCENEID);
            controller.view.sceneItemList.OnClickHighlight(Constant.CURRENT_SCENEID);
        }
         
    }

    /// <summary>
    /// 清除所有树形图
    /// </summary>
    public void ClearTreeView()
    {
        mTreeView.Clear();
    }

    /// <summary>
    /// Keeps the row's expand icon in step with the tree's expand and collapse; OnItemCollapseBegin
    /// mirrors it with false.
    /// </summary>
    private void OnItemExpandBegin(TreeViewItem item)
    {
        SuperTreeViewItem treeViewItem = item.GetComponent<SuperTreeViewItem>();
        treeViewItem.SetExpandStatus(true);
    }

    private void OnItemCollapseBegin(TreeViewItem item)
    {
        SuperTreeViewItem treeViewItem = item.GetComponent<SuperTreeViewItem>();
        treeViewItem.SetExpandStatus(false);
    }


    private void OnTreeView(TreeViewItem item, CustomEvent customEvent, object param)
    {
        Debug.Log("新建场景");
    }
    //设置状态代码
    private void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param)
    {
        
        // Checked before the event type, so any event on the add-scene row, click or double-click,
        // starts the add flow and never changes the selection.
        if (string.Equals(item.name, newServer))
        {
            controller.view.leftPanel.AddServer();
            return;
        }
       
        // Only one row is selected at a time. The previous row, if it still exists, is cleared
        // before this row is marked and its id stored.
        if (customEvent == CustomEvent.ItemClicked)
        {
            SuperTreeViewItem treeViewItem = item.GetComponent<SuperTreeViewItem>();
            if (mCurSelectedItemId > 0)
            {
                TreeViewItem curSelectedItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                if (curSelectedItem != null)
                {
                    SuperTreeViewItem curSelectedTreeViewItem = curSelectedItem.GetComponent<SuperTreeViewItem>();
                    curSelectedTreeViewItem.IsSelected = false;
                }
                mCurSelectedItemId = 0;
            }
            treeViewItem.IsSelected = true;
            mCurSelectedItemId = item.ItemId;
            SuperTreeViewData treeViewData = item.GetComponent<SuperTreeViewData>();
            OnTreeViewClick(treeViewData);

        }
        else if(customEvent == CustomEvent.ItemDoubleClicked)
        {
            //双击
            SuperTreeViewData treeViewData = item.GetComponent<SuperTreeViewData>();
            // A double-click only opens the rename field; it neither changes the selection nor
            // loads anything.
            OnTreeViewDoubleClick(treeViewData);
        }
    }

    /// <summary>
    /// 树形图列表项目被点击
    /// </summary>
    /// <param name="superTreeViewData"></param>
    private void OnTreeViewClick(SuperTreeViewData superTreeViewData)
    {
        Debug.LogError("场景树点击" + superTreeViewData.type);
        Debug.LogError("场景id" + Constant.CURRENT_SCENEID);
        // PROJECT and SCENE rows take different load paths, and each path splits on whether the
        // storyboard panel is open; isAllScene records which kind of row was clicked last.
        switch (superTreeViewData.type)
        {
            case SuperTreeViewData.DataType.PROJECT:
                //点击工程
                if (PublicAttribute.isStoryBoardPanel)
                {
                    controller.storyBoardCommon.SaveStoryBoardData();
                    controller.storyBoardCommon.LoadData();
                }else
                {
                    mode.LoadProjectDataById(Constant.CURRENT_PROJECTID, (sceneBeanList) =>
                    {
                        //加载场景
                        controller.controllerCommon.CreateItemScene(sceneBeanList);
                        controller.view.sceneItemList.OnClickHighlight(Constant.CURRENT_SCENEID);
                    });
                    controller.mode.LoadProjectDataByProjectId(Constant.CURRENT_PROJECTID);
                }
             
                // Lights the project row and dims every scene row, the reverse of what
                // ImageOlickShow does.
                imageProject.Find("ClickButton/ImageColor").gameObject.SetActive(true);
                imageProject.Find("Icon/Text").GetComponent<Text>().color = Color.black;
                foreach (Transform item in imageParent)
                {
                    item.Find("ClickButton/ImageColor").gameObject.SetActive(false);
                    item.Find("Icon/Text").GetComponent<Text>().color = Color.white;
                }
                // Marks project view. This disables the same-scene shortcut below and the any-key
                // reload in Update.
                PublicAttribute.isAllScene = true;
                break;
            case SuperTreeViewData.DataType.SCENE:
                //点击场景
                ImageOlickShow(superTreeViewData.sceneID);
                // Re-clicking the open scene returns here and skips the save, the reload and the
                // light-panel refresh; after a project click it reloads instead. Example: with
                // scene 5 open, the project row is clicked and then scene 5; isAllScene is true,
                // so scene 5 is saved and reloaded.
                if (Constant.CURRENT_SCENEID==superTreeViewData.sceneID&&!PublicAttribute.isAllScene)
                {
                    Debug.Log("点击了相同场景返回");
                    return;
                }
                mode.SaveScene();//先保存,再切换
                long projectId = superTreeViewData.projectID;
                int sceneID = superTreeViewData.sceneID;
                // The ids are overwritten only after SaveScene, and everything below loads by the
                // new ids.
                Constant.CURRENT_PROJECTID = projectId;
                Constant.CURRENT_SCENEID = sceneID;

                if (PublicAttribute.isStoryBoardPanel)
                {
                    //分镜 右键 跳转 分镜
                    controller.storyBoardCommon.SaveStoryBoardData();
                    
                    //获取当前场景数据
                    controller.storyBoardCommon.LoadSceneData(projectId, sceneID);
                }
                else
                {
                    // The scene list is rebuilt in the callback with the clicked scene
                    // highlighted, while LoadSceneData is given LoadRecentSnapOrSave for that
                    // scene's own data.
                    controller.controllerCommon.RecycleAllItemClearCatch(false);
                    //获取所有场景列表
                    mode.LoadProjectDataById(projectId, (sceneBeanList) =>
                    {
                        //加载场景
                        controller.controllerCommon.CreateItemScene(sceneBeanList);
                        controller.view.sceneItemList.OnClickHighlight(superTreeViewData.sceneID);
                    });
                    //获取当前场景数据
                    mode.LoadSceneData(projectId, sceneID, controller.controllerCommon.LoadRecentSnapOrSave);
                    MVCS.Singleton<ControllerManager>.Instance.controllerCommon.InitScenceView();
                }
                PublicAttribute.isAllScene = false;
                break;
            default:
                break;
        }
        // Both row types reach this line, except on the same-scene early return.
        controller.view.lightCanvas.UpdateLightPanel();
    }

    /// <summary>
    /// Preview variant of OnTreeViewClick. Its SCENE branch loads through LoadSnapshotPic but
    /// leaves CURRENT_PROJECTID, CURRENT_SCENEID and isAllScene untouched and never skips a
    /// re-click. ImageOlickShow still moves CURRENT_PICSCENE to the clicked scene, so the two ids
    /// differ afterwards, and Update watches for exactly that.
    /// </summary>
    private void OnTreeViewPicClick(SuperTreeViewData superTreeViewData)
    {
        Debug.LogError("OnTreeViewPicClick");
        switch (superTreeViewData.type)
        {
            case SuperTreeViewData.DataType.PROJECT:
                //点击工程
                if (PublicAttribute.isStoryBoardPanel)
                {
                    controller.storyBoardCommon.SaveStoryBoardData();
                    controller.storyBoardCommon.LoadData();
                }else
                {
                    mode.LoadProjectDataById(Constant.CURRENT_PROJECTID, (sceneBeanList) =>
                    {
                        //加载场景
                        controller.controllerCommon.CreateItemScene(sceneBeanList);
                        controller.view.sceneItemList.OnClickHighlight(Constant.CURRENT_SCENEID);
                    });
                    controller.mode.LoadProjectDataByProjectId(Constant.CURRENT_PROJECTID);
                }
              
                imageProject.Find("ClickButton/ImageColor").gameObject.SetActive(true);
                imageProject.Find("Icon/Text").GetComponent<Text>().color = Color.black;
                foreach (Transform item in imageParent)
                {
                    item.Find("ClickButton/ImageColor").gameObject.SetActive(false);
                    item.Find("Icon/Text").GetComponent<Text>().color = Color.white;
                }
                break;
            case SuperTreeViewData.DataType.SCENE:
                //点击场景
                ImageOlickShow(superTreeViewData.sceneID);
                long projectId = superTreeViewData.projectID;
                int sceneID = superTreeViewData.sceneID;
                if (PublicAttribute.isStoryBoardPanel)
                {
                    //分镜 右键 跳转 分镜
                    Debug.Log(projectId + "  ID  " + sceneID);
                    controller.storyBoardCommon.SaveStoryBoardData();
                    controller.storyBoardCommon.LoadSceneData(projectId, sceneID);
                }
                else
                {
                
                    mode.SaveScene();
                    mode.LoadProjectDataById(projectId, (sceneBeanList) =>
                    {
                        //加载场景
                        controller.controllerCommon.CreateItemScene(sceneBeanList);
                        controller.view.sceneItemList.OnClickHighlight(superTreeViewData.sceneID);
                    });
                    //获取当前场景数据
                    mode.LoadSceneData(projectId, sceneID, controller.controllerCommon.LoadSnapshotPic);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 树形图列表项目被双击
    /// </summary>
    /// <param name="treeViewData"></param>
    private void OnTreeViewDoubleClick(SuperTreeViewData treeViewData)
    {
        // Shows the field before copying the label into it, then focuses it. The paths are
        // Icon/InputField and Icon/Text, unlike the ones OnDoubleItemClick uses.
        InputField ipf = treeViewData.transform.Find("Icon/InputField").GetComponent<InputField>();
        ipf.gameObject.Show();
        ipf.text= treeViewData.transform.Find("Icon/Text").GetComponent<Text>().text;
        ipf.ActivateInputField();
    }

    /// <summary>
    /// 向此树形图列表添加了一个项目
    /// </summary>
    /// <param name="treeList"></param>
    private void OnTreeListAddOneItem(TreeList treeList)
    {
        // Runs for every list, the root list included. Only a list under a parent row shows that
        // row's expand button and syncs its icon to the parent's current IsExpand.
        int ItemCount = treeList.ItemCount;
        TreeViewItem parentItem = treeList.ParentTreeItem;
        if (ItemCount > 0 && parentItem != null)
        {
            SuperTreeViewItem treeViewItem = parentItem.GetComponent<SuperTreeViewItem>();
            treeViewItem.SetExpandBtnVisible(true);
            treeViewItem.SetExpandStatus(parentItem.IsExpand);
        }
    }

    /// <summary>
    /// 从此树形图列表移除了一个项目
    /// </summary>
    /// <param name="treeList"></param>
    private void OnTreeListDeleteOneItem(TreeList treeList)
    {
        int ItemCount = treeList.ItemCount;
        TreeViewItem parentItem = treeList.ParentTreeItem;
        // Hides the parent's expand button only once its last child is removed.
        if (ItemCount == 0 && parentItem != null)
        {
            SuperTreeViewItem treeViewItem = parentItem.GetComponent<SuperTreeViewItem>();
            treeViewItem.SetExpandBtnVisible(false);
        }
    }

    /// <summary>
    /// Resizes the connector lines after the tree lays out a list; an empty list is left alone.
    /// </summary>
    private void OnTreeListRepositionFinish(TreeList treeList)
    {
        int childCount = treeList.ItemCount;
        if (childCount == 0)
            return;

        TreeViewItem childItem = treeList.GetItemByIndex(0);
        SuperTreeViewItem firstChildTreeViewItem = childItem.GetComponent<SuperTreeViewItem>();
        // Each row's reference y is localPosition.y minus half its height. Example: rows at y 0
        // and -40, both 40 high, give -20 and -60, so the first row's vertical line is 40 long and
        // reaches the next row.
        float curPosY = childItem.transform.localPosition.y - childItem.CachedRectTransform.rect.height * 0.5f;
        RectTransform previewRt = firstChildTreeViewItem.mLineVertical.GetComponent<RectTransform>();
        // A line's length depends on the following row, so each pass sizes the previous row's
        // line; the last row's line is zeroed after the loop.
        for (int i = 1; i < childCount; i++)
        {
            childItem = treeList.GetItemByIndex(i);
            SuperTreeViewItem treeViewItem = childItem.GetComponent<SuperTreeViewItem>();
            float childItemPosY = childItem.transform.localPosition.y - childItem.CachedRectTransform.rect.height * 0.5f;
            float height = curPosY - childItemPosY;
            curPosY = childItemPosY;
            RectTransform linkLineRt = treeViewItem.mLineVertical.GetComponent<RectTransform>();

            SetRectTransformHeight(previewRt, height);
            previewRt = linkLineRt;
        }
        SetRectTransformHeight(previewRt, 0f);

        for (int i = 0; i < childCount; i++)
        {
            childItem = treeList.GetItemByIndex(i);
            SuperTreeViewItem treeViewItem = childItem.GetComponent<SuperTreeViewItem>();
            RectTransform linkLineBottomRt = treeViewItem.mLineVertical_2.GetComponent<RectTransform>();
            // An expanded row with children gets a second line from its own position down to its
            // first child's expand button, measured in the row's local space; every other row's
            // second line is set to 0.
            if (childItem.ChildItemCount > 0 && !childItem.IsCollapseEnd)
            {
                TreeViewItem subChildItem = childItem.ChildTree.GetItemByIndex(0);
                SuperTreeViewItem subTreeViewItem = subChildItem.GetComponent<SuperTreeViewItem>();
                Vector3 localPos = childItem.transform.InverseTransformPoint(subTreeViewItem.mExpandBtn.transform.position);
                float height = linkLineBottomRt.localPosition.y - localPos.y;
                SetRectTransformHeight(linkLineBottomRt, height);
            }
            else
            {
                SetRectTransformHeight(linkLineBottomRt, 0f);
            }
        }
    }

    /// <summary>
    /// Changes only sizeDelta.y and keeps the width; sizeDelta equals the height only when the
    /// anchors don't stretch vertically.
    /// </summary>
    private void SetRectTransformHeight(RectTransform rt, float height)
    {
        Vector2 size = rt.sizeDelta;
        size.y = height;
        rt.sizeDelta = size;
    }

    /// <summary>
    /// Resolves the stored id to a live row. An id that no longer resolves is reset to 0, so later
    /// reads skip the lookup.
    /// </summary>
    private TreeViewItem CurSelectedItem
    {
        get
        {
            if (mCurSelectedItemId <= 0)
                return null;
        
            TreeViewItem treeViewItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
            if (treeViewItem == null)
            {
                mCurSelectedItemId = 0;
                return null;
            }
            return treeViewItem;
        }
    }


    /// <summary>
    /// Highlights one scene row. It dims every row under imageParent, lights the row named
    /// CURRENT_PROJECTID_sceneID if one exists, and dims the project row. It returns early until
    /// OnCreateTreeView has set imageParent.
    /// </summary>
    public void ImageOlickShow(int sceneID)
    {
        Debug.Log("ImageOlickShow修改点");
        if (imageParent == null) return;
        if (string.Equals(imageParent.name, newServer)) return;
      
        foreach (Transform item in imageParent)
        {
            item.Find("ClickButton/ImageColor").gameObject.SetActive(false);
            item.Find("Icon/Text").GetComponent<Text>().color = Color.white;
        }
        // Only a found row updates CURRENT_PICSCENE. With no match every row stays dimmed and
        // CURRENT_PICSCENE keeps its old value.
        if (imageParent.Find(Constant.CURRENT_PROJECTID + "_" + sceneID + "/ClickButton/ImageColor"))
        {
            imageParent.Find(Constant.CURRENT_PROJECTID + "_" + sceneID + "/ClickButton/ImageColor").gameObject.SetActive(true);
            imageParent.Find(Constant.CURRENT_PROJECTID + "_" + sceneID + "/Icon/Text").GetComponent<Text>().color = Color.black;
            Constant.CURRENT_PICSCENE = sceneID;
        }
        if (imageProject)
        {
            imageProject.Find("ClickButton/ImageColor").gameObject.SetActive(false);
            imageProject.Find("Icon/Text").GetComponent<Text>().color = Color.white;
        }
    }


    /// <summary>
    /// 显示快照底图高亮
    /// </summary>
    public void ImageNewShow()
    {
        Debug.LogError("ImageNewShow");
        if (imageParent == null) return;
        // Works like ImageOlickShow for CURRENT_SCENEID, bringing CURRENT_PICSCENE back in line
        // with it. Any exception inside, such as from a missing row whose Find result is null, is
        // logged and the rest of the block skipped.
        try
        {
            foreach (Transform item in imageParent)
            {
                item.Find("ClickButton/ImageColor").gameObject.SetActive(false);
                item.Find("Icon/Text").GetComponent<Text>().color = Color.white;
            }

            if (imageParent.Find(Constant.CURRENT_PROJECTID + "_" + Constant.CURRENT_SCENEID + "/ClickButton/ImageColor").gameObject)
            {
                imageParent.Find(Constant.CURRENT_PROJECTID + "_" + Constant.CURRENT_SCENEID + "/ClickButton/ImageColor").gameObject.SetActive(true);
                imageParent.Find(Constant.CURRENT_PROJECTID + "_" + Constant.CURRENT_SCENEID + "/Icon/Text").GetComponent<Text>().color = Color.black;
                Constant.CURRENT_PICSCENE = Constant.CURRENT_SCENEID;
            }
            if (imageProject)
            {
                imageProject.Find("ClickButton/ImageColor").gameObject.SetActive(false);
                imageProject.Find("Icon/Text").GetComponent<Text>().color = Color.white;
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("快照底图高亮报错：" + ex);
        }
    }

    /// <summary>
    /// Runs the project-row branch of OnTreeViewClick without passing through OnItemCustomEvent, so
    /// mCurSelectedItemId stays as it is. imageProject must already have been set by
    /// OnCreateTreeView.
    /// </summary>
    public void SelectProjectItem()
    {
        Debug.Log("SelectProjectItem:" + imageProject.name);
        SuperTreeViewData superTreeViewData = imageProject.GetComponent<SuperTreeViewData>();
        OnTreeViewClick(superTreeViewData);
    }

    /// <summary>
    /// Reverts a preview. When IsClickUGUI is false, a scene other than the current one is
    /// highlighted and project view is off, any key reloads the current scene through
    /// LoadSnapshotPic and highlights it again. Example: with scene 2 open, previewing scene 4 sets
    /// CURRENT_PICSCENE to 4. A key press then reloads scene 2, and ImageNewShow sets
    /// CURRENT_PICSCENE back to 2, which ends the check.
    /// </summary>
    void Update()
    {
        if (!controller.allItemControl.IsClickUGUI())
        {
            if (Constant.CURRENT_SCENEID != Constant.CURRENT_PICSCENE && !PublicAttribute.isAllScene)
            {
                //判断输入任意按键
                if (controller.inputControl.Anykey)
                {
                    //若按下则回复选中的场景到树状图下快照选中
                    //回收所有角色
                    MVCS.Singleton<ControllerManager>.Instance.controllerCommon.OnRecycle();
                    mode.LoadSceneData(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID, MVCS.Singleton<ControllerManager>.Instance.controllerCommon.LoadSnapshotPic);
                    controller.view.sceneTreePanel.ImageNewShow();
                    controller.view.sceneItemList.OnClickHighlight(Constant.CURRENT_SCENEID);
                }
            }
        }
    }
    


}
