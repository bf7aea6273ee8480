/*
 * Shows the child "Image" while the pointer is over this element and hides it on exit. When a
 * parent CanvasGroup exists, the effect appears only while that group is interactable.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchEvent : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler {

	private CanvasGroup mGroup;
	private GameObject effectGo;

	// Use this for initialization
	void Start ()
    {
        effectGo = transform.Find("Image").gameObject;
		mGroup = transform.GetComponentInParent<CanvasGroup> ();
		effectGo.Hide ();
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
		if (mGroup) {
			if (mGroup.interactable) {
				effectGo.Show ();
			}
		}else{
            effectGo.Show();
        }
	}

    public void OnPointerExit(PointerEventData eventData)
    {
        effectGo.Hide();
    }
}
