/*
 * When the pointer enters the empty background of the story grid, shows or hides the top division
 * line of the grid's only item. Which one happens depends on how close the pointer is to the
 * grid's bottom or top edge. The pointer position is first converted into the grid panel's local
 * space and then measured downward from its top edge.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 当鼠标放置在gridPanel上时 动态生成分割线
/// </summary>
public class EnterGridlLineShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    Vector3 mousePosInGridPanel;
    public void OnPointerEnter (PointerEventData eventData) {
        GameObject go = eventData.pointerCurrentRaycast.gameObject;
        if (go == null) {
            return;
        }
        if (go.tag == "BgPanel") //空白区域
        {
            CommonVariable.CommonGridSpace ();
            RectTransform gridRect = StoryPageControl.m_StoryPanel_GridPanel.GetComponent<RectTransform> ();
            Vector2 localPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle (gridRect, eventData.position, eventData.enterEventCamera, out localPos)) {
                // Here y is 0 at the top edge and negative below it. If the conversion fails, the
                // value from the previous entry stays.
                mousePosInGridPanel = new Vector3 (localPos.x, localPos.y - gridRect.rect.yMax, 0f);
            }
            if (StoryPageControl.m_StoryPanel_GridPanel.childCount == 1) {
                // value is the bottom edge in the same top-based space. With a height of 300 and a
                // grid space of 50, y from -300 to -250 shows the line and y from -50 to 0 hides
                // it.
                float value = -StoryPageControl.m_StoryPanel_GridPanel.GetComponent<RectTransform> ().rect.height;
                //第一个和空白区域上边线y坐标的差值小于网格单元高度
                if (mousePosInGridPanel.y >= value && mousePosInGridPanel.y <= value + StoryPageControl.m_GridSpace) {
                    StoryPageControl.GetTransForm (StoryPageControl.m_StoryPanel_GridPanel.GetChild (0), "DivisionLineTop").gameObject.SetActive (true);
                } else if (mousePosInGridPanel.y <= 0 && mousePosInGridPanel.y >= -StoryPageControl.m_GridSpace) {
                    StoryPageControl.GetTransForm (StoryPageControl.m_StoryPanel_GridPanel.GetChild (0), "DivisionLineTop").gameObject.SetActive (false);
                } else if (mousePosInGridPanel.y >= value && mousePosInGridPanel.y <= value + StoryPageControl.m_GridSpace) {
                    StoryPageControl.GetTransForm (StoryPageControl.m_StoryPanel_GridPanel.GetChild (0), "DivisionLineTop").gameObject.SetActive (true);
                }
            } else if (StoryPageControl.m_StoryPanel_GridPanel.childCount > 1) {

            }
        }
    }
    public void OnPointerExit (PointerEventData eventData) {

    }
}
