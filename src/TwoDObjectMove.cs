/*
 * Drags a selected 2D scene object with the mouse. A click on the collider starts the drag only
 * when it is not over UI, the object is selected, it has an ItemFlag ancestor and the dimension is
 * TWO. The drag moves that ancestor and stops when the button is released or the object is
 * deselected.
 */
using System.Collections;
using System.Collections.Generic;
using Manager;
using UnityEngine;

public class TwoDObjectMove : MonoBehaviour 
{
    private Transform controlTrans;
    public bool isSelect = false;

    void Start () {
		// Objects with no ItemFlag above them never move.
		var itemFlag = transform.GetComponentInParent<ItemFlag>();
        if (itemFlag)
        {
            controlTrans = GetComponentInParent<ItemFlag>().transform;
        }
	}

    void OnMouseDown()
    {
        if (ToolUtils.IsClickUGUI())
        {
            return;
        }
        if (!isSelect || !controlTrans)
        {
            return;
        }
        if (checkValue())
        {
            StartCoroutine(moveHorizontal());
        }
    }

    System.Collections.IEnumerator moveHorizontal()
    {
        Vector3 _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(controlTrans.position);
        Vector3 _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
        // The offset keeps the grab point under the cursor instead of snapping the pivot to it.
        Vector3 _vec3Offset = controlTrans.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
        while (Input.GetMouseButton(0))
        {
            if (!isSelect)
            {
                break;
            }
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;
            controlTrans.position = _vec3TargetWorldSpace;
            // Position updates once per fixed step.
            yield return new WaitForFixedUpdate();
        }
    }

    //设置选中
    public void setSelect(bool status)
    {
        if (isSelect != status)
        {
            isSelect = status;
        }
    }

    private bool checkValue()
    {
        if (GameManager.Instance.mDimension == Dimension.TWO)
        {
            return true;
        }
        return false;
    }
}
