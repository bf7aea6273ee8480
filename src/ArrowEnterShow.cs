/*
 * Tints the Image on this GameObject yellow while the pointer is over it, and white again when the
 * pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ArrowEnterShow : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{

    Image mImg;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (mImg)
        {
            mImg.color = Color.yellow;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (mImg)
        {
            mImg.color = Color.white;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Cached once in Start; if there is no Image here, both pointer handlers do nothing.
        mImg = transform.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
