/*
 * A tab-like button for the MasterToggleGroup on its parent. A click asks the group to make it
 * current, and the group then calls OnSelect on it and UnSelect on the previous toggle. Selection
 * shows the EffectParent child, and hovering tints an optional Outline red while leaving restores
 * grey.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class MasterToggle : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    private GameObject mPrivateEffectGo;
    /// <summary>
    /// Grey at 180/255 per channel with about half opacity (128/255 ≈ 0.5).
    /// </summary>
    private Color normalColor = new Color (180f / 255f, 180f / 255f, 180f / 255f, 128f / 255f);
    private Color highLightColor = Color.red;
    private Button btn_Select;
    private MasterToggleGroup mPrivateGroup;
    /// <summary>
    /// Marks the toggle the group picks as default when it is enabled. OnSelect sets it, and
    /// UnSelect leaves it unchanged.
    /// </summary>
    public bool isOn;
    /// <summary>
    /// Looked up lazily because the group's OnEnable can call OnSelect or UnSelect before this
    /// component's Start runs.
    /// </summary>
    private GameObject mEffectGo {
        get {
            if (!mPrivateEffectGo) {
                mPrivateEffectGo = transform.Find ("EffectParent").gameObject;
            }
            return mPrivateEffectGo;
        }
    }
    private MasterToggleGroup mGroup {
        get {
            if (!mPrivateGroup) {
                mPrivateGroup = transform.parent.GetComponent<MasterToggleGroup> ();
            }
            return mPrivateGroup;
        }
    }
    void Start () {
        btn_Select = GetComponent<Button> ();
        btn_Select.onClick.AddListener (SetCurrentToogle);
    }
    internal void UnSelect () {
        mEffectGo.Hide ();

    }
    internal void OnSelect () {
         mEffectGo.Show ();
        SetOutlineEffect (normalColor);
        isOn = true;

    }

    public void SetCurrentToogle () {
        mGroup.SetCurrentToogle (this);
    }

    /// <summary>
    /// Hovering clears isOn, so a hovered toggle stops being the default for the next enable unless
    /// it is selected again.
    /// </summary>
    public void OnPointerEnter (PointerEventData eventData) {
        SetOutlineEffect (highLightColor);
        isOn = false;
    }

    public void OnPointerExit (PointerEventData eventData) {
         SetOutlineEffect (normalColor);
    }

    void SetOutlineEffect (Color color) {
        Outline outline = GetComponent<Outline> ();
        if (outline) {
            outline.effectColor = color;
        }

    }
}
