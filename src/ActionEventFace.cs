using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Face tile of the right panel: a click on the tile's button gives the selected character this
/// face (female id for female characters, male id otherwise).
/// </summary>
public class ActionEventFace : MonoBehaviour
{
    public int NaActionStatus;
    public int NvActionStatus;
    public EnumController.SmallActionType type = EnumController.SmallActionType.Face;
    public string Name;

    void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
            button.onClick.AddListener(() => ActionEvent.Apply(NaActionStatus, NvActionStatus, true));
    }
}
