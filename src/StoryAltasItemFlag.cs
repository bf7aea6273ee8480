/*
 * Shows the item's "MirrorNumber/DivisionLineDown/Line" divider while the pointer is over the
 * item, but only when flag is true. On exit the divider is always hidden.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;

public class StoryAltasItemFlag : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool flag;//显示层区分标记
    //当鼠标进入时响应的事件
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (flag)
        {
            transform.Find("MirrorNumber/DivisionLineDown/Line").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("MirrorNumber/DivisionLineDown/Line").gameObject.SetActive(false);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.Find("MirrorNumber/DivisionLineDown/Line").gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
