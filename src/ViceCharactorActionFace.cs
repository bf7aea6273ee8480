/*
 * Shows the ActionFace object three levels above this one while the pointer is over it. This
 * happens only when this object's SigleClickButton is disabled and the selected item's
 * WonmanClothes has menType ViceMan.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MVCS;
public class ViceCharactorActionFace : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!transform.GetComponent<SigleClickButton>().enabled)
        {
            if (ControllerManager.Instance.allItemControl.SelectItemGo &&
            ControllerManager.Instance.allItemControl.SelectItemGo.GetComponent<WonmanClothes>())
            {
                if (ControllerManager.Instance.allItemControl.SelectItemGo.GetComponent<WonmanClothes>().menType == MenType.ViceMan)
                {
                    // Found by name on every hover; a missing ActionFace makes the chained
                    // gameObject access throw.
                    transform.parent.parent.parent.Find("ActionFace").gameObject.SetActive(true);
                }
            }
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit repeats the enter checks, so if the button became enabled or the selection changed
        // in between, ActionFace stays active.
        if (!transform.GetComponent<SigleClickButton>().enabled)
        {
            if (ControllerManager.Instance.allItemControl.SelectItemGo &&
                ControllerManager.Instance.allItemControl.SelectItemGo.GetComponent<WonmanClothes>())
            {
                if (ControllerManager.Instance.allItemControl.SelectItemGo.GetComponent<WonmanClothes>().menType == MenType.ViceMan)
                {
                    transform.parent.parent.parent.Find("ActionFace").gameObject.SetActive(false);
                }
            }
        }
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
