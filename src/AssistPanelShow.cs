/*
 * Drives a slide-in tool panel and its list of preset camera views. Awake looks up child widgets
 * by path and wires ClickBtn and CloseBtn to the same toggle. That toggle tweens the panel
 * sideways by its own width plus the ItemPanel width and flips isAssistShow. The PreSetCamera
 * button toggles the preset sub-panel and rebuilds it from the scene's ObjectPool: each active
 * pool child whose name starts with the prefix in str adds one button per child of its own.
 * Clicking a button copies that child's position and rotation onto the main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AssistPanelShow : MonoSingleton<AssistPanelShow>
{
    /// <summary>
    /// Cached lookup; the getter fills it again with GameObject.Find whenever it is unset or the
    /// object was destroyed, because Unity's ! treats destroyed objects as null.
    /// </summary>
    Transform objectPool;
    public Transform m_ObjectPool
    {
        get
        {
            if (!objectPool)
            {
                objectPool = GameObject.Find("ObjectPool").transform;
            }
            return objectPool;
        }
    }
    private Button ClickShowBtn;
    private string str = "PreSetCameraPos";
    private string m_fullViewStr = "DefaultScene";
    public List<GameObject> FullViewList = new List<GameObject>();
    public Button m_ClickShowBtn;
    private Button m_CloseBtn;
    private Button m_PreSetCamera;
    /// <summary>
    /// True while the panel is slid out to the right; it is flipped at the end of AssitPanelIsShow
    /// and cleared by AssitPanelController.
    /// </summary>
    public bool isAssistShow;
    private Transform m_ItemPanel;
    
    private Transform m_PreSetCameraContent;
    private Camera m_MainCamera;
    [HideInInspector]
    public bool isPreCameraPanelShow;
    [HideInInspector]
    public GameObject m_PreCameraPanel;
    private Transform m_PresetCameraViewPort;
    private Button m_LeftSetBtn;
    private Button m_RightSetBtn;
    private void Awake()
    {
        m_ClickShowBtn = transform.Find("ClickBtn").GetComponent<Button>();
        m_CloseBtn = transform.Find("CloseBtn").GetComponent<Button>();
        m_PreSetCamera = transform.Find("ViewPort/Content/PreSetCamera").GetComponent<Button>();
        m_PreSetCameraContent = transform.Find("PreCameraPanel/PresetCameraViewPort/ViewPort/Content");
        // Found globally by name; its width is added to the panel's own width to get the slide
        // distance.
        m_ItemPanel = GameObject.Find("ItemPanel").transform;
        m_PreCameraPanel = transform.Find("PreCameraPanel").gameObject;
        // Cached once, so the preset buttons always move the camera that was main when Awake ran.
        m_MainCamera = Camera.main;
        m_PresetCameraViewPort = transform.Find("PreCameraPanel/PresetCameraViewPort");

        m_ClickShowBtn.onClick.AddListener(AssitPanelIsShow);
        m_CloseBtn.onClick.AddListener(AssitPanelIsShow);
        m_PreSetCamera.onClick.AddListener(NowPresetCameraPos);
        m_LeftSetBtn = transform.Find("ViewPort/Content/OutSideView/LeftSetBtn").GetComponent<Button>();
        m_RightSetBtn = transform.Find("ViewPort/Content/OutSideView/RightSetBtn").GetComponent<Button>();
    }

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
    }
    /// <summary>
    /// 回收预览摄像机位置子物体
    /// </summary>
    void Recyle()
    {
        // Unity defers Destroy to the end of the frame, so iterating the transform while
        // destroying does not skip entries, and the old buttons still exist this frame next to the
        // new ones.
        if (m_PreSetCameraContent)
        {
            foreach (Transform child in m_PreSetCameraContent)
            {
                if (child)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// 获取预览摄像机位置 用于 display
    /// </summary>
    void NowPresetCameraPos()
    {
        // This toggles the sub-panel, so a second press hides it, but the list below is rebuilt
        // either way.
        PreCameraPanelIsShow();
        Recyle();
        // Resets the scroll content to its origin so the rebuilt list starts at the top.
        m_PresetCameraViewPort.GetComponent<ScrollRect>().content.localPosition = Vector3.zero;
        for (int i = 0;i< m_ObjectPool.childCount;i++)
        {
            Transform TargetPos = m_ObjectPool.GetChild (i);
            try
            {
                // The length test keeps Substring from throwing on short names; e.g.
                // "PreSetCameraPos_Hall" passes, while "Cam" is rejected before Substring runs.
                // Inactive groups are skipped.
                if (TargetPos.name.Length >= str.Length && TargetPos.name.Substring(0, str.Length) == str && TargetPos.gameObject.activeSelf)
                {
                    for (int j = 0; j < TargetPos.childCount; j++)
                    {
                        if (TargetPos.GetChild(j))
                        {
                            //　加载预制体
                            Object ViewPortPrefabs = Resources.Load("_sw/PreSetCamera");
                            // The prefab is loaded from Resources on every iteration; if the load
                            // does not yield a GameObject, the next access throws and is caught
                            // below.
                            GameObject prefab = Instantiate(ViewPortPrefabs) as GameObject;
                            //　挂载在ViewPort下
                            prefab.transform.SetParent(m_PreSetCameraContent);
                            //　设置名字
                            Text viewPortText = prefab.transform.Find("Text").GetComponent<Text>();
                            viewPortText.text = TargetPos.GetChild(j).name;
                            //　设置事件
                            int index = TargetPos.GetChild(j).transform.GetSiblingIndex();
                            prefab.GetComponent<Button>().onClick.AddListener(() => {
                                m_MainCamera.transform.position = TargetPos.GetChild(index).transform.position;
                                m_MainCamera.transform.eulerAngles = TargetPos.GetChild(index).transform.eulerAngles;
                            });
                        }
                    }
                }
            }
            catch(System.Exception e)
            {
                // A failure in one pool child is only logged, and the loop goes on with the next
                // child.
                Debug.Log("" + e);
            }
            
        }
    }
    /// <summary>
    /// 开启工具箱
    /// </summary>

    void AssitPanelIsShow()
    {
        // Opening hides the show button at once. Closing brings it back only after the wait in
        // WaitToActive and also closes the preset sub-panel.
        if (!isAssistShow)
        {
            RectTransMoveRight();
            m_ClickShowBtn.gameObject.SetActive(false);
        }
        else
        {
            RectTransMoveLeft();
            StartCoroutine(WaitToActive());
            if (m_PreCameraPanel.activeSelf)
            {
                m_PreCameraPanel.SetActive(false);
                isPreCameraPanelShow = false;
            }
        }
        isAssistShow = !isAssistShow;
    }
    /// <summary>
    /// 物体按钮点击之后的面板显示之关闭
    /// </summary>
    public void AssitPanelController()
    {
        // Does nothing when the panel is closed. When open, it jumps left by the same distance as
        // RectTransMoveLeft but without a tween, so the show button comes back at once.
        if (isAssistShow)
        {
            transform.localPosition = new Vector2(transform.localPosition.x - transform.GetComponent<RectTransform>().rect.width - m_ItemPanel.GetComponent<RectTransform>().rect.width, transform.localPosition.y);
            m_ClickShowBtn.gameObject.SetActive(true);
            if (m_PreCameraPanel.activeSelf)
            {
                m_PreCameraPanel.SetActive(false);
                isPreCameraPanelShow = false;
            }
            isAssistShow = false;
        }
    }
    /// <summary>
    /// 预览摄像机面板的开关
    /// </summary>
    void PreCameraPanelIsShow()
    {
        if (!isPreCameraPanelShow)
        {
            m_PreCameraPanel.SetActive(true);
        }
        else
        {
            m_PreCameraPanel.SetActive(false);
        }
        isPreCameraPanelShow = !isPreCameraPanelShow;
    }
    
    /// <summary>
    /// 查看全景
    /// </summary>

    void FullViewController()
    {
    }

    
    /// <summary>
    /// 动画过后显示ShowBtn
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitToActive()
    {
        // Half a second matches the tween length in AssitPanelMove, so the button appears once the
        // slide ends.
        yield return new WaitForSeconds(.5f);
        m_ClickShowBtn.gameObject.SetActive(true);
    }
    /// <summary>
    /// 动画的方法
    /// </summary>
    void RectTransMoveRight()
    {
        // The target is computed from the current position; e.g. at x = -500 with widths 300 and
        // 200 the target is x = 0, and moving left from there returns to -500.
        Vector2 targetPos= new Vector2(transform.localPosition.x + transform.GetComponent<RectTransform>().rect.width + m_ItemPanel.GetComponent<RectTransform>().rect.width,transform.localPosition.y);
        AssitPanelMove(transform as RectTransform,targetPos);
    }
    void RectTransMoveLeft()
    {
        Vector2 targetPos = new Vector2(transform.localPosition.x - transform.GetComponent<RectTransform>().rect.width - m_ItemPanel.GetComponent<RectTransform>().rect.width,transform.localPosition.y);
        AssitPanelMove(transform as RectTransform, targetPos);
    }

    void AssitPanelMove(RectTransform rectTrans,Vector2 targetPos)
    {
        // Tweens the local position over 0.5 seconds; SetAutoKill marks the tween to be released
        // when it completes.
        rectTrans.DOLocalMove(targetPos, .5f).SetAutoKill();
    }


}
