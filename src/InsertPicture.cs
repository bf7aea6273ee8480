/*
 * Marks a slot as an insertion target for quick pictures. Pointer enter sets IsCanPaste and,
 * unless left Ctrl is held, shows the Img_Position marker and tells QuickPictureSelectController
 * which object the pointer is over when the shared cursor object is active. Pointer exit clears
 * IsCanPaste, hides the marker and clears the controller's isInsert. A right or left press opens
 * or closes the controller's right panel for this object, and both reset the paste flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MVCS;

/// <summary> 插入快捷图层 </summary>
public class InsertPicture : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    private ControllerManager controller;

    GameObject mImgPosGo;       //插入位置光标GO;
    GameObject mCursorGo;       //当前鼠标图片

    void Start()
    {
        controller = ControllerManager.Instance;  //获取单例
        // Img_Position must be a direct child; Find returns null otherwise and the .gameObject
        // access throws here.
        mImgPosGo = transform.Find("Img_Position").gameObject;
        mCursorGo = controller.view.Cursor;

        // The marker starts hidden and is shown only while the pointer is over the slot.
        GameObjectExpansion.Hide(mImgPosGo);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            PublicAttribute.NotCopyOrShearQuick = true;
            PublicAttribute.isPasteQuickToStartFlag = false;
            ShowRightPanel();
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            NotShowRightPanel();
            PublicAttribute.NotCopyOrShearQuick = true;
            PublicAttribute.isPasteQuickToStartFlag = false;
        }
    }

    void ShowRightPanel()
    {
        MonoSingleton<QuickPictureSelectController>.Instance.ShowRightPanel(gameObject, true, true);
    }

    void NotShowRightPanel()
    {
        MonoSingleton<QuickPictureSelectController>.Instance.ShowRightPanel(gameObject, true, false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        PublicAttribute.IsCanPaste = true;
        // IsCanPaste is set before this check, so holding left Ctrl still enables paste but leaves
        // the marker and insert target unchanged.
        if (Input.GetKey(KeyCode.LeftControl))
        {

            return;
        }
        GameObjectExpansion.Show(mImgPosGo);

        if (mCursorGo.activeSelf)        //非正常模式下处于插入模式下高亮插入区域，并指定插入位置
        {
            MonoSingleton<QuickPictureSelectController>.Instance.UpdateEnterGo(gameObject,true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        PublicAttribute.IsCanPaste = false;
        // With left Ctrl held the marker and isInsert keep their state even though the pointer has
        // left.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            return;
        }

        GameObjectExpansion.Hide(mImgPosGo);

        if (mCursorGo.activeSelf)        //处于插入状态 cursor
        {
            MonoSingleton<QuickPictureSelectController>.Instance.isInsert = false;
        }
    }
}
