/*
 * Handles the division line at the top of a storyboard item. For the first item in the grid, its
 * own highlight child is shown. For any other item the gap is shared with the item above, so the
 * Line under that item's MirrorNumber/DivisionLineDown is shown instead. Outline thickening and
 * reset follow the same rule as the lower division line.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 分割线
/// </summary>
public class DivisionTopLineEvent : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler {
    /// <summary>
    /// 进入指针触发事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // The grandparent is the item's slot in the story grid, so its sibling index is the item's
        // position; index 0 has no item above it.
        if (transform.parent.parent.GetSiblingIndex() == 0)
        {
            if (transform.GetChild(0))
            {
                GameObjectExpansion.Show(transform.GetChild(0).gameObject);
            }
        }
        else {
            var index = transform.parent.parent.GetSiblingIndex();
            // Example: hovering the top line of the third slot (index 2) lights the bottom line of
            // slot 1.
            Transform t = MVCS.Singleton<MVCS.ControllerManager>.Instance.view.storyGridPanel.GetChild(index - 1);
            Transform tdown = t.Find("MirrorNumber/DivisionLineDown/Line");
            GameObjectExpansion.Show(tdown.gameObject);
        }



        if (StoryBoardPanel.NowSelectGameObj)      //防止重复高亮，取消之前高亮
        {
            Transform[] mTransform = StoryBoardPanel.NowSelectGameObj.GetComponentsInChildren<Transform>();
            foreach (Transform trans in mTransform)
            {
                if (trans.GetComponent<Outline>())
                {
                    trans.GetComponent<Outline>().effectDistance = new Vector2(1, 1);
                }
            }

        }

        Transform parent = transform.GetComponentInParent<StoryAltasItemFlag>().transform;
        Transform[] Trans = parent.GetComponentsInChildren<Transform>();
        foreach (Transform trans in Trans)
        {
            if (trans.GetComponent<Outline>())
            {
                trans.GetComponent<Outline>().effectDistance = new Vector2(2, 2);
            }
        }
    }

    /// <summary>
    /// 退出指针触发事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit must pick the same target as enter, or a line would stay lit.
        if (transform.parent.parent.GetSiblingIndex() == 0)
        {
            if (transform.GetChild(0))
            {
                GameObjectExpansion.Hide(transform.GetChild(0).gameObject);
            }
        }
        else
        {
            var index = transform.parent.parent.GetSiblingIndex();
            Transform t = MVCS.Singleton<MVCS.ControllerManager>.Instance.view.storyGridPanel.GetChild(index - 1);
            Transform tdown = t.Find("MirrorNumber/DivisionLineDown/Line");
            GameObjectExpansion.Hide(tdown.gameObject);
        }

        // Restores the resting width of 1 on every Outline of this item.
        Transform parent = transform.GetComponentInParent<StoryAltasItemFlag>().transform;
        Transform[] Trans = parent.GetComponentsInChildren<Transform>();
        foreach (Transform trans in Trans)
        {
            if (trans.GetComponent<Outline>())
            {
                trans.GetComponent<Outline>().effectDistance = new Vector2(1, 1);
            }
        }
    }
}
