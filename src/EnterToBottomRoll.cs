/*
 * Each frame, scrolls the story grid toward scrollbar value 0 while isEnter is set and the grid
 * holds more than four items.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 向下滚动条
/// </summary>
public class EnterToBottomRoll : Roll, IPointerEnterHandler, IPointerExitHandler {
    // Use this for initialization
    void Awake()
    {
    }
    public override void Start() {
        base.Start();
    }

	// Update is called once per frame
	void Update () {
        ///鼠标进入底部，故事板面板滚动滚动条
        if (isEnter && m_Scrollbar.value >=0 && m_StoryGridPanel.childCount > 4)
        {
            // Example: m_OneSpeed 100, a grid height of 1100 and m_RollDistance 100 give a target
            // 0.1 below the current value; with deltaTime × m_RollSpeed = 0.5, the value moves
            // 0.05 this frame.
            m_Scrollbar.value = Mathf.Lerp(m_Scrollbar.value, m_Scrollbar.value - m_OneSpeed / (m_StoryGridPanel.rect.height - m_RollDistance), Time.deltaTime * m_RollSpeed);
        }
    }

    void OnEnable()
    {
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
