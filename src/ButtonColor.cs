using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Hover colour of a toolbar button's background image. Turned off while the button is not
/// usable; turning it off while hovered drops the hover colour.
/// </summary>
public class ButtonColor : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Color enterColor = new Color32(0x3C, 0x8C, 0xE7, 0xFF);

    private Image image;
    private Color normalColor;
    private bool isEnter;

    void Awake()
    {
        image = GetComponent<Image>();
        if (image != null)
            normalColor = image.color;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!enabled || image == null)
            return;
        isEnter = true;
        image.color = enterColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Restore();
    }

    void OnDisable()
    {
        Restore();
    }

    private void Restore()
    {
        if (isEnter && image != null)
            image.color = normalColor;
        isEnter = false;
    }
}
