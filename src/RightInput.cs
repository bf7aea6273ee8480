/*
 * Shows the child object named Btn_Delete when this object is right-clicked; left and middle
 * clicks do nothing, and nothing in this class hides it again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public class RightInput : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            transform.Find("Btn_Delete").gameObject.SetActive(true);
        }
    }
}
