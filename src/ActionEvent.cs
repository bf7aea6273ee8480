using MVCS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Action tile of the right panel: a click on the tile's button gives the selected character this
/// action (its face for type Face), with the female id for female characters and the male id
/// otherwise. Tiles with IsUpdateAction false (favourites) only carry their name.
/// </summary>
public class ActionEvent : MonoBehaviour
{
    public int NaActionStatus;
    public int NvActionStatus;
    public EnumController.SmallActionType type;
    public string Name;
    public bool IsUpdateAction = true;

    void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
            button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        if (IsUpdateAction)
            Apply(NaActionStatus, NvActionStatus, type == EnumController.SmallActionType.Face);
    }

    /// <summary>
    /// Sets the action (or face) id on the selected character; does nothing without one.
    /// </summary>
    internal static void Apply(int naId, int nvId, bool isFace)
    {
        CharacterItem character = ControllerManager.Instance.allItemControl.CharacterType;
        if (!character)
            return;
        int id = IsFemale(character.mCharacterType) ? nvId : naId;
        if (isFace)
            character.SetFace(id);
        else
            character.SetStauts(id);
    }

    private static bool IsFemale(EnumController.CharacterType type)
    {
        return type == EnumController.CharacterType.Woman || type == EnumController.CharacterType.Girl ||
            type == EnumController.CharacterType.YoungWoman || type == EnumController.CharacterType.OldWoman ||
            type == EnumController.CharacterType.NewWoman;
    }
}
