/*
 * Drives one shot card in the shot list. The component sits on the card's picture, and its parent,
 * mStoryItem, is the card, whose name is the database id of its picture record. A single click
 * saves the previously selected card's edits, then loads this card into the shared edit fields and
 * the centre editor. A double click returns to the 3D page. Update keeps the number label in step
 * with reordering, closes the amplitude panel on stray clicks, and sets which cards accept
 * front-insert hovers.
 */
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShootStoryItem : MonoBehaviour
{
    private Transform mStoryItem;
    private Button mAmplitudeBtn;
    private Text mAmplitudeContentText;
    private GameObject mAmplitudePanel;

    private Button mGetAmplitudeBtn;
    private Button mDownAmplitudeBtn;
    private Button mNullAmplitudeBtn;

    //是否改变镜号
    private bool isMirrorChange;
    private ControllerManager controller;
    private int mChildIndex;

    private InputField mTextPrivateNum;

    private Image mInsertFrontPos;
    /// <summary>
    /// Looks the MirrorNumber field up again whenever the cached reference is missing or destroyed;
    /// Unity's bool check treats both cases as false.
    /// </summary>
    private InputField mTextNum
    {
        get
        {
            if (!mTextPrivateNum)
            {
                mTextPrivateNum = mStoryItem.Find("MirrorNumber").GetComponent<InputField>();
            }
            return mTextPrivateNum;
        }
    }
    void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;
    }
	void Start ()
	{
	    mStoryItem = transform.parent;
	    // The sibling index is stored as a baseline; Update compares against it to notice the card
	    // being moved.
	    mChildIndex = mStoryItem.GetSiblingIndex();

	    mInsertFrontPos = mStoryItem.Find("InserFrontPos").GetComponent<Image>();
	    // The front-insert area starts out ignoring the pointer, and SetRayHit decides its state
	    // each frame.
	    mInsertFrontPos.raycastTarget = false;

        mAmplitudeBtn = mStoryItem.Find("Amplitude/AmplitudeChoose").GetComponent<Button>();
	    mAmplitudeContentText = mStoryItem.Find("Amplitude/AmplitudeContent").GetComponent<Text>();
	    mAmplitudePanel = mStoryItem.Find("AmplitudePanel").gameObject;

	    mGetAmplitudeBtn = mStoryItem.Find("AmplitudePanel/GetAmplitude").GetComponent<Button>();
	    mDownAmplitudeBtn = mStoryItem.Find("AmplitudePanel/DownAmplitude").GetComponent<Button>();
	    mNullAmplitudeBtn = mStoryItem.Find("AmplitudePanel/NullAmplitude").GetComponent<Button>();
        mTextPrivateNum = mStoryItem.Find("MirrorNumber").GetComponent<InputField>();

	    mAmplitudeBtn.onClick.AddListener(() => { AmplitudePanelShow(); });
	    // The amplitude buttons pass fixed labels, and the third passes an empty string, which
	    // clears the label.
	    mGetAmplitudeBtn.onClick.AddListener(() => { AmplitudeCtrl("起幅"); });
	    mDownAmplitudeBtn.onClick.AddListener(() => { AmplitudeCtrl("落幅"); });
	    mNullAmplitudeBtn.onClick.AddListener(() => { AmplitudeCtrl(string.Empty); });


	    // Requires a DoubleClikeButton on this object; its single-click and double-click events
	    // drive selection and the return to 3D.
	    DoubleClikeButton myDoubleButton = GetComponent<DoubleClikeButton>();
	    myDoubleButton.OnSigleClick.AddListener(() =>
	    {
	        Debug.Log("SingleClick");
            SigClick();

	    });
	    myDoubleButton.OnDoubleClick.AddListener(() =>
	    {
	        DoubleWaitToReture3D();
	    });

    }
    //起落幅控制
    private void AmplitudeCtrl(string amplitude)
    {
        // Hides the panel, then writes the choice to the record, to the card label, and to the
        // database through UpdateSigPictureAmplitude. The card name must parse as a long, or
        // long.Parse throws.
        mAmplitudePanel.Hide();
        long id = long.Parse(mStoryItem.name);
        DB_SigPictrureBean shootBean = controller.mode.SelectSigPictureFromID(id);
        shootBean.amplitude = amplitude;
        mAmplitudeContentText.text = amplitude;
        controller.mode.UpdateSigPictureAmplitude(id, shootBean.amplitude);
    }

    private void AmplitudePanelShow()
    {
        mAmplitudePanel.Show();
    }
    void Update ()
    {

        #region 监听父物体下标
        // When the card's position changes, the label is refreshed from the record. The new index
        // is stored afterwards, so the refresh runs once per move.
        if (mChildIndex != mStoryItem.GetSiblingIndex())
        {
            UpdateChildIndex();
            mChildIndex = mStoryItem.GetSiblingIndex();
        }
        #endregion
        // Recomputed every frame, so the insert area follows the current mShootType and the card's
        // stored index.
        SetRayHit();

        #region 按下无效内容
        // On left-button release, this card's amplitude panel closes unless the selected UI object
        // is named AmplitudeChoose. The panel also closes when nothing is selected.
        if (Input.GetMouseButtonUp(0))
        {
            GameObject selsctObj = EventSystem.current.currentSelectedGameObject;
            if (selsctObj)
            {
                if (selsctObj.name != "AmplitudeChoose" && mAmplitudePanel.activeSelf)
                {
                    mAmplitudePanel.Hide();
                }
            }
            else
            {
                if (mAmplitudePanel.activeSelf)
                {
                    mAmplitudePanel.Hide();
                }
            }
        }
        #endregion
    }

    private void SigClick()
    {
        // The clicked object comes from the EventSystem's current selection. It can be null; the
        // earlier card is still saved, but the stored selection is not replaced.
        GameObject selectObj = EventSystem.current.currentSelectedGameObject;
        if (controller.view.storyBoardPanel.mShootSelectItemGo)
        {
            //取消上一个选择的对象
            controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("ClickState").gameObject.Hide();
            // Saving is skipped when the same card is clicked again. The earlier card's data must
            // be written here, before the shared fields are overwritten below with this card's
            // data.
            if (controller.view.storyBoardPanel.mShootSelectItemGo != selectObj)
            {
                //根据上个选中的对象，保存属性
                long upSelectObjId = long.Parse(controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.name);
                //更新动和对白等视图数据

                DB_SigPictrureBean upSelectObjBean = controller.mode.SelectSigPictureFromID(upSelectObjId);
                // The shared edit fields still hold the earlier card's action, dialogue and time
                // at this point.
                upSelectObjBean.movement = controller.view.storyBoardPanel.mShootActionInput.text;
                upSelectObjBean.dialogue = controller.view.storyBoardPanel.mShootDialogue.text;
                upSelectObjBean.time = controller.view.storyBoardPanel.mShootTime.text;


                // A custom number is saved only when it differs from the automatic one (the
                // sibling index plus one); an emptied one goes back to automatic.
                string mirror = controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("MirrorNumber").GetComponent<InputField>().text;
                // For example, the third card (index 2) stores null when its text is "3" and
                // stores "3A" when its text is "3A".
                upSelectObjBean.mirrorText = mirror.Trim().Length == 0 || mirror == (controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.GetSiblingIndex() + 1).ToString() ? null : mirror;

                // The previous item's own marks.
                string pathStr2d = controller.controllerCommon.SaveStoryAltasData(controller.view.storyBoardPanel.mShootSelectItemGo.transform);
                upSelectObjBean.draw_path_2d = pathStr2d;
                // A single UpdateSigPicture call stores every field set above.
                controller.mode.UpdateSigPicture(upSelectObjBean);
            }
        }

        //添加当前选择的对象
        if (selectObj)
        {
            controller.view.storyBoardPanel.mShootSelectItemGo = selectObj;
            // The delete target follows the new selection.
            controller.view.storyBoardPanel.mShootDelectItemGo = controller.view.storyBoardPanel.mShootSelectItemGo;
        }
        mStoryItem.Find("ClickState").gameObject.Show();

        //读取相应的数据到UI视图
        DB_SigPictrureBean selectBean = controller.mode.SelectSigPictureFromID(long.Parse(mStoryItem.name));
        // Without a custom number the label is weight + 1, so a record with weight 4 shows "5".
        if (!string.IsNullOrEmpty(selectBean.mirrorText))
        {
            controller.view.storyBoardPanel.mShootMirrorText.text = selectBean.mirrorText;
        }
        else
        {
            controller.view.storyBoardPanel.mShootMirrorText.text = (selectBean.weight + 1).ToString();
        }
        controller.view.storyBoardPanel.mShootActionInput.text = selectBean.movement;
        controller.view.storyBoardPanel.mShootDialogue.text = selectBean.dialogue;
        controller.view.storyBoardPanel.mShootTime.text = selectBean.time;

        if (!string.IsNullOrEmpty(selectBean.mirrorText))
        {
            mStoryItem.Find("MirrorNumber").GetComponent<InputField>().text = selectBean.mirrorText;
        }
        else
        {
            mStoryItem.Find("MirrorNumber").GetComponent<InputField>().text = (selectBean.weight + 1).ToString();
        }


        //保存单击选中对象给中间窗口显示
        if (transform.GetComponent<Image>().sprite != null)
        {
            // The centre editor changes only when this picture has a sprite. It is named by the
            // card's sibling index and given the same sprite.
            controller.view.mStoryEdior.name = mStoryItem.GetSiblingIndex().ToString();
            controller.view.mStoryEdior.GetComponent<Image>().sprite = transform.GetComponent<Image>().sprite;
            //清除上个
            if (controller.view.mStoryEdior.transform.GetChild(0).childCount != 0)
            {

                // Every mark under the editor's first child is hidden, so marks from the previous
                // card do not remain visible.
                foreach (Transform ele in controller.view.mStoryEdior.transform.GetChild(0))
                {
                    ele.gameObject.SetActive(false);
                }

            }
            //显示新
            if (transform.childCount != 0)
            {
                foreach (Transform item in transform)
                {
                    // element.EleEdiotrMark pairs an editor-side mark (key) with an object on the
                    // picture (value). For each child of this picture the whole map is scanned,
                    // and the matching editor mark is shown.
                    foreach (KeyValuePair<GameObject, GameObject> item2 in element.EleEdiotrMark)
                    {
                        if (item2.Value.Equals(item.gameObject))
                        {
                            GameObject tran_Body = item2.Key;
                            tran_Body.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the right-click menu first. A card without a 3D scene path stops here without saving;
    /// otherwise the storyboard is saved, the project tree is shown, and the 3D page opens for this
    /// id.
    /// </summary>
    private void DoubleWaitToReture3D()
    {
        string storyId = transform.parent.name;
        if (StoryBoardPanel.mrightShootClickPanel.activeInHierarchy == true)
        {
            StoryBoardPanel.mrightShootClickPanel.Hide();
        }
        DB_SigPictrureBean selectObjBean = controller.mode.SelectSigPictureFromID(long.Parse(storyId));
        string path = selectObjBean.scene_path_3d;
        //判断是否有3D场景图
        if (string.IsNullOrEmpty(path))
        {
            //无3D场景图
            return;
        }
        // Saving comes before Return3DPage, so the switch starts from stored data.
        controller.storyBoardCommon.SaveStoryBoardData();
        controller.view.projectPanel.SetDendrogram(true);
        controller.controllerCommon.Return3DPage(storyId);
    }
    public void SetNum(string num)
    {
        mTextNum.text = num.ToString();
    }
    /// <summary>
    /// Called from Update after a move; the label text comes from the record, not from the new
    /// position.
    /// </summary>
    private void UpdateChildIndex()
    {
        SetNum(GetSubIndex());
    }

    /// <summary>
    /// Returns the custom number if one is stored, otherwise weight + 1. The stored weight, not the
    /// sibling index, decides the automatic number.
    /// </summary>
    private string GetSubIndex()
    {
        long selectId = long.Parse(mStoryItem.name);
        DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(selectId);
        string numLabel;
        if (!string.IsNullOrEmpty(bean.mirrorText))
        {
            numLabel = bean.mirrorText;
        }
        else
        {
            numLabel = (bean.weight + 1).ToString();
        }
        return numLabel;
    }

    /// <summary>
    /// Enables the front-insert area only for cards whose stored index is a multiple of 3, 4 or 5
    /// in the ThreeTwo, FourThree and FiveFour layouts. For example, in FourThree index 8 gives 8 %
    /// 4 = 0 and is enabled, while index 9 is not. Other mShootType values leave the setting
    /// unchanged, and an Image with raycastTarget false receives no pointer events.
    /// </summary>
    private void SetRayHit()
    {
        if (PublicAttribute.mShootType == EnumController.mShootType.ThreeTwo)
        {
            if ((mChildIndex % 3 == 0))
            {
                mInsertFrontPos.raycastTarget = true;
            }
            else
            {
                mInsertFrontPos.raycastTarget = false;
            }
        }
        else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
        {
            if ((mChildIndex % 4 == 0))
            {
                mInsertFrontPos.raycastTarget = true;
            }
            else
            {
                mInsertFrontPos.raycastTarget = false;
            }
        }
        else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
        {
            if ((mChildIndex % 5 == 0))
            {
                mInsertFrontPos.raycastTarget = true;
            }
            else
            {
                mInsertFrontPos.raycastTarget = false;
            }
        }
    }
}
