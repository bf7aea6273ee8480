/*
 * Keeps one enlarged element button at a time. Entering this button shrinks the previously entered
 * one to the original height stored on CommonVariable.Instance, records this button as entered and
 * sets it to the selected height. Widths stay unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseEnterElePanel : MonoBehaviour, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (CommonVariable.Instance.mouseEnterObj && CommonVariable.Instance.mouseEnterObj != this.gameObject)
        {
            RectTransform rt = (RectTransform)CommonVariable.Instance.mouseEnterObj.transform;
            rt.sizeDelta = new Vector2(rt.rect.width, CommonVariable.Instance.m_EleBtnOriHeight);
        }

        CommonVariable.Instance.mouseEnterObj = this.gameObject;
        RectTransform rect = (RectTransform)this.gameObject.transform;
        rect.sizeDelta = new Vector2(rect.rect.width, CommonVariable.Instance.m_EleBtnSelectHeight);
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {

    }
}
