/*
 * Makes the first child of this object 5 units taller while the pointer is over it and returns it
 * to its starting height on exit. The sizes are read once in Start, so they reflect the layout at
 * that moment.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ActionItemEnter : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {

    float m_OriHeight;                  //原始高度
    float m_EnterHeight;                //鼠标进入后的高度
    float m_RectChildTransWidth;        //按钮子节点的宽度
    RectTransform m_RectChildTrans;     //按钮子节点的矩形变换

    public void OnPointerEnter(PointerEventData eventData) {
        m_RectChildTrans.sizeDelta = new Vector2(m_RectChildTransWidth, m_EnterHeight);
    }

    public void OnPointerExit(PointerEventData eventData) {
        m_RectChildTrans.sizeDelta = new Vector2(m_RectChildTransWidth, m_OriHeight);
    }
	void Start () {
        m_OriHeight = this.transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        m_RectChildTransWidth = this.transform.GetChild(0).GetComponent<RectTransform>().rect.width;
        // For a child 30 units high, entering sets 35 and leaving sets 30 again.
        m_EnterHeight = m_OriHeight + 5;
        m_RectChildTrans = (RectTransform)this.transform.GetChild(0);
	}
	
	void Update () {
	
	}
}
