/*
 * Works with ReOpenScene through static flags. Once ReOpenScene has set isStartClear and the
 * storyboard panel is found hidden, Update saves the grid panel's position, clears the paste type,
 * disables the scroll view and sets ReOpenScene.isFirst so the next reopen restores that position.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseScene : MonoBehaviour {
    public GameObject m_storyBoardPanel;
    public GameObject storyGridPanel;
    public static bool isStartClear = false;
    public Transform m_StoryEditor;
    public GameObject ItemInitPartent;
    ScrollRect m_GridPanelPartentScrollRect;

    public static Vector2 m_GridPanelPos;
    public static float m_ScrollPos;
    void Start () {
        m_GridPanelPartentScrollRect = storyGridPanel.transform.parent.GetComponent<ScrollRect> ();
    }
    void Update () {
        if (!m_storyBoardPanel.activeInHierarchy && isStartClear) {
            isStartClear = false;
            ReOpenScene.isFirst = true;
            StoryPageControl.m_PasteType = PasteType.None;
            // Storing localPosition in a Vector2 drops its z value.
            m_GridPanelPos = storyGridPanel.transform.localPosition;
            m_GridPanelPartentScrollRect.enabled = false;
        }
    }
}
