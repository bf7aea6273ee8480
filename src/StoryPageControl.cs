/*
 * Runs a paged storyboard editor: each frame it reads mouse and keyboard input, records which row
 * or text field was clicked, and carries out copy, cut, paste, insert and delete on the rows under
 * a grid transform. Shared static fields hold the clipboard state: m_RightMouseSelectObj,
 * m_CopyOrShearType, m_PasteType and m_ItemOfShearType. Copy or cut has to run before paste, and
 * paste picks its action from the combination of these values. Row moves, copies and deletes keep
 * the picture weights stored through GameManager in step with the grid by shifting the weights of
 * the other rows inside a GetPictrureBean callback. Saving walks every grid row and writes its
 * three texts and its element data back to its picture record.
 */
using System.Collections;
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Manager;
using DG.Tweening;
using UnityEngine.Events;
using System;

/// <summary>
/// Category of the last clicked target, set by LeftClickSelect. In this class Dialogue and Time
/// clicks are stored as Content, so only None, StoryAltasLine and Content are assigned here.
/// </summary>
public enum CopyOrShearType
{
    None,
    StoryAltasLine,
    Content,
    Dialogue,
    Time
}

/// <summary>
/// Category captured when copy or cut runs. Paste acts only when it matches the current
/// CopyOrShearType, so a copied row cannot be pasted into a text field and a copied text cannot be
/// pasted onto a row.
/// </summary>
public enum ItemOfShearType
{
    None,
    StoryAltasLine,
    Content,
    Dialogue,
    Time
}

/// <summary>
/// Which clipboard operation ran last. Start resets it to None, and paste does nothing while it is
/// None.
/// </summary>
public enum PasteType
{
    None,
    Copy,
    Sherar,
    Delete
}

public class StoryPageControl : MonoBehaviour
{

    /// <summary>
    /// Static, so the clipboard mode is shared by every instance and kept across instances until
    /// Start resets it.
    /// </summary>
    public static PasteType m_PasteType = PasteType.None;

    /// <summary>
    /// Set on left click; read by copy, cut and paste to decide between row handling and text
    /// handling.
    /// </summary>
    public static CopyOrShearType m_CopyOrShearType;

    /// <summary>
    /// Copied from m_CopyOrShearType when copy or cut runs, so paste can check that the clipboard
    /// content fits the current target.
    /// </summary>
    public static ItemOfShearType m_ItemOfShearType;

    /// <summary>
    /// Upper bound for NextPage and JumpPage. This class never changes it, so while it stays 0,
    /// NextPage returns at once and JumpPage rejects every page number.
    /// </summary>
    public int pageCount = 0;

    /// <summary>
    /// Rows shown per page: page index p shows grid children p*5 through p*5+4, so page index 2
    /// shows children 10 to 14.
    /// </summary>
    public const int ONE_PAGE_MAX = 5; // one page can cantin number

    /// <summary>
    /// Zero-based page index, static so that every instance shares the same page position.
    /// </summary>
    [HideInInspector]
    public static int currentPageIndex = 0;

    /// <summary>
    /// 显示当前页
    /// </summary>
    public UnityEngine.UI.Text pageIndexText;

    /// <summary>
    /// 下一页按钮
    /// </summary>
    public UnityEngine.UI.Button nextPageBtn;

    /// <summary>
    /// 上一页按钮
    /// </summary>
    public UnityEngine.UI.Button lastPageBtn;

    /// <summary>
    /// 增加分镜按钮
    /// </summary>
    public UnityEngine.UI.Button addStoryAltasBtn;

    /// <summary>
    /// 分镜单元清单
    /// </summary>
    private List<GameObject> StoryAltasPictureList = new List<GameObject>();

    /// <summary>
    /// 所有分镜板
    /// </summary>
    private List<GameObject> StoryAtlasList = new List<GameObject>();

    /// <summary>
    /// 分镜区域
    /// </summary>
    public static Transform m_PrivatetoryPanel_GridPanel;

    /// <summary>
    /// Finds the grid lazily by a fixed hierarchy path under UIRoot and caches it. Unity's
    /// overloaded null test treats a destroyed transform as false, so the lookup runs again after
    /// the grid is destroyed.
    /// </summary>
    public static Transform m_StoryPanel_GridPanel
    {
        get
        {
            if (!m_PrivatetoryPanel_GridPanel)
            {
                // GameObject.Find returns null if UIRoot is absent, and the chained .transform
                // then throws.
                m_PrivatetoryPanel_GridPanel = GameObject.Find("UIRoot").transform.Find("StoryboardPanel/StoryPanelBG/StoryPanel/Panel/Panel/GridPanel");
            }

            return m_PrivatetoryPanel_GridPanel;
        }
    }
    /// <summary>
    /// 小窗口-分镜板错位
    /// </summary>
    private GameObject msherTrans;

    /// <summary>
    /// 分隔按钮
    /// </summary>
    public UnityEngine.UI.Button m_DeleteStoryAltasLine;

    private Transform m_SelectObj;

    /// <summary>
    /// 中键新建分镜
    /// </summary>
    public UnityEngine.UI.Button m_AddAltasInsert;

    /// <summary>
    /// 复制按钮
    /// </summary>
    public UnityEngine.UI.Button m_CopyStoryAltas;

    /// <summary>
    /// 粘贴按钮
    /// </summary>
    public UnityEngine.UI.Button m_PasteStoryAltas;

    /// <summary>
    /// 剪切按钮
    /// </summary>
    public UnityEngine.UI.Button m_SheArSotryAltas;

    /// <summary>
    /// 中键删除分镜
    /// </summary>
    public Button m_RightClickDeletaSelect;

    /// <summary>
    /// 右键菜单选择添加分镜
    /// </summary>
    public static GameObject m_RightAddStoryAltas;

    /// <summary>
    /// 当前选中的复制/剪切/粘贴对象
    /// </summary>
    public static GameObject m_RightMouseSelectObj;

    /// <summary>
    /// 右键菜单选择删除
    /// </summary>
    public static GameObject m_RightMouseSelectDelete;

    /// <summary>
    /// 分镜剪切-复制-粘贴文字
    /// </summary>
    public static string m_RightMouseCopyOrShearText;

    /// <summary>
    /// 分镜剪切-复制-粘贴按钮图片
    /// </summary>
    public static Sprite m_RightMouseCopyOrShearSprite;

    /// <summary>
    /// 分镜剪切-复制-粘贴按钮图片名字
    /// </summary>
    public static string m_RightMouseCopyOrShearSpriteName;

    /// <summary>
    /// 当前选中物体
    /// </summary>
    public static GameObject NowSelectGameObj;

    /// <summary>
    /// 是否为上箭头判断
    /// </summary>
    bool isUpArrow;

    /// <summary>
    /// 中键新建的分镜板
    /// </summary>
    public static GameObject m_RightMouseNewAddObj;

    /// <summary>
    /// 中键选中的复制操作物体
    /// </summary>
    private GameObject m_RightSelectCopyObj;

    /// <summary>
    /// 右键菜单
    /// </summary>
    public static GameObject m_PrivaterightClickPanel;

    /// <summary>
    /// Looks up the right-click menu by name under CommonVariable.Instance.m_StoryPanel the first
    /// time it is needed, and again whenever the cached object has been destroyed.
    /// </summary>
    public static GameObject m_rightClickPanel
    {
        get
        {
            if (!m_PrivaterightClickPanel)
            {
                m_PrivaterightClickPanel = CommonVariable.Instance.m_StoryPanel.Find("RightClickStoryAltasPanel").gameObject;
            }

            return m_PrivaterightClickPanel;
        }
    }

    /// <summary>
    /// 检测左键选中的物体
    /// </summary>
    private GameObject m_LeftRightClickGameObj;

    /// <summary>
    /// 左键选中-插入点前string
    /// </summary>
    private string m_UnSelectedFrontText;

    /// <summary>
    /// 左键选中-拖蓝string
    /// </summary>
    string m_SelectedText;

    /// <summary>
    /// 左键选中-插入点后string
    /// </summary>
    private string m_UnSelectedBehindText;

    /// <summary>
    /// Set in Start; BackTo3DPage uses it to show the project tree again.
    /// </summary>
    private ProjectPanel mProjectPanel;

    /// <summary>
    /// Editor arrow buttons that page the highlight up and down like the arrow keys; found by path
    /// in Start.
    /// </summary>
    private Button mleftBtn;
    private Button mrightBtn;
    /// <summary>
    /// Top bar button that opens the recycle bin panel.
    /// </summary>
    private Button mStoryBoardRecyleBtn;

    /// <summary>
    /// 鼠标在分镜版位置(content区域)
    /// </summary>
    [HideInInspector]
    public static Vector2 mousePosInGridPanel;

    /// <summary>
    /// 镜号宽度
    /// </summary>
    float m_MirrorNumberWidth;

    /// <summary>
    /// 分镜间的距离
    /// </summary>
    public static float m_GridSpace = 0.0f;

    /// <summary>
    /// 分镜板Y坐标
    /// </summary>
    public static float m_GridCellY = 0.0f;

    /// <summary>
    /// 单分镜最小高度
    /// </summary>
    public static float m_MirrorOriHeight = 0.0f;

    /// <summary>
    /// 跳转页数
    /// </summary>
    public Button JumpPageBtn;

    /// <summary>
    /// 界面文本-跳转页数
    /// </summary>
    public InputField m_JumpPageText;

    Canvas cav;

    /// <summary>
    /// Static result slot for GetChildText. It persists between calls, so a search that matches
    /// nothing returns the text found by the previous call.
    /// </summary>
    static string m_StringText;

    /// <summary>
    /// Static result slot for GetTransForm; a search with no match returns the previous call's
    /// transform.
    /// </summary>
    static Transform m_returnTrans;

    /// <summary>
    /// Static result slot for GetTransformByTag; a search with no match returns the previous call's
    /// transform.
    /// </summary>
    static Transform m_GetTransByTag;

    /// <summary>
    /// 判断是否是拷贝
    /// </summary>
    bool isCopy;

    /// <summary>
    /// 返回3D视图按钮
    /// </summary>
    public UnityEngine.UI.Button m_BackTo3Dpage;

    /// <summary>
    /// 主界面Manger
    /// </summary>
    private UIRootManager m_UIRootManager;

    /// <summary>
    /// 被剪切Parent
    /// </summary>
    private Transform m_ShearParent;

    private Vector3 m_RelativePos;

    /// <summary>
    /// 画面上是否鼠标
    /// </summary>
    public static bool isEnter;

    /// <summary>
    /// True while LeftControl is held; Update uses it to detect Ctrl+C.
    /// </summary>
    bool isPressCtrl;
    bool IsPressCtrl
    {
        get
        {
            return isPressCtrl;
        }
        set
        {
            isPressCtrl = value;
        }
    }

    /// <summary>
    /// Set and cleared together with isPressCtrl; Update uses it to detect Ctrl+V.
    /// </summary>
    bool isPaste = false;
    bool IsPaste
    {
        get
        {
            return isPaste;
        }
        set
        {
            isPaste = value;
        }
    }
    /// <summary>
    /// 分镜摄像头
    /// </summary>
    private Transform mStoryEditor;
    /// <summary>
    /// Finds the object tagged StoryEditor on first use and caches it. FindGameObjectWithTag
    /// returns null when no object has the tag, and reading .transform on that null then throws.
    /// </summary>
    public Transform StoryEditor
    {
        get
        {
            if (!mStoryEditor)
            {
                mStoryEditor = GameObject.FindGameObjectWithTag("StoryEditor").transform;
            }
            return mStoryEditor;
        }
    }

    public GameObject btn_EditorStoryboard;

    /// <summary>
    /// MVCS总控制
    /// </summary>
    private ControllerManager controller;

    /// <summary>
    /// Caches the MVCS controller before any Start runs; RightClickDelete reads its view to clear
    /// the editor image.
    /// </summary>
    private void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;
    }

    // Use this for initialization
    void Start()
    {
        // The static paste mode can still hold a value from an earlier instance, so clear it
        // before the buttons are wired.
        m_PasteType = PasteType.None;

        //按钮监听
        m_CopyStoryAltas.onClick.AddListener(delegate ()
        {
            CopyStroyAltas();
        });

        // Cut button marks the current target as cut; the row or text is moved or removed when
        // paste runs.
        m_SheArSotryAltas.onClick.AddListener(delegate ()
        {
            SheArStoryAltas();
        });

        // The lambda reads m_RightSelectCopyObj when it is clicked, so it always passes the latest
        // copy source.
        m_PasteStoryAltas.onClick.AddListener(delegate ()
        {
            PastStroyAltas(m_RightSelectCopyObj);
        });

        // The lambda passes the static m_RightMouseSelectDelete as it is at click time; it is set
        // outside this class.
        m_RightClickDeletaSelect.onClick.AddListener(delegate ()
        {
            RightClickDelete(m_RightMouseSelectDelete);
        });

        // Looked up by path from UIRoot; GetComponent returns null if that object has no
        // ProjectPanel.
        mProjectPanel =UnityEngine.GameObject.Find("UIRoot").transform.Find("ProjectPanel").GetComponent<ProjectPanel>();
        //返回3D页面
        m_BackTo3Dpage.onClick.AddListener(BackTo3DPage);

        // Loads the row prefab only to measure the width of its first child (the shot-number
        // column); the prefab is not instantiated here.
        GameObject MirrorItem = (Resources.Load("_sw/StoryAltasItem")) as GameObject;
        m_MirrorNumberWidth = MirrorItem.transform.GetChild(0).GetComponent<RectTransform>().rect.width;
        // Row metrics come from the grid's GridLayoutGroup, so the layout settings in the scene
        // decide them.
        m_GridSpace = m_StoryPanel_GridPanel.GetComponent<GridLayoutGroup>().spacing.y;
        m_GridCellY = m_StoryPanel_GridPanel.GetComponent<GridLayoutGroup>().cellSize.y;
        // A cell height of 200 gives a minimum row height of 190.
        m_MirrorOriHeight = m_GridCellY - 10;
        cav = CommonVariable.Instance.m_2DCanvas;

        // The right-click menu starts hidden; Update and the action methods hide it again after
        // each use.
        m_rightClickPanel.SetActive(false);

        mleftBtn = transform.Find("EdiotrPanelBG/StoryEditor/Left").GetComponent<Button>();
        mrightBtn = transform.Find("EdiotrPanelBG/StoryEditor/Right").GetComponent<Button>();
        mStoryBoardRecyleBtn = transform.Find("TopPanel/Recycle").GetComponent<Button>();

        // Recycle button opens the recycle bin panel through m_UIRootManager.
        mStoryBoardRecyleBtn.onClick.AddListener(()=> {

            m_UIRootManager.ShowUIPanel(UIPanelType.RecycleBinPanel);

        });

        // Editor arrows reuse the same refresh-then-move steps as the arrow keys.
        mleftBtn.onClick.AddListener(() =>
        {
            LeftUpPage();
        });

        mrightBtn.onClick.AddListener(() =>
        {
            RightDownPage();
        });

    }

    // Update is called once per frame
    void Update()
    {
        // On left press, update the highlighted row from the UI object the EventSystem has
        // selected.
        if (Input.GetMouseButtonDown(0))
        {
            GameObject LeftObj = EventSystem.current.currentSelectedGameObject;
            //上下箭头确定
            UpOrDownArrowShow(LeftObj);


            Debug.Log("go:" + LeftObj);
        }

        // Each arrow press rebuilds the row list first so the indices follow the current grid
        // order.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            UpOrDownArrow();
            NowSelectUpShow();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            UpOrDownArrow();
            NowSelectDownShow();
        }

        //左键选中判断
        if (Input.GetMouseButtonDown(0))
        {
            GameObject LeftSelectGameObj = EventSystem.current.currentSelectedGameObject;
            if (LeftSelectGameObj)
            {
                LeftClickSelect(LeftSelectGameObj);

                Debug.Log(LeftSelectGameObj.name);

                return;
            }
        }

        //当按下ctrl时  
        if (Input.GetKey(KeyCode.LeftControl))
        {
            //则ctrl标志变换为激活状态    
            IsPressCtrl = true;

            IsPaste = true;

        }

        //当松开ctrl时   
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            //则ctrl标志变换为非激活状态             
            IsPressCtrl = false;

            IsPaste = false;
        }

        // Ctrl+C runs the same copy as the menu button; the returned row is ignored.
        if (IsPressCtrl)
        {
            //当ctrl被激活并且按下C时  
            if (Input.GetKeyDown(KeyCode.C))
            {

                CopyStroyAltas();
            }
        }

        // Ctrl+V pastes using the copy source recorded by the last copy or cut.
        if (IsPaste)
        {
            //当ctrl被激活并且按下V时  
            if (Input.GetKeyDown(KeyCode.V))
            {
                PastStroyAltas(m_RightSelectCopyObj);
            }
        }

        // Only reached on a left press with nothing selected, because the earlier check returns
        // when there is a selection; IsCloseRightPanel then hides the menu.
        if (Input.GetMouseButtonDown(0))
        {

            GameObject obj = EventSystem.current.currentSelectedGameObject;

            IsCloseRightPanel(obj);

        }

        //ESC取消右键面板
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_rightClickPanel.activeSelf)
            {
                m_rightClickPanel.SetActive(false);
            }

        }

        // Right press stores the mouse position in the grid's local space. Passing a null camera
        // suits a Screen Space Overlay canvas.
        if (Input.GetMouseButtonDown(1))
        {
            //鼠标位置  
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_StoryPanel_GridPanel.GetComponent<RectTransform>(), Input.mousePosition, null, out mousePosInGridPanel);
            Debug.Log("mouse" + mousePosInGridPanel);
        }

        //获取光标所选择的输入框文字
        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            if (GameManager.Instance.mPageType == PageType.StoryboardPage)
            {
                //左键选中

                GameObject m_ResultObj = EventSystem.current.currentSelectedGameObject;

                if (m_ResultObj)
                {
                    if (m_ResultObj.GetComponent<InputField>())
                    {
                        InputField m_text = m_ResultObj.GetComponent<InputField>();

                        // The caret sits left of the anchor after a backward selection, so each
                        // piece takes the smaller of the two indices as its boundary. With no
                        // selection, caret equals anchor, the selection is empty and the text
                        // splits at the caret.
                        if (m_text.caretPosition > m_text.selectionAnchorPosition)
                        {
                            m_UnSelectedFrontText = m_text.text.Substring(0, m_text.selectionAnchorPosition);
                        }
                        else
                        {
                            m_UnSelectedFrontText = m_text.text.Substring(0, m_text.caretPosition);
                        }

                        if (m_text.caretPosition > m_text.selectionAnchorPosition)
                        {
                            m_UnSelectedBehindText = m_text.text.Substring(m_text.caretPosition, m_text.text.Length - m_text.caretPosition);
                        }
                        else
                        {
                            m_UnSelectedBehindText = m_text.text.Substring(m_text.selectionAnchorPosition, m_text.text.Length - m_text.selectionAnchorPosition);
                        }

                        if (m_text.caretPosition > m_text.selectionAnchorPosition)
                        {
                            m_SelectedText = m_text.text.Substring(m_text.selectionAnchorPosition, m_text.caretPosition - m_text.selectionAnchorPosition);
                        }
                        else
                        {
                            m_SelectedText = m_text.text.Substring(m_text.caretPosition, m_text.selectionAnchorPosition - m_text.caretPosition);
                        }
                    }
                }

            }

        }

    }

    private void FixedUpdate()
    {

    }

    /// <summary>
    /// 右键菜单消失
    /// </summary>
    /// <param name="go"></param>
    private void IsCloseRightPanel(GameObject go)
    {
        // No selection means the click landed outside any UI control, so the menu is closed.
        if (go == null)
        {
            if (m_rightClickPanel != null && m_rightClickPanel.activeSelf)
            {

                m_rightClickPanel.SetActive(false);
            }
        }
        else
        {
            // Clicking one of the menu's own buttons (Add, Copy, Shear, Paste, Delete) leaves the
            // menu open for that button's handler, which hides it.
            if ((go.name != "Add") && (go.name != "Copy") && (go.name != "Shear") && (go.name != "Paste") && (go.name != "Delete"))
            {
                if (m_rightClickPanel != null && m_rightClickPanel.activeSelf)
                {

                    m_rightClickPanel.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 上翻标签
    /// </summary>
    void LeftUpPage()
    {
        // Rebuilds the row list, then moves the highlight one row up.
        UpOrDownArrow();
        NowSelectUpShow();
    }

    /// <summary>
    /// 下翻标签
    /// </summary>
    void RightDownPage()
    {
        // Rebuilds the row list, then moves the highlight one row down.
        UpOrDownArrow();
        NowSelectDownShow();
    }

    /// <summary>
    /// 选中物体子物体接受方向键操作
    /// </summary>
    /// <param name="go"></param>
    private void UpOrDownArrowShow(GameObject go)
    {
        // Sets which row the arrow keys act on. A SpriteObj sits three levels below its row, while
        // a DeleteAltasLine object is a direct child of its row. Clicking a text field clears the
        // highlight, and any other object leaves it unchanged.
        if (go != null)
        {
            if (go.tag == "SpriteObj")
            {
                NowSelectGameObj = go.transform.parent.parent.parent.gameObject;
            }
            else if (go.tag == "DeleteAltasLine")
            {
                NowSelectGameObj = go.transform.parent.gameObject;
            }
            else if ((go.name == "Content") || (go.name == "Dialogue") || (go.name == "Time"))
            {
                NowSelectGameObj = null;
            }
        }
    }

    /// <summary>
    /// 上下按钮控件选择
    /// </summary>
    void UpOrDownArrow()
    {
        // Enumerating a Transform yields all its children, active or not, so rows on hidden pages
        // are in the list and arrow moves can step onto them.
        StoryAltasPictureList.Clear();


        foreach (Transform trans in m_StoryPanel_GridPanel.transform)
        {
            StoryAltasPictureList.Add(trans.gameObject);
        }
    }

    /// <summary>
    /// 点中上翻键所选物体
    /// </summary>
    void NowSelectUpShow()
    {
        // Linear search for the highlighted row. At index 0 nothing changes and the row keeps its
        // thick outline.
        if (!NowSelectGameObj) { return; }

        for (int i = 0; i < StoryAltasPictureList.Count; i++)
        {
            if (NowSelectGameObj == StoryAltasPictureList[i])
            {
                if ((i - 1) >= 0)
                {
                    // Restores the default outline width of 1 on the row being left before the
                    // highlight moves.
                    Transform[] outline = NowSelectGameObj.GetComponentsInChildren<Transform>();

                    foreach (Transform m_ShadowOutline in outline)
                    {
                        if (m_ShadowOutline.GetComponent<Outline>())
                        {
                            m_ShadowOutline.GetComponent<Outline>().effectDistance = new Vector2(1.0f, 1.0f);
                        }
                    }
                    NowSelectGameObj = StoryAltasPictureList[i - 1];
                    CommonShow();
                    break;
                }
                else
                {
                    return;

                }
            }
        }
    }

    /// <summary>
    /// Draws the highlighted row and loads it into the editor. It widens every Outline in the row
    /// to 2 and copies the row's sprite into the editor image. It then shows only the editor items
    /// paired with the row's elements.
    /// </summary>
    private void CommonShow()
    {

        if (NowSelectGameObj != null)
        {
            Transform[] outline = NowSelectGameObj.GetComponentsInChildren<Transform>();

            foreach (Transform m_ShadowOutline in outline)
            {
                if (m_ShadowOutline.GetComponent<Outline>())
                {
                    m_ShadowOutline.GetComponent<Outline>().effectDistance = new Vector2(2.0f, 2.0f);
                }
            }

            // Names the editor after the row's sibling index; RightClickDelete compares this name
            // to decide whether to clear the editor image.
            ScreenShot.m_screenShotInstance.m_StoryEditor.name = NowSelectGameObj.transform.GetSiblingIndex().ToString();

            // GetTransformByTag returns the last SpriteObj in the row, or the previous lookup's
            // result if the row has none.
            Transform movtrans = GetTransformByTag(NowSelectGameObj.transform, "SpriteObj");

            ScreenShot.m_screenShotInstance.m_StoryEditor.GetComponent<Image>().sprite = movtrans.GetComponent<Image>().sprite;

            // Hides every editor item under the editor's first child before switching on the ones
            // that belong to this row.
            if (ScreenShot.m_screenShotInstance.m_StoryEditor.transform.GetChild(0).childCount != 0)
            {
                foreach (Transform trans in ScreenShot.m_screenShotInstance.m_StoryEditor.transform.GetChild(0))
                {
                    trans.gameObject.SetActive(false);
                }
            }

            if (movtrans.childCount != 0)
            {
                foreach (Transform spTrans in movtrans)
                {
                    // EleEdiotrMark pairs editor items (keys) with row elements (values). It is
                    // searched once per row child, so the cost is children times entries, and
                    // every key whose value matches is shown.
                    foreach (KeyValuePair<GameObject, GameObject> kv in element.EleEdiotrMark)
                    {
                        if (kv.Value.Equals(spTrans.gameObject))
                        {
                            GameObject item = kv.Key;
                            item.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点中下翻键所选物体
    /// </summary>
    void NowSelectDownShow()
    {
        // Mirror of NowSelectUpShow: at the last index in the list nothing changes.
        if (!NowSelectGameObj) { return; }

        for (int i = 0; i < StoryAltasPictureList.Count; i++)
        {
            if (NowSelectGameObj == StoryAltasPictureList[i])
            {
                if ((i + 1) < StoryAltasPictureList.Count)
                {
                    // Restores outline width 1 on the row being left before the highlight moves
                    // down.
                    Transform[] outline = NowSelectGameObj.GetComponentsInChildren<Transform>();

                    foreach (Transform m_ShadowOutline in outline)
                    {
                        if (m_ShadowOutline.GetComponent<Outline>())
                        {
                            m_ShadowOutline.GetComponent<Outline>().effectDistance = new Vector2(1.0f, 1.0f);
                        }
                    }

                    NowSelectGameObj = StoryAltasPictureList[i + 1];

                    CommonShow();

                    break;
                }
                else
                {
                    return;

                }
            }
        }
    }

    /// <summary>
    /// 左键点击选中
    /// </summary>
    /// <param name="LeftSelectGameObj"></param>
    private void LeftClickSelect(GameObject LeftSelectGameObj)
    {
        // Maps the clicked object to a copy/cut target and category. Name checks run before the
        // parent test, so a field named Content is stored as the field even if it sits directly
        // under the grid. Objects that match none of the cases leave the previous target and
        // category unchanged.
        if (LeftSelectGameObj != null)
        {
            // The shot-number cell selects its whole row through its parent.
            if (LeftSelectGameObj.name == "MirrorNumber")
            {
                m_CopyOrShearType = CopyOrShearType.StoryAltasLine;

                m_RightMouseSelectObj = LeftSelectGameObj.transform.parent.gameObject;
            }
            else if (LeftSelectGameObj.name == "Content")
            {
                m_CopyOrShearType = CopyOrShearType.Content;

                m_RightMouseSelectObj = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.name == "Dialogue")
            {
                m_CopyOrShearType = CopyOrShearType.Content;

                m_RightMouseSelectObj = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.name == "Time")
            {
                m_CopyOrShearType = CopyOrShearType.Content;

                m_RightMouseSelectObj = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.transform.parent == m_StoryPanel_GridPanel)
            {
                m_CopyOrShearType = CopyOrShearType.StoryAltasLine;

                m_RightMouseSelectObj = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.tag == "SpriteObj")
            {
                m_CopyOrShearType = CopyOrShearType.StoryAltasLine;

                // A picture three levels below the row selects the whole row.
                m_RightMouseSelectObj = LeftSelectGameObj.transform.parent.parent.parent.gameObject;
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// 增加分镜
    /// </summary>
    public static void AddStroyAltas()
    {
        // Appends an empty row at the end of the grid. Its GameObject name and shot-number text
        // are set to its 1-based position, so with 7 rows the new one gets index 7 and is named
        // "8".
        GameObject item = (Resources.Load("_sw/StoryAltasItem")) as GameObject;
        GameObject temp = GameObject.Instantiate(item);
        // SetParent keeps the world transform by default, so the scale is reset to one after
        // parenting.
        temp.transform.SetParent(m_StoryPanel_GridPanel);
        temp.transform.SetAsLastSibling();

        int mirrorId = temp.transform.GetSiblingIndex();

        temp.name = (mirrorId + 1).ToString();

        // GetTransForm can return the previous lookup's result when the new row has no MirrorText.
        if (GetTransForm(temp.transform, "MirrorText").GetComponent<Text>() != null)
        {
            GetTransForm(temp.transform, "MirrorText").GetComponent<Text>().text = (mirrorId + 1).ToString();

        }

        temp.transform.localScale = Vector3.one;

        // Adding a row from the menu also closes the menu.
        if (m_rightClickPanel.activeInHierarchy)
        {
            m_rightClickPanel.SetActive(false);
        }

    }


    /// <summary>
    /// 上翻分镜
    /// </summary>
    private void UpPage()
    {
        // Page 0 is the first page, so there is nothing above it.
        if (currentPageIndex <= 0)
            return;

        currentPageIndex--;


        ShowStroyAltasWithPageIndex(currentPageIndex);
    }

    /// <summary>
    /// 下翻分镜
    /// </summary>
    private void NextPage()
    {
        // Stops at pageCount - 1; with pageCount 0 every call returns here.
        if (currentPageIndex + 1 >= pageCount)
            return;

        currentPageIndex++;


        ShowStroyAltasWithPageIndex(currentPageIndex);
    }

    /// <summary>
    /// 跳转到某页
    /// </summary>
    /// <param name="jumpPage"></param>
    private void JumpPage(string jumpPage)
    {
        // jumpPage is 1-based: "3" selects page index 2. int.Parse throws FormatException on text
        // that is not a number.
        if(jumpPage != string.Empty)
        {
            // Accepts only 1 through pageCount.
            if (int.Parse(jumpPage) - 1 < 0 || int.Parse(jumpPage) > pageCount)
            {
                return;
            }

            currentPageIndex = (int.Parse(jumpPage) - 1);


            // Hide every row first, then show the chosen page's slice.
            for (int i = 0; i < m_StoryPanel_GridPanel.childCount; i++)
            {
                m_StoryPanel_GridPanel.GetChild(i).gameObject.SetActive(false);

            }


            // endInd is the index of the first row on the page: page index 2 starts at child 10.
            int endInd = currentPageIndex * ONE_PAGE_MAX;

            for (int i = endInd; i < m_StoryPanel_GridPanel.childCount; i++)
            {
                // Shows at most ONE_PAGE_MAX rows; the last page may show fewer.
                if (i - endInd < ONE_PAGE_MAX)
                {
                    m_StoryPanel_GridPanel.GetChild(i).gameObject.SetActive(true);
                    
                }
                else
                {
                    break;
                }
                
            }
        }


    }

    /// <summary>
    /// 显示分镜板
    /// </summary>
    /// <param name="pageIndex"></param>
    private void ShowStroyAltasWithPageIndex(int pageIndex)
    {


        // Same paging as JumpPage without range checks; an index past the last row leaves every
        // row hidden.
        currentPageIndex = pageIndex;

        for (int i = 0; i < m_StoryPanel_GridPanel.childCount; i++)
        {
            m_StoryPanel_GridPanel.GetChild(i).gameObject.SetActive(false);
        }


        int endInd = pageIndex * ONE_PAGE_MAX;

        for (int i = endInd; i < m_StoryPanel_GridPanel.childCount; i++)
        {
            if (i - endInd < ONE_PAGE_MAX)
            {
                m_StoryPanel_GridPanel.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Coroutine that waits until the end of the current frame once and then ends.
    /// </summary>
    public static IEnumerator nowCount(int index)
    {
        yield return new WaitForEndOfFrame();
    }


    /// <summary>
    /// 多对象选择删除
    /// </summary>
    /// <param name="m_RightMouseSelectDelete"></param>
    public void RightClickDelete(GameObject m_RightMouseSelectDelete)
    {
        // The parameter hides the static field of the same name. With nothing to delete, only the
        // menu is closed.
        if (m_RightMouseSelectDelete == null)
        {
            if (m_rightClickPanel)
            {
                m_rightClickPanel.SetActive(false);
            }

            return;
        }

        // Only whole rows, tagged StoryAltasLine, are deleted; any other object only closes the
        // menu.
        if (m_RightMouseSelectDelete.tag == "StoryAltasLine")
        {
            // GetComponentsInChildren includes the row itself, and each SpriteObj found has its
            // scene elements removed.
            Transform[] SpriteTrans = m_RightMouseSelectDelete.GetComponentsInChildren<Transform>();

            foreach (Transform eleSpriteTrans in SpriteTrans)
            {

                if (eleSpriteTrans.tag == "SpriteObj")
                {
                    EleDelete.CommonRemoveEle(eleSpriteTrans.gameObject);

                    // The editor is named after the sibling index of the row it shows (see
                    // CommonShow), so this clears the editor image only when it shows the row
                    // being deleted.
                    if (controller.view.mStoryEdior.name == eleSpriteTrans.transform.parent.parent.parent.GetSiblingIndex().ToString())
                    {
                        if (controller.view.mStoryEdior.GetComponent<Image>().sprite != null)
                        {
                            controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
                        }
                    }
                }

            }

            // The row's name is parsed as its picture id; int.Parse throws on a name that is not a
            // number.
            long deleteId = int.Parse(m_RightMouseSelectDelete.transform.name);
            DB_SigPictrureBean deleteStoryAltas = GameManager.Instance.SelectSigPictureFromID(deleteId);

            // SelectSigPictureFromID's result is used without a null check; a row with no record
            // makes this line throw.
            int DelectItemWeight = deleteStoryAltas.weight;

            //更改删除项之后的权重
            GameManager.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) => {

                // Closes the gap left by the deleted row: records in SceneSave or Delete status
                // are skipped, and every other weight above the deleted one drops by 1, so weights
                // 1–5 with 3 deleted become 1, 2, 3 (was 4), 4 (was 5).
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }

                    if (dblist[i].weight > DelectItemWeight)
                    {
                        int alterid = dblist[i].weight - 1;

                        GameManager.Instance.UpdateSigPictureWeight(dblist[i].id, alterid);
                    }
                }

                // The record is only marked Delete, not removed; the grid row is destroyed after
                // the weights are shifted.
                GameManager.Instance.UpdateSigPictureStatus(deleteId, (int)EnumController.StoryStatus.Delete);

                Destroy(m_RightMouseSelectDelete);
            });
        }
        else
        {
            if (m_rightClickPanel)
            {
                m_rightClickPanel.SetActive(false);
            }

            return;
        }

        m_rightClickPanel.SetActive(false);
        m_RightMouseSelectDelete = null;
    }

    /// <summary>
    /// Delegates to the StoryboardItem on obj and returns true once that call returns; obj must
    /// carry a StoryboardItem.
    /// </summary>
    public bool DeletePicture(GameObject obj)
    {
        StoryboardItem target = obj.GetComponent<StoryboardItem>();
        target.DeletePicture();
        return true;
    }

    /// <summary>
    /// Asks the row's StoryboardItem to remove itself from the storyboard panel.
    /// </summary>
    public void DeleteOneLine(GameObject obj)
    {
        StoryboardItem target = obj.GetComponent<StoryboardItem>();
        target.RemoveFromStoryboardPanel();
    }

    /// <summary>
    /// 复制分镜板
    /// </summary>
    private GameObject CopyStroyAltas()
    {
        // With no clicked target, close the menu and return null.
        if (m_RightMouseSelectObj == null)
        {
            if (m_rightClickPanel)
            {
                m_rightClickPanel.SetActive(false);
            }
            
            return null;

        }

        // The paste mode becomes Copy even when the category check below then returns null.
        m_PasteType = PasteType.Copy;

        m_rightClickPanel.SetActive(false);

        // With no category, the clipboard category is cleared, so paste finds no match until the
        // next copy.
        if (m_CopyOrShearType == CopyOrShearType.None) { m_ItemOfShearType = ItemOfShearType.None; return null; }

        if (m_CopyOrShearType == CopyOrShearType.StoryAltasLine)
        {
            m_ItemOfShearType = ItemOfShearType.StoryAltasLine;

            // A row that is still dimmed from an earlier cut gets its normal colours back: white
            // picture, opaque grey fields.
            if (msherTrans)
            {
                (GetTransformByTag(msherTrans.transform, "SpriteObj").GetComponent<Image>()).color = new Color(1, 1, 1, 1);
                (GetTransForm(msherTrans.transform, "Content").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
                (GetTransForm(msherTrans.transform, "Dialogue").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
                (GetTransForm(msherTrans.transform, "Time").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
            }

                // A row copy keeps a reference to the source row only; the new row is built from
                // it at paste time.
                m_RightSelectCopyObj = m_RightMouseSelectObj;

            m_RightMouseCopyOrShearSprite = null;
            m_RightMouseCopyOrShearSpriteName = null;

            m_RightMouseCopyOrShearText = string.Empty;

            return m_RightSelectCopyObj;
        }
        else if (m_CopyOrShearType == CopyOrShearType.Content)
        {
            // Text copy: the source becomes the row that holds the clicked field, two levels up.
            m_ItemOfShearType = ItemOfShearType.Content;

            m_RightSelectCopyObj = m_RightMouseSelectObj.transform.parent.parent.gameObject;

            // Stores the text selected at the last mouse release. If the target is not an
            // InputField, the stored text keeps its previous value.
            if (m_RightMouseSelectObj.GetComponent<InputField>())
            {
                m_RightMouseCopyOrShearText = m_SelectedText;
            }

            m_RightMouseCopyOrShearSprite = null;
            m_RightMouseCopyOrShearSpriteName = null;

            return m_RightSelectCopyObj;
        }
        else
        {
            return null;

        }
    }

    /// <summary>
    /// 剪切分镜
    /// </summary>
    private void SheArStoryAltas()
    {
        // Cut follows the same steps as copy, but a row is dimmed and marked until paste, while a
        // text selection is removed at once.
        if (m_RightMouseSelectObj == null)
        {
            m_rightClickPanel.SetActive(false);
            return;
        }

        m_PasteType = PasteType.Sherar;

        // With no category the method returns before the menu is closed, so the menu stays open.
        if (m_CopyOrShearType == CopyOrShearType.None)
        {
            m_ItemOfShearType = ItemOfShearType.None;
            return;
        }

        if (m_CopyOrShearType == CopyOrShearType.StoryAltasLine)
        {
            m_ItemOfShearType = ItemOfShearType.StoryAltasLine;
            // Only one row can be marked as cut; the earlier one gets its normal colours back.
            if (msherTrans)
            {
                (GetTransformByTag(msherTrans.transform, "SpriteObj").GetComponent<Image>()).color = new Color(1, 1, 1, 1);
                (GetTransForm(msherTrans.transform, "Content").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
                (GetTransForm(msherTrans.transform, "Dialogue").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
                (GetTransForm(msherTrans.transform, "Time").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
            }

            msherTrans = m_RightMouseSelectObj;

            // Dims the cut row's picture and fields to grey with alpha 160/255 so the pending move
            // can be seen.
            GetTransformByTag(msherTrans.transform, "SpriteObj").GetComponent<Image>().color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 160 / 255f);
            GetTransForm(msherTrans.transform, "Content").GetComponent<Image>().color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 160 / 255f);
            GetTransForm(msherTrans.transform, "Dialogue").GetComponent<Image>().color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 160 / 255f);
            GetTransForm(msherTrans.transform, "Time").GetComponent<Image>().color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 160 / 255f);

            // The cut row is also stored as the copy source, so paste's null check passes.
            m_RightSelectCopyObj = m_RightMouseSelectObj;

            Debug.Log("changeColor:" + GetTransForm(msherTrans.transform, "MirrorNumber").GetComponent<Image>().color);
            Debug.Log("changerColor:" + GetTransformByTag(msherTrans.transform, "SpriteObj").GetComponent<Image>().color);


            m_RightMouseCopyOrShearSprite = null; ;
            m_RightMouseCopyOrShearSpriteName = null;

            m_RightMouseCopyOrShearText = null;



        }
        else if (m_CopyOrShearType == CopyOrShearType.Content)
        {
            m_ItemOfShearType = ItemOfShearType.Content;

            // Text cut: the source is the row that holds the clicked field.
            m_RightSelectCopyObj = m_RightMouseSelectObj.transform.parent.parent.gameObject;

            if (m_RightMouseSelectObj.GetComponent<InputField>())
            {
                m_RightMouseCopyOrShearText = m_SelectedText;

                // Removes the selection from the field right away: "abcdef" with "bcd" selected
                // becomes "aef", and "bcd" is kept for paste.
                m_RightMouseSelectObj.GetComponent<InputField>().text = m_UnSelectedFrontText + m_UnSelectedBehindText;
            }

            m_RightMouseCopyOrShearSprite = null;
            m_RightMouseCopyOrShearSpriteName = null;
        }

        // Cut keeps the clipboard state until the next copy or cut and closes the menu.
        m_rightClickPanel.SetActive(false);


    }

    /// <summary>
    /// Adds a storyboard entry with no picture at the row's current sibling index.
    /// </summary>
    public static void AddCommonStoryBoardData(Transform go)
    {
        GameManager.Instance.InsertToStroyboard(null, go.gameObject, go.transform.GetSiblingIndex());
    }

    /// <summary>
    /// 中键键添加分镜板
    /// </summary>
    public static void RightMouseAddAltasInsert(GameObject m_RightMouseNewAddObj)
    {
        // Inserts an empty row directly after the given one. The parameter hides the static field
        // of the same name. Unlike AddStroyAltas, it sets neither the row's name nor its
        // shot-number text.
        if (m_RightMouseNewAddObj != null)
        {
            int id = m_RightMouseNewAddObj.transform.GetSiblingIndex();

            GameObject prefab = (Resources.Load("_sw/StoryAltasItem")) as GameObject;

            GameObject temp = GameObject.Instantiate(prefab);
            temp.transform.SetParent(m_StoryPanel_GridPanel);
            temp.transform.localScale = Vector3.one;

            // The given row's index + 1 puts the new row right after it.
            temp.transform.SetSiblingIndex(id + 1);

            if (m_rightClickPanel)
            {
                m_rightClickPanel.SetActive(false);
            }
            
        }
    }

    /// <summary>
    /// 移动ShParent
    /// </summary>
    /// <param name="mshearGameObj"></param>
    /// <param name="enterGameObj"></param>
    private void ShearStoryLine(GameObject mshearGameObj, GameObject enterGameObj)
    {
        // Finishes a row cut: the dimmed row gets its normal colours back, then it moves next to
        // the paste target and the weights between them are shifted. Equal weights move nothing.
        if (!mshearGameObj) { return; }

        (GetTransformByTag(mshearGameObj.transform, "SpriteObj").GetComponent<Image>()).color = new Color(1, 1, 1, 1);
        (GetTransForm(mshearGameObj.transform, "Content").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
        (GetTransForm(mshearGameObj.transform, "Dialogue").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);
        (GetTransForm(mshearGameObj.transform, "Time").GetComponent<Image>()).color = new Color(176 / 255f, 176 / 255f, 176 / 255f, 1);

        // Both row names are parsed as picture ids, so both rows must be named after existing
        // records.
        long m_SelectObjId = int.Parse(mshearGameObj.name);
        DB_SigPictrureBean ShearStoryAltasSelect = GameManager.Instance.SelectSigPictureFromID(m_SelectObjId);

        long m_EnterObjId = int.Parse(enterGameObj.name);
        DB_SigPictrureBean ShearStoryAltasEnter = GameManager.Instance.SelectSigPictureFromID(m_EnterObjId);

        int msherDragWeight = ShearStoryAltasSelect.weight;
        int PasteEnterWeight = ShearStoryAltasEnter.weight;

        // The target's sibling index is read before the callback, so it is the index at the time
        // paste was issued.
        int setIndex = enterGameObj.transform.GetSiblingIndex();

        // Moving later: weights in (source, target] drop by 1 and the source takes the target's
        // weight. Source 2 and target 5 make 3, 4, 5 into 2, 3, 4 and the source 5.
        if (msherDragWeight < PasteEnterWeight)
        {
            GameManager.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID,(dblist) => { 

                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }
                    if (dblist[i].weight <= PasteEnterWeight && dblist[i].weight > msherDragWeight)
                    {
                        int alterid = dblist[i].weight - 1;

                        GameManager.Instance.UpdateSigPictureWeight(dblist[i].id, alterid);
                    }
                }

                // Removing the earlier source shifts the target up one place, so inserting at the
                // target's old index puts the source just after it.
                mshearGameObj.transform.SetSiblingIndex(setIndex);

                GameManager.Instance.UpdateSigPictureWeight(m_SelectObjId, PasteEnterWeight);
            });
           
        }
        else if (msherDragWeight > PasteEnterWeight)
        {
            GameManager.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) => {

                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }
                    if (dblist[i].weight < msherDragWeight && dblist[i].weight > PasteEnterWeight)
                    {
                        int alterid = dblist[i].weight + 1;

                        GameManager.Instance.UpdateSigPictureWeight(dblist[i].id, alterid);
                    }
                }

                // The source comes after the target, so inserting at index + 1 puts it right
                // behind the target.
                mshearGameObj.transform.SetSiblingIndex(setIndex + 1);

                GameManager.Instance.UpdateSigPictureWeight(m_SelectObjId, PasteEnterWeight + 1);
            });

            
        }
    }

    /// <summary>
    ///  复制分镜
    /// </summary>
    /// <param name="CopyGameObj"></param>
    /// <param name="m_RightMouseSelectObj"></param>
    private void CommonCopyOrShearStoryLine(GameObject CopyGameObj, GameObject m_RightMouseSelectObj)
    {
        // Copies a row to just after the paste target. Texts and picture come from the source row
        // in the UI, while status, scene and movement fields come from the source's database
        // record.
        Sprite CopyStoryPicture = GetTransformByTag(CopyGameObj.transform, "SpriteObj").GetComponent<Image>().sprite;

        string CopyContext = GetTransForm(CopyGameObj.transform, "Content").GetComponent<InputField>().text;
        string CopyDialogue = GetTransForm(CopyGameObj.transform, "Dialogue").GetComponent<InputField>().text;
        string CopyTime = GetTransForm(CopyGameObj.transform, "Time").GetComponent<InputField>().text;

        long m_CopyObjId = int.Parse(CopyGameObj.name);
        DB_SigPictrureBean CopyStoryAltas = GameManager.Instance.SelectSigPictureFromID(m_CopyObjId);

        // Saves the source row's current elements into its record first, so the copy gets the
        // latest arrangement.
        CopyStoryAltas.dispatch = Singleton<ControllerManager>.Instance.controllerCommon.SaveStoryAltasData(GetTransformByTag(CopyGameObj.transform, "SpriteObj"));

        GameManager.Instance.UpdateSigPicture(CopyStoryAltas);

        // The target's record gives the weight the new row is placed after.
        long m_RightMouseSelectObjId = int.Parse(m_RightMouseSelectObj.name);
        DB_SigPictrureBean m_RightMouseSelectSigPic = GameManager.Instance.SelectSigPictureFromID(m_RightMouseSelectObjId);

        if (m_RightMouseSelectObj)
        {
            
            int id = m_RightMouseSelectObj.transform.GetSiblingIndex();

            GameObject prefab = (Resources.Load("_sw/StoryAltasItem")) as GameObject;

            GameObject temp = GameObject.Instantiate(prefab);
            temp.transform.SetParent(m_StoryPanel_GridPanel);
            temp.transform.localScale = Vector3.one;

            // Index + 1 puts the copy directly after the paste target.
            temp.transform.SetSiblingIndex(id + 1);

            GetTransForm(temp.transform, "Content").GetComponent<InputField>().text = CopyContext;
            GetTransForm(temp.transform, "Dialogue").GetComponent<InputField>().text = CopyDialogue;
            GetTransForm(temp.transform, "Time").GetComponent<InputField>().text = CopyTime;

            // The shot-number text is the new row's 1-based position; the other rows' numbers are
            // not updated here.
            GetTransForm(temp.transform, "MirrorText").GetComponent<Text>().text = (temp.transform.GetSiblingIndex() + 1).ToString();
            GetTransformByTag(temp.transform, "SpriteObj").GetComponent<Image>().sprite = CopyStoryPicture;

            DB_SigPictrureBean bean = new DB_SigPictrureBean();

            string timeStamp = TimeStamp.GetTimeStame();

            // Duplicates the source screenshot under a new timestamp name so the copy has its own
            // image file; File.Copy throws if that file already exists.
            System.IO.File.Copy(Constant.CATCHPATH_CAPTURE + CopyStoryAltas.shot_path_3d, Constant.CATCHPATH_CAPTURE + timeStamp + ".jpg");
            bean.create_time = timeStamp;
            bean.create_user = Constant.USER_ID.ToString();
            bean.project_id = CopyStoryAltas.project_id;
            bean.update_time = timeStamp;
            bean.status = CopyStoryAltas.status;
            bean.dimension = CopyStoryAltas.dimension;
            bean.scene_ID = CopyStoryAltas.scene_ID;
            bean.shot_path_3d = timeStamp + ".jpg";

            bean.dispatch = CopyStoryAltas.dispatch; 

            bean.scene_path_3d = CopyStoryAltas.scene_path_3d;

            bean.movement = CopyStoryAltas.movement;

            bean.dialogue = CopyStoryAltas.dialogue;

            bean.time = CopyStoryAltas.time;

            // New weight is the target's weight + 1; beanWeight keeps the target's weight for the
            // shift below.
            bean.weight = m_RightMouseSelectSigPic.weight + 1;
            int beanWeight = m_RightMouseSelectSigPic.weight;

            // Rebuilds the copied elements inside the new row's picture from the dispatch data.
            if (GetTransformByTag(temp.transform, "SpriteObj"))
            {
                Singleton<ControllerManager>.Instance.controllerCommon.LoadStoryAltasData(bean.dispatch, GetTransformByTag(temp.transform, "SpriteObj"));
            }

            //更改首首权重
            GameManager.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) => {

                // Makes room for the new row: every active weight above the target's rises by 1.
                // Target 4 with rows 5, 6 gives 6, 7, and the copy gets 5.
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }

                    if (dblist[i].weight > beanWeight)
                    {
                        int alterid = dblist[i].weight + 1;

                        GameManager.Instance.UpdateSigPictureWeight(dblist[i].id, alterid);
                    }
                }

                GameManager.Instance.InsertToSigPicture(bean);

                // The row takes its name from bean.id as it stands after InsertToSigPicture, which
                // ties later name lookups to this record.
                temp.name = bean.id.ToString();
            
            });

            
        }

        m_rightClickPanel.SetActive(false);
    }

    /// <summary>
    /// Assigns the stored clipboard sprite to PastePicture's Image in either branch, even when that
    /// sprite is null, then closes the menu.
    /// </summary>
    private void CommonCopyOrShearStoryPicture(GameObject PastePicture)
    {
        StoryboardItem pastedtemp = PastePicture.transform.parent.parent.parent.GetComponent<StoryboardItem>();

        StoryboardItem picturetemp = m_RightSelectCopyObj.GetComponent<StoryboardItem>();

        if (m_RightMouseCopyOrShearSprite != null)
        {
            PastePicture.GetComponent<Image>().sprite = m_RightMouseCopyOrShearSprite;


            m_rightClickPanel.SetActive(false);
        }
        else
        {
            PastePicture.GetComponent<Image>().sprite = m_RightMouseCopyOrShearSprite;


            m_rightClickPanel.SetActive(false);
        }
    }


    /// <summary>
    /// 粘贴分镜
    /// </summary>
    private void PastStroyAltas(GameObject CopyGameObj)
    {
        // Paste needs a prior copy or cut. A cut needs a clicked target, and a copy needs a copy
        // source.
        if (m_PasteType == PasteType.None)
        {
            m_rightClickPanel.SetActive(false);
            return;
        }

        if (m_PasteType == PasteType.Sherar)
        {
            if (m_RightMouseSelectObj == null)
            {
                m_rightClickPanel.SetActive(false);

                return;
            }
        }
        else
        {
            if (CopyGameObj == null)
            {
                m_rightClickPanel.SetActive(false);

                return;
            }
        }

        // Rows paste onto rows and text onto text; any other combination only closes the menu.
        if (m_CopyOrShearType == CopyOrShearType.StoryAltasLine)
        {
            if (m_ItemOfShearType == ItemOfShearType.StoryAltasLine)
            {
                // A cut moves the marked row; a copy builds a new row after the clicked one.
                if (m_PasteType == PasteType.Sherar)
                {
                    ShearStoryLine(msherTrans, m_RightMouseSelectObj);
                }
                else
                {
                    CommonCopyOrShearStoryLine(CopyGameObj, m_RightMouseSelectObj);
                }
            }
            else
            {
                m_rightClickPanel.SetActive(false);
                return;
            }
        }
        else if (m_CopyOrShearType == CopyOrShearType.Content)
        {

            if (m_ItemOfShearType == ItemOfShearType.Content)
            {

                // Inserts the stored text between the pieces split at the last mouse release.
                // Field "xyz" with the caret at 1 and stored "bcd" becomes "xbcdyz"; a selection
                // in the target is replaced.
                if (m_RightMouseSelectObj.GetComponent<InputField>())
                {
                    
                    InputField mm_RightMouseSelectObj = m_RightMouseSelectObj.GetComponent<InputField>();
                    
                    mm_RightMouseSelectObj.text = m_UnSelectedFrontText + m_RightMouseCopyOrShearText + m_UnSelectedBehindText;
                }

                // The clipboard is not cleared, so the same text can be pasted again.
                m_rightClickPanel.SetActive(false);
            }
            else
            {
                m_rightClickPanel.SetActive(false);
                return;
            }
        }
    }

    /// <summary>
    /// Hides the right-click menu.
    /// </summary>
    void CancleRightClickPanel()
    {
        m_rightClickPanel.SetActive(false);

    }

    public static void StoryAltasMirrorNumberUPdate()
    {
        for (int i = 0; i < m_StoryPanel_GridPanel.childCount; i++)
        {
        }
    }



    /// <summary>
    /// Returns the text of the first object, in the order GetComponentsInChildren returns them,
    /// that is named name and has a Text or InputField. Text is checked first on each object.
    /// Appending "" turns a null text into an empty string.
    /// </summary>
    public static string GetChildText(Transform transform, string name)
    {
        Transform[] transforms = transform.GetComponentsInChildren<Transform>();
        foreach (Transform trans in transforms)
        {
            if (trans.name == name && trans.GetComponent<Text>() != null)
            {
                m_StringText = trans.GetComponent<Text>().text + "";
                break;
            }
            else
            {
                if (trans.name == name && trans.GetComponent<InputField>() != null)
                {
                    m_StringText = trans.GetComponent<InputField>().text + "";
                    break;
                }
            }
        }

        return m_StringText;
    }

    /// <summary>
    /// First object named name with a Text, InputField or Image component. With no match, the
    /// previous call's transform is returned.
    /// </summary>
    public static Transform GetTransForm(Transform trans, string name)
    {
        Transform[] transforms = trans.GetComponentsInChildren<Transform>();
        foreach (Transform item in transforms)
        {
            if (item.name == name && item.GetComponent<Text>() != null)
            {
                m_returnTrans = item;
                break;
            }
            else
            {
                if (item.name == name && item.GetComponent<InputField>() != null)
                {
                    m_returnTrans = item;

                    break;
                }
                else
                {
                    if (item.name == name && item.GetComponent<Image>() != null)
                    {
                        m_returnTrans = item;

                        break;
                    }
                }

            }

        }
        return m_returnTrans;
    }

    /// <summary>
    /// There is no break, so the last tagged object found is returned, which for a row holding
    /// several SpriteObjs is the deepest or latest one. With no match it returns the previous
    /// call's result.
    /// </summary>
    public static Transform GetTransformByTag(Transform trans, string Tag)
    {
        Transform[] transforms = trans.GetComponentsInChildren<Transform>();

        foreach (Transform item in transforms)
        {
            if (item.tag == Tag)
            {
                m_GetTransByTag = item;
            }

        }

        return m_GetTransByTag;

    }

    ///3D页面按钮
    public void BackTo3DPage()
    {
        // Leaves the storyboard: shows the project tree and main panel, hides the preview and the
        // menu, saves every row, hides this panel and reloads pictures for the current project and
        // scene.
        mProjectPanel.SetDendrogram(true);

        m_UIRootManager.showMainPanel();

        if (CommonVariable.Instance.m_preView.m_PreViewPanel.activeInHierarchy)
        {

            CommonVariable.Instance.m_preView.HidePreView();

        }

        if (m_rightClickPanel.activeInHierarchy)
        {

            m_rightClickPanel.SetActive(false);
        }



        // Same save loop as SaveStoryBoardData: every grid row, hidden pages included, writes its
        // texts and elements to its record.
        foreach (Transform trans in m_StoryPanel_GridPanel)
        {
            long updatePicId = int.Parse(trans.name);
            string context = GetChildText(trans, "Content");

            string dialogue = GetChildText(trans, "Dialogue");

            string time = GetChildText(trans, "Time");

            DB_SigPictrureBean updateStoryAltas = GameManager.Instance.SelectSigPictureFromID(updatePicId);

            // Rows with no matching record are skipped; a name that is not a number still throws
            // in int.Parse.
            if (updateStoryAltas != null)
            {
                updateStoryAltas.movement = context;

                updateStoryAltas.dialogue = dialogue;

                updateStoryAltas.time = time;

                updateStoryAltas.dispatch = Singleton<ControllerManager>.Instance.controllerCommon.SaveStoryAltasData(GetTransformByTag(trans, "SpriteObj"));

                GameManager.Instance.UpdateSigPicture(updateStoryAltas);
            }

        }

        this.gameObject.SetActive(false);

        // The pictures are reloaded after saving, so the 3D side reads the updated records.
        GameManager.Instance.SigPictureLoad(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID, null);
    }

    public static void SaveStoryBoardData()
    {
        // Writes each row's Content, Dialogue and Time text, plus its elements serialized by
        // SaveStoryAltasData, into the picture record named by the row.
        foreach (Transform trans in m_StoryPanel_GridPanel)
        {
            long updatePicId = int.Parse(trans.name);
            string context = GetChildText(trans, "Content");

            string dialogue = GetChildText(trans, "Dialogue");

            string time = GetChildText(trans, "Time");

            DB_SigPictrureBean updateStoryAltas = GameManager.Instance.SelectSigPictureFromID(updatePicId);

            if (updateStoryAltas != null)
            {
                updateStoryAltas.movement = context;

                updateStoryAltas.dialogue = dialogue;

                updateStoryAltas.time = time;

                updateStoryAltas.dispatch = Singleton<ControllerManager>.Instance.controllerCommon.SaveStoryAltasData(GetTransformByTag(trans, "SpriteObj"));

                GameManager.Instance.UpdateSigPicture(updateStoryAltas);
            }
        }
    }

    /// <summary>
    /// isLock true turns off the drag component on the row's first child, and false turns it back
    /// on; rows without that component are left as they are.
    /// </summary>
    public static void isLockHeader(GameObject obj, bool isLock)
    {
        if (isLock)
        {
            if (obj.transform.GetChild(0).GetComponent<EleStroyItemDrag>())
            {
                obj.transform.GetChild(0).GetComponent<EleStroyItemDrag>().enabled = false;
            }
        }
        else
        {
            if (obj.transform.GetChild(0).GetComponent<EleStroyItemDrag>())
            {
                obj.transform.GetChild(0).GetComponent<EleStroyItemDrag>().enabled = true;
            }
        }

    }
}
