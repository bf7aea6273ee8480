/*
 * Each frame, sizes the target rect to the base rect's width and height and mirrors the base
 * object's active state onto the target.
 */
using UnityEngine;

public class AutoAdapterSize : MonoBehaviour
{
    [SerializeField]
    private RectTransform baseRectTrans;
    [SerializeField]
    private RectTransform rectTrans;

    void Update()
    {
        if (baseRectTrans && rectTrans)
        {
            rectTrans.sizeDelta = new Vector2(baseRectTrans.rect.width, baseRectTrans.rect.height);
        }

        rectTrans.gameObject.SetActive(baseRectTrans.gameObject.active);
    }
}
