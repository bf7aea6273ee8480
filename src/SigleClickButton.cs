using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tab button: the second click of a double click is ignored, so a tab loads its list once. A
/// click also selects this button in the ButtonGroup on its parent.
/// </summary>
public class SigleClickButton : Button
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left || eventData.clickCount > 1 || !IsActive() || !IsInteractable())
            return;
        base.OnPointerClick(eventData);
        ButtonGroup group = transform.parent != null ? transform.parent.GetComponent<ButtonGroup>() : null;
        if (group != null)
            group.setSelectButton(this);
    }
}
