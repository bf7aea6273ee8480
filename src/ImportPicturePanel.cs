/*
 * Runs a picture import dialog that loads an image file into a draggable background, keeps a
 * scroll list of picture items, and lets the user scale, reset and save it. The slider is the one
 * entry point for scaling: the up and down buttons and SizeChange only set slider_Size.value,
 * whose onValueChanged listener runs SetBGSize, which clamps the value and scales both the image
 * and the limit holder. Loading a picture resets position and status before setting scale 1.
 * Saving writes a screenshot of img_Picture, passes it to the callback given to showPanel, then
 * clears that callback and hides the panel.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ImportPicturePanel : MonoBehaviour
{
    [HideInInspector]
    private float maxSize = 5;
    [HideInInspector]
    private float minSize = .1f;
    [HideInInspector]
    public const float stepValue = 0.5f;
    [HideInInspector]
    private Button btn_Up;
    [HideInInspector]
    private Button btn_Down;
    [HideInInspector]
    private Button btn_Refresh;
    [HideInInspector]
    private Button btn_Save;
    [HideInInspector]
    private Button btn_Cancel;
    [HideInInspector]
    private Button btn_Import;
    [HideInInspector]
    private Image img_Holder;
    [HideInInspector]
    private Image img_Picture;
    [HideInInspector]
    private Image img_Background;
    [HideInInspector]
    private Slider slider_Size;
    [HideInInspector]
    private Transform mLimitHolder;
    [HideInInspector]
    private Transform mItemHolder;
    [HideInInspector]
    private Transform mContentTrans;//item预设的父亲
    [HideInInspector]
    private GameObject pictureItemGo;//子项的预设
    [HideInInspector]
    PictureDrag2Size pictureDrag;

    PictureListFuncPanel funcPanel;
    //保存子项脚本
    private PictureItem selectPictureItem;

    //判断changevalue的正负
    float lastValue;

    /// <summary>
    /// Receives the saved screenshot sprite and its file name; it is null until showPanel sets it
    /// and is cleared again by closePanel.
    /// </summary>
    System.Action<Sprite, string> callback;
    private void Awake()
    {
        // InitView must run before InitListener: the listeners use the fields it looks up, and
        // setting the slider range and value before any listener is attached keeps SetBGSize from
        // running at startup.
        InitView();
        InitListener();
    }

    private void OnEnable()
    {
        GetUserData();
        if (MonoSingleton<TwoDConstruction>.Instance)
        {
            // resetPubItem is called only when a TwoDConstruction instance exists.
            MonoSingleton<TwoDConstruction>.Instance.resetPubItem();
        }
    }
    private void Start()
    {
        // AddTo(this) disposes this Escape subscription when this object is destroyed.
        Observable.EveryUpdate().Where(_ => Input.GetKeyDown(KeyCode.Escape))
        .Subscribe(_ =>
        {
            gameObject.Hide();
        }).AddTo(this);
    }

    private void OnDisable()
    {
        // Destroy is deferred to the end of the frame, so childCount and the indexes stay stable
        // during the loop; every child except the template is removed.
        for (int i = 0; i < mContentTrans.childCount; i++)
        {
            GameObject go = mContentTrans.GetChild(i).gameObject;
            if (go != pictureItemGo)
            {
                Destroy(go);
            }
        }
        // Returns the view to its empty state; setStatus also moves the slider to minSize, which
        // runs SetBGSize.
        setStatus(false, Color.white);
    }

    //初始化UI
    private void InitView()
    {
        btn_Up = transform.Find("BG/Btn_Up").GetComponent<Button>();
        btn_Down = transform.Find("BG/Btn_Down").GetComponent<Button>();
        btn_Refresh = transform.Find("BG/Btn_Refresh").GetComponent<Button>();
        btn_Save = transform.Find("BG/Btn_Sure").GetComponent<Button>();
        btn_Cancel = transform.Find("BG/Btn_Cancel").GetComponent<Button>();
        btn_Import = transform.Find("Btn_Import").GetComponent<Button>();
        img_Holder = transform.Find("BG/Holder/BoxHolder").GetComponent<Image>();
        img_Background = img_Holder.transform.Find("Img_Background").GetComponent<Image>();
        img_Picture = img_Holder.transform.Find("Img_Picture").GetComponent<Image>();
        slider_Size = transform.Find("BG/Slider").GetComponent<Slider>();
        mLimitHolder = transform.Find("BG/Holder/BoxHolder/LimitHolder");
        pictureDrag = img_Background.GetComponent<PictureDrag2Size>();
        funcPanel = transform.Find("BG/Scroll View_Asset/FuncPanel").GetComponent<PictureListFuncPanel>();

        // The slider range is 0.1 to 5, starting at scale 1.
        slider_Size.maxValue = maxSize;
        slider_Size.minValue = minSize;
        slider_Size.value = 1;

        mContentTrans = transform.Find("BG/Scroll View_Asset/Viewport/Content");
        pictureItemGo = mContentTrans.Find("Btn_PictureItem").gameObject;
        // The template stays hidden in the list; GeneratePictureItem clones it and shows the
        // clone.
        pictureItemGo.Hide();

        funcPanel.gameObject.Hide();
    }

    private void InitListener()
    {

        btn_Up.onClick.AddListener(() =>
        {
            OnSizeChange(stepValue);
        });
        btn_Down.onClick.AddListener(() =>
        {
            OnSizeChange(-stepValue);
        });
        btn_Refresh.onClick.AddListener(OnResetClick);
        btn_Save.onClick.AddListener(OnSavePictureClick);
        btn_Cancel.onClick.AddListener(() =>
        {
            closePanel();
            gameObject.Hide();
        });
        // Every write to slider_Size.value that changes it, including writes from code, reaches
        // SetBGSize through this listener.
        slider_Size.onValueChanged.AddListener((value) =>
       {
           SetBGSize(value);
       });
        btn_Import.onClick.AddListener(() =>
       {
           ToolUtils.OpenImageFile(openImportPanelCallback);
       });
    }

    private void openImportPanelCallback(string absPath)
    {
        setBackground(absPath);
    }

    //背景图片大小尺寸
    private void OnSizeChange(float offset)
    {
        // Without a loaded sprite, the size buttons do nothing.
        if (!img_Background.sprite)
        {
            Debug.Log("can not select picture");
            return;
        }
        // The step starts from the image's current scale, not from the slider: a scale of 1.2 with
        // Up gives 1.7. Setting the slider then runs SetBGSize.
        float value = pictureDrag.GetSize();
        value += offset;
        slider_Size.value = value;
    }
    public void SizeChange(float offset)
    {
        // Only the sign of offset is used: 3 and 0.01 both become +0.5, while 0 and negative
        // values become -0.5.
        OnSizeChange(offset > 0 ? stepValue : -stepValue);
    }
    // 背景图片调整

    private void SetBGSize(float value)
    {
        // The value is clamped to [minSize, maxSize] before use.
        CheckValue(ref value);
        pictureDrag.SetSize(value);
        // lastValue starts at 0, so the first call never counts as shrinking; when shrinking,
        // ZoomOut moves the image's position, while growing leaves it unchanged.
        if (value < lastValue)
        {
            pictureDrag.ZoomOut(value);
        }
        // The limit holder, with its LeftTopPoint and RightBottomPoint children, scales together
        // with the image.
        mLimitHolder.localScale = Vector3.one * value;
        lastValue = value;
    }

    private void OnResetClick()
    {
        // Setting the slider to 1 first rescales through SetBGSize; ResetPosition then restores
        // the image's scale, anchor and pivot, and the holder goes back to the origin.
        slider_Size.value = 1f;
        pictureDrag.ResetPosition();
        mLimitHolder.localPosition = Vector3.zero;
    }

    // 设置背景
    public void setBackground(string picturePath)
    {
        // A null or empty path leaves the panel unchanged.
        if (string.IsNullOrEmpty(picturePath))
        {
            Debug.Log("picture path is empty");
            return;
        }
        gameObject.Show();
        AsyncImageLoader.shareInstance().loadImageCached(this, "file:///" + picturePath, img_Background, () =>
        {
            // onSelectCallback leaves the slider at minSize through setStatus, so the
            // slider_Size.value = 1 at the end sets the final scale.
            onSelectCallback();


            PictureItem pictureItem = GeneratePictureItem();
            selectPictureItem = pictureItem;
            // The new item becomes the selected one for saving and moves to sibling index 1, right
            // after the list's first child.
            pictureItem.transform.SetSiblingIndex(1);
            DB_UserDataPicture pictureData = new DB_UserDataPicture();
            pictureData.source_path = picturePath;
            pictureItem.SetSprite(img_Background.sprite);
            slider_Size.value = 1;
        }, null);
    }

    private PictureItem FindSameItem(string desPath)
    {
        // Returns the first child whose source path equals desPath, or null; items without data
        // report an empty path, so an empty desPath matches them.
        for (int i = 0; i < mContentTrans.childCount; i++)
        {
            PictureItem tempItem = mContentTrans.GetChild(i).GetComponent<PictureItem>();
            string path = tempItem.GetSourcePath();
            if (path == desPath)
            {
                return tempItem;
            }
        }
        return null;
    }

    // 设置背景
    public void setBackground(PictureItem pictureItem, Sprite sprite)
    {
        // Follows the same order as the path overload: select, reset and enable, then set the
        // sprite and scale 1.
        selectPictureItem = pictureItem;
        onSelectCallback();
        img_Background.sprite = sprite;
        slider_Size.value = 1;
    }

    private void onSelectCallback()
    {
        OnResetClick();
        setStatus(true, Color.white);
    }

    private void setStatus(bool status, Color color)
    {
        // Moving the slider to minSize runs SetBGSize with 0.1 as a side effect.
        slider_Size.value = minSize;
        // img_Background and img_Holder are switched together, and img_Picture is switched the
        // opposite way.
        img_Background.enabled = status;
        img_Picture.enabled = !status;
        img_Holder.enabled = status;
        img_Holder.color = color;
    }

    //图片位置的大小范围
    private void CheckValue(ref float value)
    {
        // For example, 6 becomes 5 and 0.05 becomes 0.1; values in range pass unchanged.
        if (value > maxSize)
        {
            value = maxSize;
        }
        else if (value < minSize)
        {
            value = minSize;
        }
    }

    private void GetUserData()
    {
        List<DB_UserDataPicture> pictureList = new List<DB_UserDataPicture>();
        pictureList.ForEach((pictureData) =>
        {

            PictureItem pictureItem = GeneratePictureItem();
            pictureItem.LoadPicture(pictureData);
        });
    }

    // 生成一个item
    private PictureItem GeneratePictureItem()
    {
        // The clone copies the hidden template, so it must be shown; parenting with
        // worldPositionStays false keeps the template's local layout values under the content.
        GameObject picture = GameObject.Instantiate(pictureItemGo);
        picture.Show();
        picture.transform.SetParent(mContentTrans, false);
        PictureItem pictureItem = picture.GetComponent<PictureItem>();
        // A PictureItem is added when the template lacks one, so the caller always gets a
        // component.
        if (!pictureItem)
        {
            pictureItem = picture.gameObject.AddComponent<PictureItem>();
        }
        return pictureItem;
    }

    public void ShowFuncPanel(PictureItem item)
    {
        funcPanel.Show(item);
    }

    // 保存图片
    private void OnSavePictureClick()
    {
        // Saving needs both a loaded sprite and a selected item; otherwise it only logs.
        if (!img_Background.sprite || !selectPictureItem)
        {
            Debug.Log("img_Background.sprite:" + img_Background.sprite);
            Debug.Log("selectPictureItem:" + selectPictureItem);
            return;
        }

        // The timestamped file name is stored on the item and persisted before the screenshot
        // starts.
        string shotPath = "source_2d_path_" + TimeStamp.GetTimeStame() + ".jpg";
        selectPictureItem.setPathName(shotPath);
        selectPictureItem.UpdateData();
        // The screenshot covers img_Picture's rect; the callback runs before closePanel because
        // closePanel clears it.
        StartCoroutine(ToolUtils.ShotScreenCoroutine(img_Picture.transform as RectTransform, shotPath, (desSprite) =>
        {
            if (callback != null)
            {
                callback(desSprite, shotPath);
            }
            closePanel();
        }));
    }

    public void showPanel(Action<Sprite, string> callback)
    {
        gameObject.Show();
        // Any earlier callback is replaced by the new one.
        if (this.callback != null)
        {
            this.callback = null;
        }
        this.callback = callback;
    }

    public void closePanel()
    {
        if (callback != null)
        {
            callback = null;
        }
        gameObject.Hide();
    }

}
