/*
 * Implements IPointerDownHandler, so Unity's event system calls OnPointerDown when this UI object
 * is pressed. The handler only tests whether the left button was used.
 */
using MVCS;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;

public class UserBehaviour : MonoBehaviour, IPointerDownHandler
{
    public string function;
    public string uiName;
    public string btnName;
    private NetworkManager network;


    void Awake()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {

        }
    }
}
