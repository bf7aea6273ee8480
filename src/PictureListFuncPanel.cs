/*
 * A context panel for a right-clicked picture item, placed at the mouse position by Show. Its
 * delete button removes the item and its record, then clears a background image on
 * twoDPicturePanel: img_Background_0 when PublicAttribute.changeScope is false,
 * verimg_Background_0 when it is true. The cleared image gets scale 1, a fixed size, the anchor
 * and pivot from ResetPosition and no sprite, and is then disabled.
 */
using MVCS;
using UnityEngine;
using UnityEngine.UI;


public class PictureListFuncPanel : MonoBehaviour
{
    private PictureItem selectItem;
    private Image nowImage;


    Button btn_Delete;

    // Use this for initialization
    void Start()
    {
        // A Btn_Delete child is required.
        btn_Delete = transform.Find("Btn_Delete").GetComponent<Button>();
        btn_Delete.onClick.AddListener(DeleteItem);
    }

    private void DeleteItem()
    {
        // Without a selected item, the click only clears the selection.
        if (selectItem)
        {
            selectItem.DelectData();

            // The background is cleared whatever sprite it shows, not only when that sprite came
            // from the deleted item, as long as either image exists.
            if (Singleton<ControllerManager>.Instance.view.twoDPicturePanel.img_Background_0 != null || Singleton<ControllerManager>.Instance.view.twoDPicturePanel.verimg_Background_0 != null)
            {
                Debug.Log(PublicAttribute.changeScope);
                if (PublicAttribute.changeScope == false)
                {
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.img_Background_0.GetComponent<RectTransform>().transform.localScale = Vector3.one;
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.img_Background_0.GetComponent<RectTransform>().sizeDelta = new Vector2(737, 362.28f);
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.img_Background_0.GetComponent<Image>().GetComponent<PictureDrag2Size>().ResetPosition(Singleton<ControllerManager>.Instance.view.twoDPicturePanel.img_Background_0.GetComponent<Image>().rectTransform);
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.img_Background_0.GetComponent<Image>().sprite = null;
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.img_Background_0.GetComponent<Image>().enabled = false;
                }

                // Both branches test the same flag, so exactly one of them runs.
                if (PublicAttribute.changeScope == true)
                {
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.verimg_Background_0.GetComponent<RectTransform>().transform.localScale = Vector3.one;
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.verimg_Background_0.GetComponent<Image>().sprite = null;
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.verimg_Background_0.GetComponent<Image>().enabled = false;
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.verimg_Background_0.GetComponent<RectTransform>().sizeDelta = new Vector2(333, 360.5f);
                    Singleton<ControllerManager>.Instance.view.twoDPicturePanel.verimg_Background_0.GetComponent<PictureDrag2Size>().ResetPosition(Singleton<ControllerManager>.Instance.view.twoDPicturePanel.verimg_Background_0.rectTransform);
                }

            }

        }
        // The selection is cleared after every click, so another delete needs a new Show.
        selectItem = null;

    }

    public void Show(PictureItem pictureItem)
    {
        gameObject.Show();
        selectItem = pictureItem;
        Vector2 localPos;
        // The mouse position is converted into the parent's local space with a null camera and
        // used as the anchored position; if the conversion fails, the panel keeps its last place.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, Input.mousePosition, null, out localPos))
        {
            (transform as RectTransform).anchoredPosition = localPos;
        }
    }



}
