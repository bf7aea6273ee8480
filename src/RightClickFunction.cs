/*
 * Shows m_clickUIPanel while the pointer is over this element and hides it on exit; entry also
 * logs the name of the event system's selected object when there is one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RightClickFunction : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject m_clickUIPanel;
    public void Start()
    {

    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        GameObject go = EventSystem.current.currentSelectedGameObject;
        Debug.Log("进入");
        if (go != null)
        {
            Debug.Log(go.name);
        }
        m_clickUIPanel.SetActive(true);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        m_clickUIPanel.SetActive(false);
        Debug.Log("退出");
    }
}
