/*
 * Singleton holding scene references for the story board UI, plus static lists of row boundary
 * offsets. Start fits m_StoryEditor to a 16:9 box inside m_EditorParent once. CommonGridSpace and
 * CommonSpace read StoryPageControl's static spacing, cell height and grid panel, so those must be
 * set first; each rebuilds its lists from scratch, and CommonSpace rebuilds CommonSpaceTop/Bottom
 * just as CommonGridSpace does.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CommonVariable : MonoSingleton<CommonVariable>
{
    public GameObject mBtnEditorStoryBoard;
    [HideInInspector]
    public Canvas m_2DCanvas;
    public Transform m_StoryPanel_GridPanel;
    [HideInInspector]
    public GameObject m_SelectGameObj;
    public GameObject ItemInitPartent;
    [HideInInspector]
    public GameObject m_SelectEle;
    public Image m_StoryEditor;
    public GameObject m_StoryBoard;
    [HideInInspector]
    public PreView m_preView;
    public Transform m_StoryPanel;
    public GameObject m_RollPanel;
    public Toggle m_Toggle;
    [HideInInspector]
    public GameObject m_LeftMouseSelect;
    [HideInInspector]
    public GameObject mouseEnterObj;

    [HideInInspector]
    public float m_EleBtnOriHeight;
    [HideInInspector]
    public float m_EleBtnSelectHeight;

    #region 公用间隙
    /// <summary>
    /// Static, so one copy serves all callers; index i holds the y offset of row boundary i,
    /// growing more negative downward.
    /// </summary>
    public static List<float> CommonSpaceTop = new List<float>();
    public static List<float> CommonSpaceBottom = new List<float>();

    /// <summary>
    /// Atlas variants of the boundaries, shifted half a cell from the editor ones; the exchange
    /// pair's loop runs one step further than the others'.
    /// </summary>
    public static List<float> CommonAltasSpcaeTop = new List<float>();
    public static List<float> CommonAltasSpaceBottom = new List<float>();

    public static List<float> CommonAltasExchangeTop = new List<float>();
    public static List<float> CommonAltasExchangeBottom = new List<float>();
    #endregion
    public Transform m_EditorParent;
    public Manager.ProjectPanel mProjectPanel;
    public GameObject DragStoryAltasMark; //提示应该拖动到图集的提示背景条
    void Awake()
    {

    }
    void Start()
    {
        var rectTransform = m_StoryEditor.GetComponent<RectTransform>();
        float sizeDeltaWidth = rectTransform.rect.width;
        // Height is 9/16 of the current width; width 800 gives 450.
        float sizeDeltaHeight = sizeDeltaWidth * 9 / 16;

        Vector3 locatPos = m_StoryEditor.GetComponent<RectTransform>().localPosition;
        RectTransform storyEditor = (RectTransform)m_StoryEditor.transform;
        RectTransform parentEditor = (RectTransform)m_EditorParent.transform;
        float parentHeight = parentEditor.rect.height;
        // With both anchors at the centre, sizeDelta is the actual rect size, so
        // storyEditor.rect.height below reads the new 9/16 height.
        storyEditor.anchorMin = new Vector2(0.5f, 0.5f);
        storyEditor.anchorMax = new Vector2(0.5f, 0.5f);
        storyEditor.sizeDelta = new Vector2(sizeDeltaWidth, sizeDeltaHeight);

        // Half the parent height left after a 47-unit band and the editor. Example: parent 600 and
        // editor 450 give (600-47-450)/2 = 51.5, so y = 98.5.
        float upBackHeight = (parentHeight - 47 - storyEditor.rect.height) / 2;
        if (upBackHeight > 0)
        {
            storyEditor.localPosition = new Vector2(locatPos.x, 47 + upBackHeight);
        }
        else
        {
            // The 16:9 box does not fit: height becomes parent minus 57 while width stays, so the
            // ratio is no longer 16:9. Example: parent 400 gives height 343 at y 52.
            storyEditor.sizeDelta = new Vector2(sizeDeltaWidth, parentEditor.rect.height - 57);
            storyEditor.localPosition = new Vector2(locatPos.x, 52);
        }
    }
    void Update()
    {

    }

    public void GetAllChild(Transform parent)
    {
        Queue<Transform> queueTrans = new Queue<Transform>();
        queueTrans.Enqueue(parent);
        while (queueTrans.Count > 0)
        {
            Transform trans = queueTrans.Dequeue();
            for (int i = 0; i < trans.childCount; i++)
            {
                queueTrans.Enqueue(trans.GetChild(i));
            }
        }
    }
    /// <summary>
    /// Gives childCount-1 entries for two or more grid children, one otherwise. Each step adds
    /// -(m_GridSpace + m_GridCellY); with space 10 and cell 100, tops are -110, -220, -330 and
    /// bottoms -120, -230, -340.
    /// </summary>
    public static void CommonGridSpace()
    {
        CommonSpaceTop.Clear();
        CommonSpaceBottom.Clear();
        var gridSpace = -StoryPageControl.m_GridSpace - StoryPageControl.m_GridCellY;
        CommonSpaceTop.Add(gridSpace);//line1
        var gridBottom = gridSpace - StoryPageControl.m_GridSpace;
        CommonSpaceBottom.Add(gridBottom);
        for (int i = 1; i < StoryPageControl.m_StoryPanel_GridPanel.childCount - 1; i++)
        {
            gridSpace = gridSpace + (-StoryPageControl.m_GridSpace - StoryPageControl.m_GridCellY);
            CommonSpaceTop.Add(gridSpace);
            gridBottom = gridBottom + (-StoryPageControl.m_GridCellY - StoryPageControl.m_GridSpace);
            CommonSpaceBottom.Add(gridBottom);
        }
    }
    /// <summary>
    /// With space 10 and cell 100: atlas top starts at -110+50 = -60, atlas bottom at -120-50 =
    /// -170, exchange top at -60+50 = -10 and exchange bottom at -60, each then stepping -110 per
    /// row.
    /// </summary>
    public static void CommonSpace()
    {
        CommonSpaceTop.Clear();
        CommonSpaceBottom.Clear();

        CommonAltasSpcaeTop.Clear();
        CommonAltasSpaceBottom.Clear();

        CommonAltasExchangeTop.Clear();
        CommonAltasExchangeBottom.Clear();
        //图集与editor
        var gridSpace = -StoryPageControl.m_GridSpace - StoryPageControl.m_GridCellY;
        CommonSpaceTop.Add(gridSpace);
        var gridBottom = gridSpace - StoryPageControl.m_GridSpace;
        CommonSpaceBottom.Add(gridBottom);
        //图集对editor
        var altasSpcaeTop = gridSpace + StoryPageControl.m_GridCellY / 2;
        CommonAltasSpcaeTop.Add(altasSpcaeTop);
        var altasSpaceBottom = gridBottom - StoryPageControl.m_GridCellY / 2;
        CommonAltasSpaceBottom.Add(altasSpaceBottom);
        //图集对图集
        var altasExchangeTop = altasSpcaeTop + StoryPageControl.m_GridCellY / 2;
        CommonAltasExchangeTop.Add(altasExchangeTop);
        var altasExchangeBottom = altasSpcaeTop ;
        CommonAltasExchangeBottom.Add(altasExchangeBottom);
        for (int i = 1; i < StoryPageControl.m_StoryPanel_GridPanel.childCount - 1; i++)
        {
            gridSpace = gridSpace + (-StoryPageControl.m_GridSpace - StoryPageControl.m_GridCellY);
            CommonSpaceTop.Add(gridSpace);
            gridBottom = gridBottom + (-StoryPageControl.m_GridCellY - StoryPageControl.m_GridSpace);
            CommonSpaceBottom.Add(gridBottom);
        }
        for (int i = 1; i < StoryPageControl.m_StoryPanel_GridPanel.childCount - 1; i++)
        {
            altasSpcaeTop = altasSpcaeTop + (- StoryPageControl.m_GridSpace - StoryPageControl.m_GridCellY);
            CommonAltasSpcaeTop.Add(altasSpcaeTop);
            altasSpaceBottom = altasSpaceBottom + (- StoryPageControl.m_GridSpace- StoryPageControl.m_GridCellY);
            CommonAltasSpaceBottom.Add(altasSpaceBottom);
        }
        // Runs to childCount rather than childCount-1, so the exchange lists end one row lower
        // than the others.
        for (int i = 1; i <StoryPageControl.m_StoryPanel_GridPanel.childCount; i++)
        {
            altasExchangeTop = altasExchangeTop + (-StoryPageControl.m_GridSpace - StoryPageControl.m_GridCellY);
            CommonAltasExchangeTop.Add(altasExchangeTop);
            altasExchangeBottom = altasExchangeBottom + (- StoryPageControl.m_GridSpace - StoryPageControl.m_GridCellY);
            CommonAltasExchangeBottom.Add(altasExchangeBottom);
        }
    }

}
