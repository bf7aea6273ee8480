/*
 * Shows the child object named "Image" while the pointer is over this element and hides it on
 * exit, except on objects named "PersonBtn" or "white", where exit leaves it showing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MarkEnterShow : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    /// <summary>
    /// 是否显示Line
    /// </summary>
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
        if (gameObject.name != "PersonBtn"&&gameObject.name!="white")
        {
            isShowLine = true;
        }

        image = transform.Find("Image").gameObject;

    }


    // Update is called once per frame
    void Update()
    {

    }
}
