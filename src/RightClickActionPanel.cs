/*
 * On a right press while GameManager reports the ThreeD page and the Item operating mode, casts a
 * ray from the main camera through the cursor. On a hit, it draws a Scene-view debug line from the
 * ray origin to the hit point.
 */
using UnityEngine;
using UnityEngine.UI;
using Manager;

public class RightClickActionPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(1) && MonoSingleton<GameManager>.Instance.mPageType ==  PageType.ThreeD &&
            MonoSingleton<GameManager>.Instance.mOperatingType == OperatingType.Item)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            if(Physics.Raycast(ray, out rayHit))
            {
                Debug.DrawLine(ray.origin , rayHit.point);
                GameObject hitObjcet = rayHit.collider.gameObject;
            }
        }
	}

}
