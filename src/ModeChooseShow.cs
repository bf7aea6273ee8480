/*
 * Same hover behaviour for mode choices: entering shows the child "Image" and exiting hides it,
 * except on an object named "StoryMode", whose image stays shown once hovered.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ModeChooseShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// 是否显示Line
    /// </summary>
    [HideInInspector]
    public bool isShowLine;

    GameObject image;

    public void OnPointerEnter(PointerEventData eventData)
    {
        image.Show();    
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isShowLine)
        {
            image.Hide();
        }
        
    }


    private void Start()
    {
        if (gameObject.name != "StoryMode")
        {
            isShowLine = true;
        }

        image = transform.Find("Image").gameObject;

    }
}
