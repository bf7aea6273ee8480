/*
 * While the drag cursor is shown, entering this picture reports it to storyBoardPanel through both
 * UpdateEnterGo and UpdateFrontEnterGo with false. These are the same calls the insert markers
 * make with true. Leaving does nothing.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 拖动动画插入状态
/// </summary>
public class ShootPictureEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private ControllerManager controller;
    private GameObject mCursorGo;
    void Start()
    {
        controller = Singleton<ControllerManager>.Instance;
        mCursorGo = controller.view.storyBoardPanel.mCursor;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (mCursorGo.activeSelf == true)
        {
            controller.view.storyBoardPanel.UpdateEnterGo(gameObject, false);
            controller.view.storyBoardPanel.UpdateFrontEnterGo(gameObject, false);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }
}
