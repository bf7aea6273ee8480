/*
 * Base pointer-hover component for the story grid's scroll view. Start finds the grid and its
 * parent ScrollRect and derives two distances from the grid's GridLayoutGroup. The enter and exit
 * handlers keep isEnter true while the pointer is over this object, and the members are protected
 * or virtual for subclasses.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Roll : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    protected Scrollbar m_Scrollbar;
    protected ScrollRect m_ScrollRect;
    protected bool isEnter;
    protected RectTransform m_StoryGridPanel;
    protected float m_RollDistance;
    protected float m_OneSpeed;

    public int m_RollSpeed;

    public virtual void Start()
    {
        m_StoryGridPanel = Singleton<ControllerManager>.Instance.view.storyGridPanel as RectTransform;
        // The grid must be a direct child of an object with a ScrollRect; the vertical scrollbar
        // is taken from that component.
        m_Scrollbar = m_StoryGridPanel.parent.GetComponent<ScrollRect>().verticalScrollbar;
        m_ScrollRect = m_StoryGridPanel.parent.GetComponent<ScrollRect>();
        //画廊每一张图片的适应垂直进度条
        m_RollDistance = m_StoryGridPanel.GetComponent<GridLayoutGroup>().padding.top + m_StoryGridPanel.GetComponent<GridLayoutGroup>().cellSize.y * 5 + m_StoryGridPanel.GetComponent<GridLayoutGroup>().spacing.y * 4;
        // m_RollDistance above is the height of five rows: top padding, plus five cells, plus the
        // four gaps between them. With padding 10, cell 200 and spacing 20 it is 10 + 1000 + 80 =
        // 1090. m_OneSpeed is one row step, a cell plus one gap, which is 220 in the same example.
        m_OneSpeed = m_StoryGridPanel.GetComponent<GridLayoutGroup>().cellSize.y + m_StoryGridPanel.GetComponent<GridLayoutGroup>().spacing.y;
    }

    private void Update()
    {
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        isEnter = true;
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        isEnter = false;
    }
}
