/*
 * Shows a child named "Content" while the pointer is over this object. On exit it collapses that
 * container: each direct child's own "Content" is deactivated, each child's "ImageColor" highlight
 * is hidden with its "Text" reset to white, and then the container itself is hidden. OnEnable
 * applies the same highlight reset, so the list reappears unhighlighted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnterEventEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private GameObject mContentGo;
    private Button thisbutton;

    public bool IsNeedHide { get; set; }

    private void Awake()
    {
        // Awake runs before OnEnable, so this lookup is ready when OnEnable walks the children. If
        // there is no "Content" child, Find returns null and the .gameObject access throws here.
        mContentGo = transform.Find("Content").gameObject;
        thisbutton = GetComponent<Button>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mContentGo.Show();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        foreach (Transform item in mContentGo.transform)
        {
            if (item.transform.Find("Content"))
                item.transform.Find("Content").gameObject.SetActive(false);
        }
        foreach (Transform item in mContentGo.transform)
        {
            // Items without an "ImageColor" child are skipped; items that have one also need
            // a "Text" child.
            if (item.transform.Find("ImageColor"))
            {
                item.transform.Find("ImageColor").gameObject.Hide();
                item.transform.Find("Text").GetComponent<Text>().color = Color.white;
            }
        }
        mContentGo.Hide();
    }
    void OnEnable()
    {
        foreach (Transform item in mContentGo.transform)
        {
            if (item.transform.Find("ImageColor"))
            {
                item.transform.Find("ImageColor").gameObject.Hide();
                item.transform.Find("Text").GetComponent<Text>().color = Color.white;
            }
        }
    }
}
