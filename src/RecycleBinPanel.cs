/*
 * Recycle bin for the deleted quick pictures of the current project. On enable it clears the
 * selection, destroys the old items and builds one item per record returned by the mode manager.
 * It also switches the page type to 2D, and restores the earlier type on disable. Clicking an item
 * restores that picture, and shift-clicking adds it to or removes it from a multi-selection.
 * ShowRightClickPanel opens a delete menu at the mouse. Deleting goes through
 * RecyclePictureItem.DeleteData: on the whole selection if there is one, otherwise on the
 * right-clicked item. Clear-all deletes every visible item.
 */
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.UI;

public class RecycleBinPanel : UIPanel
{
    private GameObject mPrivateRecycleViewItem;


    private GameObject mQuickPicList;
    private GameObject mCancelGo;
    private Transform mPrivateContentRect;

    private Button btn_Close;
    private Button btn_ClearAll;

    private RecyclePictureItem mClickRecyclePictureItem;

    private ModeManager mode;
    /// <summary>
    /// The prefab is loaded on first use and then reused.
    /// </summary>
    private GameObject mRecycleViewItem
    {
        get
        {
            if (!mPrivateRecycleViewItem)
            {
                mPrivateRecycleViewItem = Resources.Load<GameObject>("Prefabs/Img_RecycleViewItem");
            }
            return mPrivateRecycleViewItem;
        }
    }

    /// <summary>
    /// The content transform is found on first use, so OnEnable can use it without relying on
    /// InitViews.
    /// </summary>
    private Transform mContentRect
    {
        get
        {
            if (!mPrivateContentRect)
            {
                mPrivateContentRect = transform.Find("Scroll View/Viewport/Content");
            }
            return mPrivateContentRect;
        }
    }

    private void Awake()
    {
        // The mode manager is taken in Awake so that LoadRecycleBin in OnEnable can query it.
        mode = Singleton<ControllerManager>.Instance.mode;
    }
    protected override void Start()
    {
        base.Start();
        // The delete-menu fields are set here; Update and ShowRightClickPanel rely on them.
        mBtnDelete = transform.Find("RightClickPanel/Btn_Delete").GetComponent<Button>();
        mBtnDeletePanel = mBtnDelete.transform.parent.gameObject;
        mRectTrans = mBtnDeletePanel.transform as RectTransform;
        mBtnDelete.onClick.AddListener(() =>
        {
            OnDeleteClick();
        });
    }

    private void OnEnable()
    {
        // ResetList runs before ClearList because it clears the flags on the listed items, which
        // an empty list would leave set.
        ResetList();
        ClearList();
        DestoryItem();
        LoadRecycleBin();
        // The current page type is saved before switching, so OnDisable can restore it. The
        // default is ThreeD.
        pageBefore = PublicAttribute.mPageType;
        PublicAttribute.mPageType = EnumController.PageType.TwoD;
    }
    private EnumController.PageType pageBefore = EnumController.PageType.ThreeD;
    private Button mBtnDelete;
    private GameObject mBtnDeletePanel;
    private RectTransform mRectTrans;
    private void OnDisable()
    {
        ResetList();
        ClearList();
        // The page type returns to the page the bin was opened from, when a mode manager was found
        // in Awake.
        if (mode)
        {
            PublicAttribute.mPageType = pageBefore;
        }
    }



    public void ShowRightClickPanel(RecyclePictureItem recyclePictureItem)
    {
        // The item is kept so DeleteData can act on it when nothing is selected.
        mClickRecyclePictureItem = recyclePictureItem;
        mBtnDeletePanel.gameObject.Show();
        ShowCancelGo();
        SetPosition();
    }


    private void SetPosition()
    {
        Vector2 localPos;
        // A null camera is the screen-space overlay case. The mouse point is converted into this
        // panel's local space and used as the menu's anchored position.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, null, out localPos))
        {
            mRectTrans.anchoredPosition = localPos;
        }
    }

    public void OnDeleteClick()
    {
        DeleteData();
        mBtnDeletePanel.Hide();
    }

    protected override void InitViews()
    {
        mQuickPicList = transform.Find("Scroll View").gameObject;

        btn_Close = transform.Find("Btn_Close").GetComponent<Button>();
        btn_ClearAll = transform.Find("Btn_ClearAll").GetComponent<Button>();
        mCancelGo = transform.Find("Cancel").gameObject;
    }

    protected override void InitListener()
    {
        btn_Close.onClick.AddListener(() =>
        {
            Singleton<ControllerManager>.Instance.view.HideUIPanel(EnumController.UIPanelType.RecycleBinPanel);
        });

        btn_ClearAll.onClick.AddListener(OnClearAllClick);

    }

    public void LoadRecycleBin()
    {
        mode.SelectDelectQuickPictureData(Constant.CURRENT_PROJECTID, (dblist) =>
        {
            dblist.ForEach(bean =>
            {
                GameObject itemGo = GameObject.Instantiate(mRecycleViewItem);
                itemGo.transform.SetParent(mContentRect, false);
                itemGo.GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 137, 77));
                // The name has the form project_scene_id, for example "3_1_42"; Delete takes the
                // third part as the picture id.
                itemGo.name = bean.project_id + "_" + bean.scene_ID + "_" + bean.id;

                //恢复
                itemGo.transform.Find("Btn_QuickPic").GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnReductionClick(itemGo, bean);
                });

                // The component is added when the prefab lacks it, then given its record and this
                // panel.
                RecyclePictureItem recyclePictureItem = itemGo.GetComponent<RecyclePictureItem>();
                if (!recyclePictureItem)
                {
                    recyclePictureItem = itemGo.AddComponent<RecyclePictureItem>();
                }
                recyclePictureItem.InitData(bean, this);
            });
        });
    }

    private void OnReductionClick(GameObject itemGo, DB_SigPictrureBean bean)
    {
        // The item is hidden, not destroyed, so clear-all skips restored items.
        itemGo.Hide();
        Singleton<ControllerManager>.Instance.controllerCommon.OnReductionQuickPic(itemGo, bean);
    }

    private void DestoryItem()
    {
        foreach (Transform child in mContentRect)
        {
            Destroy(child.gameObject);
        }
    }

    private void OnClearAllClick()
    {
        Debug.Log("清空回收站中");
        foreach (Transform itemTrans in mContentRect)
        {
            // Only active items are deleted, so pictures that were restored and hidden are left
            // alone.
            if (itemTrans.gameObject.activeSelf)
            {
                itemTrans.GetComponent<RecyclePictureItem>().DeleteData();
            }
        }


    }
    public void DeleteData()
    {
        // A non-empty selection takes priority over the right-clicked item, and the right-clicked
        // item is forgotten after use.
        if (mSelectList == null || mSelectList.Count <= 0)
        {
            if (mClickRecyclePictureItem)
            {
                mClickRecyclePictureItem.DeleteData();
                mClickRecyclePictureItem = null;
            }
        }
        else
        {
            mSelectList.ForEach(itemGo =>
            {
                itemGo.GetComponent<RecyclePictureItem>().DeleteData();
            });
            ClearList();
        }
    }


    private void Delete(GameObject needDeleteGo)
    {
        // For example, "3_1_42" split on '_' gives the picture id 42.
        long pictureId = long.Parse(needDeleteGo.name.Split('_')[2]);
    }

    private void Select(GameObject selectGo)
    {
        // Only objects with a RecyclePictureFlag can join the selection; the flag is 1 when
        // selected and 0 when not.
        if (selectGo.GetComponent<RecyclePictureFlag>() != null)
        {
            selectGo.GetComponent<RecyclePictureFlag>().SetFlag(1);
            mSelectList.Add(selectGo);
        }
    }
    private void UnSelect(GameObject unSelectGo)
    {
        if (unSelectGo.GetComponent<RecyclePictureFlag>() != null)
        {
            unSelectGo.GetComponent<RecyclePictureFlag>().SetFlag(0);
            mSelectList.Remove(unSelectGo);
        }
    }

    private List<GameObject> mSelectList = new List<GameObject>();


    /// <summary>
    /// Toggles the item: a selected item is removed and an unselected one is added.
    /// </summary>
    public void StateChange(GameObject itemGO)
    {
        if (itemGO != null)
        {
            if (mSelectList.Contains(itemGO))
            {
                UnSelect(itemGO);
            }
            else
            {
                Select(itemGO);
            }
        }
    }

    private void ClearList()
    {
        mSelectList.Clear();
    }

    private void Update()
    {
        // Holding Shift while pressing the left button toggles whichever object the EventSystem
        // has selected. GetMouseButtonDown is true only on the frame the button is pressed.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetMouseButtonDown(0))

        {
            GameObject currentGo = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            if (currentGo)
            {
                if (currentGo.GetComponent<RecyclePictureFlag>())
                {
                    ShowCancelGo();
                    StateChange(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
                }
            }
        }
        // Any left-button release closes the delete menu if it is open.
        if (Input.GetMouseButtonUp(0))
        {
            if (mBtnDeletePanel.gameObject.activeSelf)
            {
                mBtnDeletePanel.Hide();
            }
        }
    }

    private void InitStream()
    {

    }

    public void ShowCancelGo()
    {
        mCancelGo.Show();
    }

    public void OnCancelClick()
    {
        mBtnDeletePanel.Hide();
        ResetList();
        ClearList();
    }

    private void ResetList()
    {
        // Only the flags are reset here; callers follow with ClearList to empty the list.
        mSelectList.ForEach(item =>
        {
            item.GetComponent<RecyclePictureFlag>().SetFlag(0);
        });
    }
}
