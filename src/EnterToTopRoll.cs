/*
 * Mirror of the bottom zone: while isEnter is set and the grid holds more than four items, each
 * frame eases the scrollbar value upward by m_OneSpeed over the scrollable height.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EnterToTopRoll : Roll {


    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update () {
        ///鼠标进入顶部，故事板面板滚动滚动条
        if (isEnter && m_Scrollbar.value <= 1 && m_StoryGridPanel.childCount > 4)
        {

            m_Scrollbar.value = Mathf.Lerp(m_Scrollbar.value, m_Scrollbar.value + m_OneSpeed / (m_StoryGridPanel.rect.height - m_RollDistance), Time.deltaTime * m_RollSpeed);
        }
    }
    void OnEnable()
    {
        // Clearing isEnter on enable and disable keeps a hover that ended while the zone was off
        // from carrying over into scrolling.
        isEnter = false;
    }

    void OnDisable()
    {
        isEnter = false;
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
    }
}
