/*
 * Shows a right-click action menu in the 3D item mode and hides it on left click, Space or Escape.
 * On a right press not over UGUI, Update first opens the reduced menu if ActionPanelFuction holds
 * something copied, then raycasts. A hit under a selected "Charactor" ItemStatesControl opens the
 * full menu, and a hit under another selected ItemFlag opens the reduced one. The menu sits 30
 * units right of the cursor in UIRoot's local space, with x capped at 167 and y floored at -18 for
 * the full menu or -160 for the reduced one.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using MVCS;

public class PersonCharacterPanel : MonoSingleton<PersonCharacterPanel>
{
    private GameObject m_RightClickActionPanel;
    private Transform m_DoubleClickCharacterPanel;
    private float m_Distance;
    [HideInInspector]
    public GameObject RightClickSelectItem;
    private Transform m_ActionType;
    private float m_RightClickActionPanelHeight;
    private float m_RightClickActionPanelWidth;
    [HideInInspector]
    public RectTransform UIRoot;
     [HideInInspector]
    public Vector3 m_MouseSpacePos;

    private Transform m_OtherPanel;
    private float scale;


	// Use this for initialization
	void Start () {
        m_RightClickActionPanel = transform.Find("RightClickActionPanel").gameObject;
        // The first child holds the action entries that RightClickItemPanelShow toggles.
        m_ActionType = m_RightClickActionPanel.transform.GetChild(0);
        m_RightClickActionPanelHeight = m_RightClickActionPanel.GetComponent<RectTransform>().rect.height;
        // The width is cached once, so resizing keeps the original width.
        m_RightClickActionPanelWidth = m_RightClickActionPanel.GetComponent<RectTransform>().rect.width;
        UIRoot = GameObject.Find("UIRoot").GetComponent<RectTransform>();
	}
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(1) && PublicAttribute.mPageType == EnumController.PageType.ThreeD && PublicAttribute.mOperatingType == EnumController.OperatingType.Item)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray is built first, but nothing happens while the cursor is over a UGUI element.
            if (ToolUtils.IsClickUGUI()) return;
            // With something copied, the menu opens even over empty space; an item hit later in
            // this frame moves it again and chooses its mode again.
            if (m_RightClickActionPanel.GetComponent<ActionPanelFuction>().m_CopyGameList.Count != 0
                || m_RightClickActionPanel.GetComponent<ActionPanelFuction>().m_CopyGameObj)
            {
                RaycastHit hit ;
                if (Physics.Raycast(ray,out hit))
                {
                    GameObject obj = hit.collider.gameObject;
                    // Each right-click hit stores its world point in the public m_MouseSpacePos.
                    m_MouseSpacePos = hit.point;
                }
                Vector2 inputPos;
                // A null camera makes the conversion treat UIRoot as an overlay canvas.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(UIRoot, Input.mousePosition, null, out inputPos);
                RightClickItemPanelShow(false);
                m_RightClickActionPanel.transform.localPosition = new Vector2(inputPos.x + 30, inputPos.y);
                RightPanelPosX(inputPos);
                // Example: a cursor at local (-100, -300) gives (-70, -300); y is below -160, so
                // the menu moves to (-70, -160).
                if (m_RightClickActionPanel.GetComponent<RectTransform>().localPosition.y < -160)
                {
                    m_RightClickActionPanel.transform.localPosition = new Vector2(inputPos.x + 30, -160);
                    RightPanelPosXandPosY(inputPos,-160);
                }
            }
            RaycastHit rayHit ;

            if (Physics.Raycast(ray,out rayHit))
            {
                Debug.DrawLine(ray.origin,rayHit.point);
                GameObject hitObjcet = rayHit.collider.gameObject;
                m_MouseSpacePos = rayHit.point;
                if (hitObjcet != null && hitObjcet.transform.GetComponentInParent<ItemStatesControl>())
                {
                    // Only characters are tested through ItemStatesControl.IsSelect; other objects
                    // are tested through ItemFlag.isSelect below.
                    if (hitObjcet.transform.GetComponentInParent<ItemStatesControl>().gameObject.tag.Equals("Charactor"))
                    {
                        if (hitObjcet.transform.GetComponentInParent<ItemStatesControl>().IsSelect)
                        {
                            RightClickSelectItem = hitObjcet.transform.GetComponentInParent<ItemStatesControl>().gameObject;
                            RightClickItemPanelShow(true);
                            Vector2 inputPos;
                            RectTransformUtility.ScreenPointToLocalPointInRectangle(UIRoot, Input.mousePosition, null, out inputPos);
                            Debug.Log("input" + Input.mousePosition);
                            Debug.Log("local:" + inputPos);
                            m_RightClickActionPanel.transform.localPosition = new Vector2(inputPos.x + 30, inputPos.y);
                            RightPanelPosX(inputPos);
                            // The full menu uses the higher floor of -18 instead of the reduced
                            // menu's -160.
                            if (m_RightClickActionPanel.GetComponent<RectTransform>().localPosition.y < -18)
                            {
                                m_RightClickActionPanel.transform.localPosition = new Vector2(inputPos.x + 30, -18 );
                                RightPanelPosXandPosY(inputPos,  -18);
                            }
                        }
                    }
                    else if (hitObjcet.transform.GetComponentInParent<ItemFlag>().isSelect)
                    {
                        RightClickSelectItem = hitObjcet.transform.GetComponentInParent<ItemFlag>().gameObject;
                        RightClickItemPanelShow(false);
                        Vector2 inputPos;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(UIRoot, Input.mousePosition, null, out inputPos);
                        m_RightClickActionPanel.transform.localPosition = new Vector2(inputPos.x + 30,  inputPos.y);
                        RightPanelPosX(inputPos);
                        if (m_RightClickActionPanel.GetComponent<RectTransform>().localPosition.y < -160)
                        {
                            m_RightClickActionPanel.transform.localPosition = new Vector2(inputPos.x + 30, -160);
                            RightPanelPosXandPosY(inputPos, -160);
                        }
                    }
                }
            }
        }
        if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)||Input.GetKeyDown(KeyCode.Escape))
        {
            // The EventSystem's selected object decides whether this click landed on the menu;
            // null means no UI element is selected.
            GameObject clickObj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            LeftMouseClick(clickObj);
        }
        // Space and Escape close the menu even when LeftMouseClick kept it open.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape)) {
            if (m_RightClickActionPanel.activeSelf)
            {
                m_RightClickActionPanel.SetActive(false);
            }
        }
	}

    void RightPanelPosX(Vector2 clickPos)
    {
        // Example: a cursor at local (200, 50) yields x = 230, which exceeds 167, so the menu
        // moves to (167, 50).
        if(m_RightClickActionPanel.transform.localPosition.x > 167)
        {
            m_RightClickActionPanel.transform.localPosition = new Vector3(167, clickPos.y);
        }
    }
    //　两个item共用的action菜单的 坐标计算
      void RightPanelPosXandPosY(Vector2 clickPos,float y)
    {
        if(m_RightClickActionPanel.transform.localPosition.x > 167) {
            m_RightClickActionPanel.transform.localPosition = new Vector3(167, y);
        }
    }

    void LeftMouseClick(GameObject go)
    {
        if(go == null)
        {
            if (m_RightClickActionPanel.activeSelf)
            {
                m_RightClickActionPanel.SetActive(false);
            }

            return;
        }
        // A selection inside an ActionPanelFlag hierarchy keeps the menu open, so pressing its own
        // entries does not dismiss it.
        if (go.transform.GetComponentInParent<ActionPanelFlag>())
        {
            return;
        }
        if (m_RightClickActionPanel.activeSelf)
        {
            m_RightClickActionPanel.SetActive(false);
        }
    }

    void RightClickItemPanelShow(bool isShowAll)
    {
        Debug.LogError ("=================================");
        m_RightClickActionPanel.SetActive(true);
        if (isShowAll)
        {
            // Toggles every entry except the last seven, which keep their state; e.g. with 10
            // children only the first 3 change, and with seven or fewer none do. Both branches set
            // the height to 125.
            for (int i = 0;i<m_ActionType.childCount - 7;i++)
            {
                m_ActionType.GetChild(i).gameObject.SetActive(isShowAll);
            }
            m_RightClickActionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(m_RightClickActionPanelWidth, 125f);
        }
        else {
            for(int i = 0; i < m_ActionType.childCount - 7; i++)
            {
                m_ActionType.GetChild(i).gameObject.SetActive(isShowAll);
            }
            m_RightClickActionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(m_RightClickActionPanelWidth, 125f);
        }
    }
}
