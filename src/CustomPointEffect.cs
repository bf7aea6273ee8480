/*
 * Hover highlight: shows the child named Image while the pointer is over this object and hides it
 * on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CustomPointEffect : MonoBehaviour ,IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.Find("Image").gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.Find("Image").gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the Image on every enable, so an object disabled while hovered comes back unlit.
    /// </summary>
    private void OnEnable()
    {
        transform.Find("Image").gameObject.SetActive(false);
    }
} 
