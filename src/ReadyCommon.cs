/*
 * Drives the start screen's list of recently opened projects and its menu buttons, and opens or
 * creates projects from there. Init asks the model for project records, builds one clickable item
 * per listed project file, fills its thumbnail from saved scene records, and wires click and
 * double-click handlers. A click may first go through the save-before-leaving prompt, then reaches
 * OpenRecently, which acts only while PublicAttribute.isClickRecently is set, picks the scene to
 * restore, loads it through the model and switches to the editing panels after a one-second delay.
 * New projects take an id one above the largest stored id and are inserted by NewProject before
 * the editing panels are shown. Progress is kept in static Constant and PublicAttribute values,
 * such as the current project and scene ids, which the callbacks read and write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MVCS;
using Tools;
using System.Text;
using System.IO;
using System;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class ReadyCommon
{
    
    #region 变量
    /// <summary>
    /// Taken from the ControllerManager singleton when the object is built; field initializers run
    /// before the constructor body, so this is set before controller is.
    /// </summary>
    private ViewManager view = Singleton<ControllerManager>.Instance.view;

    /// <summary>
    /// Prefab used for each recent-project item; Init loads it from Resources only when nothing was
    /// assigned, so a prefab set from outside beforehand is kept.
    /// </summary>
    public GameObject img_ContextGo;
    /// <summary>
    /// 控制器类
    /// </summary>
    private ControllerManager controller;
    /// <summary>
    /// 左边ItemGo列表
    /// </summary>
    private List<GameObject> leftItme = new List<GameObject>();
    /// <summary>
    /// Result of the duplicate-path scan in Init; it is a field, so it is rewritten on every scan
    /// and ends true only when a listed path matched.
    /// </summary>
    private bool isContinue = false;
    /// <summary>
    /// 最近加载的文件路径
    /// </summary>
    private List<string> pathList = new List<string>();

    /// <summary>
    /// 示例场景Asset资源
    /// </summary>
    private GameObject mSampleSceneAsset;

    HttpDownLoad mHttp;

    

    StoresManager mNetwork;
    #endregion

    #region 初始化变量

    public ReadyCommon()
    {

        #region
        // ControllerManager.Instance is read once here and most later calls go through this
        // reference; a few methods reach the controller through view.controller instead.
        controller = ControllerManager.Instance;
        #endregion
    }

    #endregion

    #region 获取变量
    public bool CanScreenShot
    {
        get;
        set;
    }


    #endregion

    #region 函数
    
    /// <summary>
    /// 加载最近打开列表
    /// </summary>
    public void Init(Transform mListModelTrans)
    {
        // The list arrives in a callback; an item is built only for a record with status 1, isThis
        // equal to "1" and a project file that still exists on disk.
        controller.mode.LoadProjectDatas(delegate (List<DB_ProjectBean> projectDbList) {

            #region
            //图片模板
            if (img_ContextGo==null)
            {
                img_ContextGo = Resources.Load<GameObject>("Prefabs/Img_Context");
            }

            foreach (var itemBean in projectDbList)
            {

                if (itemBean.status != 1)
                {
                    continue;
                }
               

                if (itemBean.isThis.Equals("1"))
                {
                    //文件存在
                    if (!File.Exists(itemBean.project_patn))
                    {
                        continue;
                    }

                    //保去重复加载同一个map文件
                    for (int i = 0; i < pathList.Count; i++)
                    {
                        // pathList lives as long as this object, so calling Init again skips every
                        // path listed by an earlier call instead of adding a second item for it;
                        // the same holds for two records naming one file.
                        if (pathList[i] == itemBean.project_patn)
                        {
                            isContinue = true;
                            break;
                        }
                        isContinue = false;
                    }
                    if (isContinue)
                    {
                        continue;
                    }
                    pathList.Add(itemBean.project_patn);

                   
                    // Every created item is kept in leftItme so OpenRecently can move the
                    // highlight between them.
                    GameObject itemGo = controller.NewInstantiate(img_ContextGo);
                    leftItme.Add(itemGo);


                    // The item is named after the record id, for example id 12 gives "12".
                    itemGo.name = itemBean.id.ToString();

                    #region 左边最近item
                    // worldPositionStays false keeps the prefab's local layout under the list
                    // parent.
                    itemGo.transform.SetParent(mListModelTrans, false);

                    //己保存的Scene列表
                    controller.mode.GetProjectSigPicture(itemBean.id, delegate (List<DB_SigPictrureBean> dblist)
                    {
                        
                        // The first scene record with status Save and weight 0 supplies the
                        // thumbnail; records marked Delete or SceneSave and any other Save record
                        // are passed over, and with no match the item keeps the prefab's look.
                        for (int j = 0; j < dblist.Count; j++)
                        {
                            if (dblist[j].status == (int)EnumController.StoryStatus.Delete || dblist[j].status == (int)EnumController.StoryStatus.SceneSave)
                            {
                                continue;
                            }
                            else
                            {
                                if (dblist[j].status == (int)EnumController.StoryStatus.Save && dblist[j].weight == 0)
                                { 
                                    Image img = itemGo.transform.Find("Image").GetComponent<Image>();
                                    // The screenshot at shot_path_3d is loaded at a tenth of 1920
                                    // by 1080, which CeilToInt turns into 192 by 108 pixels, and
                                    // the colour is then set to white so the sprite shows
                                    // untinted.
                                    img.sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(dblist[j].shot_path_3d, Mathf.CeilToInt(1920 * 0.1f), Mathf.CeilToInt(1080 * 0.1f)));
                                    img.color = Color.white;
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    });

                    // The click handler goes on the Button at the item root.
                    Button itemCommonBtn = itemGo.GetComponent<Button>();
                    itemCommonBtn.onClick.AddListener(delegate ()
                    {
                        #region
                        // The button is disabled for one second after each click, so a quick
                        // second click cannot start a second load.
                        itemCommonBtn.interactable = false;
                        ToolsCommon.DelayedTime(1f, delegate () {
                            itemCommonBtn.interactable = true;
                        });

                        controller.view.hintCanvas.SetLoadPanel(true);
                        

                        #region 己经有新建的项目但没有保存成功，是否要保存

                        // A project id above zero together with a current scene id other than -1
                        // means a project is already open; ArchiveFile then gets two callbacks,
                        // the first opening the clicked project straight away, the second asking
                        // whether to save the scene first.
                        if (Constant.CURRENT_PROJECTID > 0 && Constant.CURRENT_SCENEID != -1)
                        {
                            controller.controllerCommon.ArchiveFile(delegate () {
                                controller.view.hintCanvas.LoadingSchedule(true);
                               
                                #region
                                //点击 ProjectPanel -->立马跳转，
                                OpenRecently(itemGo, itemBean, leftItme);
                               
                                #endregion 
                                ToolsCommon.DelayedTime(2f, delegate ()
                                {
                                    itemCommonBtn.interactable = false;
                                });
                            },
                            delegate ()
                            {
                                controller.view.hintCanvas.LoadingSchedule(false);
                                // The three actions answer yes, no and cancel: yes runs Conserve
                                // and, once saving calls back, opens the project in 3D and starts
                                // the first video; no opens it in 3D without saving; cancel only
                                // closes the window.
                                controller.view.hintCanvas.HintWindo(true, new System.Action(delegate () {
                                    //是
                                   
                                   
                                    controller.ready.Conserve(delegate ()
                                        {
                                        
                                        #region
                                        //是的  立马跳转，并打开的是最新发布的
                                        PublicAttribute.mDimension = EnumController.Dimension.THREE;
                                        OpenRecently(itemGo, itemBean, leftItme);
                                        controller.video.FristVideo(controller.view.videoPanel.gameObject);
                                        return;
                                        #endregion

                                    });

                                }), new System.Action(delegate () {
                                    //否
                                    
                                   
                                    #region
                                    //否的时候 立马跳转，并打开当前点击的item 
                                    PublicAttribute.mDimension = EnumController.Dimension.THREE;
                                    OpenRecently(itemGo, itemBean, leftItme);
                                    return;
                                    #endregion

                                }), new System.Action(delegate () {
                                    //取消
                                    controller.view.hintCanvas.HintWindo(false, null);
                                   
                                  }), "是否保存场景");
                              }

                                );
                        }
                        else
                        {
                            #region
                            //打开上一次的3D
                            OpenRecently(itemGo, itemBean, leftItme);
                            return;

                            #endregion
                        }

                        #endregion

                        #endregion

                    });

                    // Renaming: double-clicking Btn_Content shows the item's InputField, fills it
                    // with the current project name and focuses it for editing.
                    Transform RenameItem = itemGo.transform.Find("Btn_Content");
                    Text projectText = RenameItem.Find("Text").GetComponent<Text>();
                    projectText.text = itemBean.project_name;

                    //双击事件
                    RenameItem.GetComponent<DoubleClikeButton>().OnDoubleClick.AddListener(delegate () {
                        #region
                        GameObject itemInputField = itemGo.transform.Find("InputField").gameObject;
                        itemInputField.Show();
                        InputField itemInput = itemInputField.GetComponent<InputField>();
                        itemInput.text = itemBean.project_name;
                        itemInput.ActivateInputField();
                        #endregion
                    });
                    #endregion


                }
            }

            #endregion
        });


    }


    private static Action<DB_ProjectBean> ajs;

    private void OpenRecently(GameObject itemGo, DB_ProjectBean itemBean, List<GameObject> items)
    {
        #region
        // The highlight child Image1 is turned on for the clicked item and off for every other
        // item before the isClickRecently check, so the selection moves even when nothing loads.
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].gameObject != itemGo)
            {
                items[i].gameObject.transform.Find("Image1").gameObject.SetActive(false);
            }
            else
            {
                itemGo.transform.Find("Image1").gameObject.SetActive(true);
            }

        }
        #endregion



        // Loading goes ahead only while PublicAttribute.isClickRecently is set; both ways out of
        // this method clear it again, so each later load needs the flag set anew.
        if (PublicAttribute.isClickRecently)
        {

            #region

            //最近的文件下有项目文件的，直接加载出来;没项目文件对应的要删除相应的最近的文件
            if (itemBean.isThis.Equals("1"))
            {

                //文件存在
                if (File.Exists(itemBean.project_patn))
                {
                   
                }
                else
                {
                    ///否则打印文件不存在；删除record
                    itemGo.GetComponentInChildren<Text>().color = Color.red;
                    // A missing file is shown in red and its record is set to status 0, so the
                    // next list load leaves it out; nothing loads. The item hides after one second.
                    itemGo.GetComponentInChildren<Text>().text = "指定文件不存在！";
                    itemBean.status = 0;
                    controller.mode.UpdateDataToProjectTable(itemBean);

                    StartDelayed(1f, delegate ()
                    {
                        itemGo.SetActive(false);
                    });
                    PublicAttribute.isClickRecently = false;
                    return;
                }
            }




            // The clicked project becomes the current one before its scene list is read.
            Constant.CURRENT_PROJECTID = itemBean.id;

            //己保存的Scene列表
            List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(itemBean.scene_name);
            // scene_name holds the project's scenes as JSON; when it parses to null or to an empty
            // list nothing is loaded and only the storyboard refresh below runs.
            if (sceneBeanList != null && sceneBeanList.Count > 0)
            {
                controller.mode.GetProjectSigPicture(itemBean.id, delegate (List<DB_SigPictrureBean> dblist)
                {
                    // sigpic_true records whether a scene record with status Save and weight 0
                    // exists, the same rule the thumbnail uses; that scene is restored, otherwise
                    // the first scene of the JSON list is.
                    bool sigpic_true = false;
                    for (int i = 0; i < dblist.Count; i++)
                    {
                        if (dblist[i].status == (int)EnumController.StoryStatus.Delete || dblist[i].status == (int)EnumController.StoryStatus.SceneSave)
                        {
                            continue;
                        }
                        else
                        {
                            if (dblist[i].status == (int)EnumController.StoryStatus.Save && dblist[i].weight == 0)
                            {
                                sigpic_true = true;
                                Constant.CURRENT_SCENEID = dblist[i].scene_ID;

                                #region
                                // The whole project file is read with the system default encoding,
                                // decrypted with EncryptionAES.AESDecrypts and parsed by LitJson
                                // before the panels change.
                                string allJson = File.ReadAllText(itemBean.project_patn, Encoding.Default);
                                DirectoryInfo directoryInfo = new DirectoryInfo(itemBean.project_patn);

                                string dataJSONString = EncryptionAES.AESDecrypts(allJson, "dataSecretKey", string.Empty);
                                JsonData NewDate = JsonMapper.ToObject(dataJSONString);

                                // The tree and the strip belong to the project panel: it is shown (and wakes) before they are built.
                                controller.view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
                                // LoadProjectData takes the project record first;
                                // LoadProjectDataByProjectId then delivers the saved records for
                                // the whole project.
                                controller.mode.LoadProjectData(itemBean);

                                //己保存的部分
                                controller.mode.LoadProjectDataByProjectId(itemBean.id, delegate (List<DB_SigPictrureBean> load)
                                {
                                    // Showing the work panels and restoring the saved state wait
                                    // one second, while InitScenceView below is called at once, so
                                    // it runs before them; the scene tree selects the project item
                                    // only when LoadRecentSave returns true.
                                    ToolsCommon.DelayedTime(1f, delegate () {
                                        #region 进入工作间
                                        ShowGamePanel();


                                        //加载已保存的状态
                                        bool isCanLoad = controller.controllerCommon.LoadRecentSave(load);

                                        if (isCanLoad)
                                        {
                                            controller.view.sceneTreePanel.SelectProjectItem();
                                        }

                                        #endregion 进入工作间
                                    });


                                    controller.controllerCommon.InitScenceView();

                                });
                                #endregion

                                // Only the first matching record is used.
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }

                    #region 不存在锁定的场景

                    if (!sigpic_true)
                    {
                        // The first scene of the JSON list becomes current, for example a list
                        // with scene ids 3 and 5 picks 3, and LoadSceneData fetches only that
                        // scene's records.
                        int sceneId = sceneBeanList[0].sceneId;
                        Constant.CURRENT_SCENEID = sceneId;

                        #region
                        string allJson = File.ReadAllText(itemBean.project_patn, Encoding.Default);
                        DirectoryInfo directoryInfo = new DirectoryInfo(itemBean.project_patn);
                        
                        string dataJSONString = EncryptionAES.AESDecrypts(allJson, "dataSecretKey", string.Empty);
                        JsonData NewDate = JsonMapper.ToObject(dataJSONString);

                        if (ToolsCommon.GetJsonInt(NewDate, "isVip").Equals(1))
                        {
                        }





                        controller.mode.LoadProjectData(itemBean);



                        //己保存的部分
                        controller.mode.LoadSceneData(itemBean.id, sceneId, delegate (List<DB_SigPictrureBean> load)
                        {
                            ToolsCommon.DelayedTime(1f, delegate () {
                                #region 进入工作间
                                ShowGamePanel();


                                //加载已保存的状态
                                bool isCanLoad = controller.controllerCommon.LoadRecentSave(load);

                                if (isCanLoad)
                                {
                                    controller.view.sceneTreePanel.SelectProjectItem();
                                }

                                #endregion 进入工作间
                            });

                            // The dimension follows the first loaded record: THREE or TWO sets
                            // PublicAttribute.mDimension, while any other value or an empty list
                            // leaves it as it was.
                            if (load.Count > 0)
                            {
                                if (load[0].dimension == (int)EnumController.Dimension.THREE)
                                {
                                    PublicAttribute.mDimension = EnumController.Dimension.THREE;
                                }
                                else if (load[0].dimension == (int)EnumController.Dimension.TWO)
                                {
                                    PublicAttribute.mDimension = EnumController.Dimension.TWO;
                                }

                            }

                            controller.controllerCommon.InitScenceView();

                        });
                        #endregion
                    }

                    #endregion 不存在锁定的场景


                });
            }

            //如果是Story板的打开就需要更新数据
            controller.storyBoardCommon.DeleteData();
            // DeleteData and ReadData are called here, after the scene requests are made and
            // outside their callbacks; the missing-file path returns early and skips them.
            controller.storyBoardCommon.ReadData();
            #endregion


        }

        PublicAttribute.isClickRecently = false;
    }


    /// <summary>
    /// Leaves the start screen: the ready panel's object is deactivated directly, the project,
    /// right and left panels are shown through the view, and HideUIPanel is also called for the
    /// ready panel.
    /// </summary>
    public void ShowGamePanel()
    {
        view.readyPanel.gameObject.SetActive(false);
        view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
        view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
        view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
        view.HideUIPanel(EnumController.UIPanelType.ReadyPanel);
    }


    /// <summary>
    /// 延时托管
    /// </summary>
    private void StartDelayed(float time, Action action)
    {
        #region
        // ReadyCommon is not a MonoBehaviour and cannot start coroutines itself, so the coroutine
        // is started on the controller.
        controller.StartCoroutine(Delayed(time, action));
        #endregion
    }

    /// <summary>
    /// 实际上操作延时托管
    /// </summary>
    private IEnumerator Delayed(float time, Action action)
    {
        // Waits in scaled game time, then runs the action; a null action is allowed and does
        // nothing.
        yield return new WaitForSeconds(time);
        if (action != null)
            action();

    }

    /// <summary>
    /// 点击最近
    /// </summary>
    public void BtnRecently(GameObject mRecentlyPanel, List<GameObject> panelList)
    {
        #region
        SetPanel(panelList, mRecentlyPanel.gameObject);
        #endregion
    }

    /// <summary>
    /// 点击新建
    /// </summary>
    public void BtnNew(GameObject NewProjectPanel, List<GameObject> panelList)
    {
        #region
        // Opening the new-project page also reloads the searchable scene data and, through
        // Btn3DScene, shows the outdoor sample scenes.
        SetPanel(panelList, NewProjectPanel.gameObject);
        controller.newScene.LoadSearchSceneData();
        Btn3DScene();

        #endregion
    }

    /// <summary>
    /// 点击模板
    /// </summary>
    public void BtnNewTemplate(GameObject mTemplateCreate, List<GameObject> panelList)
    {
        #region
        SetPanel(panelList, mTemplateCreate.gameObject);
        #endregion
    }

    /// <summary>
    /// 点击打开
    /// </summary>
    public void BtnOpen(GameObject mOpenPanel, List<GameObject> panelList)
    {
        #region
        if (Constant.CURRENT_PROJECTID != -1)
        {
           
        }
        SetPanel(panelList, mOpenPanel.gameObject);
        #endregion
    }

    /// <summary>
    /// 点击保存
    /// </summary>
    public void BtnPreserve(GameObject mOpenPanel, List<GameObject> panelList)
    {
        #region
        SetPanel(panelList, mOpenPanel.gameObject);
        #endregion
    }

    /// <summary>
    /// 点击另存为
    /// </summary>
    public void BtnSaveAs(GameObject mOpenPanel, List<GameObject> panelList)
    {
        #region
        SetPanel(panelList, mOpenPanel.gameObject);
        #endregion
    }


    /// <summary>
    /// 点击导出
    /// </summary>
    public void BtnExport(GameObject mStoryExportPanel, List<GameObject> panelList)
    {
        #region
        SetPanel(panelList, mStoryExportPanel.gameObject);
        #endregion
    }

    /// <summary>
    /// 点击商店
    /// </summary>
    void BtnShop()
    {
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void BtnReturn()
    {

    }
    /// <summary>
    /// 点击3D标志
    /// </summary>
    public void Btn3DScene()
    {
            ShowNewProjectPanel();
    }

    /// <summary>
    /// 点击户外
    /// </summary>
    public void BtnOutSideScene()
    {
        ChooseCommonSampleNewProjectSceneData(EnumController.SceneType.OutSide);
       
    }

    /// <summary>
    /// 点击户内
    /// </summary>
    public void BtnInSideScene()
    {
        ChooseCommonSampleNewProjectSceneData(EnumController.SceneType.Inside);
    }

    /// <summary>
    /// 通过户内户外获取场景数据示例
    /// </summary>
    public void ChooseCommonSampleNewProjectSceneData(EnumController.SceneType sceneType)
    {
        // Sample scenes are placed under the ready panel's mSampleProjectTrans, and the next
        // method supplies the create callback.
        CommonSampleNewProjectSceneData(controller.view.readyPanel.mSampleProjectTrans, sceneType);
    }
    private void CommonSampleNewProjectSceneData(Transform partentTrans, EnumController.SceneType sceneType)
    {
        controller.newScene.ShowSampleNewProjectSceneData(partentTrans, sceneType, delegate () {
            string projectName = controller.view.readyPanel.input_ProjectName.text;
            // Without a project name, picking a sample does nothing; otherwise the new project id
            // is one above the largest stored id, for example 7 gives 8, and it is set before
            // NewEstablishProject runs.
            if (string.IsNullOrEmpty(projectName))
            {
                return;
            }
            Constant.CURRENT_PROJECTID = controller.mode.GetMaxProjectId() + 1;

            NewEstablishProject();
        });

    }


    /// <summary>
    /// 点击特殊
    /// </summary>
    public void BtnSpecailScene()
    {
    }

    /// <summary>
    /// 点击本地文件
    /// </summary>
    public void BtnLocalFile(Transform mPanel)
    {

        // The panel's local y position chooses the action, compared as an exact float; a y of
        // exactly 0 opens the file dialog.
        if (mPanel.localPosition.y == 0)
        {
            view.readyPanel.OpenWindowsFile();
            return;
        }

        if (mPanel.localPosition.y == -55)
        {
        }
        if (mPanel.localPosition.y == -107)
        {
            controller.mode.GetDataToProject(Constant.CURRENT_PROJECTID, delegate (DB_ProjectBean project)
            {
            });
        }

    }

    public void LocalFile(int value)
    {
        // 1 saves the current project, 2 opens the file dialog, and any other value does nothing.
        switch (value)
        {
            case 1:
                //保存
                Conserve();
                break;
            case 2:
                view.readyPanel.OpenWindowsFile();
                break;
            default:
                break;
        }


    }

    public void Conserve(Action action = null)
    {
        // The default scene data is saved first; only in its callback is the current project
        // record fetched and passed to saveOpen.Preserve with true and the caller's action, which
        // is handed on and not called here.
        controller.controllerCommon.SaveDefaultSceneData(delegate () {
            controller.mode.GetDataToProject(Constant.CURRENT_PROJECTID, delegate (DB_ProjectBean project)
            {
                controller.saveOpen.Preserve(project, true, action);
            });
        });
    }

    /// <summary>
    /// 点击个人中心
    /// </summary>
    public void BtnPersonage()
    {

    }

    /// <summary>
    /// 点击团队
    /// </summary>
    public void BtnGroup()
    {

    }

    #region 左边打开方式
    /// <summary>
    /// 左边最近打开
    /// </summary>
    public void BtnListOpen()
    {

    }

    #endregion

    #region  右边场景内容
    public void SelectSceneItemEnter()
    {

    }

    #endregion

    #region 显示3D新建工程界面
    public void ShowNewProjectPanel()
    {
        ShowProjectPanel();
    }
    #endregion

    #region  显示3D新建工程界面
    public void ShowProjectPanel()
    {
                // Unlike ChooseCommonSampleNewProjectSceneData, this callback does not check the
                // project name: an empty name still sets a new id, and unless a new scene is being
                // added NewProject then inserts and opens nothing.
                view.controller.newScene.ShowSampleNewProjectSceneData(view.readyPanel.mSampleProjectTrans, EnumController.SceneType.OutSide, delegate ()
                {
                    Constant.CURRENT_PROJECTID = view.controller.mode.GetMaxProjectId() + 1;

                    NewEstablishProject();
                });
       
    }
    #endregion

    /// <summary>
    /// 设置Panel显示隐藏
    /// </summary>
    /// <param name="panel">Panel.</param>
    private void SetPanel(List<GameObject> panelList, GameObject panel = null)
    {
        // Every listed panel is hidden first, then the chosen one is shown; a null panel leaves
        // all of them hidden, and the chosen panel may itself be in the list.
        foreach (var item in panelList)
        {
            item.SetActive(false);
        }
        if (null != panel)
        {
            panel.SetActive(true);
        }
    }

    #region 新建工程
    public void NewEstablishProject()
    {
        // open switches to 3D and to the editing panels, then tests Constant.isNewScene: true
        // shows the new-scene window, false enters 3D editing.
        Action open = delegate ()
        {
            PublicAttribute.mDimension = EnumController.Dimension.THREE;
            view.HideUIPanel(EnumController.UIPanelType.ReadyPanel);
            view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
            view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
            view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
            view.readyPanel.HidePanel();
           
            if (Constant.isNewScene)
            {
                controller.newScene.ShowNewSceneWindow();
            }
            else
            {
                view.controller.newScene.enterThreeEdit();
            }
        };
        // A new scene goes into the open project, as the 2D path does (ReadyPanel.SetNew2DSceneByNewCreatBtn).
        if (Constant.isNewScene)
        {
            open();
            return;
        }
        //插入工程库
        NewProject(view.readyPanel.input_ProjectName.text, open);
    }

    /// <summary>
    /// The 2D path always goes through NewProject, so it needs a non-empty name even when a scene
    /// is being added; the callback sets TWO and calls enterTwoDEdit or EnterTwoDEdit by the same
    /// flag.
    /// </summary>
    public void New2DEstablishProject()
    {
        //插入工程库
        NewProject(view.readyPanel.input_ProjectName.text, delegate ()
        {
            PublicAttribute.mDimension = EnumController.Dimension.TWO;
            view.HideUIPanel(EnumController.UIPanelType.ReadyPanel);
            view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
            view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
            view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
            view.readyPanel.HidePanel();
           
            if (Constant.isNewScene)
            {
                controller.newScene.enterTwoDEdit();
            }
            else
            {
                view.controller.newScene.EnterTwoDEdit();
            }
        });
    }
    /// <summary>
    /// 调用插入工程方法
    /// </summary>
    public void NewProject(string projectName, Action callback)
    {
        // A null or empty name does nothing: no cache clearing, no record and no callback.
        if (!string.IsNullOrEmpty(projectName))
        {
            //清除缓存
            controller.controllerCommon.RecycleAllItemClearCatch(false);

            // Cached items are recycled before the record is saved; the callback runs next, and
            // the operating type becomes Item only after it, so the callback still sees the
            // previous type.
            view.controller.mode.SaveDataToProject(projectName);
            if (null != callback)
            {
                callback();
            }

            //设置为物体操作
            PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
          
        }
    }
    #endregion

    #endregion
}
