using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pressed look of a button: EnterPicture shows downSprite (or darkens the image when none is
/// set), ExitPicture restores it. Pointer down and up do the same while the component is enabled.
/// </summary>
public class ClickEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Sprite downSprite;
    public Color downColor = new Color(0.7f, 0.7f, 0.7f, 1f);

    private Image image;
    private Sprite normalSprite;
    private Color normalColor;
    private bool isDown;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    public void EnterPicture()
    {
        if (image == null || isDown)
            return;
        isDown = true;
        normalSprite = image.sprite;
        normalColor = image.color;
        if (downSprite != null)
            image.sprite = downSprite;
        else
            image.color = downColor;
    }

    public void ExitPicture()
    {
        if (image == null || !isDown)
            return;
        isDown = false;
        image.sprite = normalSprite;
        image.color = normalColor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (enabled)
            EnterPicture();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (enabled)
            ExitPicture();
    }
}
