/*
 * Shows an insert-before marker while the drag cursor, storyBoardPanel.mCursor, is active.
 * Entering shows the InsertFlag child and passes this object to UpdateFrontEnterGo with true.
 * Leaving hides the flag and clears isFrontInset. While the cursor is hidden, both handlers do
 * nothing.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拖动动画插入状态
/// </summary>
public class ShootFrontInsetPicture : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private ControllerManager controllerl;
    private GameObject mInsertFlag;
    private GameObject mCursorGo;
    void Start()
    {
        controllerl = Singleton<ControllerManager>.Instance;
        // Start requires a child named InsertFlag, and the flag begins hidden.
        mInsertFlag = transform.Find("InsertFlag").gameObject;
        mCursorGo = controllerl.view.storyBoardPanel.mCursor;
        mInsertFlag.Hide();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (mCursorGo.activeSelf == true)
        {
            mInsertFlag.Show();
            controllerl.view.storyBoardPanel.UpdateFrontEnterGo(gameObject, true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (mCursorGo.activeSelf == true)
        {
            mInsertFlag.Hide();
            controllerl.view.storyBoardPanel.isFrontInset = false;
        }
    }
}
