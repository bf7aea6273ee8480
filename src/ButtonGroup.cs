using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab group: the selected button shows selectSprite, the others defaultSprite. The buttons are the
/// SigleClickButtons among the direct children, in sibling order, unless the list is filled in.
/// </summary>
public class ButtonGroup : MonoBehaviour
{
    public List<Button> buttons = new List<Button>();
    public Sprite defaultSprite;
    public Sprite selectSprite;

    private int selectIndex = -1;

    void Awake()
    {
        if (buttons.Count == 0)
        {
            foreach (Transform child in transform)
            {
                SigleClickButton button = child.GetComponent<SigleClickButton>();
                if (button != null)
                    buttons.Add(button);
            }
        }
    }

    public void SetSelectButton(int index)
    {
        selectIndex = index;
        SetBtnView();
    }

    public void setSelectButton(SigleClickButton button)
    {
        SetSelectButton(buttons.IndexOf(button));
    }

    /// <summary>
    /// Marks index as the selected button and shows it so, e.g. the default lens preset.
    /// </summary>
    public void SetDefBtnColor(int index)
    {
        SetSelectButton(index);
    }

    /// <summary>
    /// Shows every button unselected; the selection itself is kept for SetBtnView.
    /// </summary>
    public void SetBtnDefView()
    {
        foreach (Button button in buttons)
        {
            if (button != null && button.image != null)
                button.image.sprite = defaultSprite;
        }
    }

    public void SetBtnView()
    {
        SetBtnDefView();
        if (selectIndex >= 0 && selectIndex < buttons.Count && buttons[selectIndex] != null && buttons[selectIndex].image != null)
            buttons[selectIndex].image.sprite = selectSprite;
    }
}
