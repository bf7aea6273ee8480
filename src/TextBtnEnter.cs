/*
 * When it starts, looks up the Image of the sibling Btn_EditorStroyboard and the Text of
 * Btn_EditorStroyboard_Text under the same parent and keeps them in fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MVCS;
public class TextBtnEnter : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler
{
    private Image mEditorStoryBoard;
    private Text mEdiotrStoryBoardText;
    private ControllerManager controller;
    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    void Start()
    {

        // Find returns null for a missing name, and the chained GetComponent then throws.
        mEditorStoryBoard = transform.parent.Find("Btn_EditorStroyboard").GetComponent<Image>();
        mEdiotrStoryBoardText = transform.parent.Find("Btn_EditorStroyboard_Text").GetComponent<Text>();
    }

    void Update()
    {

    }
}
