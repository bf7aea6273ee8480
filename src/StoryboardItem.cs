/*
 * Drives one storyboard list item. SetData fills its number label, picture and text fields from a
 * DB_StoryboardBean and orders it by weight, and the setters save sig_Id and status changes
 * through GameManager.UpdateStoryboard. Start waits frame by frame for a bean, then starts a
 * per-frame watch that relabels the item when its sibling index changes, keeping numbers current
 * after reordering. Methods that read mStoryboardBean need SetStoryboardBean or SetData called
 * first; both subscriptions are disposed in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Manager;

public class StoryboardItem : MonoBehaviour
{
    private DB_StoryboardBean mStoryboardBean;            // 故事版实体类
    /// <summary>
    /// Starts at -1, which never equals a real sibling index, so the first watched frame always
    /// relabels the item.
    /// </summary>
    private int childIndex = -1;                          // 当前子物体对应的位置
    public Int64 sigId;
    /// <summary>
    /// Filled by GameManager.SelectStoryboardLeftJoin; element 0 is read as the picture path.
    /// </summary>
    string[] msgArray = new string[2];

    private Text mTxtPrivateNum;
    private InputField mPrivateContentField;
    private InputField mPrivateDialogueField;
    private InputField mPrivateTimeFiled;
    private Image mPrivateImg;

    private IDisposable openStream;
    private IDisposable updateStream;

    /// <summary>
    /// Like the lookups below, finds its child by path on first use and caches it, searching again
    /// once it is destroyed.
    /// </summary>
    private Text mTxtNum
    {
        get
        {
            if (!mTxtPrivateNum)
            {
                mTxtPrivateNum = transform.Find("MirrorNumber/MirrorText").GetComponent<Text>();
            }

            return mTxtPrivateNum;
        }
    }

    private Image mImg
    {
        get
        {
            if (!mPrivateImg)
            {
                mPrivateImg = transform.Find("MirrorNumber/GameObject/Picture").GetComponent<Image>();
            }

            return mPrivateImg;
        }
    }

    private InputField mContentField
    {
        get
        {
            if (!mPrivateContentField)
            {
                mPrivateContentField = transform.Find("MirrorNumber/Content").GetComponent<InputField>();
            }

            return mPrivateContentField;
        }
    }

    private InputField mDialogueField
    {
        get
        {
            if (!mPrivateDialogueField)
            {
                mPrivateDialogueField = transform.Find("MirrorNumber/Dialogue").GetComponent<InputField>();
            }

            return mPrivateDialogueField;
        }
    }

    private InputField mTimeField
    {
        get
        {
            if (!mPrivateTimeFiled)
            {
                mPrivateTimeFiled = transform.Find("MirrorNumber/Time").GetComponent<InputField>();
            }

            return mPrivateTimeFiled;
        }
    }

    void Start()
    {
        // First completes the stream on the first frame that has a bean, so InitStream runs once;
        // AddTo also ties the subscription to this object's lifetime.
        openStream = Observable.EveryUpdate()
            .Where(_ => mStoryboardBean != null)
            .First()
            .Select(_ => "OpenStream")
            .Subscribe(_ => InitStream())
            .AddTo(this);
    }

    /// <summary>
    /// 设置主要界面物品数据
    /// </summary>
    public void SetData(Sprite sprite)
    {
        mImg.sprite = sprite;
        mTxtNum.text = (transform.GetSiblingIndex() + 1).ToString();
    }

    /// <summary>
    /// 必须进行初始化操作
    /// </summary>
    /// <param name="storyboardBean"></param>
    public void SetStoryboardBean(DB_StoryboardBean storyboardBean)
    {
        mStoryboardBean = storyboardBean;
        // Copies sig_Id at this moment; SetSigId later changes the bean but not this field.
        sigId = mStoryboardBean.sig_Id;
    }

    /// <summary>
    /// 设置起始标记文本框里面的所以数据
    /// </summary>
    /// <param name="storyboardBean"></param>
    public void SetData(DB_StoryboardBean storyboardBean)
    {
        SetStoryboardBean(storyboardBean);

        if (storyboardBean != null)
        {
            mContentField.text = storyboardBean.content;
            mDialogueField.text = storyboardBean.dialogue;
            mTimeField.text = storyboardBean.time;
        }

        if (StoryPageControl.GetTransformByTag(transform, "SpriteObj"))
        {
        }

        //存在单幅image分镜头里面设置animationbean
        if (storyboardBean.sig_Id > 0)
        {
            // A positive sig_Id means a linked picture: its path comes back in msgArray[0], and
            // the image at that path becomes the sprite.
            GameManager.Instance.SelectStoryboardLeftJoin(storyboardBean, msgArray);
            mImg.sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(msgArray[0],138,77));
        }

        // The position is set from weight first and the label is read back from the resulting
        // index, so a clamped index still gets a matching number.
        transform.SetSiblingIndex(storyboardBean.weight);
        mTxtNum.text = (transform.GetSiblingIndex() + 1).ToString();

        gameObject.name = storyboardBean.ID.ToString();
    }

    public void SetPictureName(string pictureName)
    {
        mImg.gameObject.name = pictureName;
    }

    void InitStream()
    {
        // Runs every frame; when dragging or SetSubIndex moves the item, the label is rewritten
        // and the new index stored, so it fires once per move, e.g. moving from index 4 to 1 sets
        // the label to 2.
        updateStream = Observable.EveryUpdate()
            .Where(_ => childIndex != transform.GetSiblingIndex())
            .Subscribe(_ =>
            {
                UpdateChildIndex();
                childIndex = transform.GetSiblingIndex();
            });
    }

    void InitListener()
    {

    }

    void UpdateChildIndex()
    {
        SetNum(GetSubIndex() + 1);
    }

    public long GetId()
    {
        return mStoryboardBean.ID;
    }

    public DB_StoryboardBean GetStoryboardBean()
    {
        return mStoryboardBean;
    }

    public void SetSubIndex(int weight)
    {
        transform.SetSiblingIndex(weight);
    }

    public int GetSubIndex()
    {
        return transform.GetSiblingIndex();
    }

    public int GetNum()
    {
        return int.Parse(mTxtNum.text);
    }

    public void SetNum(int num)
    {
        mTxtNum.text = num.ToString();
    }

    public void SetSigId(long id)
    {
        mStoryboardBean.sig_Id = id;
        GameManager.Instance.UpdateStoryboard(mStoryboardBean);
    }

    public void RemoveFromStoryboardPanel()
    {

        // Sets both sig_Id and status to 0 and saves the bean; the item object itself is left in
        // place.
        mStoryboardBean.sig_Id = 0;
        mStoryboardBean.status = 0;
        GameManager.Instance.UpdateStoryboard(mStoryboardBean);
    }

    void OnDestroy()
    {
        CloseStream();
    }

    void CloseStream()
    {
        if (openStream != null)
        {
            openStream.Dispose();
            openStream = null;
        }

        if (updateStream != null)
        {
            updateStream.Dispose();
            updateStream = null;
        }
    }

    public void DeletePicture()
    {
        mStoryboardBean.sig_Id = 0L;
        GameManager.Instance.UpdateStoryboard(mStoryboardBean);
        mImg.sprite = null;
    }

    internal void ResetChildIndex()
    {
        // Makes the next frame's watch relabel the item even if its index has not changed.
        childIndex = -1;
    }
}
