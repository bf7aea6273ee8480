/*
 * Highlights a button on hover: entering shows the optional Image child and turns the optional
 * Text child yellow. Leaving undoes this only when isShowLine is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 悬停显示对应对象
/// </summary>
public class ProjectBtnEnterShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private GameObject Img;
    private Text mtext;
    public bool isShowLine;
    // Use this for initialization
    void Start()
    {
        // Both children are optional; a missing child leaves its field null, and the handlers skip
        // it.
        if (null != transform.Find("Image"))
        {
            Img = transform.Find("Image").gameObject;
        }
        if (null != transform.Find("Text"))
        {
            mtext = transform.Find("Text").GetComponent<Text>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (null != Img)
            Img.Show();
        if (null != mtext)
            mtext.color = Color.yellow;

    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // When isShowLine is false, the highlight stays after the pointer leaves.
        if (isShowLine)
        {
            if (null != Img)
                Img.Hide();
            if (null != mtext)
                mtext.color = Color.white;
        }
    }
}
