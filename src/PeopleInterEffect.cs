/*
 * Shows the child named Image when the pointer enters while the selected item is exactly an
 * MVCS.CharacterItem, so subclasses don't match, and hides it whenever the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PeopleInterEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (MVCS.Singleton<MVCS.ControllerManager>.Instance.allItemControl.SelectItemGo != null)
        {
            System.Type type = MVCS.Singleton<MVCS.ControllerManager>.Instance.allItemControl.SelectItemGo.GetType();
            if (type == typeof(MVCS.CharacterItem))
            {
                transform.Find("Image").gameObject.SetActive(true);
            }
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.Find("Image").gameObject.SetActive(false);
    }
}
