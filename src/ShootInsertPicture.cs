/*
 * Insert marker for UpdateEnterGo, working only while storyBoardPanel.mCursor is active. Entering
 * shows the InsertFlag child and reports this object with true. Leaving hides the flag and clears
 * isInsert. Without the cursor, hovering changes nothing.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 拖动动画插入状态
/// </summary>
public class ShootInsertPicture : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
            controllerl.view.storyBoardPanel.UpdateEnterGo(gameObject, true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (mCursorGo.activeSelf == true)
        {
            mInsertFlag.Hide();
            controllerl.view.storyBoardPanel.isInsert = false;
        }
    }
}
