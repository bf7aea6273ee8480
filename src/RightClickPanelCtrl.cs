/*
 * Drives the 3D page's right-click menu by polling input each frame. On a right press, RightClick
 * raycasts from the mouse and stores the hit point and floor flag in shared state. It then shows
 * the menu near the cursor when a copy source exists or a selected item was hit. A left click,
 * Space or Escape later hides the menu through LeftMouseClick, and Space or Escape always hides
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MVCS;
public class RightClickPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// These fields are static, so other scripts read the menu, the last right-clicked item and the
    /// world hit point without needing a reference to this component.
    /// </summary>
    public static GameObject mRightClickPanel;
    [HideInInspector]
    public static GameObject mRightClickSelectItem;
    private Transform mActionTypePanel;
    private float mRightClickPanelHeight;
    private float mRightClickPanelWidth;
    private RectTransform mMainCanvas;
    [HideInInspector]
    public static Vector3 mMouseSpacePos;
    /// <summary>
    /// Flips on each right-click that hits an item, so a second right-click on a selected item
    /// hides the menu that the first one opened; left click, Space or Escape reset it to false.
    /// </summary>
    private bool isShowPow;
    private ControllerManager controller;
    void Awake()
    {
        // Fetched in Awake so it is ready when Start uses controller.view.
        controller = ControllerManager.Instance;
    }

    void Start()
    {
        isShowPow = false;
        mRightClickPanel = transform.Find("RightClickActionPanel").gameObject;
        mActionTypePanel = mRightClickPanel.transform.GetChild(0);
        mRightClickPanelHeight = mRightClickPanel.GetComponent<RectTransform>().rect.height;
        // The width is kept so RightClickItemPanelShow can restore the panel's size on every call.
        mRightClickPanelWidth = mRightClickPanel.GetComponent<RectTransform>().rect.width;
        mMainCanvas = GetComponent<RectTransform>();
        GameObjectExpansion.Hide(controller.view.mWaterMark);
    }

    // Update is called once per frame
    void Update()
    {
        RightClick();
    }

    /// <summary>
    /// 右键功能 复制、粘贴、锁定、绑定
    /// </summary>
    private void RightClick()
    {
        if (Input.GetMouseButtonDown(1))
        {
            // Cleared on every right press before the page check, so a press outside the 3D page
            // or one that misses the floor leaves it false.
            PublicAttribute.isHitGroud = false;//右击都重置材质
        }
        //点击鼠标右键,显示右键Panel及功能
        if (Input.GetMouseButtonDown(1) && PublicAttribute.mPageType == EnumController.PageType.ThreeD)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Returns before either raycast when ToolUtils.IsClickUGUI reports true, so neither
            // the menu nor mMouseSpacePos changes.
            if (ToolUtils.IsClickUGUI()) return;
            // A non-empty copy list or a copied object shows the menu on any right press, hit or
            // not; on a miss, mMouseSpacePos keeps its previous value.
            if (controller.rightClickCommon.m_CopyGameList.Count != 0 || controller.rightClickCommon.m_CopyGameObj)//如果复制物体不为空
            {
                RaycastHit raycastHit;
                if (Physics.Raycast(ray, out raycastHit))
                {
                    GameObject obj = raycastHit.collider.gameObject;
                    if (obj.tag.Equals(EnumControl.ItemTag.Floor.ToString()))
                    {
                        PublicAttribute.isHitGroud = true;
                    }
                    mMouseSpacePos = raycastHit.point;
                }
                Vector2 vec_Start;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(mMainCanvas, Input.mousePosition, null, out vec_Start);
                RightClickItemPanelShow(false,true);
                // The menu goes 30 units right of the cursor and is then clamped: a click at local
                // (250, -300) gives (280, -300), RightPanelPosX moves it to (215, -300), the y
                // test resets it to (280, -196), and RightPanelPosXandPosy ends at (215, -196).
                mRightClickPanel.transform.localPosition = new Vector2(vec_Start.x + 30f, vec_Start.y);
                RightPanelPosX(vec_Start);
                if (mRightClickPanel.GetComponent<RectTransform>().localPosition.y < -196f)//如果脱离屏幕，修改右键物体的位置
                {
                    mRightClickPanel.transform.localPosition = new Vector2(vec_Start.x + 30f, -196f);
                    RightPanelPosXandPosy(vec_Start, -196f);
                }
            }
           
            // This raycast runs after the copy block, so on a selected item its show-or-hide call
            // overrides the one above.
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                GameObject go = hit.collider.gameObject;
                if (go.tag.Equals(EnumControl.ItemTag.Floor.ToString()))
                {
                    PublicAttribute.isHitGroud = true;
                }
                mMouseSpacePos = hit.point;
                if (go != null && go.transform.GetComponentInParent<ItemStatesControl>()) //右击物体
                {
                    // Toggled before the selection checks, so a right-click on an unselected item
                    // still flips the state for the next click.
                    isShowPow = !isShowPow;
                    if (go.transform.GetComponentInParent<ItemStatesControl>().gameObject.tag.Equals(EnumControl.ItemTag.Charactor.ToString()) && go.transform.GetComponentInParent<ItemStatesControl>().IsSelect)
                    {
                        mRightClickSelectItem = controller.controllerCommon.GetNowTransform(go.transform).gameObject;//小白
                        RightClickItemPanelShow(true, isShowPow);
                        Vector2 vec_Start;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(mMainCanvas, Input.mousePosition, null, out vec_Start);
                        mRightClickPanel.transform.localPosition = new Vector2(vec_Start.x + 30f, vec_Start.y);
                        RightPanelPosX(vec_Start);
                        if (mRightClickPanel.GetComponent<RectTransform>().localPosition.y < -196f)//如果脱离屏幕，修改右键物体的位置
                        {
                            mRightClickPanel.transform.localPosition = new Vector2(vec_Start.x + 30f, -196f);
                            RightPanelPosXandPosy(vec_Start, -196f);
                        }
                    }
                    else if(go.GetComponentInParent<ItemStatesControl>().IsSelect) //右击别的
                    {
                        mRightClickSelectItem = controller.controllerCommon.GetNowTransform(go.transform).gameObject;//小白
                        RightClickItemPanelShow(false, isShowPow);
                        Vector2 vec_Start;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(mMainCanvas, Input.mousePosition, null, out vec_Start);
                        mRightClickPanel.transform.localPosition = new Vector2(vec_Start.x + 30f, vec_Start.y);
                        RightPanelPosX(vec_Start);
                        if (mRightClickPanel.GetComponent<RectTransform>().localPosition.y < -196f)//如果脱离屏幕，修改右键物体的位置
                        {
                            mRightClickPanel.transform.localPosition = new Vector2(vec_Start.x + 30f, -196f);
                            RightPanelPosXandPosy(vec_Start, -196f);
                        }
                    }
                  
                }
            }
        }

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject obj = EventSystem.current.currentSelectedGameObject;
            LeftMouseClick(obj);
            isShowPow = false;
        }
        // Space and Escape hide the menu even when LeftMouseClick kept it open for a selection
        // under an ActionPanelFlag.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
        {
            if (mRightClickPanel.activeSelf)
            {
                GameObjectExpansion.Hide(mRightClickPanel);
            }
            isShowPow = false;
        }
    }
    /// <summary>
    /// 点击左键隐藏右键菜单
    /// </summary>
    /// <param name="go"></param>
    private void LeftMouseClick(GameObject go)
    {
        // No selection hides the menu, a selection under an ActionPanelFlag keeps it open, and any
        // other selection hides it.
        if (!go) 
        {
            if (mRightClickPanel.activeSelf)
            {
                GameObjectExpansion.Hide(mRightClickPanel);
            }
            return; }
        if (go.GetComponentInParent<ActionPanelFlag>())
        {
            return;
        }
        if (mRightClickPanel.activeSelf)
        {
            GameObjectExpansion.Hide(mRightClickPanel);
        }
    }

    private void RightPanelPosX(Vector2 clickPos)
    {
        // Only x is clamped, to 215; y is rewritten with the click's y, which the caller has
        // already set.
        if (mRightClickPanel.transform.localPosition.x >215f)
        {
            mRightClickPanel.transform.localPosition = new Vector2(215f, clickPos.y);
        }
    }

    private void RightPanelPosXandPosy(Vector2 clickPos,float y)
    {
        if (mRightClickPanel.transform.localPosition.x > 215f)
        {
            mRightClickPanel.transform.localPosition = new Vector2(215f,y);
        }
    }
    // 右键菜单的显示与隐藏
    private void RightClickItemPanelShow(bool isShowAll,bool isShow)
    {
        // The popup window gets the opposite flag: IsTransWindow(false) while the menu shows and
        // true when it hides.
        if (isShow)
        {
            GameObjectExpansion.Show(mRightClickPanel);
        controller.view.popupWindow.IsTransWindow(false);
        }
        else
        {
            GameObjectExpansion.Hide(mRightClickPanel);
            controller.view.popupWindow.IsTransWindow(true);
        }
        // Every call, shown or hidden, resets the panel to its Start width and a height of 125 and
        // hides child 14 of the action type panel.
        mRightClickPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(mRightClickPanelWidth,125f); GameObjectExpansion.Hide(mActionTypePanel.GetChild(14).gameObject);
       
    }
}
