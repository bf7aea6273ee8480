/*
 * A list entry for one picture: a left click shows its sprite as the twoDPicturePanel background
 * and marks its record as last used, and a right click opens that panel's function panel for this
 * item. Its DB_UserDataPicture is set only by LoadPicture. While it is null, the database calls in
 * OnClick, DelectData, setPathName and UpdateData are skipped, and GetSourcePath returns an empty
 * string.
 */
using MVCS;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PictureItem : MonoBehaviour, IPointerClickHandler
{
    private ControllerManager controller;

    private DB_UserDataPicture pictureData;
    private IDisposable stream;
    private void Awake()
    {
        // Cached in Awake because the click handlers use it.
        controller = Singleton<ControllerManager>.Instance;
    }
    // Use this for initialization
    void Start()
    {
        Button btn = transform.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        Image mImage = GetComponent<Image>();
        if (mImage.sprite)
        {
            // Only items with a sprite change the background; the database update below runs
            // either way.
            controller.view.twoDPicturePanel.SetBackground(this, GetComponent<Image>().sprite);
        }
        // 更新数据
        if (pictureData != null)
        {
            controller.sqliteHelper.UpdatePictureDataWeightLast(pictureData);
        }

    }


    public void DelectData()
    {
        if (pictureData != null)
        {
            controller.sqliteHelper.DeletePictureData(pictureData);
        }
        // The record is deleted before the object is destroyed.
        Destroy(gameObject);
    }

    public void publicOnClick()
    {
        OnClick();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Only right clicks are handled here; left clicks arrive through the Button listener added
        // in Start.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            controller.view.twoDPicturePanel.ShowFuncPanel(this);
        }
    }

    // 加载图片，重新赋值脚本中变量
    public void LoadPicture(DB_UserDataPicture pictureData)
    {
        // Stores the record, then loads its source_path into this item's Image, with
        // twoDPicturePanel as the loading host and no completion callback.
        this.pictureData = pictureData;
        //加载图片，如果本地有图片，加载本地的，如果没有,下载图片
        AsyncImageLoader.shareInstance().loadImageCached(controller.view.twoDPicturePanel, pictureData.source_path, GetComponent<Image>(), null, null);
    }

    // 初始化item中的参数
    public void InitData(TwoDPicturePanel importPicturePanel)
    {

    }

    public void SetSprite(Sprite sprite)
    {
        Debug.Log("左侧设置图片");
        GetComponent<Image>().sprite = sprite;
    }



    public string GetSourcePath()
    {
        if (pictureData != null)
        {
            return pictureData.source_path;
        }
        return string.Empty;
    }

    internal void setPathName(string path)
    {
        if (pictureData != null)
        {
            // Only the in-memory record changes here; UpdateData writes it to the database.
            pictureData.shot_path = path;
        }
    }

    internal void UpdateData()
    {
        if (pictureData != null)
        {
            controller.sqliteHelper.UpdatePictureShotData(pictureData);
        }
    }
}
