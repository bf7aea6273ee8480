/*
 * Highlights a scene entry under the pointer: entering shows the child Image and turns the
 * Txt_Name label yellow, and leaving undoes both only while IsShowLine stays true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SceneItemEnterShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {


    private GameObject image;
    private Text text;

    public string scenesName;
    public int isProject;
    public EnumController.SceneType sceneType;

    /// <summary>
    ///  if existence, should not show line ,becacuse has been clicked
    /// </summary>
    public bool IsShowLine = true;


    public void OnPointerEnter(PointerEventData eventData) {
        image.SetActive(true);
        text.color = Color.yellow;
    }

    public void OnPointerExit(PointerEventData eventData) {
        if (IsShowLine) {
            image.SetActive(false);
            text.color = Color.white;
        }
    }

    void Awake() {
        // Runs before Start and any pointer event, so every instance starts with exit restoring
        // the plain look, whatever value was serialized.
        IsShowLine = true;
    }

    // Use this for initialization
    void Start() {
        image = transform.Find("Image").gameObject;
        try {
            text = transform.Find("Txt_Name").GetComponent<Text>();
        } catch (System.Exception) {
        }
    }

    void Update() {
    }
}
