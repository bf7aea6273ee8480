/*
 * Shows the child Image while the pointer is over this object and hides it on exit, but only when
 * isShowLine is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ShootTypeEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [HideInInspector]
    public bool isShowLine;
    private Text mtext;
    private GameObject mImg;
    public void OnPointerEnter(PointerEventData eventData)
    {
        mImg.Show();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isShowLine)
        {
            mImg.Hide();
        }
    }

    // Use this for initialization
    void Start()
    {
        // The object named TypeThreeTwo keeps isShowLine false, so its image stays shown after the
        // pointer leaves.
        if(name!= "TypeThreeTwo")
        {
            isShowLine = true;
        }
        mtext = transform.Find("Text").GetComponent<Text>();
        mImg = transform.Find("Image").gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
