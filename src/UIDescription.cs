/*
 * Shows the child Img_BG while the pointer is over this element and hides it when the pointer
 * leaves; Start hides it first.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDescription : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    private GameObject bgGo;

    void Start()
    {
        bgGo = transform.Find("Img_BG").gameObject;
        bgGo.Hide();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        bgGo.Show();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        bgGo.Hide();
    }

    void ShowText(bool isShow)
    {
        bgGo.SetActive(isShow);
    }
}
