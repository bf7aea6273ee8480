/*
 * Runs the project panel: it builds quick-picture thumbnails inside the shared content transform
 * controller.view.mRecyleContentTrans, tracks a single-click and a double-click selection, and
 * switches between the 3D scene page and the 2D storyboard page. InitViews caches child widgets
 * and the content's GridLayoutGroup metrics, which LeftPage and RightPage use to slide the content
 * one column per call. Each thumbnail's order comes from the weight stored in the database through
 * mode, and the number shown on it is weight + 1. ChangeSelectItem and ReductionQuickPic rewrite
 * those weights, while the double-click handler loads the picture's saved 3D scene and selects it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using EnumController;
using MVCS;
using Manager;
using LitJson;
using System.Security.Cryptography;

public class ProjectPanelCanvas : MVCS.UIPanel
{
    int childIndex = -1;//选择当前线稿的子序列

    //界面面板
    private GameObject mPrivatePicAsset;
    /// <summary>
    /// Loads the thumbnail prefab from Resources on first access and caches it; the Unity null
    /// check reloads it if the cached asset was destroyed.
    /// </summary>
    GameObject mQuickPicAsset
    {
        get
        {
            if (!mPrivatePicAsset)
            {
                mPrivatePicAsset = Resources.Load<GameObject>("Prefabs/QuickPictureHolder");
            }
            return mPrivatePicAsset;
        }
    }

    private GameObject mSelectQuickPic;
    /// <summary>
    /// SetCurrentSelectItem never leaves this and mSigSelectQItem pointing at the same item:
    /// selecting one clears the other when they match.
    /// </summary>
    [HideInInspector]
    public QuickPictureItem mDobSelectQItem;    //双击缩略图
    [HideInInspector]
    public QuickPictureItem mSigSelectQItem;    //单击缩略图



    //结构图页面
    private Button btn_left;
    private Button btn_right;
    private Button btn_RecycleBin;
    private Button btn_TextRecycleBtn;       //按钮 转到分镜进入
    private Button btn_EditorStoryboard;       //按钮 转到分镜进入
    private Image color_image;              //变化颜色
    private Text color_text;                //变化颜色

    /// <summary>
    /// Filled in InitViews from the recycle content's GridLayoutGroup; offsetX is the horizontal
    /// step of one column.
    /// </summary>
    private float defaultWidth;
    private float padding;
    private float cellSizeX;
    private float spacingX;
    private float offsetX;

    private Scrollbar scroll_PrivateHorizontal;

    private GameObject mLine;   //线条
    private GameObject mBackground;     //文件背景

    private Image mImageProject;    //project背景
    private Image mTreeScroll;      //treeScroll

    private GameObject mEnterStoryBg;      //进入分镜界面的后面一块底板
    private GameObject recyleBinPanel;

    /// <summary>
    /// Looked up by path on first access and cached, so it also works if used before InitViews.
    /// </summary>
    Scrollbar scroll_Horizontal
    {
        get
        {
            if (!scroll_PrivateHorizontal)
            {
                scroll_PrivateHorizontal = transform.Find("Background/Scroll View_QuickPicList/Scrollbar Horizontal").GetComponent<Scrollbar>();
            }
            return scroll_PrivateHorizontal;
        }
    }

    private ControllerManager controller;
    private ViewManager view;
    private ModeManager mode;

    void Awake()
    {
        // The ViewManager is found in the parents; InitViews reads view.transform, so this must be
        // set before that runs.
        view = transform.GetComponentInParent<ViewManager>();

    }

    protected override void InitViews()
    {
        //获取单例
        controller = ControllerManager.Instance;
        mode = controller.mode;

        recyleBinPanel = view.transform.Find("hintCanvas/RecycleBinPanel").gameObject;

        btn_left = transform.Find("Background/Btn_Left").GetComponent<Button>();
        btn_right = transform.Find("Background/Btn_Right").GetComponent<Button>();
        btn_RecycleBin = transform.Find("Btn_RecycleBin").GetComponent<Button>();

        btn_TextRecycleBtn = transform.Find("Btn_RecyleText").GetComponent<Button>();
        btn_EditorStoryboard = transform.Find("EnterStoryBG").GetComponent<Button>();

        color_image = transform.Find("EnterStoryBG/Image").GetComponent<Image>();
        color_text = transform.Find("EnterStoryBG/Text").GetComponent<Text>();

        mEnterStoryBg = transform.Find("EnterStoryBG").gameObject;
        mLine = transform.Find("Line").gameObject;
        mBackground = transform.Find("Background").gameObject;

        mImageProject = gameObject.GetComponent<Image>();
        mTreeScroll = transform.Find("TreeScrollView").GetComponent<Image>();

        // Only the left padding and the x components of cell size and spacing are read; the grid's
        // vertical layout is not used here.
        GridLayoutGroup glg = controller.view.mRecyleContentTrans.GetComponent<GridLayoutGroup>();
        padding = glg.padding.left;
        cellSizeX = glg.cellSize.x;
        spacingX = glg.spacing.x;
        // For example a cell width of 100 and spacing of 10 give a step of 110 units per page
        // move.
        offsetX = spacingX + cellSizeX;
        defaultWidth = controller.view.mRecyleContentTrans.rect.width;
    }

    protected override void InitListener()
    {
        // Page moves fire from the EnterToLongPress events, so each button needs that component.
        btn_left.GetComponent<EnterToLongPress>().m_OnLongpress.AddListener(() =>
        {
            LeftPage();
        });
        btn_right.GetComponent<EnterToLongPress>().m_OnLongpress.AddListener(() =>
        {
            RightPage();
        });

        btn_RecycleBin.onClick.AddListener(() =>
        {
            GameObjectExpansion.Show(recyleBinPanel);
        });

        btn_TextRecycleBtn.onClick.AddListener(() =>
        {
            GameObjectExpansion.Show(recyleBinPanel);
        });

        // Leaving for the storyboard: the highlight colours are reset, the scene is saved while
        // the 3D page is still active, the panel collapses with SetDendrogram(false), then
        // Jump2DPage switches pages.
        btn_EditorStoryboard.onClick.AddListener(() =>
        {

            color_image.color = Color.white;
            color_text.color = Color.white;

            mode.SaveScene();
            SetDendrogram(false);
            Jump2DPage();

            view.mStoryEdior.sprite = null;

            controller.view.sceneTreePanel.SelectProjectItem();

            //是否有被选择的项目
            if (mSigSelectQItem)
            {
                controller.view.storyBoardPanel.FocusOnItem(mSigSelectQItem);
                controller.view.projectPanel.mSigSelectQItem = null;
            }

            //滤镜置空
            controller.view.newFilterPanel.colorBrightness.value = 0;
            controller.view.newFilterPanel.colorContrast.value = 0;

        });

    }

    void Update()
    {

    }

    /// <summary> 点击向左翻滚显示的项目 </summary>
    void LeftPage()
    {
        // Moves the content right by one column over 0.15 s, revealing items on the left; the
        // target is computed from the current local position, so repeated long-press calls add up.
        Vector3 pos = controller.view.mRecyleContentTrans.localPosition;
        pos.x += offsetX;
        controller.view.mRecyleContentTrans.DOLocalMove(pos, 0.15f);
    }

    /// <summary> 点击向右翻滚显示的项目 </summary>
    void RightPage()
    {
        // Moves the content left by one column over 0.15 s, the mirror of LeftPage.
        Vector3 pos = controller.view.mRecyleContentTrans.localPosition;
        pos.x -= offsetX;
        controller.view.mRecyleContentTrans.DOLocalMove(pos, 0.15f);
    }

    /// <summary> 是否结构图  </summary>
    public void SetDendrogram(bool isGram)
    {
        // mLine is set only in InitViews, so calls made before that do nothing.
        if (mLine)
        {
            mLine.SetActive(isGram);
            btn_RecycleBin.gameObject.SetActive(isGram);
            mBackground.SetActive(isGram);
            btn_EditorStoryboard.gameObject.SetActive(isGram);
            mEnterStoryBg.gameObject.SetActive(isGram);
            mImageProject.enabled = isGram;
            mTreeScroll.enabled = isGram;
            // true shows the full structure view with the larger tree rectangle; false hides the
            // background, buttons and images and moves the tree to a narrower rectangle.
            if (isGram)
            {
                mTreeScroll.rectTransform.anchoredPosition3D = new Vector3(84, -85, 0);
                mTreeScroll.rectTransform.sizeDelta = new Vector2(143.4f, 107.2f);
            }
            else
            {
                mTreeScroll.rectTransform.anchoredPosition3D = new Vector3(44.1f, -95, 0);
                mTreeScroll.rectTransform.sizeDelta = new Vector2(92.7f, 107.2f);
            }
        }
    }

    //跳转分镜页面
    void Jump2DPage()
    {
        // Global state switches to the 2D page first: screenshots are disabled, input goes to
        // UGUI, the right panel is hidden and the storyboard panel shown, then the scene view is
        // reinitialised.
        PublicAttribute.CanScreenShot = false;
        PublicAttribute.mOperatingType = EnumController.OperatingType.UGUI;
        PublicAttribute.mPageType = EnumController.PageType.TwoD;
        view.HideUIPanel(EnumController.UIPanelType.RightPanel);
        view.ShowUIPanel(EnumController.UIPanelType.StoryboardPanel);
        controller.controllerCommon.InitScenceView();
    }

    //返回模型页面
    public void Return3DPage(long id)
    {
        // Inverse of Jump2DPage that also loads the picture's 3D data and clears the recorded
        // steps before the view is reset.
        PublicAttribute.CanScreenShot = true;
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        GameObjectExpansion.Hide(view.storyBoardPanel.gameObject);
        controller.view.ShowUIPanel(EnumController.UIPanelType.RightPanel);//右上控制面板需要显示出来
        LoadScene3DData(id);
        RecordStepManager.ClearCatch();
        controller.controllerCommon.InitScenceView();//重置操作界面信息
    }

    public void Return3DPage()
    {
        // Unlike the overload with an id, this loads no scene and leaves CanScreenShot unchanged;
        // the left panel is shown only when the stored dimension is THREE.
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        GameObjectExpansion.Hide(view.storyBoardPanel.gameObject);
        if (PublicAttribute.mDimension == EnumController.Dimension.THREE)
        {
            GameObjectExpansion.Show(view.transform.Find("mainCanvas/LeftPanel").gameObject);
        }
        view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
    }


    /// <summary>
    /// 创建缩略图
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="weight"> 权重 = 序号 -1 </param>
    public QuickPictureItem CreateQuickPicture(Sprite sprite, DB_SigPictrureBean bean)
    {
        // Delegates with weight -1; in both overloads the number shown comes from bean.weight + 1.
        return CreateQuickPicture(sprite, bean, -1);
    }

    public QuickPictureItem CreateQuickPicture(Sprite sprite, DB_SigPictrureBean bean, int weight)
    {

        long id = bean.id;
        int sceneId = bean.scene_ID;

        //初始化按钮
        GameObject holder = Instantiate(mQuickPicAsset);
        GameObjectExpansion.Hide(holder.transform.Find("WaterMark").gameObject);
        // The name encodes project, scene and picture id, e.g. "12_3_45"; the double-click handler
        // parses the project id back from the first part and GetQuickPictureItem matches on this
        // name.
        holder.name = Constant.CURRENT_PROJECTID + "_" + sceneId + "_" + id;
        // Passing false keeps the prefab's local layout instead of its world position so the grid
        // can place it.
        holder.transform.SetParent(controller.view.mRecyleContentTrans, false);
        QuickPictureItem item = holder.GetComponent<QuickPictureItem>();
        //设置时间和序号
        item.InitData(sprite, bean.weight + 1);

        //One more way for double click
        item.mDoubleButton.OnDoubleClick.AddListener(() =>
        {
            // Double-clicks with left Ctrl held are ignored.
            if (Input.GetKey(KeyCode.LeftControl)) return;

            System.Action temCallback = () =>
            {
                Debug.Log("double click");

                // The bean is re-read by id at click time; a picture with no saved 3D scene path
                // does nothing.
                DB_SigPictrureBean projectBean = mode.SelectSigPictureFromID(id);
                if (string.IsNullOrEmpty(projectBean.scene_path_3d))
                {
                    return;
                }
                // Records the thumbnail's position in the list at the moment of the click.
                Constant.SELECT_QUICKPIC_CHILDINDEX = holder.transform.GetSiblingIndex();

                string[] names = holder.name.Split('_');
                Constant.CURRENT_PROJECTID = long.Parse(names[0]);
                //当前场景ID保存
                Constant.CURRENT_SCENEID = sceneId;

                // This checks the bean captured when the thumbnail was created, not projectBean
                // read above.
                if (!string.IsNullOrEmpty(bean.shot_path_3d))
                {
                    LoadScene3DData(id);
                }

                // From the storyboard page, the storyboard is saved before returning to the 3D
                // page.
                if (PublicAttribute.mPageType == EnumController.PageType.TwoD)//二维页面下
                {
                    controller.storyBoardCommon.SaveStoryBoardData();
                    Return3DPage();
                }

                controller.allItemControl.ResetSelectItems();
                // Traced with the later SetCurrentSelectItem(item, 1): the double selection is set
                // first, then the single selection on the same item clears it, so the item ends as
                // mSigSelectQItem with mDobSelectQItem null.
                SetCurrentSelectItem(item, 2);

                RecordStepManager.ClearCatch();
                controller.view.sceneItemList.OnClickHighlight(Constant.CURRENT_SCENEID);
                controller.view.sceneTreePanel.ImageOlickShow(Constant.CURRENT_SCENEID);
                //延后关闭加载进度条
                ToolsCommon.DelayedTime(0.5f, () =>
                {
                    controller.view.hintCanvas.LoadingSchedule(false);
                });
                controller.view.lightCanvas.UpdateLightPanel();

                SetCurrentSelectItem(item, 1);        //单击项目

                PublicAttribute.CanDeletePic = true;    //叉号访问
                PublicAttribute.isFocusDepth = false;
            };

            temCallback?.Invoke();
        });

        item.mDoubleButton.OnSigleClick.AddListener(() =>
        {
            Debug.Log("SingleClick");

            if (Input.GetKey(KeyCode.LeftControl)) return;

            SetCurrentSelectItem(item, 1);        //单击项目

            PublicAttribute.CanDeletePic = true;    //叉号访问
            PublicAttribute.isFocusDepth = false;
        });

        //鼠标经过显示角标
        item.mDoubleButton.onPointerEnterEvent.AddListener((data) =>
        {
            // Looks for a child named Tip under the object the pointer entered and does nothing if
            // none exists.
            Transform tip = data.pointerEnter.transform.Find("Tip");
            if (tip)
            {
                tip.gameObject.SetActive(true);
            }
        });

        //鼠标离开隐藏角标
        item.mDoubleButton.onPointerExitEvent.AddListener((data) =>
        {
            Transform tip = data.pointerEnter.transform.Find("Tip");
            if (tip)
            {
                tip.gameObject.SetActive(false);
            }
        });


        return item;
    }


    //加载3D场景和压缩图
    public void LoadScene3DData(long id)
    {
        // Order matters: the dimension stored on the bean is applied and the view switched before
        // all current items are recycled without saving and the scene file is loaded.
        DB_SigPictrureBean bean = mode.SelectSigPictureFromID(id);
        PublicAttribute.mDimension = (EnumController.Dimension)bean.dimension;
        controller.controllerCommon.switchDimension();
        //控制器队列里的对象全部回收，不保存状态
        controller.controllerCommon.RecycleAllItemClearCatch(false);
        SceneData.LoadSceneData(bean.scene_path_3d, false, null);
    }

    /// <summary> 设置当前的选择项 </summary>
    /// <param name="quickPictureItem"></param>
    public void SetCurrentSelectItem(QuickPictureItem quickPictureItem, int clickCount)
    {
        // clickCount 1 sets the single selection and 2 the double selection, resetting the
        // previously selected item's flag first; any other value changes no selection and only
        // reaches OnClick.
        switch (clickCount)
        {
            case 1:
                if (mSigSelectQItem)
                {
                    mSigSelectQItem.ResetFlag();
                    mSigSelectQItem = null;
                }
                mSigSelectQItem = quickPictureItem;
                long sigpictureId = mSigSelectQItem.id;
                //单击选择的和双击一样时，将双击选择的置空
                if (mSigSelectQItem && mDobSelectQItem && mSigSelectQItem == mDobSelectQItem)
                {
                    mDobSelectQItem.ResetFlag();
                    mDobSelectQItem = null;
                }

                break;
            case 2:
                if (mDobSelectQItem)
                {
                    mDobSelectQItem.ResetFlag();
                    mDobSelectQItem = null;
                }
                mDobSelectQItem = quickPictureItem;

                if (mSigSelectQItem && mDobSelectQItem && mSigSelectQItem == mDobSelectQItem)
                {
                    mSigSelectQItem.ResetFlag();
                    mSigSelectQItem = null;
                }
                break;
            default:
                break;
        }

        // Runs for every clickCount, after any ResetFlag above, so the new item's flag is set
        // last.
        quickPictureItem.OnClick(clickCount);
    }

    /// <summary> 设置scroll右侧项目滑动条 </summary>
    /// <param name="quickPictureItem"></param>
    public void SetScorllBarValue(QuickPictureItem quickPictureItem)
    {
        // Sets the scrollbar to index / childCount, e.g. the item at index 2 of 10 gives 0.2; an
        // item not under the content leaves the scrollbar as is.
        int index = -1;
        for (int i = 0; i < controller.view.mRecyleContentTrans.childCount; i++)
        {
            QuickPictureItem item = controller.view.mRecyleContentTrans.GetChild(i).GetComponent<QuickPictureItem>();
            if (quickPictureItem == item)
            {
                index = i;
                break;
            }
        }

        if (index == -1) return;
        float tempValue = (float)(index) / (float)(controller.view.mRecyleContentTrans.childCount);
        scroll_Horizontal.value = tempValue;
    }

    /// <summary> 获得指定的quickPictureItem </summary>
    /// <param name="name"></param>
    public QuickPictureItem GetQuickPictureItem(string name)
    {
        // Returns the first child whose name matches exactly, skipping children without a
        // QuickPictureItem, or null if none match.
        QuickPictureItem item = null;
        for (int i = 0; i < controller.view.mRecyleContentTrans.childCount; i++)
        {
            QuickPictureItem temItem = controller.view.mRecyleContentTrans.GetChild(i).GetComponent<QuickPictureItem>();
            if (temItem && temItem.name.Equals(name))
            {
                item = temItem;
                break;
            }
        }

        return item;
    }

    /// <summary> 滚动scroll的值 </summary>
    /// <param name="pictureItem"></param>
    public void ScrollToValue(QuickPictureItem pictureItem)
    {
        // Uses (index + 1) / childCount, e.g. index 2 of 10 gives 0.3 and the last item gives 1,
        // and applies it after a 1 s delay.
        int index = -1;
        for (int i = 0; i < controller.view.mRecyleContentTrans.childCount; i++)
        {
            QuickPictureItem item = controller.view.mRecyleContentTrans.GetChild(i).GetComponent<QuickPictureItem>();
            if (pictureItem == item)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            float value = (float)(index + 1) / (float)(controller.view.mRecyleContentTrans.childCount);
            ToolsCommon.DelayedTime(1, () =>
            {
                scroll_Horizontal.value = value;
            });
        }
    }

    ///<summary>选择项替换</summary>
    public void ChangeSelectItem(QuickPictureItem quickPicture, Sprite sprite)
    {
        //当前选择的
        int childIndex = -1;
        int enterweight = -1;
        int dragweight = -1;

        // Acts only when the double-click selection has flag CLICK_DOUBLE; otherwise childIndex
        // stays -1 and nothing changes.
        if (mDobSelectQItem && mDobSelectQItem.GetFlag() == (int)QuickPictureFlag.Flag.CLICK_DOUBLE)
        {
            childIndex = mDobSelectQItem.GetSubIndex();
            long SubId = mDobSelectQItem.GetId();
            DB_SigPictrureBean bean1 = mode.SelectSigPictureFromID(SubId);
            enterweight = bean1.weight;
            //更改后的归位
            mDobSelectQItem.ResetFlag();
        }
        if (childIndex != -1)
        {
            // The new item takes the position just after the old double selection and becomes the
            // double selection in its place.
            quickPicture.SetSubIndex(childIndex + 1);
            quickPicture.OnClick(2);
            mDobSelectQItem = quickPicture;
            long id1 = quickPicture.GetId();
            DB_SigPictrureBean bean2 = mode.SelectSigPictureFromID(id1);
            dragweight = bean2.weight;
            var newdragweight = enterweight + 1;
            // Weights are rewritten in the callback: active pictures with weight strictly between
            // the old item's weight and the new item's weight move up by one, and the new item
            // takes old weight + 1. E.g. old 2, new 5: weights 3 and 4 become 4 and 5, the new
            // item becomes 3 and shows number 4.
            mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    // Pictures with status SceneSave or Delete keep their weight and are left out
                    // of the shift.
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete) continue;
                    if (dblist[i].weight < dragweight && dblist[i].weight > enterweight)
                    {
                        var newweight = dblist[i].weight + 1;
                        mode.UpdateSigPictureWeight(dblist[i].id, newweight);
                    }
                }

                mode.UpdateSigPictureWeight(id1, newdragweight);

                quickPicture.InitData(sprite, newdragweight + 1);
            });
        }
    }

    ///<summary>删除缩略图</summary>
    public void DeleteQuickPicture()
    {
        // A single selection takes precedence; the double selection is deleted only when there is
        // no single selection.
        if (mSigSelectQItem)
        {
            mSigSelectQItem.Delete();
        }
        else if (mDobSelectQItem)
        {//寻找缩略图当前所有的子集
            // With flag 4 (CLICK_DOUBLE), the selection moves to the next sibling after the delete, provided one
            // exists.
            QuickPictureItem next = null;
            if (mDobSelectQItem.GetFlag() == (int)QuickPictureFlag.Flag.CLICK_DOUBLE)
            {
                // The following sibling is resolved before Delete runs and then becomes the double
                // selection.
                int childIndex = mDobSelectQItem.GetSubIndex() + 1;
                if (childIndex < controller.view.mRecyleContentTrans.childCount)
                {
                    next = controller.view.mRecyleContentTrans.GetChild(childIndex).GetComponent<QuickPictureItem>();
                }
            }
            //删除缩略图
            mDobSelectQItem.Delete();
            if (next)
            {
                mDobSelectQItem = next;
                next.OnClick(2);
            }
        }
    }

    /// <summary> 撤销删除的项目 </summary>
    public void ReductionQuickPic(GameObject itemGo, DB_SigPictrureBean bean, Action callback)
    {
        // The thumbnail image is reloaded from the picture's shot file at 138 by 77 and a new item
        // is created for it.
        Sprite sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d,138,77));

        //缩略图恢复
        QuickPictureItem quickItem = CreateQuickPicture(sprite, bean);

        int MaxWeight = -1;

        // The restored picture goes after the highest active weight, e.g. active weights 0, 1 and
        // 4 give it weight 5; with no active pictures it gets 0. Its status is set back to Save
        // and its thumbnail moves to the end of the list.
        mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete) continue;
                if (dblist[i].weight > MaxWeight)
                {
                    MaxWeight = dblist[i].weight;
                }
            }
            //更新数据库 status 和 weight
            if (MaxWeight != -1)
            {
                controller.mode.UpdateSigPicutureStatusAndWeight(bean.id, (int)EnumController.StoryStatus.Save, MaxWeight + 1);
            }
            else
            {
                controller.mode.UpdateSigPicutureStatusAndWeight(bean.id, (int)EnumController.StoryStatus.Save, 0);
            }

            quickItem.transform.SetAsLastSibling();
        });

        // Every thumbnail is renumbered from its stored weight + 1; each child of the content must
        // carry a QuickPictureItem here.
        foreach (Transform item in controller.view.mRecyleContentTrans)
        {
            long id = item.gameObject.GetComponent<QuickPictureItem>().GetId();
            DB_SigPictrureBean bean1 = mode.SelectSigPictureFromID(id);
            item.GetComponent<QuickPictureItem>().SetNum(bean1.weight + 1);
        }
        //回调
        if (callback != null)
        {
            callback();
        }
    }

}
