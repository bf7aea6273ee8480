/*
 * Runs the horizontal strip of snapshot items under Content. Each frame it handles keyboard and
 * mouse input, multi-selection with left Control, drag reordering, right-click copy, cut and
 * paste, and deletion. Update tracks Control first, then clicks and keys (InitStream, which starts
 * with the Ctrl+C/X/V shortcuts), then the start-flag marker state, then edge auto-scroll. Copy
 * and Shear store the clicked item in shared fields that Paste reads later, so a paste needs one
 * of them to have run and an item to have been clicked. Copy-paste and delete write the database
 * through controller.mode and shift by one the weight of each live record after the affected
 * position, then update the UI items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

using System.Linq;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;

/// <summary>
/// A Unity singleton that also receives pointer enter and exit events for the panel it sits on.
/// </summary>
public class QuickPictureSelectController : MonoSingleton<QuickPictureSelectController>, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// 水平滑动条
    /// </summary>
    private Scrollbar mHorizontalScrollbar;

    /// <summary>
    /// 用来延迟更新数据
    /// </summary>
    private IDisposable disposable;

    /// <summary>
    /// 选中图片字典
    /// </summary>
    public Dictionary<int, GameObject> mSelectPictureDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Holds the icon objects picked with left Control held, in click order. StateChange toggles
    /// membership. Update clears the list on a plain left-button release.
    /// </summary>
    [HideInInspector]
    public List<GameObject> mSelectList = new List<GameObject>();

    /// <summary>
    /// Content transform
    /// </summary>
    [HideInInspector]
    public Transform mContentTrans;

    /// <summary>
    /// 拖动的go
    /// </summary>
    private GameObject mDragGo;

    /// <summary>
    /// 进入的go
    /// </summary>
    private GameObject mEnterGo;

    /// <summary>
    /// 鼠标光标
    /// </summary>
    private GameObject mCursor;

    //================================
    /// <summary>
    /// 右键点击面板
    /// </summary>
    private GameObject mRightClickPanel;

    /// <summary>
    /// 开始标志
    /// </summary>
    [HideInInspector]
    public GameObject mStartFlag;

    /// <summary>
    /// 结束的标志
    /// </summary>
    private GameObject mEndFlag;

    //=======================
    private QuickPictureItem mClickQuickPictureItem;


    //====================
    /// <summary>
    /// canvas的rect转换
    /// </summary>
    private RectTransform mCanvasRectTrans;

    /// <summary>
    /// 鼠标光标的rect 
    /// </summary>
    private RectTransform rectTrans;

    /// <summary>
    /// 选中的框框 g
    /// </summary>
    [HideInInspector]
    public GameObject selectQuickPictureItem;


    /// <summary>
    /// 是否插入
    /// </summary>
    public bool isInsert { get; set; }

    [HideInInspector]
    private QuickPictureItem mEditroItem;

    private bool isFoucs = false;


    private int childCount;

    /// <summary>
    /// 是否按下ctrl
    /// </summary>
    [HideInInspector]
    public bool isPressCtrl = false;
    /// <summary>
    /// 复制/剪切
    /// </summary>
    [HideInInspector]
    public EnumController.QuickPictureCopyOrShear QuickPictureCopyOrShear;

    /// <summary>
    /// 当前被复制剪切的item
    /// </summary>
    private QuickPictureItem nowCopyOrShearBean;


    MVCS.ControllerManager controller;
    void Start()
    {
        // Fetched before InitView runs, because InitView reads controller.view for the canvas and
        // the cursor.
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        isPressCtrl = false;
        InitView();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        isFoucs = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isFoucs = false;
    }

    void Update()
    {
        // Only left Control is watched, so right Control does not start a multi-selection.
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            isPressCtrl = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            isPressCtrl = false;
        }

        // A left-button release without Control ends a multi-selection: every selected icon's flag
        // is reset and the list is emptied. Releases with Control held let the list keep growing.
        if (Input.GetMouseButtonUp(0) && !isPressCtrl && mSelectList.Count != 0)
        {
            ClearList();
            ToolsCommon.DelayedTime(0.1f, () =>
            {
            });

        }

        // Order matters here. InitStream may clear isQuickBarHigh and hide the markers on mouse
        // down before QuickAndmStartFlagImgState decides whether to show them again this frame.
        mStarFlagImgState();                //设置开始标记在中间的时候 关闭图片 拖动时放开才会打开
        InitStream();
        QuickAndmStartFlagImgState();

        // Both auto-scroll steps return at once unless the drag cursor is visible, so they only
        // act during a drag.
        StartMoveLeft();
        StartMoveRight();
    }
    /// <summary>
    /// Shows the paste-target marker while the right-click panel is open with a copy or cut source
    /// and a clicked item, and the bar highlight is on. The marker is the clicked item's
    /// Bar/Img_Position when pasting after it, or the start flag's first child when
    /// isPasteQuickToStartFlag points the paste to the front. Markers that are already visible are
    /// left alone.
    /// </summary>
    private void QuickAndmStartFlagImgState()
    {
        if (!Input.GetKey(KeyCode.None))
        {
            if (mRightClickPanel.gameObject.activeSelf && nowCopyOrShearBean && mClickQuickPictureItem && !PublicAttribute.isPasteQuickToStartFlag &&
                                    PublicAttribute.isQuickBarHigh)
            {
                if (mClickQuickPictureItem && mClickQuickPictureItem.transform.Find("Bar/Img_Position") && !mClickQuickPictureItem.transform.Find("Bar/Img_Position").gameObject.activeSelf)
                {
                    mClickQuickPictureItem.transform.Find("Bar/Img_Position").gameObject.Show();
                }
            }
            else if (mRightClickPanel.gameObject.activeSelf && nowCopyOrShearBean && mClickQuickPictureItem && PublicAttribute.isPasteQuickToStartFlag &&
                                PublicAttribute.isQuickBarHigh)
            {
                if (mStartFlag && mStartFlag.transform.GetChild(0) && !mStartFlag.transform.GetChild(0).gameObject.activeSelf)
                {
                    mStartFlag.transform.GetChild(0).gameObject.Show();
                }
            }
        }
    }
    void InitStream()
    {
        QuickCtrl();
        if (Input.GetMouseButtonDown(0))
        {
            GameObject go = EventSystem.current.currentSelectedGameObject;

            // A mouse down anywhere ends the paste-target highlight set by ShowRightPanel. The
            // flag is cleared, and every item's position marker and the start flag marker are
            // hidden.
            if (PublicAttribute.isQuickBarHigh)
            {
                PublicAttribute.isQuickBarHigh = false;

                if (mStartFlag && mStartFlag.transform.GetChild(0) && mStartFlag.transform.GetChild(0).gameObject.activeSelf)
                {
                    mStartFlag.transform.GetChild(0).gameObject.Hide();
                }

                // Each Content child must have Bar/Img_Position; otherwise Find returns null and
                // the .gameObject access throws.
                foreach (Transform item in mContentTrans)
                {
                    if (item.transform.Find("Bar/Img_Position").gameObject.activeSelf)
                    {
                        item.transform.Find("Bar/Img_Position").gameObject.Hide();
                    }
                }
            }
            //重置快照的子物体选中
            if (go && go.tag == "QuickPicture")
            {
                // A click on a snapshot makes it the single selection and clears other item
                // selections in allItemControl. Its parent QuickPictureItem becomes the target for
                // copy, cut, paste and GetId.
                selectQuickPictureItem = go;
                controller.allItemControl.ResetSelectItems();
                if (go.transform.parent.GetComponent<QuickPictureItem>())
                {
                    mClickQuickPictureItem = go.transform.parent.GetComponent<QuickPictureItem>();
                }
            }
            else
            {

                // Any other click resets the previous selection's flag to DEFAUT.
                if (selectQuickPictureItem)
                {
                    selectQuickPictureItem.GetComponent<QuickPictureFlag>().SetFlag(QuickPictureFlag.Flag.DEFAUT);
                }
                // The selected background stays when the click lands on the cut or copy button.
                // Any other object, or no object at all, hides it.
                if (go && go.name != "Btn_Shear" && go.name != "Btn_Copy")
                {
                    HideNowSelectQuickItemImg(); 
                }
                if (!go)
                {
                    HideNowSelectQuickItemImg();
                }
                selectQuickPictureItem = null;
                // A click on EnterStoryBG keeps the single-selected item; mDobSelectQItem is
                // cleared on every such click.
                if ((go == null || go.name != "EnterStoryBG"))
                    controller.view.projectPanel.mSigSelectQItem = null;

                controller.view.projectPanel.mDobSelectQItem = null;

            }
        }


        /*取消快照选择*/
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape drops the multi-selection and the single selection, and clears both selected
            // items on the project panel.
            ClearList();
            if (selectQuickPictureItem)
            {
                selectQuickPictureItem.GetComponent<QuickPictureFlag>().SetFlag(QuickPictureFlag.Flag.DEFAUT);
            }
            HideNowSelectQuickItemImg();
            UnityEngine.Debug.LogError("mSigSelectQItem null");
            controller.view.projectPanel.mSigSelectQItem = null;
            controller.view.projectPanel.mDobSelectQItem = null;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            HideNowSelectQuickItemImg();
        }
        // The Delete key removes pictures only while PublicAttribute.CanDeletePic allows it; the
        // project panel does the work.
        if (Input.GetKeyDown(KeyCode.Delete) && PublicAttribute.CanDeletePic == true)
        {
            controller.view.projectPanel.DeleteQuickPicture();
        }
        // Return hides the selected background and then saves the picture through
        // controllerCommon, unless the operating type is CustomAction.
        if (Input.GetKeyDown(KeyCode.Return) && PublicAttribute.mOperatingType != EnumController.OperatingType.CustomAction)
        {
            HideNowSelectQuickItemImg();
            MVCS.Singleton<MVCS.ControllerManager>.Instance.controllerCommon.SaveQuickPicture(null);
        }
    }

    /// <summary>
    /// Looks up child objects by fixed paths once, at Start; a missing path makes Find return null
    /// and the next member access throws. mContentTrans is looked up only if it is not already
    /// assigned.
    /// </summary>
    void InitView()
    {
        if (!mContentTrans)
        {
            mContentTrans = transform.Find("Viewport/Content").GetComponent<RectTransform>();
        }

        mHorizontalScrollbar = transform.Find("Scrollbar Horizontal").GetComponent<Scrollbar>();

        mRightClickPanel = transform.Find("RightClickPanel").gameObject;
        mRightClickPanel.Hide();

        mCanvasRectTrans = controller.view.transform.Find("mainCanvas").GetComponent<RectTransform>();
        mCursor = controller.view.Cursor;
        rectTrans = mCursor.GetComponent<RectTransform>();

        mStartFlag = transform.Find("StartFlag").gameObject;
        mEndFlag = transform.Find("EndFlag").gameObject;
        // The scrollbar value runs from 0 at the left to 1 at the right. Away from the right end
        // (value at most 0.99) the end flag is shown, and away from the left end (at least 0.05)
        // the start flag is shown. Nothing here hides them again.
        mHorizontalScrollbar.onValueChanged.AddListener((value) =>                          //滑动条数值更改时
        {
            //左—右：0--1
            if (value > 0.99f)
            {
            }
            else
            {
                mEndFlag.Show();
            }

            if (value < 0.05f)
            {
            }
            else
            {
                mStartFlag.Show();
            }

        });
    }

    #region SelectList

    //==============================数据相关============================

    public void DicStateChange(GameObject itemGo)
    {
        // Toggles itemGo in the dictionary. Removal finds the key by a linear search over the
        // values. Insertion keys the item by its parent's sibling index, e.g. an item under the
        // third child gets key 2. If another entry already holds that index, Dictionary.Add throws
        // ArgumentException.
        if (mSelectPictureDic.ContainsValue(itemGo))
        {
            int key = mSelectPictureDic.FirstOrDefault(q => q.Value == itemGo).Key;
            mSelectPictureDic.Remove(key);
        }
        else
        {
            int key = itemGo.transform.parent.GetSiblingIndex();//临时存放序号在这里
            mSelectPictureDic.Add(key, itemGo);
        }

    }
    public void HideNowSelectQuickItemImg()
    {
        // Hides the RawImg_BG sibling of the controller's current selected item and clears that
        // reference; with no current item it does nothing. The Find result is dereferenced inside
        // the condition, so a parent without RawImg_BG throws rather than being skipped.
        if (controller.NowSelectQuickItem && controller.NowSelectQuickItem.transform.parent.Find("RawImg_BG").gameObject)
        {
            UnityEngine.Debug.LogError("重置选中的快照");
            controller.NowSelectQuickItem.transform.parent.Find("RawImg_BG").gameObject.Hide();
            controller.NowSelectQuickItem = null;
        }

    }
    public void DicPictureClear()
    {

        // Keys are collected first and removed in a second loop, because removing from a
        // Dictionary while enumerating it throws InvalidOperationException. The end result is an
        // empty dictionary.
        List<int> intList = new List<int>();
        foreach (KeyValuePair<int, GameObject> kvp in mSelectPictureDic)
        {
            int inKey = kvp.Key;
            intList.Add(inKey);
        }

        foreach (int item in intList)
        {
            mSelectPictureDic.Remove(item);
        }

    }
    //======================================================================



    /// <summary>
    /// 设置list
    /// 任意点击操作 就会调用
    /// </summary>
    public void StateChange(GameObject itemGO)
    {
        // An icon that is already selected is deselected and its flag reset. Otherwise it gets the
        // CTRL flag and is appended, so the list keeps click order.
        if (mSelectList.Contains(itemGO))
        {
            UnSelect(itemGO);
        }
        else
        {

            Select(itemGO);
        }
    }


    /// <summary>
    /// 获取id
    /// </summary>
    /// <returns></returns>
    public long GetId()
    {
        // Reads the id from the clicked item's name, taking the third part after splitting on '_';
        // e.g. a name shaped a_b_42 gives 42. Fewer than three parts throws
        // IndexOutOfRangeException, and a non-numeric part throws FormatException. The field is
        // reset at the start, so the parse runs on every call.
        id = 0;
        if (id == 0)
        {
            id = long.Parse(mClickQuickPictureItem.name.Split('_')[2]);
            Debug.Log(id + "       " + "LM");
        }
        return id;
    }
    long id = 0;
    /// <summary>
    /// 删除数据
    /// </summary>
    public void DeleteData()
    {
        // With a multi-selection, only the selected records are taken out of the order and the
        // clicked item is left as is. Without one, swDecreaseNum deletes the clicked item alone
        // and also destroys its object.
        if (mSelectList.Count != 0)
        {
            DecreaseSelectNum();
        }
        else if (mClickQuickPictureItem)
        {
            swDecreaseNum(mClickQuickPictureItem);
        }

        //删除选中的图片，
        if (mSelectList.Count != 0)
        {
            // Flags are reset before destroying. For each icon its QuickPictureItem ancestor is
            // destroyed, not just the icon, and destroyed entries are skipped.
            OnResetFlag();
            for (int i = 0; i < mSelectList.Count; i++)
            {
                if (mSelectList[i])
                {
                    Object.Destroy(mSelectList[i].GetComponentInParent<QuickPictureItem>().gameObject);
                }
            }
            mSelectList.Clear();
        }
    }

    /// <summary>
    /// 减少选中张数的weight
    /// </summary>
    private void DecreaseSelectNum()
    {
        // For each selected record, every live record (not SceneSave or Delete) with a larger
        // weight moves down by one, and then the record is marked Delete. For example, deleting
        // weight 3 from weights 1 to 5 turns 4 and 5 into 3 and 4. id and DelectItemWeight are
        // declared inside the loop, so each callback captures its own pair.
        for (int i = 0; i < mSelectList.Count; i++)
        {

            if (!mSelectList[i])
            {
                continue;
            }

            long id = mSelectList[i].GetComponentInParent<QuickPictureItem>().GetId();
            DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);
            int DelectItemWeight = bean.weight;

            //item id    item weight
            controller.mode.GetPictrureBean((int)Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int j = 0; j < dblist.Count; j++)
                {
                    if (dblist[j].status == (int)EnumController.StoryStatus.SceneSave || dblist[j].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    if (dblist[j].weight > DelectItemWeight)
                    {
                        int weightNew = dblist[j].weight - 1;//减去1
                        controller.mode.UpdateSigPictureWeight(dblist[j].id, weightNew);
                    }
                }
                controller.mode.UpdateSigPictureStatus(id, (int)EnumController.StoryStatus.Delete);
            });
        }

    }


    public void DestroyPic()
    {

        // Removes only the clicked item's GameObject; the database record and the other items'
        // weights are not touched.
        Object.Destroy(mClickQuickPictureItem.gameObject);
    }
    /// <summary>
    /// 选中文件
    /// </summary>
    private void Select(GameObject selectGo)
    {
        // The CTRL flag is the visual mark of a multi-selected icon; UnSelect and OnResetFlag set
        // it back to DEFAUT.
        selectGo.GetComponent<QuickPictureFlag>().SetFlag(QuickPictureFlag.Flag.CTRL);
        mSelectList.Add(selectGo);
    }
    /// <summary>
    /// 取消选中
    /// </summary>
    /// <param name="unSelectGo"></param>
    private void UnSelect(GameObject unSelectGo)
    {
        unSelectGo.GetComponent<QuickPictureFlag>().SetFlag(QuickPictureFlag.Flag.DEFAUT);
        mSelectList.Remove(unSelectGo);
    }
    private void ClearList()
    {
        OnResetFlag();
        mSelectList.Clear();
    }
    #endregion

    #region drag  拖拽情况
    //====================================以下是拖拽情况==============================
    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="dragGo"></param>
    public void BeginDrag(GameObject dragGo)
    {
        // The shared cursor object becomes a drag preview showing the dragged image's sprite. Its
        // visibility gates edge auto-scroll and the move-to-top case in EndDrag.
        mDragGo = dragGo;
        mCursor.Show();                //将光标显示出来
        mCursor.GetComponent<Image>().sprite = dragGo.GetComponent<Image>().sprite;
    }

    /// <summary>
    /// 拖拽行为
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        //转换为世界坐标
        Vector3 worldPos;
        // A null camera is passed, as for a Screen Space Overlay canvas. The cursor moves only
        // when the mouse point maps into the canvas rectangle; otherwise it keeps its last
        // position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(mCanvasRectTrans, Input.mousePosition, null, out worldPos))
        {
            rectTrans.position = worldPos;
        }
    }

    /// <summary>
    /// Receives the item under the pointer and whether a drop there should insert; EndDrag reads
    /// both.
    /// </summary>
    public void UpdateEnterGo(GameObject mEnterGo, bool isInsert)
    {
        this.isInsert = isInsert;
        this.mEnterGo = mEnterGo;
    }
    /// <summary>
    /// 结束拖拽
    /// </summary>
    public void EndDrag()
    {
        //插入交换位置
        if (mEnterGo && mDragGo && !PublicAttribute.isStartFlagEnter)
        {
            // A drop on an item rather than on the start flag inserts only when isInsert is set.
            // The position bars of all items are hidden in either case.
            if (isInsert)
            {
                PositionInsert();
            }
            OnHideItemBar();
        }

        // A drop on the start flag moves the dragged item to the front. This happens only while
        // the drag preview is visible and the start flag marker is shown, which mStarFlagImgState
        // turns on near the left edge.
        if (mDragGo && PublicAttribute.isStartFlagEnter && mCursor.activeSelf && mStartFlag.transform.GetChild(0).gameObject.activeSelf)
        {
            PositionToTop();
        }
        // Hiding the marker and the preview afterwards also stops StartMoveLeft and
        // StartMoveRight, since both check the cursor's visibility.
        if (mStartFlag.transform.GetChild(0).gameObject.activeSelf)
            mStartFlag.transform.GetChild(0).gameObject.Hide();
        //重置初始状态
        mCursor.Hide();
        rectTrans.GetComponent<Image>().sprite = null;
    }


    /// <summary>
    /// 交换位置
    /// </summary>
    private void PositionChange()
    {
        // Swaps the two strip items, the parents of the hovered and dragged objects, through
        // ToolUtils.ExChangePosition.
        GameObject goNow = mEnterGo.transform.parent.gameObject;
        GameObject goOld = mDragGo.transform.parent.gameObject;

        ToolUtils.ExChangePosition(goOld, goNow);
    }
    /// <summary>
    /// 交换--插入
    /// </summary>
    private void PositionInsert()
    {
        // Works on the parents, because mDragGo and mEnterGo are child objects of the strip items.
        GameObject goDrag = mDragGo.transform.parent.gameObject;
        GameObject goConfirm = mEnterGo.transform.parent.gameObject;

        ToolUtils.InsertPosition(goDrag, goConfirm);
    }

    private void PositionToTop()
    {
        GameObject goDrag = mDragGo.transform.parent.gameObject;
        GameObject goConfirm = null;
        // goConfirm stays null when Content is empty, and InsertTopPostion then receives null.
        if (mContentTrans.childCount != 0)
        {
            goConfirm = mContentTrans.GetChild(0).gameObject;
        }
        ToolUtils.InsertTopPostion(goDrag, goConfirm);
    }

    private void OnHideItemBar()
    {
        // Every Content child must have Bar/Img_Position; otherwise Find returns null and the
        // .gameObject access throws.
        for (int i = 0; i < mContentTrans.childCount; i++)
        {
            Transform mChidrenItem = mContentTrans.GetChild(i);
            GameObject BarGO = mChidrenItem.Find("Bar/Img_Position").gameObject;
            BarGO.Hide();
        }
    }

    public void OnResetFlag()
    {
        // Resets flags only; clearing the list is left to the caller.
        foreach (GameObject mSelectedItem in mSelectList)
        {
            if (mSelectedItem)
            {
                mSelectedItem.GetComponent<QuickPictureFlag>().SetFlag(QuickPictureFlag.Flag.DEFAUT);
            }
        }
    }
    #endregion
    #region startFlagScroll  开始标记状态


    /// <summary>
    /// 设置开始标记在中间的时候 关闭图片
    /// 拖动时放开才会打开
    /// </summary>
    public void mStarFlagImgState()
    {
        // While the pointer is over the start flag, its marker is shown once the recycle content's
        // anchored x is at least -4, and it is not hidden here during that time. Leaving the flag
        // hides the marker.
        if (PublicAttribute.isStartFlagEnter)
        {

            if (controller.view.mRecyleContentTrans.anchoredPosition.x >= -4)
            {
                mStartFlag.transform.GetChild(0).gameObject.Show();
            }
        }
        else
        {
            if (mStartFlag.transform.GetChild(0).gameObject.activeSelf)
                mStartFlag.transform.GetChild(0).gameObject.Hide();
        }

    }

    /// <summary>
    /// 当鼠标进入开始标记后，自动左滚动
    /// </summary>
    public void StartMoveLeft()
    {
        if (!mCursor.activeSelf)
            return;

        if (PublicAttribute.isStartFlagEnter)
        {
            // Moves the scrollbar left by Time.deltaTime each frame, so a full traverse from 1 to
            // 0 takes about a second; at 60 frames per second each step is about 0.017. The result
            // is clamped at 0.
            mHorizontalScrollbar.value -= Time.deltaTime;
            mHorizontalScrollbar.value = mHorizontalScrollbar.value < 0 ? 0 : mHorizontalScrollbar.value;
        }
    }

    /// <summary>
    /// 当鼠标进入结束标记后，自动右滚动
    /// </summary>
    public void StartMoveRight()
    {
        if (!mCursor.activeSelf)
            return;

        if (PublicAttribute.isEndFlagEnter)
        {
            // Mirror of StartMoveLeft: moves right by Time.deltaTime each frame and clamps at 1.
            mHorizontalScrollbar.value += Time.deltaTime;
            mHorizontalScrollbar.value = mHorizontalScrollbar.value > 1 ? 1 : mHorizontalScrollbar.value;
        }
    }
    #endregion


    /// <summary>
    /// 关闭订阅
    /// </summary>
    public void CloseDisposable()
    {
        // Disposes the pending subscription only when one has been set.
        if (disposable != null)
        {
            disposable.Dispose();
        }
    }

    #region RightClickPanel


    /// <summary>
    /// ShowRightPanel
    /// </summary>
    public void ShowRightPanel(GameObject quickPictureGo, bool isSetQuickPictureItem = true, bool isShowPanel = true)
    {
        // Before switching targets, the previous clicked item's position marker is hidden so the
        // old target's marker does not stay on screen.
        if (isShowPanel && mClickQuickPictureItem)
        {
            mClickQuickPictureItem.transform.Find("Bar/Img_Position").gameObject.Hide();
        }
        // Passing false keeps the current target, so the panel can open without changing what a
        // paste applies to.
        if (isSetQuickPictureItem)
        {
            mClickQuickPictureItem = quickPictureGo.transform.parent.GetComponent<QuickPictureItem>();
        }

        if (isShowPanel)
        {
            mRightClickPanel.Show();
            // Setting isQuickBarHigh lets QuickAndmStartFlagImgState show the paste marker; the
            // next mouse down in InitStream clears it.
            PublicAttribute.isQuickBarHigh = true;
            Vector2 point;
            // The panel is placed at the mouse position in this object's local space, shifted 5
            // units to the right.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, null, out point))
            {
                mRightClickPanel.GetComponent<RectTransform>().anchoredPosition = point + new Vector2(5, 0);
            }

            return;
        }

    }


    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideRightPanel()
    {
        mRightClickPanel.Hide();
    }
    #endregion

    public QuickPictureItem GetPictureItem(long sigId)
    {
        // Scans the Content children in order for the item whose id matches and returns null when
        // none does. Each child must carry QuickPictureItem; otherwise GetId is called on null and
        // throws.
        QuickPictureItem quickItem = null;
        for (int i = 0; i < mContentTrans.childCount; i++)
        {
            QuickPictureItem item = (mContentTrans.GetChild(i).gameObject).GetComponent<QuickPictureItem>();
            if (sigId == item.GetId())
            {
                quickItem = item;
                break;
            }
        }
        return quickItem;
    }

    /// <summary>
    /// 快照界面操作
    /// </summary>
    #region Quick

    #region QuickPasteFunction

    #region 粘贴简易版--（插入paste）
    /// <summary>
    /// 交换--插入
    /// </summary>
    private void QuickPastePositionInsert()
    {
        // Moves the cut item with the same ToolUtils.InsertPosition call the drag insert uses. The
        // cut item takes the dragged role and the clicked item is the drop target.
        GameObject goDrag = null, goConfirm = null;
        if (nowCopyOrShearBean.gameObject)
        {
            goDrag = nowCopyOrShearBean.gameObject;
        }
        if (mClickQuickPictureItem.gameObject)
        {
            goConfirm = mClickQuickPictureItem.gameObject;
        }

        ToolUtils.InsertPosition(goDrag, goConfirm);
    }
    #endregion
    #region 粘贴到最上面（插入paste2）
    private void QuickPastePositionToTop()
    {
        // Front-paste counterpart of PositionToTop, moving the cut item instead of the dragged
        // one; goConfirm is null when Content is empty.
        GameObject goDrag = null;
        if (nowCopyOrShearBean.gameObject)
        {
            goDrag = nowCopyOrShearBean.gameObject;
        }
        GameObject goConfirm = null;
        if (mContentTrans.childCount != 0)
        {
            goConfirm = mContentTrans.GetChild(0).gameObject;
        }
        ToolUtils.InsertTopPostion(goDrag, goConfirm);
    }

    #endregion

    #region 粘贴复制情况  CP

    /// <summary>
    /// 粘贴 --》《粘贴复制
    /// </summary>
    /// <param name="copy">复制哪个item</param>
    /// <param name="pasteTo">粘贴到哪个item</param>
    private void CopyPasteToPos(QuickPictureItem copy, QuickPictureItem pasteTo)
    {
        // Both items must be present; the copy is placed right after pasteTo. Both records are
        // read before any file or database change.
        if (!copy || !pasteTo)
        {
            return;
        }

        string timeStr;
        DB_SigPictrureBean beanCopy = MVCS.Singleton<MVCS.ControllerManager>.Instance.mode.SelectSigPictureFromID(copy.GetId());
        DB_SigPictrureBean beanPasteTo = MVCS.Singleton<MVCS.ControllerManager>.Instance.mode.SelectSigPictureFromID(pasteTo.GetId());
        DB_SigPictrureBean bean = new DB_SigPictrureBean();
        // The timestamp names the new shot and filtered files. File.Copy is called without
        // overwrite, so an existing target file throws and the record is not inserted.
        timeStr = TimeStamp.GetTimeStame();

        // The extension follows the encryption setting, .tds when isShotAES is set and .jpg
        // otherwise, and the filtered file uses the same rule.
        if (PublicAttribute.isShotAES)
            File.Copy(Constant.CATCHPATH_CAPTURE + beanCopy.shot_path_3d, Constant.CATCHPATH_CAPTURE + timeStr + ".tds");
        else
        {
            File.Copy(Constant.CATCHPATH_CAPTURE + beanCopy.shot_path_3d, Constant.CATCHPATH_CAPTURE + timeStr + ".jpg");
        }

        // Every field is taken from the source except the creator, the times, the file names and
        // the weight.
        bean.create_time = timeStr;
        bean.create_user = Constant.USER_ID.ToString();
        bean.project_id = (int)beanCopy.project_id;
        bean.update_time = timeStr;
        bean.status = beanCopy.status;
        bean.dimension = beanCopy.dimension;
        bean.scene_ID = beanCopy.scene_ID;
        if (PublicAttribute.isShotAES)
            bean.shot_path_3d = timeStr + ".tds";
        else
            bean.shot_path_3d = timeStr + ".jpg";
        bean.dispatch = beanCopy.dispatch;
        bean.scene_path_3d = beanCopy.scene_path_3d;
        bean.movement = beanCopy.movement;
        bean.dialogue = beanCopy.dialogue;
        bean.time = beanCopy.time;
        // An empty filter path is carried over as it is, and no filtered file is copied.
        if (string.IsNullOrEmpty(beanCopy.filter_path_3d))
        {
            bean.filter_path_3d = beanCopy.filter_path_3d;
        }
        else
        {
            if (PublicAttribute.isShotAES)
            {
                File.Copy(Constant.CATCHPATH_CAPTURE + beanCopy.filter_path_3d, Constant.CATCHPATH_CAPTURE + timeStr + "_Filtered.tds");
                bean.filter_path_3d = timeStr + "_Filtered.tds";
            }
            else
            {
                File.Copy(Constant.CATCHPATH_CAPTURE + beanCopy.filter_path_3d, Constant.CATCHPATH_CAPTURE + timeStr + "_Filtered.jpg");
                bean.filter_path_3d = timeStr + "_Filtered.jpg";
            }
        }

        // The new record goes one place after the target. For example, a target weight of 2 gives
        // the copy weight 3, and in the callback every live record above 2 moves up by one, so the
        // old 3 becomes 4.
        bean.weight = beanPasteTo.weight + 1;
        bean.amplitude = beanCopy.amplitude;
        bean.mirrorText = beanCopy.mirrorText;
        bean.fiterParameter = beanCopy.fiterParameter;
        int beanwWeight = beanPasteTo.weight;

        //item id    item weight
        controller.mode.GetPictrureBean((int)Constant.CURRENT_PROJECTID, (dblist) =>
        {
            // SceneSave and Delete records keep their weights. The insert runs after this loop, so
            // the new record is not shifted along with the others.
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    continue;
                if (dblist[i].weight > beanwWeight)
                {
                    int weightNew = dblist[i].weight + 1;//加上1
                    controller.mode.UpdateSigPictureWeight(dblist[i].id, weightNew);
                }
            }
            //paste前的item数据
            controller.mode.InsertToSigPicture(bean);
            // The UI item is built from the new shot file at 248 by 140, placed at pasteTo's
            // sibling index plus one, and scrolled into view.
            Sprite sp = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248, 140));
            QuickPictureItem item = controller.view.projectPanel.CreateQuickPicture(sp, bean);

            int thisSibInd = pasteTo.GetSubIndex() + 1;
            item.SetSubIndex(thisSibInd);
            controller.view.projectPanel.ScrollToValue(item);
        });

    }

    /// <summary>
    /// item复制相关代码
    /// </summary>
    /// <param name="copy">要复制的item</param>
    private void CopyPastrToTopPos(QuickPictureItem copy, QuickPictureItem pasteToTop)
    {
        // Same copy as CopyPasteToPos but placed at the front. pasteToTop is the first Content
        // item, and a null one (an empty strip) makes the method return.
        if (!copy || !pasteToTop)
        {
            return;
        }
        string timeStr;
        DB_SigPictrureBean beanCopy = MVCS.Singleton<MVCS.ControllerManager>.Instance.mode.SelectSigPictureFromID(copy.GetId());
        DB_SigPictrureBean beanPasteTo = MVCS.Singleton<MVCS.ControllerManager>.Instance.mode.SelectSigPictureFromID(pasteToTop.GetId());
        DB_SigPictrureBean bean = new DB_SigPictrureBean();
        timeStr = TimeStamp.GetTimeStame();
        string ext = PublicAttribute.isShotAES ? ".tds" : ".jpg";
        File.Copy(Constant.CATCHPATH_CAPTURE + beanCopy.shot_path_3d, Constant.CATCHPATH_CAPTURE + timeStr + ext);

        bean.create_time = timeStr;
        bean.create_user = Constant.USER_ID.ToString();
        bean.project_id = (int)beanCopy.project_id;
        bean.update_time = timeStr;
        bean.status = beanCopy.status;
        bean.dimension = beanCopy.dimension;
        bean.scene_ID = beanCopy.scene_ID;
        bean.shot_path_3d = timeStr + ext;
        bean.dispatch = beanCopy.dispatch;
        bean.scene_path_3d = beanCopy.scene_path_3d;
        bean.movement = beanCopy.movement;
        bean.dialogue = beanCopy.dialogue;
        bean.time = beanCopy.time;
        if (string.IsNullOrEmpty(beanCopy.filter_path_3d))
        {
            bean.filter_path_3d = beanCopy.filter_path_3d;
        }
        else
        {
            File.Copy(Constant.CATCHPATH_CAPTURE + beanCopy.filter_path_3d, Constant.CATCHPATH_CAPTURE + timeStr + "_Filtered" + ext);
            bean.filter_path_3d = timeStr + "_Filtered" + ext;
        }
        // The copy takes the first item's weight, and every live record with that weight or more
        // moves up by one. For example, a first weight of 1 gives the copy 1, and the old 1, 2 and
        // 3 become 2, 3 and 4.
        bean.weight = beanPasteTo.weight;
        bean.amplitude = beanCopy.amplitude;
        bean.mirrorText = beanCopy.mirrorText;
        bean.fiterParameter = beanCopy.fiterParameter;
        int beanwWeight = beanPasteTo.weight;
        //item id    item weight
        controller.mode.GetPictrureBean((int)Constant.CURRENT_PROJECTID, (dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    continue;
                if (dblist[i].weight >= beanwWeight)
                {
                    int weightNew = dblist[i].weight + 1;//加上1
                    controller.mode.UpdateSigPictureWeight(dblist[i].id, weightNew);
                }
            }
            //paste前的item数据//复制最上面一条
            controller.mode.InsertToSigPicture(bean);
            Sprite sp = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248, 140));
            QuickPictureItem item = controller.view.projectPanel.CreateQuickPicture(sp, bean);
            // The copy is given the first item's sibling index rather than that index plus one.
            int thisSibInd = pasteToTop.GetSubIndex();
            item.SetSubIndex(thisSibInd);
            controller.view.projectPanel.ScrollToValue(item);
        });
    }


    #endregion

    #endregion

    #region 右键复制剪切

    public void Copy()
    {
        // The mode is reset to None first, so a refused copy leaves no pending paste mode. A
        // nowCopyOrShearBean from an earlier call is kept.
        QuickPictureCopyOrShear = EnumController.QuickPictureCopyOrShear.None;
        Debug.Log("能否复制" + PublicAttribute.NotCopyOrShearQuick);
        if (!mClickQuickPictureItem || PublicAttribute.NotCopyOrShearQuick)
        {
            return;
        }
        QuickPictureCopyOrShear = EnumController.QuickPictureCopyOrShear.Copy;
        // Only the item reference is stored. Paste reads the record and files when it runs, so
        // edits made in between are included.
        nowCopyOrShearBean = mClickQuickPictureItem;
        Debug.Log("copy了");
    }

    /// <summary>
    /// Cut only records the source; the item moves when Paste runs, and the move writes the
    /// strip's new order as the weights.
    /// </summary>
    public void Shear()
    {
        // As in Copy, a refused cut leaves the mode at None.
        QuickPictureCopyOrShear = EnumController.QuickPictureCopyOrShear.None;
        if (!mClickQuickPictureItem || PublicAttribute.NotCopyOrShearQuick)
        {
            return;
        }

        QuickPictureCopyOrShear = EnumController.QuickPictureCopyOrShear.Shear;
        nowCopyOrShearBean = mClickQuickPictureItem;
        Debug.Log("剪切了");

    }
    /// <summary>
    /// 快照ctrl+c
    /// </summary>
    void QuickCtrl()
    {

        // Needs left Control held with C, X or V, and IsCanPaste must allow it. The else-if chain
        // handles at most one shortcut per frame.
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.C) && PublicAttribute.IsCanPaste)
        {
            Copy();
        }
        else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.X) && PublicAttribute.IsCanPaste)
        {
            Shear();
        }
        else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.V) && PublicAttribute.IsCanPaste)
        {
            //将复制的快照放在后一条
            Paste();
        }
    }
    #endregion

    #region 右键粘贴
    /// <summary>
    /// Pastes after the clicked item, or at the front when the start flag is the target. Copy
    /// creates a new record and files, while cut moves the existing item and renumbers the weights.
    /// Without both a clicked item and a source, it does nothing.
    /// </summary>
    public void Paste()
    {
        // Needs both a target and a source. The mode chooses copy or move, and
        // isPasteQuickToStartFlag chooses after the target or at the front; a mode of None matches
        // no branch and nothing happens. The source and mode stay set afterwards, so pasting again
        // repeats the operation.
        if (!mClickQuickPictureItem || !nowCopyOrShearBean)
        {
            return;
        }
        //不是最上面
        if (QuickPictureCopyOrShear == EnumController.QuickPictureCopyOrShear.Copy && !PublicAttribute.isPasteQuickToStartFlag)
        {
            CopyPasteToPos(nowCopyOrShearBean, mClickQuickPictureItem);
        }
        else if (QuickPictureCopyOrShear == EnumController.QuickPictureCopyOrShear.Shear && !PublicAttribute.isPasteQuickToStartFlag)
        {
            QuickPastePositionInsert();
        }
        else if (QuickPictureCopyOrShear == EnumController.QuickPictureCopyOrShear.Copy && PublicAttribute.isPasteQuickToStartFlag)
        {
            QuickPictureItem quickPictureItem = null;
            // For the front copy, the first Content item supplies the weight and position. An
            // empty strip gives null, and CopyPastrToTopPos then returns.
            if (mContentTrans.childCount != 0)
            {
                quickPictureItem = mContentTrans.GetChild(0).GetComponent<QuickPictureItem>();
            }
            CopyPastrToTopPos(nowCopyOrShearBean, quickPictureItem);
        }
        else if (QuickPictureCopyOrShear == EnumController.QuickPictureCopyOrShear.Shear && PublicAttribute.isPasteQuickToStartFlag)
        {
            QuickPastePositionToTop();
        }
    }
    #endregion

    #region 快照删除
    /// <summary>
    /// 减少快照张数
    /// </summary>
    /// <param name="quickPictureItem"></param>
    public void swDecreaseNum(QuickPictureItem quickPictureItem)
    {
        // Deletes one item: removes its Img_Icon from the multi-selection and lowers by one the
        // weight of every live record above it. It then marks the record Delete and destroys the
        // object inside the callback. For example, deleting weight 2 out of 1 to 4 leaves live
        // weights 1, 2 and 3.
        if (!quickPictureItem)
        {
            return;
        }
        if (mSelectList.Contains(quickPictureItem.transform.Find("Img_Icon").gameObject))
        {
            mSelectList.Remove(quickPictureItem.transform.Find("Img_Icon").gameObject);
        }
        long id = quickPictureItem.GetId();
        DB_SigPictrureBean bean = MVCS.Singleton<MVCS.ControllerManager>.Instance.mode.SelectSigPictureFromID(id);
        // The weight is read before the callback, so the shift compares against the deleted item's
        // stored position.
        int DelectItemWeight = bean.weight;
        //item id    item weight
        controller.mode.GetPictrureBean((int)Constant.CURRENT_PROJECTID, (dblist) =>
        {

            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    continue;
                if (dblist[i].weight > DelectItemWeight)
                {
                    int weightNew = dblist[i].weight - 1;//减去1
                    controller.mode.UpdateSigPictureWeight(dblist[i].id, weightNew);
                }
            }
            controller.mode.UpdateSigPictureStatus(id, (int)EnumController.StoryStatus.Delete);
            // The object is destroyed after the database updates, inside the same callback.
            Object.Destroy(quickPictureItem.gameObject);

        });


    }
    #endregion

    #endregion
}
