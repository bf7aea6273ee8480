/*
 * Swaps a UI element's sprite between effImage and defImage as the pointer enters and leaves it,
 * and turns a child named "Text" black on hover and white on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MVCS;

public class FocusBtnEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("默认UI")]
    public Sprite defImage;
    [Header("特效UI")]
    public Sprite effImage;

    /// <summary>
    /// While true, both pointer handlers return at once and the sprite and text colour stay as they
    /// are.
    /// </summary>
    public bool isPoint = false;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isPoint)
            return;

        // Objects without an Image get no sprite or text change.
        if (GetComponent<Image>())
        {
            GetComponent<Image>().sprite = effImage;

            if (transform.Find("Text"))
                transform.Find("Text").GetComponent<Text>().color = Color.black;  //  Text字体的颜色
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isPoint)
            return;

        if (GetComponent<Image>())
        {
            GetComponent<Image>().sprite = defImage;
            if (transform.Find("Text"))
                transform.Find("Text").GetComponent<Text>().color = Color.white;
        }
    }
}
