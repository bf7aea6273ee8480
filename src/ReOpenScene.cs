/*
 * Restores the story grid's scroll position when its view is shown again, in a handshake with
 * CloseScene through static flags. While isFirst is set, Update puts back the position CloseScene
 * saved and re-enables the scroll view. It then hands over to CloseScene by setting isStartClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReOpenScene : MonoBehaviour {
    public static bool isFirst=true;
    public ScrollRect m_PanelScrollRect;
    public Transform m_StroyGridPanel;
    Dictionary<int, Transform> mDict = new Dictionary<int, Transform>();
    private int i;
    void Start () {

    }
    void Update () {
        NoSync ();
    }
    void NoSync () {
        if (isFirst) {
               // i stays 0 until the first pass, so the very first run skips the restore because
               // nothing has been saved yet.
               if (i!=0)
            {
            m_StroyGridPanel.localPosition = CloseScene.m_GridPanelPos;
            m_PanelScrollRect.enabled = true;
            }
            i = 1;
            isFirst = false;
            CloseScene.isStartClear = true;
        }
    }
    IEnumerator WaitToPos () {
        yield return new WaitForEndOfFrame ();
        if (CloseScene.m_GridPanelPos != Vector2.zero) {
            StoryPageControl.m_StoryPanel_GridPanel.localPosition = CloseScene.m_GridPanelPos;
        }
    }
    void CurrentPageShow () {
        for (int i = 0; i < StoryPageControl.m_StoryPanel_GridPanel.childCount; i++) {
            StoryPageControl.m_StoryPanel_GridPanel.GetChild (i).gameObject.SetActive (false);
        }
        // Shows one page of grid items. For example, with ONE_PAGE_MAX at 10 and page index 2,
        // children 20 to 29 become active.
        int startIndex = StoryPageControl.currentPageIndex * StoryPageControl.ONE_PAGE_MAX;
        for (int i = startIndex; i < StoryPageControl.m_StoryPanel_GridPanel.childCount; i++) {
            if ((i - startIndex) < StoryPageControl.ONE_PAGE_MAX) {
                StoryPageControl.m_StoryPanel_GridPanel.GetChild (i).gameObject.SetActive (true);
            } else {
                break;
            }
        }
    }

    void OnEnable () {

    }

    void OnDisable () {

    }
}
