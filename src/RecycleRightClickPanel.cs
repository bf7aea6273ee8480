/*
 * The recycle bin's right-click menu, which sits as a child of a RecycleBinPanel. Show activates
 * it, tells that panel to show its cancel object, and moves the menu to the mouse.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;
public class RecycleRightClickPanel : MonoBehaviour
{
    private RecycleBinPanel mPrivateRecycleBinPanel;
    private RecycleBinPanel mRecycleBinPanel
    {
        get
        {
            // Unity's overloaded bool treats a destroyed component as false, so the parent lookup
            // repeats until it finds a live RecycleBinPanel.
            if (!mPrivateRecycleBinPanel)
                mPrivateRecycleBinPanel = transform.parent.GetComponent<RecycleBinPanel>();
            return mPrivateRecycleBinPanel;
        }
    }
    private Button btn_Delete;
    private void Start()
    {
         btn_Delete = transform.Find("Btn_Delete").GetComponent<Button>();
        btn_Delete.onClick.AddListener(OnDeleteClick);
    }

    private void OnDeleteClick()
    {

    }
    private RectTransform mPrivateRectTrans;

    private RectTransform mRectTrans
    {
        get
        {
            if (!mPrivateRectTrans)
            {
                mPrivateRectTrans = this.transform as RectTransform;
            }
            return mPrivateRectTrans;
        }
    }
    //********************************************
    //设置相关行为
    //********************************************
    public void Show()
    {
        gameObject.Show();
        mRecycleBinPanel.ShowCancelGo();
        SetPosition();
    }
    public void Hide()
    {
        gameObject.Hide();
    }
    /// <summary>
    /// 设置右键点击事件位置，放在点击时
    /// </summary>
    private void SetPosition()
    {
        Vector2 localPos = new Vector2();
        // A null camera is what ScreenPointToLocalPointInRectangle expects for a Screen Space
        // Overlay canvas; if the conversion fails, the menu keeps its previous position.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, Input.mousePosition, null, out localPos))
        {
            mRectTrans.anchoredPosition = localPos;
        }
    }
}
