/*
 * Reveals the Left and Right child buttons while the pointer is over an Image that has a sprite,
 * and holds PublicAttribute.isMarkScale true for that time; exit hides both and clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class StortEditorEnterShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Sprite sprite;
    private GameObject mleftBtn;
    private GameObject mrightBtn;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The sprite is read on every enter rather than taken from Start's copy, so a sprite
        // assigned later still enables the buttons.
        if (transform.GetComponent<Image>().sprite != null)
        {
            mleftBtn.Show();
            mrightBtn.Show();
        }
        PublicAttribute.isMarkScale = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mleftBtn.Hide();
        mrightBtn.Hide();
        PublicAttribute.isMarkScale = false;
    }

    // Use this for initialization
    void Start()
    {
        sprite = transform.GetComponent<Image>().sprite;
        mleftBtn = transform.Find("Left").gameObject;
        mrightBtn = transform.Find("Right").gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
