/*
 * Hover highlight for the recycle bin button: entering this object turns the sibling
 * Btn_RecycleBin image and Btn_RecyleText label yellow, and leaving turns them white.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MVCS;
public class RecyleBtnEnter : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler
{
    private Image mRecyleImg;
    private Text mRecyleImgText;
    private ControllerManager controller;
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Skips the tint while the fields are unset, as before Start, or after their objects were
        // destroyed.
        if (mRecyleImg && mRecyleImgText)
        {
            mRecyleImg.color = Color.yellow;
            mRecyleImgText.color = Color.yellow;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (mRecyleImg && mRecyleImgText)
        {
            mRecyleImg.color = Color.white;
            mRecyleImgText.color = Color.white;
        }
    }
    void Start()
    {

        mRecyleImg = transform.parent.Find("Btn_RecycleBin").GetComponent<Image>();
        mRecyleImgText = transform.parent.Find("Btn_RecyleText").GetComponent<Text>();
    }
    
}
