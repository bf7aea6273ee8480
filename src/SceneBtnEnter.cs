/*
 * Hover highlight for a tab button: entering shows the Image child and turns the Text black.
 * Leaving restores white text and hides the image only while IsShowLine is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SceneBtnEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public bool IsShowLine;
    private GameObject image;
    private Text text;


    // Use this for initialization
    void Start()
    {
        // Reset to true in Start; NoticePanelCanvs.ShowBtnClick sets it to false for the selected
        // tab, so that tab keeps its marker.
        IsShowLine = true;
        // Both Image and Text children are required, or these lookups throw.
        image = transform.Find("Image").gameObject;
        text = transform.Find("Text").GetComponent<Text>();
    }

    private void OnDisable()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        image.SetActive(true);
        text.color = Color.black;
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        if (IsShowLine)
        {
            image.SetActive(false);
            text.color = Color.white;
        }
    }
}
