using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Toggle that shows or hides its graphic and raises onValueChange on every IsOn assignment, even
/// when the value is unchanged; Start reapplies the serialized value so both match at startup. It
/// joins its ToggleGroupEX while enabled.
/// </summary>
public class ToggleEX : MonoBehaviour, IPointerClickHandler {
    [System.Serializable]
    public class ToggleEXEvent : UnityEvent<bool> { }

    [SerializeField]
    private bool isOn;
    public Image graphic;
    public bool interaction = true;
    public ToggleGroupEX groupEX;

    [Space(10)]
    public ToggleEXEvent onValueChange;

    public bool IsOn
    {
        get {
            return isOn;
        }
        set
        {
            isOn = value;
            if( graphic != null )
                graphic.gameObject.SetActive(value);
            if( onValueChange != null)
                onValueChange.Invoke(value);
        }
    }


    void OnEnable()
    {
        if(groupEX != null)
            groupEX.registerToggle(this);
    }
    
	// Use this for initialization
	void Start ()
    {
        IsOn = isOn;
    }

    void OnDisable()
    {
        if (groupEX != null)
            groupEX.unRegisterToggle(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!interaction)
            return;
        // In a group, clicking a toggle that is already on does nothing, so one member stays
        // selected; clicking an off toggle turns it on, and then the group turns the rest off.
        if (groupEX != null && IsOn)
            return;
        IsOn = !IsOn;
        if (groupEX != null)
            groupEX.notifyToggle(this);
    }
}
