/*
 * Hover highlight for one filter button: entering shows Image and NameClick and hides Name, and
 * every pointer event passes the object's name to FilterEnterPreImg, true on enter and false on
 * exit or click. Exit reverts the highlight only when IsShowLine is set, which Start does for
 * every object not named Original, so that button keeps its highlight after the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FilterOutLine : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    private GameObject image;

    private GameObject mImgNameClick;

    private GameObject mImgName;
    [HideInInspector]
    public bool IsShowLine;

    private MVCS.ControllerManager controller;

    public void OnPointerEnter(PointerEventData eventData)
    {
        image.SetActive(true);
        mImgName.SetActive(false);
        mImgNameClick.SetActive(true);
        controller.view.newFilterPanel.FilterEnterPreImg(name, true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(IsShowLine)
        {
            image.SetActive(false);
            mImgName.SetActive(true);
            mImgNameClick.SetActive(false);
        }
        controller.view.newFilterPanel.FilterEnterPreImg(name, false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        controller.view.newFilterPanel.FilterEnterPreImg(name, false);
    }

    void Start()
    {
        if (gameObject.name!= "Original")
        {
            IsShowLine = true;
        }
        controller = MVCS.ControllerManager.Instance;
        image = transform.Find("Image").gameObject;
        mImgName = transform.Find("Name").gameObject;
        mImgNameClick = transform.Find("NameClick").gameObject;
    }

    void Update()
    {

    }
}
