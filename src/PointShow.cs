/*
 * Recolours a UI element on hover: its child named "Text" and its own Text component turn yellow
 * (253, 210, 0) on enter and white on exit. A non-interactable Button is left unchanged, and an
 * interactable Button with an active "ColorImage" child has its child text set to black instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// 当鼠标指针进入被制定对象时,实现该操作.
    /// 绑定到Button组件上面.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (transform.Find("Text"))
        {
            if (GetComponent<Button>())
            {
                // A disabled button returns here before the own-Text branch below, so neither text
                // changes.
                if (GetComponent<Button>().interactable == false)
                {
                    return;
                }
                else
                {
                    if (GetComponent<Button>().interactable == true && transform.Find("ColorImage") &&
                    transform.Find("ColorImage").gameObject.activeSelf)
                    {
                        // Black is set on enter and again on exit, so text over an active
                        // ColorImage stays black while hovered and after.
                        transform.Find("Text").GetComponent<Text>().color = Color.black;
                        return;
                    }
                }
            }
            // Reached when there is no Button, or when the Button is interactable without an
            // active ColorImage child.
            transform.Find("Text").GetComponent<Text>().color = new Color32(253, 210, 0, 255);
        }
        // Runs even without a child "Text", so a bare Text with this component is highlighted
        // whatever the Button state.
        if (GetComponent<Text>())
        {
            GetComponent<Text>().color = new Color32(253, 210, 0, 255);
        }
    }

    /// <summary>
    /// 当鼠标指针离开以此对象为范围的时候, 执行功能.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (transform.Find("Text"))
        {
            if (GetComponent<Button>())
            {
                if (GetComponent<Button>().interactable == false)
                {
                    return;
                }
                else
                {
                    if (GetComponent<Button>().interactable == true && transform.Find("ColorImage") &&
                    transform.Find("ColorImage").gameObject.activeSelf)
                    {
                        transform.Find("Text").GetComponent<Text>().color = Color.black;
                        return;
                    }
                }
            }
            // Resets to opaque white, so a colour set in the editor is not restored after a hover.
            transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        }
        if (GetComponent<Text>())
        {
            GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        }
    }
}
